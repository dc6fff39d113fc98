namespace BrideLor.UI.Forms
{
    partial class FormBase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
            this.CustomButtonsPanel = new System.Windows.Forms.Panel();
            this.panelOkCancel = new System.Windows.Forms.Panel();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Annuler = new DevComponents.DotNetBar.ButtonX();
            this.pnlButtonsBottom = new System.Windows.Forms.Panel();
            this.panelOkCancel.SuspendLayout();
            this.pnlButtonsBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // CustomButtonsPanel
            //
            this.CustomButtonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this.CustomButtonsPanel.Name = "CustomButtonsPanel";
            this.CustomButtonsPanel.Padding = new System.Windows.Forms.Padding(0, 8, 3, 0);
            this.CustomButtonsPanel.Size = new System.Drawing.Size(277, 46);
            this.CustomButtonsPanel.TabIndex = 99;
            //
            // panelOkCancel
            //
            this.panelOkCancel.Controls.Add(this.btn_Ok);
            this.panelOkCancel.Controls.Add(this.btn_Annuler);
            this.panelOkCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelOkCancel.Location = new System.Drawing.Point(277, 0);
            this.panelOkCancel.Name = "panelOkCancel";
            this.panelOkCancel.Padding = new System.Windows.Forms.Padding(0, 8, 15, 0);
            this.panelOkCancel.Size = new System.Drawing.Size(200, 46);
            this.panelOkCancel.TabIndex = 3;
            //
            // btn_Ok
            //
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Ok.Location = new System.Drawing.Point(1, 11);
            this.btn_Ok.MaximumSize = new System.Drawing.Size(90, 25);
            this.btn_Ok.MinimumSize = new System.Drawing.Size(90, 25);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(90, 25);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "Ok";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            //
            // btn_Annuler
            //
            this.btn_Annuler.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Annuler.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Annuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Annuler.Location = new System.Drawing.Point(97, 11);
            this.btn_Annuler.MaximumSize = new System.Drawing.Size(90, 25);
            this.btn_Annuler.MinimumSize = new System.Drawing.Size(90, 25);
            this.btn_Annuler.Name = "btn_Annuler";
            this.btn_Annuler.Size = new System.Drawing.Size(90, 25);
            this.btn_Annuler.TabIndex = 2;
            this.btn_Annuler.Text = "Annuler";
            this.btn_Annuler.Click += new System.EventHandler(this.btn_Annuler_Click);
            //
            // pnlButtonsBottom
            //
            this.pnlButtonsBottom.Controls.Add(this.CustomButtonsPanel);
            this.pnlButtonsBottom.Controls.Add(this.panelOkCancel);
            this.pnlButtonsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonsBottom.Location = new System.Drawing.Point(0, 298);
            this.pnlButtonsBottom.Name = "pnlButtonsBottom";
            this.pnlButtonsBottom.Size = new System.Drawing.Size(477, 46);
            this.pnlButtonsBottom.TabIndex = 4;
            //
            // FormBase
            //
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Annuler;
            this.ClientSize = new System.Drawing.Size(477, 344);
            this.Controls.Add(this.pnlButtonsBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Formulaire applicatif";
            this.Load += new System.EventHandler(this.FormBase_Load);
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.FormBase_ControlAdded);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBase_FormClosed);
            this.panelOkCancel.ResumeLayout(false);
            this.pnlButtonsBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.ButtonX btn_Annuler;
        private System.Windows.Forms.Panel panelOkCancel;
        public System.Windows.Forms.Panel CustomButtonsPanel;
        private System.Windows.Forms.Panel pnlButtonsBottom;
    }
}
