using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace BrideLor.UI.BackgroundWorkers {
    /// <summary>
    /// Modal dialog that runs a BackgroundWorker, shows percent and an estimated end time, and
    /// closes itself when the work completes.
    /// </summary>
    public class FrmBackgroundWorker : DevComponents.DotNetBar.Office2007Form {
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        private DevComponents.DotNetBar.LabelX lblStatus;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private BackgroundWorker _backgroundWorker = null;
        private RunWorkerCompletedEventArgs _completedArgs = null;
        private object _args = null;
        private System.ComponentModel.IContainer components = null;
        private static readonly char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7',
                   '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
        private DevComponents.DotNetBar.Controls.ReflectionLabel reflectionLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private String _hexForeColor;
        private DateTime _dateTimeStart;
        private string _origText;

        public new void ShowDialog() {
            base.ShowDialog();
        }
        public void Start() {
            this.ShowDialog();
        }
        /// <summary>
        /// Forces progress reporting on; Cancel is shown only if the worker supports cancellation.
        /// The start time is taken here, so the estimate also counts time before the dialog is
        /// shown.
        /// </summary>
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
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
            _hexForeColor = colorToHexString(this.ForeColor);
            _dateTimeStart = System.DateTime.Now;

        }

        /// <summary>
        /// Gives RRGGBB for a colour, e.g. R=53, G=99, B=173 gives "3563AD"; alpha is dropped.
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

        /// <summary>
        /// Marquee mode hides the percent label panel, since there is no percentage to show.
        /// </summary>
        private DevComponents.DotNetBar.eProgressItemType ProgressType {
            get { return progressBarX1.ProgressType; }
            set {
                progressBarX1.ProgressType = value;
                if (value == DevComponents.DotNetBar.eProgressItemType.Marquee) {
                    panel3.Visible = false;
                }
                else {
                    panel3.Visible = true;
                }
            }
        }

        public Exception Error {
            get {
                return _completedArgs != null ? _completedArgs.Error : null;
            }
        }

        public object Result {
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
        
        /// <summary>
        /// A percentage from 0 to 100 switches to a standard bar; any other value, such as -1,
        /// switches to marquee and keeps only the status text.
        /// </summary>
        void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            if (e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100) {
                if (ProgressType != DevComponents.DotNetBar.eProgressItemType.Standard) {
                    ProgressType = DevComponents.DotNetBar.eProgressItemType.Standard;
                }

                progressBarX1.Value = e.ProgressPercentage;

                reflectionLabel1.Text= (String.Format("<b><font size=\"+3\"><font color=\"#3563AD\">{0}%</font></font></b>", e.ProgressPercentage));
                
                DateTime dtFin = System.DateTime.Now;
                TimeSpan tsFin = dtFin.Subtract(_dateTimeStart);
                // Rate in points per second, e.g. 25% after 50 s gives 0.5, so 75 / 0.5 = 150 s
                // remain. At 0% the rate is 0 and the division gives an out-of-range value, which
                // the range check below drops.
                double nbPointsAvance = (double) e.ProgressPercentage / (1.0 * tsFin.TotalSeconds);
                int secondsToEnd = (int)((100.0 - e.ProgressPercentage) / nbPointsAvance);
                DateTime dt=System.DateTime.Now.AddSeconds(secondsToEnd);
                if (ComputeShowRemainingTime) {
                    ComputeShowRemainingTime = true;
                    // Shows nothing beyond one week (604800 s); over a minute shows clock time,
                    // otherwise seconds left.
                    if (secondsToEnd >= 0 && secondsToEnd < 604800) {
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
            
            lblStatus.Text = Convert.ToString(e.UserState);
        }

        /// <summary>
        /// Maps the outcome to DialogResult: Cancel when cancelled, Abort on error, OK otherwise;
        /// Error and Result read these args afterwards.
        /// </summary>
        void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            _completedArgs = e;
            if (e.Cancelled) {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null) {
                this.DialogResult = DialogResult.Abort;
            }
            else {
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }

        /// <summary>
        /// Only asks for cancellation; the dialog closes when the worker completes, and the button
        /// is disabled so the request is sent once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            _backgroundWorker.CancelAsync();
            lblStatus.Text = "Annulation en cours...";
            btnCancel.Enabled = false;
        }

        /// <summary>
        /// The worker starts only once the dialog is shown, so completion cannot close it before it
        /// is visible.
        /// </summary>
        private void FrmBackgroundWorker_Shown(object sender, EventArgs e) {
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
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lblStatus = new DevComponents.DotNetBar.LabelX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.reflectionLabel1 = new DevComponents.DotNetBar.Controls.ReflectionLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBarX1
            // 
            this.progressBarX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarX1.FocusCuesEnabled = false;
            this.progressBarX1.Location = new System.Drawing.Point(0, 0);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(399, 27);
            this.progressBarX1.TabIndex = 0;
            this.progressBarX1.Text = "progressBarX1";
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
            // reflectionLabel1
            // 
            this.reflectionLabel1.Location = new System.Drawing.Point(2, -6);
            this.reflectionLabel1.Name = "reflectionLabel1";
            this.reflectionLabel1.Size = new System.Drawing.Size(45, 38);
            this.reflectionLabel1.TabIndex = 3;
            this.reflectionLabel1.Text = "<b><font size=\"+2\"><font color=\"#3563AD\">100%</font></font></b>";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Location = new System.Drawing.Point(6, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(445, 38);
            this.panel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Location = new System.Drawing.Point(6, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(445, 27);
            this.panel2.TabIndex = 6;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.progressBarX1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(46, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(399, 27);
            this.panel4.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.reflectionLabel1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(46, 27);
            this.panel3.TabIndex = 0;
            // 
            // FrmBackgroundWorker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 124);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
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
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
