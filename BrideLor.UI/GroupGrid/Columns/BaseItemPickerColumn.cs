/*
 * A group grid column whose editable cells are BaseItemPickerCell of the same picker type.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BrideLor.UI.GroupGrid.Columns {
    public class BaseItemPickerColumn<BaseItemPickerType> : GroupGridEditableColumn<BaseItemPickerCell<BaseItemPickerType>> {
        public BaseItemPickerColumn() {

        }
    }
}
