using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Resources;

namespace BrideLor.UI.GroupGrid.Columns
{
    /// <summary>
    /// Editable grid column whose cells are EnumCell.
    /// </summary>
    public class EnumColumn : GroupGridEditableColumn<EnumCell>
    {
        public EnumColumn()
            : base()
        {
        }
    }
}
