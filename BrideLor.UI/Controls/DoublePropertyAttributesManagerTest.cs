/*
 * Configures a DoubleInputGh from the DoubleControlAttribute on a bound property.
 */
using System.Reflection;
using BrideLor.UI.ComponentModel;

namespace BrideLor.UI.Controls {
    public class DoublePropertyAttributesManagerTest : PropertyAttributesManager {
        public DoublePropertyAttributesManagerTest(DoubleInputGh doubleInput) : base(doubleInput) {

        }
        protected override void setCustomAttributes(PropertyInfo property) {
            // Only attributes declared on the property itself count; if there are several, the
            // first is used, and without one the control keeps its settings.
            object[] attributesInfo = property.GetCustomAttributes(typeof(DoubleControlAttribute), false);
            if (attributesInfo.Length>0) {
                DoubleControlAttribute ctrlInfo = attributesInfo[0] as DoubleControlAttribute;
                DoubleInputGh doubleInput = _pridevelControl as DoubleInputGh;
                doubleInput.MinValue = ctrlInfo.MinValue;
                doubleInput.MaxValue = ctrlInfo.MaxValue;
                doubleInput.DefaultValue = ctrlInfo.DefaultValue;
                doubleInput.DisplayFormat = ctrlInfo.DisplayFormat;               
            }
        }
    }
}
