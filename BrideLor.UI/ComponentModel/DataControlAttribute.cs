using System;

namespace BrideLor.UI.ComponentModel
{
    /// <summary>
    /// Marque une propriété dont la saisie est obligatoire ; le PropertyAttributesManager le
    /// reporte sur Mandatory du contrôle lié.
    /// </summary>
    public class DataControlAttribute : Attribute
    {
        private bool _mandatory;
        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }

        public DataControlAttribute(bool mandatory)
        {
            _mandatory = mandatory;
        }
    }
}
