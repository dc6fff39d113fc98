using System.Reflection;
using BrideLor.UI.ComponentModel;

namespace BrideLor.UI.Controls
{
    public class TextPropertyAttributesManager : PropertyAttributesManager
    {
        public TextPropertyAttributesManager(TextBoxGh textBox)
            : base(textBox)
        {
        }

        /// <summary>
        /// Applique le premier StringControlAttribute (longueurs et valeur par défaut) au TextBoxGh ;
        /// sans lui le contrôle garde ses réglages.
        /// </summary>
        protected override void setCustomAttributes(PropertyInfo property)
        {
            object[] attrs = property.GetCustomAttributes(typeof(StringControlAttribute), false);
            if (attrs.Length > 0)
            {
                StringControlAttribute attr = attrs[0] as StringControlAttribute;
                TextBoxGh textBox = _pridevelControl as TextBoxGh;
                textBox.MinLength = attr.MinLength;
                textBox.MaxLength = attr.MaxLength;
                textBox.DefaultValue = attr.DefaultValue;
            }
        }
    }
}
