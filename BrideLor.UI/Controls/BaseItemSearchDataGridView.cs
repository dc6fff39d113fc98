using System.Windows.Forms;
using BrideLor.UI.GroupGrid;

namespace BrideLor.UI.Controls
{
    public class BaseItemSearchDataGridView : DevComponents.DotNetBar.Controls.DataGridViewX
    {
        private System.ComponentModel.IContainer components = null;

        public BaseItemSearchDataGridView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding to the container ties this grid's disposal to the container's.
        /// </summary>
        public BaseItemSearchDataGridView(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// 
        /// HACK: Non désection des cellule : Hack les clause part de FullRowSelect
        /// 
        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            // base.OnCellMouseLeave is never called, on either path of this loop, so the default
            // cell-leave handling and the CellMouseLeave event do not run for this grid.
            for (Control c = this; c != null; c = c.Parent)
                if (c.Disposing)
                    return;
        }


    }
}
