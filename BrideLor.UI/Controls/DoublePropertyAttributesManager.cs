/*
 * Configures a DoubleInputGh from a property's DoubleControlAttribute, through the
 * setCustomAttributes hook of its base manager.
 */
using System.Reflection;

namespace BrideLor.UI.Controls
{
    public class DoublePropertyAttributesManager : PropertyAttributesManager
    {

        public DoublePropertyAttributesManager(DoubleInputGh doubleInput) :
            base(doubleInput)
        {
        }
        protected override void setCustomAttributes(PropertyInfo property)
        {
            // Only attributes declared directly on the property count, and only the first one is
            // used. Without one, the control keeps its bounds, default and format.
            object[] attrs = property.GetCustomAttributes(typeof(ComponentModel.DoubleControlAttribute), false);
            if (attrs.Length > 0)
            {
                ComponentModel.DoubleControlAttribute attr = attrs[0] as ComponentModel.DoubleControlAttribute;
                DoubleInputGh doubleControl = this._pridevelControl as DoubleInputGh;
                doubleControl.MinValue = attr.MinValue;
                doubleControl.MaxValue = attr.MaxValue;
                doubleControl.DefaultValue = attr.DefaultValue;
                doubleControl.DisplayFormat = attr.DisplayFormat;
                
            }
        }
    }
}
