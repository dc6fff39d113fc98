/*
 * Copies the DateTimeStyle from a DateTimeControlAttribute on a bound property onto the date-time
 * input control held by the base manager, as its override of setCustomAttributes.
 */
using BrideLor.UI.ComponentModel;
using BrideLor.UI.Controls;

namespace BrideLor.UI.Controls
{
    public class DateTimePropertyAttributesManager : PropertyAttributesManager
    {
        public DateTimePropertyAttributesManager(DateTimeInputGh dateTimeInput)
            : base(dateTimeInput)
        {
        }
        protected override void setCustomAttributes(System.Reflection.PropertyInfo property)
        {
            //datetimecontrol
            object[] aarr = property.GetCustomAttributes(typeof(DateTimeControlAttribute), false);
            // Inherited attributes are not searched, and only the first match is used; with none,
            // the control keeps its current style.
            if (aarr.Length > 0)
            {
                DateTimeControlAttribute dateTimeControlAttribute = aarr[0] as DateTimeControlAttribute;
                DateTimeInputGh dtCtrl = _pridevelControl as DateTimeInputGh;
                dtCtrl.DateTimeStyle = dateTimeControlAttribute.DateTimeStyle;
            }
        }
    }
}
