/*
 * Sets the range and default of an integer input control from the IntegerControlAttribute on a
 * property. The constructor hands the control to the base class, and setCustomAttributes reads it
 * back through _pridevelControl and copies the attribute's limits onto it.
 */
using BrideLor.UI.ComponentModel;
using System.Reflection;

namespace BrideLor.UI.Controls
{
    public class IntegerPropertyAttributesManager : PropertyAttributesManager
    {
        public IntegerPropertyAttributesManager(IntegerInputGh integerInput)
            : base(integerInput)
        {

        }

        protected override void setCustomAttributes(PropertyInfo property)
        {
            object[] atts = property.GetCustomAttributes(typeof(IntegerControlAttribute), false);
            // Only the first attribute is used and inherited ones are not searched; a property
            // without the attribute leaves the control unchanged.
            if (atts.Length > 0)
            {
                IntegerControlAttribute att = atts[0] as IntegerControlAttribute;
                IntegerInputGh integerInput = _pridevelControl as IntegerInputGh;
                integerInput.MinValue = att.MinValue;
                integerInput.MaxValue = att.MaxValue;
                integerInput.DefaultValue = att.DefaultValue;
            }
        }
    }
}
