using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BrideLor.UI.GroupTrees
{
    /// <summary>
    /// Dialogue de choix et d'ordre des niveaux de regroupement d'un GroupTreeView.
    /// </summary>
    internal partial class ColumnsManagerDialog : Office2007Form
    {
        public ColumnsManagerDialog()
        {
            InitializeComponent();
        }

        public GroupTreeView TreeView
        {
            get { return columnsSelector1.TreeView; }
            set { columnsSelector1.TreeView = value; }
        }

        /// <summary>
        /// Propriétés cochées, dans l'ordre de la liste.
        /// </summary>
        public string[] SelectedProperties
        {
            get { return columnsSelector1.SelectedProperties; }
        }

        private void btn_CheckAll_Click(object sender, EventArgs e)
        {
            columnsSelector1.CheckAll();
        }

        private void btn_up_Click(object sender, EventArgs e)
        {
            columnsSelector1.MoveSelectedUp();
        }

        private void btn_down_Click(object sender, EventArgs e)
        {
            columnsSelector1.MoveSelectedDown();
        }
    }
}
