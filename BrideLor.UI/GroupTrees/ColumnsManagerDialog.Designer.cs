namespace BrideLor.UI.GroupTrees
{
    partial class ColumnsManagerDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_down = new DevComponents.DotNetBar.ButtonX();
            this.btn_up = new DevComponents.DotNetBar.ButtonX();
            this.btn_CheckAll = new DevComponents.DotNetBar.ButtonX();
            this.btn_OK = new DevComponents.DotNetBar.ButtonX();
            this.columnsSelector1 = new BrideLor.UI.GroupTrees.ColumnsSelector();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_down);
            this.panel1.Controls.Add(this.btn_up);
            this.panel1.Controls.Add(this.btn_CheckAll);
            this.panel1.Controls.Add(this.btn_OK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 386);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(573, 32);
            this.panel1.TabIndex = 1;
            // 
            // btn_down
            // 
            this.btn_down.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_down.Image = BrideLor.UI.Properties.Resources.Bas;
            this.btn_down.Location = new System.Drawing.Point(43, 4);
            this.btn_down.Name = "btn_down";
            this.btn_down.Size = new System.Drawing.Size(33, 24);
            this.btn_down.TabIndex = 3;
            this.btn_down.Text = "Bas";
            this.btn_down.Click += new System.EventHandler(this.btn_down_Click);
            // 
            // btn_up
            // 
            this.btn_up.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_up.Image = BrideLor.UI.Properties.Resources.Haut;
            this.btn_up.Location = new System.Drawing.Point(4, 4);
            this.btn_up.Name = "btn_up";
            this.btn_up.Size = new System.Drawing.Size(33, 24);
            this.btn_up.TabIndex = 2;
            this.btn_up.Text = "Haut";
            this.btn_up.Click += new System.EventHandler(this.btn_up_Click);
            // 
            // btn_CheckAll
            // 
            this.btn_CheckAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_CheckAll.Image = BrideLor.UI.Properties.Resources.ListCheckAll16;
            this.btn_CheckAll.Location = new System.Drawing.Point(82, 4);
            this.btn_CheckAll.Name = "btn_CheckAll";
            this.btn_CheckAll.Size = new System.Drawing.Size(120, 24);
            this.btn_CheckAll.TabIndex = 4;
            this.btn_CheckAll.Text = "Tout sélectionner";
            this.btn_CheckAll.Click += new System.EventHandler(this.btn_CheckAll_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(483, 4);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(87, 24);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            // 
            // columnsSelector1
            // 
            this.columnsSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsSelector1.Location = new System.Drawing.Point(0, 0);
            this.columnsSelector1.Name = "columnsSelector1";
            this.columnsSelector1.Size = new System.Drawing.Size(573, 386);
            this.columnsSelector1.TabIndex = 1;
            // 
            // ColumnsManagerDialog
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 418);
            this.Controls.Add(this.columnsSelector1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnsManagerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modifier la hiérarchie";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX btn_OK;
        private BrideLor.UI.GroupTrees.ColumnsSelector columnsSelector1;
        private DevComponents.DotNetBar.ButtonX btn_CheckAll;
        private DevComponents.DotNetBar.ButtonX btn_up;
        private DevComponents.DotNetBar.ButtonX btn_down;
    }
}
