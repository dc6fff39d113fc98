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

    /// <summary>
    /// Cellule d'énumération : s'édite dans une EnumCellEditingControl qui écrit dans l'objet.
    /// </summary>
    public class EnumCell : DataGridViewTextBoxCell
    {
        public override System.Type EditType
        {
            get { return typeof(EnumCellEditingControl); }
        }
    }
}
