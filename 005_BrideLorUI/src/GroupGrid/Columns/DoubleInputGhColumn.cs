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
}
