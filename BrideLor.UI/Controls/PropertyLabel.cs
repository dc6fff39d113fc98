/*
 * A DotNetBar label that pairs with one IDataBindingControl. Assigning PridevelControl links the
 * two both ways, copies the control's DisplayName and Description into the label's text and
 * tooltip, and makes the label's visibility follow the control's. Visibility is resynced from the
 * control's VisibleChanged event and again on every paint. In design mode the label is also placed
 * level with the control and at the X of the last PropertyLabel found in the same parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DevComponents.DotNetBar;

namespace BrideLor.UI.Controls
{
    public class PropertyLabel : LabelX
    {
        private IDataBindingControl _pridevelControl;
        private SuperTooltip superTooltip1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of PropertyLabel class.
        /// </summary>
        public PropertyLabel()
        {
            InitializeComponent();
            this.VisibleChanged += new EventHandler(aPropertyLabel_VisibleChanged);
        }

        void aPropertyLabel_VisibleChanged(object sender, EventArgs e)
        {
            if(sender.ToString().Contains("Rec"))
            {
                bool k = ((Control)sender).Visible;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Resyncing here as well corrects any gap between the label's and the control's
            // visibility at the next paint. The cast means the bound control must be a Control.
            if (this._pridevelControl != null && ((Control)this._pridevelControl).Visible != this.Visible)
            {
                this.Visible = ((Control)this._pridevelControl).Visible;
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Initializes a new instance of PropertyLabel class.
        /// </summary>
        /// <param name="container">IContainer that represents the container for the control.</param>
        public PropertyLabel(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();

            this.VisibleChanged += new EventHandler(aPropertyLabel_VisibleChanged);
        }

        /// <summary>
        /// The text to display in a ToolTip
        /// </summary>
        public string ToolTipText
        {
            get { return superTooltip1.GetSuperTooltip(this).BodyText; }
            set 
            {
                string t = string.Empty;
                // Null or empty text is replaced by a fixed italic placeholder, so the tooltip
                // always has body text.
                if (!string.IsNullOrEmpty(value))
                {
                    t = value;
                }
                else
                {
                    t = "<i>Pas de description disponible</i>";
                }
                superTooltip1.GetSuperTooltip(this).BodyText = t;
            }
        }

        public IDataBindingControl PridevelControl
        {
            get
            {
                
                return _pridevelControl; 
            }
            set 
            {
                // The previous control is unhooked first: its back-reference is cleared and the
                // handler removed, so it no longer drives this label's visibility after the
                // switch.
                if (this._pridevelControl != null)
                {
                    this._pridevelControl.PropertyLabel = null;
                    ((Control)this._pridevelControl).VisibleChanged -= new EventHandler(PropertyLabel_VisibleChanged);
                }
                
                this._pridevelControl = value;

                if (this._pridevelControl != null)
                {
                    ((Control)this._pridevelControl).VisibleChanged += new EventHandler(PropertyLabel_VisibleChanged);
                    // Syncs visibility at once instead of waiting for the next change. Null
                    // EventArgs is passed because the handler reads neither argument.
                    this.PropertyLabel_VisibleChanged(this, null);
                }
                
                if (value != null)
                {
                    // The back-reference is set only when it differs, so a link that already
                    // points here is not assigned again.
                    if (value.PropertyLabel != this)
                    {
                        value.PropertyLabel = this;
                    }

                    this.Text = this._pridevelControl.DisplayName;
                    this.ToolTipText = this._pridevelControl.Description;
                    // In design mode an empty display name is shown as a placeholder, so the label
                    // still has text to see and select.
                    if (this.Text == string.Empty && Utils.DesignMode)
                        this.Text = "<vide>";

                    if (Utils.DesignMode)
                    {
                        // 12 is the left offset used when there is no parent or no PropertyLabel
                        // in it. Otherwise the X of the last PropertyLabel in Parent.Controls
                        // wins, and that can be this label itself. Example: labels at X 20 and
                        // then 30 give xLoc 30.
                        int xLoc = 12;
                        if (this.Parent != null)
                        {
                            foreach (Control c in this.Parent.Controls)
                            {
                                if (c is PropertyLabel)
                                {
                                    xLoc =  c.Location.X;
                                }
                            }
                        }
                        // Only the top and the height are taken from the control; the label keeps
                        // its own width.
                        this.Location = new Point(xLoc, ((Control)this._pridevelControl).Location.Y);

                        this.Size = new Size(this.Width, ((Control)this._pridevelControl).Size.Height);

                    }
                }
            }
        }

        /// <summary>
        /// Lorsqu'un control lié se cache ou s'affiche le label suit
        /// </summary>
        void PropertyLabel_VisibleChanged(object sender, EventArgs e)
        {
            // Subscribed and called only while a control is bound, so _pridevelControl is set
            // here. The comparison avoids setting Visible when it already matches.
            if (this.Visible != ((Control)this._pridevelControl).Visible)
            {
                this.Visible = ((Control)this._pridevelControl).Visible;
            }
        }

        public override string ToString()
        {
            // The label text, then "->", then the bound control's own ToString, or nothing after
            // the arrow when no control is bound.
            return this.Text + "->" + this._pridevelControl;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.SuspendLayout();
            // 
            // superTooltip1
            // 
            this.superTooltip1.HoverDelayMultiplier = 3;
            this.superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.superTooltip1.SetSuperTooltip(this, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", BrideLor.UI.Properties.Resources.info24, null, DevComponents.DotNetBar.eTooltipColor.Default));
            this.ResumeLayout(false);

        }
        #endregion


    }
}
