using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Etiquette liée à une propriété, en affichage seul : elle montre la valeur de l'objet et
    /// n'est ni validée, ni comparée, ni réécrite par FormBase et ObjectViewerBase.
    /// </summary>
    public class LabelGh : LabelX, IDataBindingControl
    {
        #region IDataBindingControl
        public event EventHandler ValueChanged;

        private Type _boundType;
        public Type BoundType
        {
            get { return _boundType; }
            set { _boundType = value; resetProperties(); }
        }

        private string _boundProperty = string.Empty;
        public string BoundProperty
        {
            get { return _boundProperty; }
            set { _boundProperty = value; resetProperties(); }
        }

        public bool IsValid
        {
            get { return true; }
        }

        private object _value;
        /// <summary>
        /// La valeur est gardée telle quelle et affichée par Convert.ToString (null donne "").
        /// </summary>
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                this.Text = Convert.ToString(value);
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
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

        /// <summary>
        /// Toujours en lecture seule.
        /// </summary>
        public bool ReadOnly
        {
            get { return true; }
            set { }
        }

        private PropertyLabel _propertyLabel;
        public PropertyLabel PropertyLabel
        {
            get { return _propertyLabel; }
            set { _propertyLabel = value; }
        }

        /// <summary>
        /// Pas d'erreur à montrer sur une étiquette.
        /// </summary>
        public ErrorProvider ErrorProvider
        {
            get { return null; }
        }

        public void resetProperties()
        {
            if (string.IsNullOrEmpty(BoundProperty) || BoundType == null) return;
            new PropertyAttributesManager(this).SetProperties();
        }
        #endregion
    }
}
