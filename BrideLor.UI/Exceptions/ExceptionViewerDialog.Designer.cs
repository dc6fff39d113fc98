namespace BrideLor.UI.Exceptions
{
    partial class ExceptionViewerDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Composants

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionViewerDialog));
            this.lblMessage = new DevComponents.DotNetBar.LabelX();
            this.picError = new System.Windows.Forms.PictureBox();
            this.exceptionViewer = new ExceptionViewerCtrl();
            this.panelExGh1 = new BrideLor.UI.Controls.PanelExGh();
            ((System.ComponentModel.ISupportInitialize)(this.picError)).BeginInit();
            this.panelExGh1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(69, 13);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(497, 50);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Une erreur applicative non gérée est survenue.";
            this.lblMessage.WordWrap = true;
            // 
            // picError
            // 
            this.picError.Location = new System.Drawing.Point(13, 13);
            this.picError.Name = "picError";
            this.picError.Size = new System.Drawing.Size(50, 50);
            this.picError.TabIndex = 2;
            this.picError.TabStop = false;
            // 
            // exceptionViewer
            // 
            this.exceptionViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exceptionViewer.Exception = null;
            this.exceptionViewer.Location = new System.Drawing.Point(3, 3);
            this.exceptionViewer.Name = "exceptionViewer";
            this.exceptionViewer.Size = new System.Drawing.Size(548, 288);
            this.exceptionViewer.TabIndex = 0;
            // 
            // panelExGh1
            // 
            this.panelExGh1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelExGh1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExGh1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExGh1.Controls.Add(this.exceptionViewer);
            this.panelExGh1.Location = new System.Drawing.Point(12, 70);
            this.panelExGh1.Name = "panelExGh1";
            this.panelExGh1.Padding = new System.Windows.Forms.Padding(3);
            this.panelExGh1.Size = new System.Drawing.Size(554, 294);
            this.panelExGh1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExGh1.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.panelExGh1.Style.BackColor2.Color = System.Drawing.Color.Transparent;
            this.panelExGh1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelExGh1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExGh1.Style.CornerDiameter = 3;
            this.panelExGh1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.panelExGh1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExGh1.Style.GradientAngle = 90;
            this.panelExGh1.TabIndex = 3;
            this.panelExGh1.Transparent = true;
            // 
            // ExceptionViewerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 376);
            this.Controls.Add(this.panelExGh1);
            this.Controls.Add(this.picError);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionViewerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Erreur applicative non gérée";
            ((System.ComponentModel.ISupportInitialize)(this.picError)).EndInit();
            this.panelExGh1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ExceptionViewerCtrl exceptionViewer;
        private DevComponents.DotNetBar.LabelX lblMessage;
        private System.Windows.Forms.PictureBox picError;
        private BrideLor.UI.Controls.PanelExGh panelExGh1;
    }
}
