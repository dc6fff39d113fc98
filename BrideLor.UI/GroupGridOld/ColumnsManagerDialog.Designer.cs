namespace BrideLor.UI.GroupGridOld
{
    partial class ColumnsManagerDialog
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_down = new DevComponents.DotNetBar.ButtonX();
            this.btn_up = new DevComponents.DotNetBar.ButtonX();
            this.btnReinit = new DevComponents.DotNetBar.ButtonX();
            this.btn_UnCheckAll = new DevComponents.DotNetBar.ButtonX();
            this.btn_CheckAll = new DevComponents.DotNetBar.ButtonX();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.columnsSelector1 = new ColumnsSelector();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_down);
            this.panel1.Controls.Add(this.btn_up);
            this.panel1.Controls.Add(this.btnReinit);
            this.panel1.Controls.Add(this.btn_UnCheckAll);
            this.panel1.Controls.Add(this.btn_CheckAll);
            this.panel1.Controls.Add(this.buttonX1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 386);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(573, 32);
            this.panel1.TabIndex = 1;
            // 
            // btn_down
            // 
            this.btn_down.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_down.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_down.Image = BrideLor.UI.Properties.Resources.Bas;
            this.btn_down.Location = new System.Drawing.Point(43, 4);
            this.btn_down.Name = "btn_down";
            this.btn_down.Size = new System.Drawing.Size(33, 24);
            this.btn_down.TabIndex = 3;
            this.btn_down.Click += new System.EventHandler(this.btn_down_Click);
            // 
            // btn_up
            // 
            this.btn_up.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_up.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_up.Image = BrideLor.UI.Properties.Resources.Haut;
            this.btn_up.Location = new System.Drawing.Point(4, 4);
            this.btn_up.Name = "btn_up";
            this.btn_up.Size = new System.Drawing.Size(33, 24);
            this.btn_up.TabIndex = 2;
            this.btn_up.Click += new System.EventHandler(this.btn_up_Click);
            // 
            // btnReinit
            // 
            this.btnReinit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnReinit.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnReinit.Location = new System.Drawing.Point(369, 4);
            this.btnReinit.Name = "btnReinit";
            this.btnReinit.Size = new System.Drawing.Size(87, 24);
            this.btnReinit.TabIndex = 6;
            this.btnReinit.Text = "Réinitialiser";
            this.btnReinit.Click += new System.EventHandler(this.btnReinit_Click);
            // 
            // btn_UnCheckAll
            // 
            this.btn_UnCheckAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_UnCheckAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_UnCheckAll.Image = BrideLor.UI.Properties.Resources.ListUnCheckAll16;
            this.btn_UnCheckAll.Location = new System.Drawing.Point(208, 4);
            this.btn_UnCheckAll.Name = "btn_UnCheckAll";
            this.btn_UnCheckAll.Size = new System.Drawing.Size(134, 24);
            this.btn_UnCheckAll.TabIndex = 5;
            this.btn_UnCheckAll.Text = "Tout désélectionner";
            this.btn_UnCheckAll.Click += new System.EventHandler(this.btn_UnCheckAll_Click);
            // 
            // btn_CheckAll
            // 
            this.btn_CheckAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_CheckAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_CheckAll.Image = BrideLor.UI.Properties.Resources.ListCheckAll16;
            this.btn_CheckAll.Location = new System.Drawing.Point(82, 4);
            this.btn_CheckAll.Name = "btn_CheckAll";
            this.btn_CheckAll.Size = new System.Drawing.Size(120, 24);
            this.btn_CheckAll.TabIndex = 4;
            this.btn_CheckAll.Text = "Tout sélectionner";
            this.btn_CheckAll.Click += new System.EventHandler(this.btn_CheckAll_Click);
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonX1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonX1.Location = new System.Drawing.Point(483, 4);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(87, 24);
            this.buttonX1.TabIndex = 0;
            this.buttonX1.Text = "Fermer";
            // 
            // columnsSelector1
            // 
            this.columnsSelector1.DataGridView = null;
            this.columnsSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsSelector1.Location = new System.Drawing.Point(0, 0);
            this.columnsSelector1.Name = "columnsSelector1";
            this.columnsSelector1.Size = new System.Drawing.Size(573, 386);
            this.columnsSelector1.TabIndex = 1;
            // 
            // ColumnsManagerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 418);
            this.Controls.Add(this.columnsSelector1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(575, 375);
            this.Name = "ColumnsManagerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gestion des colonnes";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private ColumnsSelector columnsSelector1;
        private DevComponents.DotNetBar.ButtonX btn_CheckAll;
        private DevComponents.DotNetBar.ButtonX btn_UnCheckAll;
        private DevComponents.DotNetBar.ButtonX btnReinit;
        private DevComponents.DotNetBar.ButtonX btn_up;
        private DevComponents.DotNetBar.ButtonX btn_down;
    }
}
