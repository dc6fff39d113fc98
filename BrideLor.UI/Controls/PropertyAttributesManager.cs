using System.ComponentModel;
using BrideLor.UI.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Cette classe gère l'utilisation de diverses informations annotant des propriétés métiers
    /// pour les appliquer au contrôle axionné
    /// </summary>
    public class PropertyAttributesManager
    {
        /// <summary>
        /// Constructeur (initialisation des champs et établissement des liaisons)
        /// </summary>
        public PropertyAttributesManager(IDataBindingControl pridevelControl)
        {
            _pridevelControl = pridevelControl;
        }

        protected IDataBindingControl _pridevelControl = null;

        /// <summary>
        /// Applique les informations liées à la propriété métier
        /// </summary>
        public void SetProperties()
        {
            // Both the property name and the type must be set. If either is null, nothing is
            // applied and the control keeps its current settings.
            if (_pridevelControl.BoundProperty != null && _pridevelControl.BoundType != null)
            {
                PropertyInfo property = _pridevelControl.BoundType.GetProperty(_pridevelControl.BoundProperty);

                if (property != null)
                {
                    // Obtient les informations du DisplayNameAttribute
                    object[] attribs = property.GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    if (attribs.Length > 0)
                    {
                        // Affiche l'intitulé automatique à l'écran
                        DisplayNameAttribute displayName = attribs[0] as DisplayNameAttribute;
                        // DisplayName is set here even when there is no label control. FormBase
                        // uses it as the field name in the change log.
                        _pridevelControl.DisplayName = displayName.DisplayName;

                        if (_pridevelControl.PropertyLabel != null)
                        {
                            _pridevelControl.PropertyLabel.Text = _pridevelControl.DisplayName;
                        }
                    }

                    // Obtient les informations du DescriptionAttribute
                    attribs = property.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attribs.Length > 0)
                    {
                        // Affiche la description automatique en infobulle
                        DescriptionAttribute description = attribs[0] as DescriptionAttribute;
                        _pridevelControl.Description = description.Description;

                        if (_pridevelControl.PropertyLabel != null)
                        {
                            _pridevelControl.PropertyLabel.ToolTipText = _pridevelControl.Description;
                        }
                    }

                    // Obtient les informations du ReadOnlyAttribute
                    attribs = property.GetCustomAttributes(typeof(ReadOnlyAttribute), false);
                    if (attribs.Length > 0)
                    {
                        // Bloque les champs si en lecture seule
                        ReadOnlyAttribute readOnly = attribs[0] as ReadOnlyAttribute;
                        // This is applied only when the attribute is present. Without it, the
                        // control's existing ReadOnly value is kept.
                        _pridevelControl.ReadOnly = readOnly.IsReadOnly;
                    }

                    // Obtient les informations du DataControlAttribute
                    attribs = property.GetCustomAttributes(typeof(DataControlAttribute), false);
                    if (attribs.Length > 0)
                    {
                        // Rend obligatoire le renseignement du champs
                        DataControlAttribute refAttrib = attribs[0] as DataControlAttribute;
                        _pridevelControl.Mandatory = refAttrib.Mandatory;
                    }

                    // Attributs spécifiques
                    setCustomAttributes(property);
                }
            }

        }

        /// <summary>
        /// The base implementation does nothing. Subclasses use this to handle attributes specific
        /// to a control.
        /// </summary>
        protected virtual void setCustomAttributes(PropertyInfo property)
        {
        }
    }
}
