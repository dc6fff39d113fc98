using System.Windows.Forms;
using BrideLor.UI.GroupGrid;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class CheckBoxColumn : GroupGridEditableColumn<CheckBoxCell>
    {

        public CheckBoxColumn() : base()
        {
        }


        #region event handlers
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (DataGridView != null)
            {
                // Subscribes every time the column joins a grid. The handler is never removed, so
                // moving the column between grids or re-adding it leaves extra subscriptions.
                DataGridView.CellValueChanged += DataGridView_CellValueChanged;
            }
        }
        void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cell changes use row index -1 and have no bound row to refresh.
            if (e.RowIndex == -1)
                return;
            if (DataGridView != null) 
            {
                (DataGridView as GroupGridView).RefreshRow(e.RowIndex);
            }
        }

        #endregion
        protected override void updateEditableAppearance()
        {
        }
    }
}
