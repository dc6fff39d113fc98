using System.Windows.Forms;
using BrideLor.UI.GroupGrid;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class CheckBoxColumn : GroupGridEditableColumn<CheckBoxCell>
    {
        // Grid whose CellValueChanged the column listens to.
        private DataGridView _grille;

        public CheckBoxColumn() : base()
        {
        }


        #region event handlers
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // The previous grid's subscription is removed, so a column moved or re-added listens
            // to its current grid only, once.
            if (_grille != null) _grille.CellValueChanged -= DataGridView_CellValueChanged;
            _grille = DataGridView;
            if (DataGridView != null)
            {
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
