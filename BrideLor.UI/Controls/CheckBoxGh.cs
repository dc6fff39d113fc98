/*
 * A DotNetBar check box that exposes its checked state as an object Value for data binding, judges
 * its validity through an optional caller-supplied check and shows that check's message on its own
 * ErrorProvider. Every change of Checked reaches CheckBoxGh_CheckedChanged (wired in
 * InitializeComponent), which reruns the check and then raises ValueChanged; the check also runs
 * once when the control is created. Setting BoundProperty or BoundType hands the control to
 * PropertyAttributesManager only once both are set, so the two may be assigned in either order.
 * ReadOnly is the inverse of Enabled.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System;
using DevComponents.DotNetBar.Controls;

namespace BrideLor.UI.Controls
{
    public class CheckBoxGh : CheckBoxX, IDataBindingControl
    {
        /// <summary>
        /// The check returns whether the current state is acceptable and passes back, through
        /// message, the text shown beside the control.
        /// </summary>
        public delegate bool additionalCheckDelegate(out string message);

        private Type _boundType;
        /// <summary>
        /// While this is null every check reports the control as valid and clears its error icon.
        /// </summary>
        public CheckBoxGh.additionalCheckDelegate AdditionnalChecks;
        private string _errorString = string.Empty;
        /// <summary>
        /// Le nom de la propriété à binder
        /// </summary>
        private string _boundProperty = string.Empty;
        /// <summary>
        /// L'état du controle, s'il y a eu des erreurs ou pas
        /// </summary>
        private ErrorProvider _errorProvider = new ErrorProvider();
        /// <summary>
        /// Evènement qui se produit quand on change la valeur de la case à cocher
        /// </summary>
        public event EventHandler ValueChanged;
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
        /// <summary>
        /// Valeur de l'objet
        /// </summary>
        public object Value
        {
            get { return Checked; }
            // Convert.ToBoolean maps null to false, numbers to false only when zero, and the
            // strings "True" and "False" in any case; any other string throws a FormatException.
            set { this.Checked = System.Convert.ToBoolean(value); }
        }

        /// <summary>
        /// Objet valide ou non
        /// </summary>
        public virtual bool IsValid
        {
            // Each read reruns the check and updates the error icon, so reading IsValid is not
            // free of side effects.
            get { return checkValid(); }
        }
        private PropertyLabel _propertyLabel;

        public PropertyLabel PropertyLabel
        {
            get { return _propertyLabel; }
            set { _propertyLabel = value; }
        }
        /// <summary>
        /// Variable d'erreur du controle
        /// </summary>
        public ErrorProvider ErrorProvider
        {
            get { return _errorProvider; }
        }

        /// <summary>
        /// Controle l'état de validité du contrôle
        /// </summary>
        private bool checkValid()
        {
            // The error text is rebuilt on each check and ends up holding only the message
            // returned this time; with no delegate it stays null.
            _errorString = null;
            bool valid = true;
            if (AdditionnalChecks != null)
            {
                String message;
                valid = AdditionnalChecks(out message);
                if (!String.IsNullOrEmpty(_errorString))
                    _errorString += Environment.NewLine;
                _errorString += message;
            }
            // A null or empty string clears the error icon, so a passing check with no message
            // removes an earlier error.
            _errorProvider.SetError(this, _errorString);
            return valid;
        }

        /// <summary>
        /// Défini le nom de la propriété visée
        /// </summary>
        public string BoundProperty
        {
            set
            {
                _boundProperty = value;
                // Assigning the property name reapplies the attribute-driven settings when a type
                // is already known.
                resetProperties();
            }
            get { return _boundProperty; }
           
        }
        public void resetProperties()
        {
            // Until both the property name and the bound type are known there is nothing to look
            // up, so the call does nothing; each full call builds a fresh manager.
            if (string.IsNullOrEmpty(BoundProperty) || BoundType == null)
                return;
            PropertyAttributesManager manager = new PropertyAttributesManager(this);
            manager.SetProperties();
        }

        public Type BoundType
        {
            get { return _boundType; }
            set { _boundType = value; resetProperties(); }
        }

        public CheckBoxGh()
        {
            InitializeComponent();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Checking at creation shows the error icon before the user has touched the box.
            checkValid();
        }

        public CheckBoxGh(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected virtual void CheckBoxGh_CheckedChanged(object sender, System.EventArgs e)
        {
            // The ErrorProvider is updated before ValueChanged subscribers run, so they see the
            // new error state on screen.
            checkValid();
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }
        /// <summary>
        /// Contrôle si le contrôle est activé/désactivé
        /// </summary>
        [Browsable(false), ReadOnly(true)]
        public bool ReadOnly
        {
            get
            {
                // Enabled is the only state behind ReadOnly; hidden from the property grid by
                // Browsable(false).
                if (this.Enabled) { return false; } else { return true; }
            }
            set
            {
                if (value) { this.Enabled = false; } else { this.Enabled = true; }
            }
        }
        #region InitializeComponent
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The ErrorProvider is created by this control and not added to components, so it is
            // disposed here on its own.
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CheckBoxGh
            // 
            this.CheckedChanged += new System.EventHandler(this.CheckBoxGh_CheckedChanged);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
