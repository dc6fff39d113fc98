/*
 * Extends TextBoxX with field validation and a value-change event for data binding. Validation
 * checks Mandatory, MinLength and an optional AdditionnalChecks delegate, rebuilds one error
 * string and shows it through the control's own ErrorProvider. It runs when the control is
 * created, on every text change and on each read of IsValid. The TextChanged handler wired in
 * InitializeComponent validates first and then raises ValueChanged. Assigning a different
 * BoundProperty or BoundType calls resetProperties, which does nothing until both are set and then
 * hands the control to a TextPropertyAttributesManager.
 */
using System;
using DevComponents.DotNetBar.Controls;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace BrideLor.UI.Controls
{
    public class TextBoxGh : TextBoxX, IDataBindingControl
    {
        private string _errorString = string.Empty;
        private string _boundProperty = string.Empty;
        private Type _boundType;
        private ErrorProvider _errorProvider = new System.Windows.Forms.ErrorProvider();
        private System.ComponentModel.IContainer components = null;
        #region Constructors
        /// <summary>
        /// Constructeur de la classe TextBoxGh
        /// </summary>
        public TextBoxGh()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container takes the control before InitializeComponent runs, so disposing the
        /// container also disposes this control.
        /// </summary>
        public TextBoxGh(IContainer container)
        {
            //required to support designer
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Validating once on creation shows the error icon for a mandatory or too-short initial
        /// text before the user types anything.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            checkValid();
        }

        #region MinLength
        private int _minLength;
        public int MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }
        #endregion

        #region DefaultValue
        private string _defaultValue;
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        #endregion

        #region Valid

        public virtual bool IsValid
        {
            get { return checkValid(); }
        }

        /// <summary>
        /// The delegate returns true when its extra rule passes and reports its message through the
        /// out parameter.
        /// </summary>
        public delegate bool additionalCheckDelegate(out string message);

        public additionalCheckDelegate AdditionnalChecks;

        /// <summary>
        /// Returns true only when all three checks hold. Example: with Mandatory true, MinLength 3
        /// and an empty Text, both built-in checks fail, and the error text is the mandatory
        /// message, a newline, then "Longueur minimale du champ : 3."; with Text "ab" only the
        /// length line remains. MinLength 0, the default, always passes.
        /// </summary>
        private bool checkValid()
        {
            bool isValidMandatory = ((!Mandatory) || (this.Text.Length > 0));
            bool isValidLength = (this.Text.Length >= this.MinLength);
            updateErrorString(isValidMandatory, isValidLength);
            bool isAdditionnalValid = true;
            // The delegate's message is appended whatever its result, after a newline when
            // built-in errors exist; an exception thrown by the delegate is caught and turned into
            // a failed check whose message carries ex.Message.
            if (AdditionnalChecks != null)
            {
                string errorMessage;
                try
                {
                    isAdditionnalValid = AdditionnalChecks(out errorMessage);
                }
                catch (Exception ex)
                {
                    isAdditionnalValid = false;
                    errorMessage = "Le système a récupéré l'erreur suivante : " + ex.Message;
                }
                if (!string.IsNullOrEmpty(this._errorString))
                {
                    this._errorString += System.Environment.NewLine;
                }
                this._errorString += errorMessage;
            }
            // SetError runs again here because the additional message was added after
            // updateErrorString had already set the built-in text; an empty string clears the
            // icon.
            this._errorProvider.SetError(this, this._errorString);
            return ((isValidMandatory) && isValidLength && isAdditionnalValid);
        }

        /// <summary>
        /// Rebuilds _errorString from scratch on each call, so messages from an earlier validation
        /// never pile up.
        /// </summary>
        private void updateErrorString(bool isValidMandatory, bool isValidLength)
        {
            string mandatory = "Champ obligatoire non renseigné.";
            string length = string.Format("Longueur minimale du champ : {0}.", MinLength);
            this._errorString = string.Empty;
            if (!isValidMandatory)
            {
                this._errorString = mandatory;
            }
            if (!isValidLength)
            {
                if (!string.IsNullOrEmpty(this._errorString))
                {
                    this._errorString += System.Environment.NewLine;
                }
                this._errorString += length;
            }
            this._errorProvider.SetError(this, this._errorString);
        }
        #endregion

        #region BoundProperty
        public string BoundProperty
        {
            get
            {
                return this._boundProperty;
            }
            set
            {
                if (value != this._boundProperty)
                {
                    this._boundProperty = value;
                    resetProperties();
                }
            }
        }
        /// <summary>
        /// Called from both setters, so it fires after whichever of BoundProperty and BoundType is
        /// set last; until both are set it returns without effect, and assigning an unchanged value
        /// does not call it.
        /// </summary>
        public void resetProperties()
        {
            if ((string.IsNullOrEmpty(BoundProperty))||(BoundType==null))
            {
                return;
            }
            TextPropertyAttributesManager manager = new TextPropertyAttributesManager(this);
            manager.SetProperties();
        }

        public Type BoundType
        {
            get { return _boundType; }
            set 
            {
                if (this._boundType != value)
                {
                    this._boundType = value;
                    resetProperties();
                }
            }
        }
        #endregion

        #region ValueChanged
        private EventHandler _valueChanged;
        public event EventHandler ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }
        #endregion

        #region Value
        /// <summary>
        /// Reads and writes Text as a string; Convert.ToString turns null into an empty string and
        /// other values into their string form, and when the text changes this raises TextChanged
        /// and so runs validation.
        /// </summary>
        public object Value
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = System.Convert.ToString(value);
            }
        }
        #endregion

        #region DisplayName
        private string _displayName;
        /// <summary>
        /// Réfèrence au nom du champ, tel qu'il sera présenté à l'utilisateur du composant.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        #endregion

        #region Description
        private string _description;
        /// <summary>
        /// Réfèrence à la description du champ, telle qu'elle sera présenté à l'utilisateur du composant.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion

        #region Mandatory
        private bool _mandatory;
        /// <summary>
        /// Réfèrence à la propriété Mandatory
        /// </summary>
        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }
        #endregion

        #region PropertyLabel
        private PropertyLabel _propertyLabel;
        public PropertyLabel PropertyLabel
        {
            get { return _propertyLabel; }
            set { _propertyLabel = value; }
        }
        #endregion

        #region ErrorProvider
        public ErrorProvider ErrorProvider
        {
            get { return _errorProvider; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Validation runs before ValueChanged is raised, so by the time subscribers run, the error
        /// provider already shows the state of the new text.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            checkValid();
            if (_valueChanged != null)
            {
                _valueChanged(this, e);
            }
        }
        #endregion

        #region Nettoyage des ressources
        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false. </param>
        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider created in the field initializer belongs to this control and is
            // disposed along with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _errorProvider.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            //TextChanged
            // 
            this.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // TextBox
            // 
            this.ResumeLayout(false);
        }
        #endregion

        #region IDataBindingControl Members


        /// <summary>
        /// Explicit interface implementation that forwards to the inherited ReadOnly property, so
        /// binding code reaches it through IDataBindingControl.
        /// </summary>
        bool IDataBindingControl.ReadOnly
        {
            get
            {
                return this.ReadOnly;
            }
            set
            {
                this.ReadOnly = value;
            }
        }

        #endregion
    }
}
