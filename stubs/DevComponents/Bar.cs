// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.DotNetBar
// Bar and its items (ButtonItem, LabelItem, TextBoxItem), each item shown by a real WinForms control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

namespace DevComponents.DotNetBar
{
    #region Bar

    /// <summary>
    /// Barre d'outils ou d'état : les éléments sont posés de gauche à droite (ceux alignés Far à droite),
    /// un trait vertical marque chaque BeginGroup.
    /// </summary>
    public class Bar : Control, ISupportInitialize
    {
        private readonly List<BaseItem> _elements = new List<BaseItem>();
        private readonly List<int> _separateurs = new List<int>();
        private readonly ToolTip _infobulle = new ToolTip();

        public Bar()
        {
            Items = new SubItemsCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public eBarType BarType { get; set; }
        public SubItemsCollection Items { get; private set; }
        /// <summary>
        /// RoundCorners, Stretch and Style are only stored in this stub and change neither layout
        /// nor painting, unlike DotNetBar, where they shape and style the bar.
        /// </summary>
        public bool RoundCorners { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PerformLayout();
        }

        internal void Ajouter(BaseItem item)
        {
            item.Barre = this;
            _elements.Add(item);
            Controls.Add(item.Controle);
            MajInfobulle(item);
        }

        internal void MajInfobulle(BaseItem item)
        {
            _infobulle.SetToolTip(item.Controle, item.TexteInfobulle());
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _separateurs.Clear();
            int gauche = 2, droite = ClientSize.Width - 2, h = ClientSize.Height;
            foreach (BaseItem item in _elements)
            {
                if (!item.Visible) continue;
                Size t = item.Taille(h - 2);
                if (item.AlignementDroite)
                {
                    droite -= t.Width;
                    item.Controle.SetBounds(droite, (h - t.Height) / 2, t.Width, t.Height);
                    droite -= 2;
                    continue;
                }
                if (item.BeginGroup && gauche > 2)
                {
                    _separateurs.Add(gauche + 2);
                    gauche += 6;
                }
                item.Controle.SetBounds(gauche, (h - t.Height) / 2, t.Width, t.Height);
                gauche += t.Width + 1;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (int x in _separateurs)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, x, 3, x, Height - 4);
            }
            int y = BarType == eBarType.StatusBar ? 0 : Height - 1;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _infobulle.Dispose();
            base.Dispose(disposing);
        }
    }

    public class SubItemsCollection
    {
        private readonly Bar _barre;

        internal SubItemsCollection(Bar barre)
        {
            _barre = barre;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                _barre.Ajouter(item);
            }
            _barre.PerformLayout();
        }
    }

    #endregion

    #region Éléments

    /// <summary>Élément de barre : montré par un contrôle (Controle) que la Bar place.</summary>
    public abstract class BaseItem : Component
    {
        private bool _beginGroup;
        private bool _visible = true;
        private string _tooltip;

        /// <summary>
        /// In this stub each item is a real WinForms control placed on the Bar as a child, whereas
        /// in DotNetBar a BaseItem is a Component that the Bar draws itself.
        /// </summary>
        protected BaseItem(Control controle)
        {
            Controle = controle;
        }

        internal Control Controle { get; private set; }
        internal Bar Barre { get; set; }
        internal virtual bool AlignementDroite => false;

        internal abstract Size Taille(int hauteur);

        internal virtual string TexteInfobulle() => _tooltip;

        internal void Actualiser()
        {
            if (Barre == null) return;
            Barre.MajInfobulle(this);
            Barre.PerformLayout();
        }

        public string Name { get => Controle.Name; set => Controle.Name = value; }
        public bool BeginGroup { get => _beginGroup; set { _beginGroup = value; Actualiser(); } }
        public string Tooltip { get => _tooltip; set { _tooltip = value; Actualiser(); } }

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                Controle.Visible = value;
                Actualiser();
            }
        }
    }

    /// <summary>Bouton de barre : une case à cocher en apparence de bouton (Checked visible, AutoCheckOnClick).</summary>
    public class ButtonItem : BaseItem
    {
        private bool _enabled = true;
        private string _text;
        private Image _image;

        public ButtonItem() : base(new CheckBox())
        {
            Case.Appearance = Appearance.Button;
            Case.AutoCheck = false;
            Case.FlatStyle = FlatStyle.Flat;
            Case.FlatAppearance.BorderSize = 0;
            Case.TextAlign = ContentAlignment.MiddleCenter;
            Case.ImageAlign = ContentAlignment.MiddleCenter;
            Case.CheckedChanged += (s, e) => Case.BackColor = Case.Checked ? Color.FromArgb(255, 213, 140) : Color.Empty;
            Case.Click += (s, e) => Click?.Invoke(this, e);
        }

        public event EventHandler Click;
        public event EventHandler EnabledChanged;

        private CheckBox Case => (CheckBox)Controle;

        public bool AutoCheckOnClick { get => Case.AutoCheck; set => Case.AutoCheck = value; }
        public bool Checked { get => Case.Checked; set => Case.Checked = value; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Controle.Enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // Avec une image, seule l'image est montrée ; le texte sert alors d'infobulle par défaut.
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                Case.Image = value;
                Case.Text = value == null ? _text : "";
                Actualiser();
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                Case.Text = _image == null ? value : "";
                Actualiser();
            }
        }

        internal override string TexteInfobulle()
        {
            string t = base.TexteInfobulle();
            return string.IsNullOrEmpty(t) && _image != null ? _text : t;
        }

        internal override Size Taille(int hauteur)
        {
            return new Size(_image != null ? _image.Width + 8 : TextRenderer.MeasureText(_text ?? "", Controle.Font).Width + 12, hauteur);
        }
    }

    public class LabelItem : BaseItem
    {
        private bool _aDroite;

        public LabelItem() : base(new Label())
        {
            Etiquette.ImageAlign = ContentAlignment.MiddleLeft;
            Etiquette.TextAlign = ContentAlignment.MiddleRight;
            Controle.Click += (s, e) => Click?.Invoke(this, e);
        }

        public event EventHandler Click;

        private Label Etiquette => (Label)Controle;
        internal override bool AlignementDroite => _aDroite;

        public Image Image { get => Etiquette.Image; set { Etiquette.Image = value; Actualiser(); } }
        public eItemAlignment ItemAlignment { set { _aDroite = value == eItemAlignment.Far; Actualiser(); } }
        public int PaddingLeft { set { Controle.Padding = new Padding(value, 0, 0, 0); Actualiser(); } }
        public string Text { get => Controle.Text; set { Controle.Text = value; Actualiser(); } }

        internal override Size Taille(int hauteur)
        {
            int largeur = Controle.Padding.Left + (Etiquette.Image != null ? Etiquette.Image.Width + 2 : 0)
                + TextRenderer.MeasureText(Controle.Text, Controle.Font).Width + 4;
            return new Size(largeur, hauteur);
        }
    }

    /// <summary>Zone de saisie de barre : une vraie TextBoxX.</summary>
    public class TextBoxItem : BaseItem
    {
        private int _largeur = 120;

        public TextBoxItem() : base(new TextBoxX())
        {
        }

        private TextBoxX Saisie => (TextBoxX)Controle;

        public TextBox TextBox => Saisie;
        public InputButtonSettings ButtonCustom => Saisie.ButtonCustom;
        public InputButtonSettings ButtonCustom2 => Saisie.ButtonCustom2;
        public string Caption { get; set; }
        public string Text => Saisie.Text;
        public int TextBoxWidth { set { _largeur = value; Actualiser(); } }
        public eWatermarkBehavior WatermarkBehavior { set => Saisie.ComportementFiligrane = value; }
        public Color WatermarkColor { set => Saisie.CouleurFiligrane = value; }
        public Font WatermarkFont { set => Saisie.PoliceFiligrane = value; }
        public string WatermarkText { set => Saisie.WatermarkText = value; }

        public event EventHandler ButtonCustomClick { add => Saisie.ButtonCustomClick += value; remove => Saisie.ButtonCustomClick -= value; }
        public event EventHandler ButtonCustom2Click { add => Saisie.ButtonCustom2Click += value; remove => Saisie.ButtonCustom2Click -= value; }
        public event KeyEventHandler KeyUp { add => Saisie.KeyUp += value; remove => Saisie.KeyUp -= value; }
        public event EventHandler TextChanged { add => Saisie.TextChanged += value; remove => Saisie.TextChanged -= value; }

        internal override Size Taille(int hauteur) => new Size(_largeur, Saisie.PreferredHeight);
    }

    #endregion
}
