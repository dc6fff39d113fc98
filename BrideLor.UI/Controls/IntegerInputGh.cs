/*
 * Integer text box for data binding that adds validation to the base input control. Every text
 * change raises the inherited ValueObjectChanged, which runs checkValid and then ValueChanged.
 * checkValid rebuilds the error text from the mandatory rule and the optional AdditionnalChecks
 * delegate and shows it through the ErrorProvider this control owns. Once both BoundProperty and
 * BoundType are set, in either order, the control is handed to IntegerPropertyAttributesManager.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Controle textbox pour la saisie de valeurs entières ou nulles (int)
    /// filtre les valeurs invalides
    /// integré avec le data binder
    /// </summary>
    public class IntegerInputGh : Int32InputBaseGh, IDataBindingControl
    {

        #region attributs internes
        /// <summary>
        /// A check returns false to fail, and its message is appended whatever the result, so a
        /// passing check that sets a message still shows it in the error provider.
        /// </summary>
        public delegate bool additionalCheckDelegate(out string message);
        /// <summary>
        /// Several checks can be combined with +=, but the call then yields the result and message
        /// of the last one only.
        /// </summary>
        public additionalCheckDelegate AdditionnalChecks;

        /// <summary>
        /// Classe de l'objet lié au controle
        /// </summary>
        private Type _boundType;

        /// <summary>
        /// Chaine d'erreur venant de la validation
        /// </summary>
        private string _errorString = string.Empty;

        /// <summary>
        /// provider pour les messages d'erreurs
        /// </summary>
        private System.Windows.Forms.ErrorProvider _errorProvider = new System.Windows.Forms.ErrorProvider();
  


        /// <summary>
        /// nom de la propriété de l'objet lié au controle
        /// </summary>
        private string _boundProperty = string.Empty;

        #endregion

        #region Constructeur / destructeur
        
        public IntegerInputGh()
            : base()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// The parameterless base constructor still runs first, and the container then disposes
        /// this control along with itself.
        /// </summary>
        public IntegerInputGh(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            this.InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            // The error provider is created by this control, so it is released here whether or not
            // components is set.
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Validates once the handle exists, so an empty mandatory field shows its error icon
            // before any typing.
            checkValid();

        }
        #endregion

        #region proprietes

        private int _defaultValue = 0;

        public int DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        /// <summary>
        /// Reading this calls checkValid, so it also rewrites the error shown by the error
        /// provider.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                return this.checkValid();
            }
        }

        private bool checkValid()
        {
            // Empty or unparsable text makes ValueObject null, so either one fails a mandatory
            // field.
            bool isValidMandatory = !Mandatory || this.ValueObject != null; 
            updateErrorString(isValidMandatory);
            
            bool isValidBusinessRules = true;
            if (AdditionnalChecks != null)
            {
                string tempStr;
                isValidBusinessRules = AdditionnalChecks(out tempStr);
                // The line break goes in only when both messages exist, so a missing mandatory
                // value plus a failing check gives two lines.
                if (!string.IsNullOrEmpty(_errorString)) _errorString += Environment.NewLine;
                _errorString += tempStr;   
            }


            this._errorProvider.SetError(this, _errorString);
            // Both rules are evaluated even when the first fails, so all messages are shown at
            // once.
            return isValidMandatory && isValidBusinessRules;
        }

        private void updateErrorString(bool isValidMandatory)
        {
            string mandatoryErr = "Champ obligatoire non renseigné.";
            _errorString = string.Empty;
            if (!isValidMandatory) _errorString = mandatoryErr;
            _errorProvider.SetError(this, _errorString);
        }
   
        /// <summary>
        /// nom de propriété de l'objet lié au controle
        /// </summary>
        public string BoundProperty
        {
            get
            {
                return _boundProperty;
            }
            set
            {
                _boundProperty = value;
                // resetProperties does nothing until both the property name and the type are set,
                // and runs again whenever either changes.
                resetProperties();
            }
        }

        public void resetProperties()
        {
            // initialisation du controle en fonctions des attributs de l'objet lié
            if (string.IsNullOrEmpty(BoundProperty) || this.BoundType == null) return;
            IntegerPropertyAttributesManager processor = new IntegerPropertyAttributesManager(this);
            processor.SetProperties();
        }

        /// <summary>
        /// Classe de l'objet lié au controle
        /// </summary>
        public Type BoundType
        {
            get
            {
                return _boundType;
            }
            set
            {
                _boundType = value;
                resetProperties();
            }
        }

        
        #endregion

        #region evenements

        public event EventHandler ValueChanged;

        private void IntegerInputGh_ValueObjectChanged(object sender, EventArgs e)
        {
            checkValid();

            // Validation runs first, so the error icon is up to date when ValueChanged subscribers
            // run.
            if (ValueChanged != null) ValueChanged(this, e);
        }
        #endregion

        #region Implementation d'interfaces
        /// <summary>
        /// Valeur du controle via interface
        /// </summary>
        new public object Value
        {
            get
            {
                // Never null: empty or invalid text yields a boxed int.MinValue, as the base Value
                // does.
                if (this.ValueObject is int)
                    return this.ValueObject;
                else return int.MinValue;
            }
            set
            {
                // Any non-int, null included, becomes int.MinValue, which the base setter turns
                // into empty text; a string "42" clears the control.
                if (value is int)
                    this.ValueObject = value;
                else
                    this.ValueObject = int.MinValue;
            }
        }

        private string _displayName;

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private bool _mandatory;

        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }

        public bool ReadOnly
        {
            get
            {
                // ReadOnly is tied to Enabled, so a read-only control takes no input or focus.
                return !this.Enabled;
            }
            set
            {
                this.Enabled = !value;
            }
        }

        /// <summary>
        /// Label associé au controle permettant l'affichage d'er s'il y a des erreurs de validation
        /// </summary>
        private PropertyLabel _propertyLabel;

        public  PropertyLabel PropertyLabel
        {
            get { return _propertyLabel; }
            set { _propertyLabel = value; }
        }

        public  System.Windows.Forms.ErrorProvider ErrorProvider
        {
            get { return _errorProvider; }
        }


        #endregion
        /// <summary>
        /// Repeats the base border and clear-button setup with square corners, and wires
        /// ValueObjectChanged to validation; BeginInit and EndInit call the base's empty methods.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // Border
            // 
            this.Border.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderBottomWidth = 1;
            this.Border.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderLeftWidth = 1;
            this.Border.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderRightWidth = 1;
            this.Border.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderTopWidth = 1;
            this.Border.Class = "TextBoxBorder";
            this.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // ButtonCustom
            // 
            this.ButtonCustom.Image = global::BrideLor.UI.Properties.Resources.smallDelete;
            this.ButtonCustom.Visible = true;
            this.ValueObjectChanged += new System.EventHandler(this.IntegerInputGh_ValueObjectChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
