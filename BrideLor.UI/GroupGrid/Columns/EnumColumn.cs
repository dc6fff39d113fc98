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

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Sous Mono, celle de DataGridViewTextBoxCell met sa propre zone de texte à la place de l'éditeur d'EditType.
            if (System.Type.GetType("Mono.Runtime") == null) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }
    }
}
