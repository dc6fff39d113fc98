namespace BrideLor.UI.SplitterGh
{
    partial class SplitterGh
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.SuspendLayout();
            // 
            // SplitterGh
            // 
            this.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.Size = new System.Drawing.Size(8, 3);
            this.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.ParentChanged += new System.EventHandler(this.SplitterGh_ParentChanged);
            this.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.SplitterGh_ExpandedChanged);
            this.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitterGh_SplitterMoved);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
