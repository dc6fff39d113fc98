using System.ComponentModel;

using DevComponents.DotNetBar.SuperGrid;

namespace BrideLor.UI.GroupGrid.Columns
{
    /// <summary>
    /// Grid column whose cells are DoubleInputGhCell for numeric input.
    /// </summary>
    public class DoubleInputGhColumn : GroupGridEditableColumn<DoubleInputGhCell>
    {
        public DoubleInputGhColumn()
            : base()
        {
        }

        /// <summary>
        /// Disposes the components container only when disposing is true, then the base column.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Composants

        private System.ComponentModel.IContainer components = null;

        #endregion
    }

    /// <summary>
    /// Cellule numérique : s'édite dans une DoubleInputGhGridEditingControl qui écrit dans l'objet ;
    /// la valeur rendue par l'éditeur est du texte.
    /// </summary>
    public class DoubleInputGhCell : System.Windows.Forms.DataGridViewTextBoxCell
    {
        public override System.Type EditType
        {
            get { return typeof(DoubleInputGhGridEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Sous Mono, celle de DataGridViewTextBoxCell met sa propre zone de texte à la place de l'éditeur d'EditType.
            if (System.Type.GetType("Mono.Runtime") == null) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        public override System.Type ValueType
        {
            get { return typeof(string); }
        }
    }
}
