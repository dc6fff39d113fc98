// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.DotNetBar.Controls
// text boxes, combo box, list view, grid, check box, group panel, progress bar, labels and drop-down text box,
// on the nearest WinForms classes, with only the members the callers in this repository use.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;

namespace DevComponents.DotNetBar.Controls
{
    #region Saisie

    /// <summary>TextBox avec filigrane (WatermarkText) et boutons intégrés à droite (ButtonCustom, ButtonCustom2).</summary>
    public class TextBoxX : TextBox
    {
        private string _watermarkText;
        internal readonly InputButtonSettings ButtonCustom2 = new InputButtonSettings();
        internal Color CouleurFiligrane = SystemColors.GrayText;
        internal Font PoliceFiligrane;
        internal eWatermarkBehavior ComportementFiligrane;

        public TextBoxX()
        {
            // Only Visible, Image and Text of each setting are used. Shortcut is never wired to a
            // key, whereas in DotNetBar a shortcut such as Ctrl+F clicks the input button.
            AjouterBouton(ButtonCustom2, true, () => ButtonCustom2Click);
            AjouterBouton(ButtonCustom, false, () => ButtonCustomClick);
        }

        public event EventHandler ButtonCustomClick;
        public event EventHandler ButtonCustom2Click;

        /// <summary>
        /// Border is never read here, so the plain WinForms border stays as drawn, whereas
        /// DotNetBar paints the text box border from this style.
        /// </summary>
        public ElementStyle Border { get; } = new ElementStyle();
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public string WatermarkText { set { _watermarkText = value; Invalidate(); } }

        // Bouton ancré à droite, montré quand son réglage devient visible.
        private void AjouterBouton(InputButtonSettings reglage, bool fleche, Func<EventHandler> abonnes)
        {
            BoutonSaisie b = new BoutonSaisie { Dock = DockStyle.Right, Width = 17, Fleche = fleche, Visible = false };
            b.Click += (s, e) => abonnes()?.Invoke(this, e);
            reglage.VisibleChanged += (s, e) =>
            {
                b.Image = reglage.Image;
                b.Text = string.IsNullOrEmpty(reglage.Text) ? "…" : reglage.Text;
                b.Visible = reglage.Visible && !Multiline;
            };
            Controls.Add(b);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        // Le filigrane est dessiné sur la zone vide, après le dessin normal (WM_PAINT).
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != 0x000F || string.IsNullOrEmpty(_watermarkText) || TextLength > 0
                || (Focused && ComportementFiligrane != eWatermarkBehavior.HideNonEmpty)) return;
            using (Graphics g = CreateGraphics())
            {
                TextRenderer.DrawText(g, _watermarkText, PoliceFiligrane ?? Font, new Rectangle(1, 1, ClientSize.Width - 2, ClientSize.Height - 2),
                    CouleurFiligrane, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.SingleLine);
            }
        }
    }

    /// <summary>Petit bouton dessiné (texte, image ou flèche) des zones de saisie.</summary>
    internal class BoutonSaisie : Control
    {
        internal bool Fleche;
        internal Image Image;

        public BoutonSaisie()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            Cursor = Cursors.Default;
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (Fleche)
            {
                ControlPaint.DrawComboButton(e.Graphics, r, ButtonState.Normal);
                return;
            }
            ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
            if (Image != null) e.Graphics.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2);
            else TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>Zone de texte avec un bouton qui ouvre DropDownControl dans une fenêtre surgissante.</summary>
    public class TextBoxDropDown : Control
    {
        private readonly TextBoxX _saisie = new TextBoxX { Dock = DockStyle.Fill };
        private ToolStripDropDown _surgissant;
        private Control _dropDownControl;

        public TextBoxDropDown()
        {
            BoutonSaisie bouton = new BoutonSaisie { Dock = DockStyle.Right, Width = 17, Fleche = true };
            bouton.Click += (s, e) => ShowDropDown();
            _saisie.TextChanged += (s, e) => OnTextChanged(e);
            _saisie.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(_saisie);
            Controls.Add(bouton);
            Height = _saisie.PreferredHeight;
        }

        public event EventHandler PopupOpen;
        public event EventHandler PopupClose;

        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public Control DropDownControl { set => _dropDownControl = value; }
        public bool ReadOnly { get => _saisie.ReadOnly; set => _saisie.ReadOnly = value; }
        public int SelectionStart { set => _saisie.SelectionStart = value; }
        public string WatermarkText { set => _saisie.WatermarkText = value; }
        public override string Text { get => _saisie.Text; set => _saisie.Text = value; }
        public override Color BackColor { get => _saisie.BackColor; set => _saisie.BackColor = value; }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            _saisie.ForeColor = ForeColor;
        }

        public void ShowDropDown()
        {
            if (_dropDownControl == null || (_surgissant != null && _surgissant.Visible)) return;
            if (_surgissant == null)
            {
                // Le contrôle est mis à l'échelle de sa police à la première ouverture : l'hôte suit sa taille.
                ToolStripControlHost hote = new ToolStripControlHost(_dropDownControl) { AutoSize = false, Size = _dropDownControl.Size, ControlAlign = ContentAlignment.TopLeft };
                _dropDownControl.SizeChanged += (s, e) => hote.Size = _dropDownControl.Size;
                _surgissant = new ToolStripDropDown { Padding = Padding.Empty };
                _surgissant.Items.Add(hote);
                _surgissant.Opened += (s, e) => PopupOpen?.Invoke(this, e);
                _surgissant.Closed += (s, e) => PopupClose?.Invoke(this, e);
            }
            _surgissant.Show(this, 0, Height);
        }

        public void CloseDropDown()
        {
            _surgissant?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _surgissant?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ComboBoxEx : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            DrawComboItem(e);
        }

        protected virtual void DrawComboItem(DrawItemEventArgs e)
        {
            DrawObjectItem(e);
        }

        protected virtual void DrawObjectItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    public class CheckBoxX : CheckBox
    {
    }

    #endregion

    #region Listes et grilles

    public class ListViewEx : ListView
    {
        /// <summary>
        /// As with TextBoxX.Border, this style is only stored here and draws no border, unlike the
        /// toolkit's list view.
        /// </summary>
        public ElementStyle Border { get; } = new ElementStyle();
    }

    public class DataGridViewX : DataGridView
    {
    }

    #endregion

    #region Présentation

    /// <summary>Panneau encadré avec son Text en légende ; les enfants sont décalés sous la légende à la création.</summary>
    public class GroupPanel : Panel
    {
        private const int HauteurLegende = 18;
        private bool _decale;

        public GroupPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// CanvasColor, ColorSchemeStyle and the three ElementStyle objects are stored but never
        /// read. The caption and frame below use fixed system colours, whereas DotNetBar paints the
        /// panel, its caption and its hover and pressed looks from these values.
        /// </summary>
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        // Dans le toolkit, la zone cliente commence sous la légende : on y ramène les enfants placés par le concepteur.
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (_decale) return;
            _decale = true;
            foreach (Control c in Controls)
            {
                if (c.Dock == DockStyle.None) c.Top += HauteurLegende;
            }
            Padding = new Padding(Padding.Left, Padding.Top + HauteurLegende, Padding.Right, Padding.Bottom);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle legende = new Rectangle(0, 0, Width, HauteurLegende);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, legende);
            using (Font gras = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, Text, gras, legende, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>ProgressType Marquee : barre défilante ; Standard : blocs.</summary>
    public class ProgressBarX : ProgressBar
    {
        private eProgressItemType _progressType;

        public bool FocusCuesEnabled { get; set; }

        public eProgressItemType ProgressType
        {
            get => _progressType;
            set
            {
                _progressType = value;
                Style = value == eProgressItemType.Marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            }
        }
    }

    public class ReflectionLabel : Label
    {
        public override string Text { get => base.Text; set => base.Text = Balisage.Retirer(value); }
    }

    #endregion
}
