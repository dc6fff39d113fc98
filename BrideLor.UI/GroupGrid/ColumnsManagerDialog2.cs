/*
 * Dialog around a ColumnsSelector2. Each button forwards to a selector method for checking,
 * unchecking, moving or resetting columns, and DataGridView passes straight through to the
 * selector.
 */
using System;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGrid
{
    public partial class ColumnsManagerDialog2 : DevComponents.DotNetBar.Office2007Form
    {
        public ColumnsManagerDialog2()
        {
            InitializeComponent();
        }

        public GroupGridView DataGridView
        { get { return this.columnsSelector1.DataGridView; } set { this.columnsSelector1.DataGridView = value; } }
                                
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;    
            }
        }

        private void btn_CheckAll_Click(object sender, EventArgs e)
        {
            this.columnsSelector1.CheckAll();
        }

        private void btn_UnCheckAll_Click(object sender, EventArgs e)
        {
            this.columnsSelector1.UnCheckAll();
        }

        private void btnReinit_Click(object sender, EventArgs e)
        {
            // Resetting needs a Yes from the question box; any other answer leaves the columns as
            // they are.
            DialogResult ret = MessageBoxGh.Show("Voulez-vous vraiment réinitialiser la configuration des colonnes ?", MessageBoxGh.DialogTypes.Question);
            if (ret == DialogResult.Yes)
            {
                this.DataGridView.RestoreDefaultColumnsConfig();
                // The same grid is assigned to the selector again, so its setter runs with the
                // configuration just restored.
                this.columnsSelector1.DataGridView = this.DataGridView;
            }
        }

        private void btn_up_Click(object sender, EventArgs e)
        {
           // Up and down act on whichever column is currently selected in the selector.
           this.columnsSelector1.AscendSelectedColumn();
        }

        private void btn_down_Click(object sender, EventArgs e)
        {
            this.columnsSelector1.DescendSelectedColumn();
        }
    }
}
