/*
 * Dialog around a column selector for a GroupGridView. The DataGridView property passes straight
 * through to the selector, and each bottom-panel button calls one selector method. The reset
 * button asks for confirmation first. The close button only returns OK, so the edits made in the
 * selector are the only changes the dialog makes.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BrideLor.UI.GroupGridOld
{
    internal partial class ColumnsManagerDialog : Office2007Form
    {
        public ColumnsManagerDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the selector's grid. Nothing is stored on the dialog itself.
        /// </summary>
        internal GroupGrid.GroupGridView DataGridView
        {
            get
            {
                return columnsSelector1.DataGridView;
            }
            set
            {
                columnsSelector1.DataGridView = value;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void btn_CheckAll_Click(object sender, EventArgs e)
        {
            columnsSelector1.CheckAll();
        }

        private void btn_UnCheckAll_Click(object sender, EventArgs e)
        {
            columnsSelector1.UnCheckAll();
        }

        /// <summary>
        /// A reset happens only on a Yes answer. The grid's default column configuration is
        /// restored first, and only then is the grid handed to the selector again, so the selector
        /// is given the grid in its restored state.
        /// </summary>
        private void btnReinit_Click(object sender, EventArgs e)
        {
            if (MessageBoxGh.Show("Voulez-vous vraiment réinitialiser la configuration des colonnes ?", MessageBoxGh.DialogTypes.Question) == DialogResult.Yes)
            {
                DataGridView.RestoreDefaultColumnsConfig();
                columnsSelector1.DataGridView = DataGridView;
            }
        }

        private void btn_up_Click(object sender, EventArgs e)
        {
            columnsSelector1.AscendSelectedColumn();
        }

        private void btn_down_Click(object sender, EventArgs e)
        {
            columnsSelector1.DescendSelectedColumn();
        }
    }
}
