namespace BrideLor.Pridevel.Connection.UI
{
    partial class AccessConnectionDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Test = new DevComponents.DotNetBar.ButtonX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.txt_PassWd = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.txt_User = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.txt_FilePath = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(276, 127);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(80, 29);
            this.btn_Cancel.TabIndex = 26;
            this.btn_Cancel.Text = "Annuler";
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Ok.Location = new System.Drawing.Point(181, 127);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(80, 29);
            this.btn_Ok.TabIndex = 25;
            this.btn_Ok.Text = "Ok";
            // 
            // btn_Test
            // 
            this.btn_Test.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Test.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Test.Location = new System.Drawing.Point(229, 89);
            this.btn_Test.Name = "btn_Test";
            this.btn_Test.Size = new System.Drawing.Size(127, 23);
            this.btn_Test.TabIndex = 24;
            this.btn_Test.Text = "Tester la connexion";
            this.btn_Test.Click += new System.EventHandler(this.btn_Test_Click);
            // 
            // labelX3
            // 
            this.labelX3.Location = new System.Drawing.Point(12, 63);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(95, 20);
            this.labelX3.TabIndex = 23;
            this.labelX3.Text = "Mot de passe";
            // 
            // txt_PassWd
            // 
            this.txt_PassWd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txt_PassWd.Border.Class = "TextBoxBorder";
            this.txt_PassWd.Location = new System.Drawing.Point(113, 63);
            this.txt_PassWd.Name = "txt_PassWd";
            this.txt_PassWd.Size = new System.Drawing.Size(243, 20);
            this.txt_PassWd.TabIndex = 22;
            this.txt_PassWd.UseSystemPasswordChar = true;
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(12, 37);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(95, 20);
            this.labelX2.TabIndex = 21;
            this.labelX2.Text = "Utilisateur";
            // 
            // txt_User
            // 
            this.txt_User.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txt_User.Border.Class = "TextBoxBorder";
            this.txt_User.Location = new System.Drawing.Point(113, 37);
            this.txt_User.Name = "txt_User";
            this.txt_User.Size = new System.Drawing.Size(243, 20);
            this.txt_User.TabIndex = 20;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 11);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(95, 20);
            this.labelX1.TabIndex = 19;
            this.labelX1.Text = "Chemin du fichier";
            // 
            // txt_FilePath
            // 
            this.txt_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txt_FilePath.Border.Class = "TextBoxBorder";
            this.txt_FilePath.ButtonCustom.Visible = true;
            this.txt_FilePath.Location = new System.Drawing.Point(113, 11);
            this.txt_FilePath.Name = "txt_FilePath";
            this.txt_FilePath.Size = new System.Drawing.Size(243, 20);
            this.txt_FilePath.TabIndex = 18;
            this.txt_FilePath.ButtonCustomClick += new System.EventHandler(this.txt_FilePath_ButtonCustomClick);
            // 
            // AccessConnectionDialog
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(368, 167);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Test);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.txt_PassWd);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.txt_User);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.txt_FilePath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccessConnectionDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connexion à la base Access";
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.ButtonX btn_Test;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_PassWd;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_User;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_FilePath;
    }
}
