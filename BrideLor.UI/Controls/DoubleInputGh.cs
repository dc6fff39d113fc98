using System;
using System.Windows.Forms;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Zone de saisie d'un double liée à une propriété (pendant d'IntegerInputGh pour les
    /// décimaux) : Value rend un double, NaN quand la zone est vide ou invalide.
    /// </summary>
    public class DoubleInputGh : DoubleInputBaseGh, IDataBindingControl
    {
        #region attributs internes
        public delegate bool additionalCheckDelegate(out string message);
        public additionalCheckDelegate AdditionnalChecks;

        private Type _boundType;
        private string _boundProperty = string.Empty;
        private string _errorString = string.Empty;
        private ErrorProvider _errorProvider = new ErrorProvider();
        #endregion

        #region Constructeur
        public DoubleInputGh()
            : base()
        {
            this.ValueObjectChanged += new EventHandler(DoubleInputGh_ValueObjectChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Validé à la création, pour qu'un champ obligatoire vide montre son erreur d'emblée.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            checkValid();
        }
        #endregion

        #region proprietes
        private double _defaultValue = 0;
        public double DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public virtual bool IsValid
        {
            get { return checkValid(); }
        }

        /// <summary>
        /// Même règle qu'IntegerInputGh : obligatoire puis règles métier, messages à la ligne.
        /// </summary>
        private bool checkValid()
        {
            bool isValidMandatory = !Mandatory || this.ValueObject != null;
            _errorString = isValidMandatory ? string.Empty : "Champ obligatoire non renseigné.";

            bool isValidBusinessRules = true;
            if (AdditionnalChecks != null)
            {
                string tempStr;
                isValidBusinessRules = AdditionnalChecks(out tempStr);
                if (!string.IsNullOrEmpty(_errorString)) _errorString += Environment.NewLine;
                _errorString += tempStr;
            }
            _errorProvider.SetError(this, _errorString);
            return isValidMandatory && isValidBusinessRules;
        }

        public string BoundProperty
        {
            get { return _boundProperty; }
            set { _boundProperty = value; resetProperties(); }
        }

        public Type BoundType
        {
            get { return _boundType; }
            set { _boundType = value; resetProperties(); }
        }

        public void resetProperties()
        {
            if (string.IsNullOrEmpty(BoundProperty) || this.BoundType == null) return;
            new DoublePropertyAttributesManager(this).SetProperties();
        }
        #endregion

        #region evenements
        public event EventHandler ValueChanged;

        private void DoubleInputGh_ValueObjectChanged(object sender, EventArgs e)
        {
            checkValid();
            if (ValueChanged != null) ValueChanged(this, e);
        }
        #endregion

        #region Implementation d'interfaces
        /// <summary>
        /// Masque le double Value de la base : rend un double en boîte (NaN si vide) ; tout ce qui
        /// n'est ni double ni int vide la zone.
        /// </summary>
        new public object Value
        {
            get { return base.Value; }
            set { this.ValueObject = value; }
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

        /// <summary>
        /// Lecture seule portée par Enabled, comme IntegerInputGh.
        /// </summary>
        public bool ReadOnly
        {
            get { return !this.Enabled; }
            set { this.Enabled = !value; }
        }

        private PropertyLabel _propertyLabel;
        public PropertyLabel PropertyLabel
        {
            get { return _propertyLabel; }
            set { _propertyLabel = value; }
        }

        public ErrorProvider ErrorProvider
        {
            get { return _errorProvider; }
        }
        #endregion
    }
}
