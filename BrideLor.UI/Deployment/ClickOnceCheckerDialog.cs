/*
 * A small form that starts a ClickOnce update check as soon as it is constructed and shows
 * progress in its label and progress bar. Check subscribes to the current deployment's events and
 * starts an asynchronous check. When that finishes, the form either starts UpdateAsync or closes
 * with OK. Update progress uses the same controls. A successful update sets Abort and restarts the
 * application, while a cancelled or failed one shows a message and sets OK. When the application
 * is not network deployed, the form closes with OK as soon as it is shown.
 */
using System.Windows.Forms;
using System.Deployment.Application;
using System.ComponentModel;
using System.Drawing;

namespace BrideLor.UI.Deployment
{
    public class ClickOnceCheckerDialog : Form
    {
        private ProgressBar progressBar;
        private Label lblStatus;
        private PictureBox picLogo;
        private Panel panel1;
        /// <summary>
        /// The designer title, captured in the constructor, so that AppName always builds on it
        /// instead of on a title that was already prefixed.
        /// </summary>
        private string _title = null;
        private string _appName;

        /// <summary>
        /// Set only when the application is network deployed; it is the source of every update
        /// event handled below.
        /// </summary>
        private ApplicationDeployment applicationDeployment;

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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 67);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(494, 23);
            this.progressBar.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(48, 0);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(100, 0, 3, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblStatus.Size = new System.Drawing.Size(446, 48);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Veuillez patienter pendant que l\'application recherche des mises à jour...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picLogo
            // 
            this.picLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(48, 48);
            this.picLogo.TabIndex = 2;
            this.picLogo.TabStop = false;
            this.picLogo.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.picLogo);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(494, 48);
            this.panel1.TabIndex = 3;
            // 
            // ClickOnceCheckerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 102);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClickOnceCheckerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Recherche de mise à jour";
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public ClickOnceCheckerDialog()
        {
            InitializeComponent();
            // Read before anything changes Text, so _title keeps the designer's title.
            _title = Text;
            StartPosition = FormStartPosition.CenterScreen;

            // Check runs inside the constructor, so the asynchronous check may already be running
            // before the caller sets AppLogo or AppName or shows the form.
            Check();
        }


        /// <summary>
        /// Le Logo de l'application vu par le dialogue
        /// </summary>
        public System.Drawing.Image AppLogo
        {
            set
            {
                picLogo.Image = value;
                // Both controls are docked (logo left, label fill), so hiding the logo when it is
                // null lets the status label take the whole panel.
                picLogo.Visible = (picLogo.Image != null);
            }
            get { return picLogo.Image; }
        }

        /// <summary>
        /// le nom de l'application dans la barre de titre
        /// </summary>
        public string AppName
        {
            set
            {
                _appName = value;

                // Example: AppName "Foo" gives "Foo - " followed by the captured title. Null or
                // empty puts the plain title back.
                if (!string.IsNullOrEmpty(_appName))
                {
                    Text = string.Format("{0} - {1}", _appName, _title);
                }
                else
                {
                    Text = string.Format("{0}", _title);
                }
            }
            get { return _appName; }
        }



        public void Check()
        {
            // Only a network-deployed application starts a check. Otherwise there is nothing to
            // check, and the dialog closes with OK once shown.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                applicationDeployment = ApplicationDeployment.CurrentDeployment;
                // All handlers are attached before CheckForUpdateAsync, so no progress or
                // completion event can arrive unhandled.
                applicationDeployment.CheckForUpdateCompleted += new CheckForUpdateCompletedEventHandler(ad_CheckForUpdateCompleted);
                applicationDeployment.CheckForUpdateProgressChanged += new DeploymentProgressChangedEventHandler(ad_CheckForUpdateProgressChanged);
                applicationDeployment.DownloadFileGroupCompleted += new DownloadFileGroupCompletedEventHandler(ad_DownloadFileGroupCompleted);
                applicationDeployment.DownloadFileGroupProgressChanged += new DeploymentProgressChangedEventHandler(ad_DownloadFileGroupProgressChanged);
                applicationDeployment.UpdateCompleted += new AsyncCompletedEventHandler(ad_UpdateCompleted);
                applicationDeployment.UpdateProgressChanged += new DeploymentProgressChangedEventHandler(ad_UpdateProgressChanged);

                lblStatus.Text = "Veuillez patienter pendant la vérification des mises à jour";

                // The bar is reset to an empty, determinate state before the first progress
                // report.
                progressBar.Style = ProgressBarStyle.Blocks;
                progressBar.Value = 0;
                applicationDeployment.CheckForUpdateAsync();
            }
            else
            {
                // Closing is attached to Shown because Check runs from the constructor, before the
                // form exists on screen. The form therefore opens and closes at once with OK.
                Shown += delegate { DialogResult = DialogResult.OK; Close(); };
            }
        }

        /// <summary>
        /// Traduit en français l'état de progression du framework.
        /// </summary>
        string toFrenchString(DeploymentProgressState state)
        {
            string r = string.Empty;
            // Three download states get their own message; every other state falls back to a
            // generic "update in progress" text.
            switch (state)
            {
                case DeploymentProgressState.DownloadingApplicationFiles:
                    r = "Téléchargement de fichiers d'application en cours";
                    break;
                case DeploymentProgressState.DownloadingApplicationInformation:
                    r = "Recherche de mise à jour en cours (application)";
                    break;
                case DeploymentProgressState.DownloadingDeploymentInformation:
                    r = "Recherche de mise à jour en cours (déploiement)";
                    break;
                default:
                    r = "Mise à jour en cours...";
                    break;
            }
            return r;
        }

        void ad_CheckForUpdateProgressChanged(object sender, DeploymentProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            // Bytes are shown as whole kilobytes by integer division. For example, 1536000 of
            // 3072000 bytes shows as 1500/3000ko on a second line under the state text.
            lblStatus.Text = string.Format("{0}\r\n{1}/{2}ko", toFrenchString(e.State), e.BytesCompleted / 1024, e.BytesTotal / 1024);
        }

        void ad_CheckForUpdateCompleted(object sender, CheckForUpdateCompletedEventArgs e)
        {
            // A failed or cancelled check has no UpdateAvailable to read (it throws); it ends with
            // OK like "no update".
            if (e.Error == null && !e.Cancelled && e.UpdateAvailable)
            {
                // From here, progress and the result come through ad_UpdateProgressChanged and
                // ad_UpdateCompleted.
                applicationDeployment.UpdateAsync();
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void ad_UpdateProgressChanged(object sender, DeploymentProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            lblStatus.Text = string.Format("{0}\r\n{1}/{2}ko", toFrenchString(e.State), e.BytesCompleted / 1024, e.BytesTotal / 1024);
        }

        void ad_UpdateCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Cancelled is checked before Error. Both paths leave their message in the label,
            // empty the bar and set OK, which closes the form when it is shown modally.
            if (e.Cancelled)
            {
                lblStatus.Text = "Opération annulée par l'utilisateur";
                progressBar.Value = 0;
                DialogResult = DialogResult.OK;
                return;
            }
            if (e.Error != null)
            {
                lblStatus.Text = string.Format("Une erreur non gérée est survenue : {0}", e.Error);
                progressBar.Value = 0;
                DialogResult = DialogResult.OK;
                return;
            }
            lblStatus.Text = string.Format("Opération terminée : L'application va maintenant redémarrer.");
            progressBar.Value = 100;
            System.Threading.Thread.Sleep(1000);
            // Abort is the only result that tells the caller a restart is under way; every other
            // path ends with OK.
            DialogResult = DialogResult.Abort;
            System.Windows.Forms.Application.Restart();
        }

        void ad_DownloadFileGroupProgressChanged(object sender, DeploymentProgressChangedEventArgs e)
        {

        }

        void ad_DownloadFileGroupCompleted(object sender, DownloadFileGroupCompletedEventArgs e)
        {

        }
    }
}
