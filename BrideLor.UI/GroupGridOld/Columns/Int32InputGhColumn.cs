/*
 * Defines a grid column whose cells are Int32InputGhCell. It tints the cells light blue while the
 * owning grid is editable. It follows the grid's ReadOnlyChanged event so the tint matches the
 * grid's current state.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Int32InputGhCell = BrideLor.UI.GroupGrid.Columns.Int32InputGhCell;

namespace BrideLor.UI.GroupGridOld.Columns {
    public class Int32InputGhColumn:DataGridViewColumn {
        public Int32InputGhColumn(): base(new Int32InputGhCell() ) {
            this.ReadOnly = false;
        }

        // Grid whose ReadOnlyChanged is subscribed.
        private DataGridView _grille;

        /// <summary>
        /// Runs when the column is added to, moved between or removed from grids.
        /// </summary>
        protected override void OnDataGridViewChanged() {
            base.OnDataGridViewChanged();
            // The grid the column leaves is unsubscribed, so it neither keeps the column nor
            // updates it.
            if (_grille != null) {
                _grille.ReadOnlyChanged -= new EventHandler(DataGridView_ReadOnlyChanged);
            }
            // Recorded so the next grid change can unsubscribe it.
            _grille = this.DataGridView;
            if (this.DataGridView != null) {
                this.DataGridView.ReadOnlyChanged += new EventHandler(DataGridView_ReadOnlyChanged);
                updateEditableAppearance();
            }
        }

        private void updateEditableAppearance() {
            if (this.DataGridView != null) {
                // An editable grid gives light blue cells; a read-only grid gets back the grid's
                // own default background.
                this.DefaultCellStyle.BackColor = (this.DataGridView.ReadOnly) ? this.DataGridView.DefaultCellStyle.BackColor : System.Drawing.Color.LightBlue;
            }
        }

        private void DataGridView_ReadOnlyChanged(object sender, EventArgs e) {
            updateEditableAppearance();
        }

        public override DataGridViewCell CellTemplate {
            get {
                return base.CellTemplate;
            }
            set {
                // Takes only an Int32InputGhCell or a subclass of it; null is allowed.
                if ((value != null) && !typeof(Int32InputGhCell).IsAssignableFrom(value.GetType())) {
                    throw new System.InvalidCastException("Le modèle de cellule doit être de type Int32InputGh");
                }
                base.CellTemplate = value;
            }
        }
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
