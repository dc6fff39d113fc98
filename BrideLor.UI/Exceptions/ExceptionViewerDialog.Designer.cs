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
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.exceptionViewerCtrl1 = new ExceptionViewerCtrl();
            this.panelExGh1 = new BrideLor.UI.Controls.PanelExGh();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelExGh1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(69, 13);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(497, 50);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "Une erreur applicative non gérée est survenue.";
            this.labelX1.WordWrap = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(13, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(50, 50);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // exceptionViewerCtrl1
            // 
            this.exceptionViewerCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exceptionViewerCtrl1.Exception = null;
            this.exceptionViewerCtrl1.Location = new System.Drawing.Point(3, 3);
            this.exceptionViewerCtrl1.Name = "exceptionViewerCtrl1";
            this.exceptionViewerCtrl1.Size = new System.Drawing.Size(548, 288);
            this.exceptionViewerCtrl1.TabIndex = 0;
            // 
            // panelExGh1
            // 
            this.panelExGh1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelExGh1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExGh1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExGh1.Controls.Add(this.exceptionViewerCtrl1);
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
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelX1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionViewerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Erreur applicative non gérée";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelExGh1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ExceptionViewerCtrl exceptionViewerCtrl1;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private BrideLor.UI.Controls.PanelExGh panelExGh1;
    }
}
