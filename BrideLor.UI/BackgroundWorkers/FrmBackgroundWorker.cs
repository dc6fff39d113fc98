/*
 * Shows a modal dialog while a BackgroundWorker runs, and shows that worker's progress. The
 * constructor stores the argument, turns on progress reporting and subscribes to the worker's
 * events. The worker is started only from the Shown handler, so its work begins after the dialog
 * is on screen. Progress reports update the bar, the percent label, the status text and, if asked,
 * an estimated finish time in the title. On completion the event args are stored for Error and
 * Result, the DialogResult is set from the outcome and the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace BrideLor.UI.BackgroundWorkers {
    public class FrmBackgroundWorker : DevComponents.DotNetBar.Office2007Form {
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBar;
        private DevComponents.DotNetBar.LabelX lblStatus;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        /// <summary>
        /// Owned by the caller; the constructor subscribes to its events and the Shown handler
        /// starts it.
        /// </summary>
        private BackgroundWorker _backgroundWorker = null;
        /// <summary>
        /// Null until the worker completes, so Error and Result return null before then.
        /// </summary>
        private RunWorkerCompletedEventArgs _completedArgs = null;
        private object _args = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Lookup table for colorToHexString; a nibble value 0 to 15 indexes its digit.
        /// </summary>
        private static readonly char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7',
                   '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
        private DevComponents.DotNetBar.Controls.ReflectionLabel lblPercent;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.Panel pnlProgressBar;
        private System.Windows.Forms.Panel pnlPercent;
        private String _hexForeColor;
        private DateTime _dateTimeStart;
        private string _origText;

        /// <summary>
        /// Hides the base ShowDialog, so the DialogResult is not returned here and is read from the
        /// form afterwards.
        /// </summary>
        public new void ShowDialog() {
            base.ShowDialog();
        }
        public void Start() {
            this.ShowDialog();
        }
        public FrmBackgroundWorker(BackgroundWorker backgroundWorker, object args) {
            InitializeComponent();
            // Setting CancelButton gave the button a Cancel result, which would close the dialog at
            // once; the button only asks for cancellation, and the dialog closes on completion.
            this.btnCancel.DialogResult = DialogResult.None;
            string preText = string.IsNullOrEmpty(Utils.ApplicationName) ? "" : Utils.ApplicationName + " - ";
            this.Text = preText + "Traitement en cours";
            _origText = this.Text; 
            
            _args = args;
            _backgroundWorker = backgroundWorker;
            this.btnCancel.Visible = _backgroundWorker.WorkerSupportsCancellation;
            // ReportProgress throws unless progress reporting is on, so it is forced on whatever
            // the caller set.
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
            _hexForeColor = colorToHexString(this.ForeColor);
            // The clock starts at construction, not when the worker starts, so the remaining-time
            // estimate includes the time before Shown.
            _dateTimeStart = System.DateTime.Now;

        }

        /// <summary>
        /// Writes R, G and B as two upper-case hex digits each, with no alpha; for example R=255,
        /// G=0, B=16 gives "FF0010".
        /// </summary>
        private static String colorToHexString(Color color) {
            byte[] bytes = new byte[3];
            bytes[0] = color.R;
            bytes[1] = color.G;
            bytes[2] = color.B;
            char[] chars = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++) {
                int b = bytes[i];
                chars[i * 2] = hexDigits[b >> 4];
                chars[i * 2 + 1] = hexDigits[b & 0xF];
            }
            return new string(chars);
        }

        private DevComponents.DotNetBar.eProgressItemType ProgressType {
            get { return progressBar.ProgressType; }
            // The percent panel is hidden in marquee mode, where there is no meaningful
            // percentage.
            set {
                progressBar.ProgressType = value;
                if (value == DevComponents.DotNetBar.eProgressItemType.Marquee) {
                    pnlPercent.Visible = false;
                }
                else {
                    pnlPercent.Visible = true;
                }
            }
        }

        public Exception Error {
            get {
                return _completedArgs != null ? _completedArgs.Error : null;
            }
        }

        public object Result {
            // RunWorkerCompletedEventArgs.Result throws when the work failed or was cancelled, so
            // read this only after an OK result.
            get {
                return _completedArgs != null ? _completedArgs.Result : null;
            }
        }

        bool compute = false;
        public bool ComputeShowRemainingTime
		{
            get { return compute; }
            set { compute = value; }
        }
        
        void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // A percentage from 0 to 100 drives the bar; any other value, such as -1, switches to
            // an indeterminate marquee.
            if (e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100) {
                if (ProgressType != DevComponents.DotNetBar.eProgressItemType.Standard) {
                    ProgressType = DevComponents.DotNetBar.eProgressItemType.Standard;
                }

                progressBar.Value = e.ProgressPercentage;

                lblPercent.Text= String.Format("<b><font size=\"+3\"><font color=\"#3563AD\">{0}%</font></font></b>", e.ProgressPercentage);
                
                DateTime dtFin = System.DateTime.Now;
                TimeSpan tsFin = dtFin.Subtract(_dateTimeStart);
                // The rate is percentage points per elapsed second; for example 25% after 10 s
                // gives 2.5, so (100 - 25) / 2.5 = 30 s remain, and the title shows "Fin : 30s".
                double nbPointsAvance = e.ProgressPercentage / tsFin.TotalSeconds;
                int secondsToEnd = (int)((100.0 - e.ProgressPercentage) / nbPointsAvance);
                DateTime dt=System.DateTime.Now.AddSeconds(secondsToEnd);
                if (ComputeShowRemainingTime) {
                    // 604800 seconds is seven days; estimates outside 0 to seven days are not
                    // shown, and the title keeps its last text.
                    if (secondsToEnd >= 0 && secondsToEnd < 604800) {
                        // Beyond a minute the clock time of the finish is shown, otherwise a count
                        // of seconds.
                        if ((secondsToEnd)>60)
                            this.Text = String.Format("{0} - Fin : {1}", _origText, dt.ToShortTimeString());
                        else
                            this.Text = String.Format("{0} - Fin : {1}s", _origText, secondsToEnd);
                    }
                }
            }
            else {
                if (ProgressType != DevComponents.DotNetBar.eProgressItemType.Marquee) {
                    ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
                }
            }
            
            // Convert.ToString turns a null UserState into an empty string, which clears the
            // status line.
            lblStatus.Text = Convert.ToString(e.UserState);
        }

        void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            _completedArgs = e;
            if (e.Cancelled) {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null) {
                // Abort marks a failure; the exception is available through Error.
                this.DialogResult = DialogResult.Abort;
            }
            else {
                this.DialogResult = DialogResult.OK;
            }
            // Ends the modal loop; the caller reads DialogResult, Error and Result afterwards.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // CancelAsync only sets CancellationPending, and the work must poll it; until then the
            // dialog stays open, and the disabled button prevents repeat requests.
            _backgroundWorker.CancelAsync();
            lblStatus.Text = "Annulation en cours...";
            btnCancel.Enabled = false;
        }

        private void FrmBackgroundWorker_Shown(object sender, EventArgs e) {
            // RunWorkerAsync is called on the UI thread, so ProgressChanged and RunWorkerCompleted
            // are raised back on the UI thread and can touch controls.
            _backgroundWorker.RunWorkerAsync(_args);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.progressBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lblStatus = new DevComponents.DotNetBar.LabelX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.lblPercent = new DevComponents.DotNetBar.Controls.ReflectionLabel();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.pnlProgressBar = new System.Windows.Forms.Panel();
            this.pnlPercent = new System.Windows.Forms.Panel();
            this.pnlStatus.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.pnlProgressBar.SuspendLayout();
            this.pnlPercent.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.FocusCuesEnabled = false;
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(399, 27);
            this.progressBar.TabIndex = 0;
            this.progressBar.Text = "progressBarX1";
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(445, 38);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Veuillez patienter...";
            this.lblStatus.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(376, 89);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Annuler";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(2, -6);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(45, 38);
            this.lblPercent.TabIndex = 3;
            this.lblPercent.Text = "<b><font size=\"+2\"><font color=\"#3563AD\">100%</font></font></b>";
            // 
            // pnlStatus
            // 
            this.pnlStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Location = new System.Drawing.Point(6, 45);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(445, 38);
            this.pnlStatus.TabIndex = 4;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.pnlProgressBar);
            this.pnlProgress.Controls.Add(this.pnlPercent);
            this.pnlProgress.Location = new System.Drawing.Point(6, 12);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(445, 27);
            this.pnlProgress.TabIndex = 6;
            // 
            // pnlProgressBar
            // 
            this.pnlProgressBar.Controls.Add(this.progressBar);
            this.pnlProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgressBar.Location = new System.Drawing.Point(46, 0);
            this.pnlProgressBar.Name = "pnlProgressBar";
            this.pnlProgressBar.Size = new System.Drawing.Size(399, 27);
            this.pnlProgressBar.TabIndex = 1;
            // 
            // pnlPercent
            // 
            this.pnlPercent.Controls.Add(this.lblPercent);
            this.pnlPercent.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlPercent.Location = new System.Drawing.Point(0, 0);
            this.pnlPercent.Name = "pnlPercent";
            this.pnlPercent.Size = new System.Drawing.Size(46, 27);
            this.pnlPercent.TabIndex = 0;
            // 
            // FrmBackgroundWorker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 124);
            this.ControlBox = false;
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.pnlStatus);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBackgroundWorker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traitement en cours";
            this.Shown += new System.EventHandler(this.FrmBackgroundWorker_Shown);
            this.pnlStatus.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgressBar.ResumeLayout(false);
            this.pnlPercent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
