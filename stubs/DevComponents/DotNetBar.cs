// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.DotNetBar
// buttons, labels, forms, panels, splitter, colour picker, tooltips and localisation hook, on the nearest
// WinForms classes, with only the members the callers in this repository use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Boutons, étiquettes, formulaires

    internal static class Balisage
    {
        /// <summary>Retire le balisage (&lt;b&gt;, &lt;font …&gt;…) : le texte est montré brut.</summary>
        internal static string Retirer(string texte)
        {
            // In this stub markup tags are stripped and the text is shown plain, whereas DotNetBar
            // renders its text-markup (bold, fonts, line breaks).
            return texte == null ? null : Regex.Replace(texte, "</?(b|i|u|br|font)( [^>]*)?/?>", "");
        }
    }

    public class ButtonX : Button
    {
        /// <summary>
        /// These four properties are only stored in this stub, and the button paints as a plain
        /// WinForms Button, unlike DotNetBar, where they set its colours, shape and style.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public ShapeDescriptor Shape { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool WordWrap { get; set; }

        public StringAlignment TextLineAlignment
        {
            set
            {
                TextAlign = value == StringAlignment.Near ? ContentAlignment.TopLeft
                    : value == StringAlignment.Far ? ContentAlignment.BottomLeft : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>
    /// Adds nothing to Form in this stub, so the window keeps the system frame instead of
    /// DotNetBar's Office 2007 styled one.
    /// </summary>
    public class Office2007Form : Form
    {
    }

    #endregion

    #region Panneaux

    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// CanvasColor, ColorSchemeStyle and Transparent are only stored here; painting ignores
        /// them.
        /// </summary>
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public PanelExStyle Style { get; } = new PanelExStyle();
        public bool Transparent { get; set; }

        // Dégradé BackColor1 → BackColor2 et bordure simple, quand les couleurs sont données.
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            Color c1 = Style.BackColor1.Color, c2 = Style.BackColor2.Color;
            if (!c1.IsEmpty)
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, c1, c2.IsEmpty ? c1 : c2, Style.GradientAngle))
                {
                    e.Graphics.FillRectangle(b, r);
                }
            }
            if (Style.Border != eBorderType.SingleLine) return;
            eBorderSide cotes = Style.BorderSide == eBorderSide.None ? eBorderSide.All : Style.BorderSide;
            using (Pen p = new Pen(Style.BorderColor.Color.IsEmpty ? SystemColors.ControlDark : Style.BorderColor.Color))
            {
                int d = r.Right - 1, b = r.Bottom - 1;
                if ((cotes & eBorderSide.Left) != 0) e.Graphics.DrawLine(p, 0, 0, 0, b);
                if ((cotes & eBorderSide.Right) != 0) e.Graphics.DrawLine(p, d, 0, d, b);
                if ((cotes & eBorderSide.Top) != 0) e.Graphics.DrawLine(p, 0, 0, d, 0);
                if ((cotes & eBorderSide.Bottom) != 0) e.Graphics.DrawLine(p, 0, b, d, b);
            }
        }
    }

    #endregion

    #region Séparateur repliable

    public class ExpandedChangeEventArgs : EventArgs
    {
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    /// <summary>
    /// Splitter qui replie (cache) ou déplie le contrôle qu'il redimensionne : un clic sans glisser bascule Expanded.
    /// </summary>
    public class ExpandableSplitter : Splitter
    {
        private bool _expanded = true;
        private Control _cible;
        private Point _appui;

        /// <summary>
        /// In this stub none of these colour settings is used, and only a dark central grip is
        /// painted, whereas DotNetBar's ExpandableSplitter draws its background, grip and expand
        /// mark with them.
        /// </summary>
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
        public eSplitterStyle Style { get; set; }

        public event ExpandChangeEventHandler ExpandedChanged;

        public bool Expanded
        {
            get => _expanded;
            set
            {
                if (_expanded == value) return;
                _expanded = value;
                Appliquer();
                ExpandedChanged?.Invoke(this, new ExpandedChangeEventArgs());
            }
        }

        // Comme Splitter : la cible est le premier contrôle suivant dans l'ordre z, ancré du même côté.
        private void Appliquer()
        {
            if (_cible == null && Parent != null)
            {
                _cible = Parent.Controls.Cast<Control>().Skip(Parent.Controls.GetChildIndex(this) + 1).FirstOrDefault(c => c.Dock == Dock);
            }
            if (_cible != null) _cible.Visible = _expanded;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!_expanded) Appliquer();
        }

        // Replié, le séparateur ne se glisse pas : un clic le déplie.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _appui = e.Location;
            if (_expanded) base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool deplie = _expanded;
            if (deplie) base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && Math.Abs(e.X - _appui.X) + Math.Abs(e.Y - _appui.Y) < 3)
            {
                Expanded = !deplie;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Poignée centrale.
            Rectangle r = ClientRectangle;
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, vertical
                ? new Rectangle(0, r.Height / 2 - 15, r.Width, 30) : new Rectangle(r.Width / 2 - 15, 0, 30, r.Height));
        }
    }

    #endregion

    #region Sélecteur de couleur

    /// <summary>Bouton qui ouvre un ColorDialog et garde la couleur choisie (montrée sous le texte).</summary>
    public class ColorPickerButton : ButtonX
    {
        private Color _selectedColor;

        public event EventHandler SelectedColorChanged;

        public Color SelectedColor
        {
            get => _selectedColor;
            set
            {
                if (_selectedColor == value) return;
                _selectedColor = value;
                OnSelectedColorChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectedColorChanged(EventArgs e)
        {
            Invalidate();
            SelectedColorChanged?.Invoke(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = _selectedColor;
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) SelectedColor = dlg.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_selectedColor.IsEmpty) return;
            using (SolidBrush b = new SolidBrush(_selectedColor))
            {
                e.Graphics.FillRectangle(b, 4, Height - 8, Width - 8, 4);
            }
        }
    }

    #endregion

    #region Infobulles

    public class SuperTooltipInfo
    {
        private readonly string _header, _footer;
        private string _bodyText;
        internal Action Changement;

        /// <summary>
        /// In this stub the two images and the colour are ignored, and only the three texts are
        /// shown, unlike DotNetBar's SuperTooltip, which also shows the images in the chosen colour
        /// scheme.
        /// </summary>
        public SuperTooltipInfo(string headerText, string bodyText, string footerText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            _header = headerText;
            _bodyText = bodyText;
            _footer = footerText;
        }

        public string BodyText
        {
            get => _bodyText;
            set
            {
                _bodyText = value;
                Changement?.Invoke();
            }
        }

        internal string Texte()
        {
            return Balisage.Retirer(string.Join(Environment.NewLine, new[] { _header, _bodyText, _footer }.Where(s => !string.IsNullOrEmpty(s))));
        }
    }

    /// <summary>Montre le texte de chaque SuperTooltipInfo dans une ToolTip ordinaire.</summary>
    public class SuperTooltip : Component
    {
        private readonly ToolTip _infobulle = new ToolTip();
        private readonly Dictionary<Component, SuperTooltipInfo> _infos = new Dictionary<Component, SuperTooltipInfo>();

        public int HoverDelayMultiplier { set => _infobulle.InitialDelay = 200 * value; }
        public string LicenseKey { get; set; }

        public SuperTooltipInfo GetSuperTooltip(Component component)
        {
            SuperTooltipInfo info;
            _infos.TryGetValue(component, out info);
            return info;
        }

        public void SetSuperTooltip(Component component, SuperTooltipInfo info)
        {
            _infos[component] = info;
            Control c = component as Control;
            if (c == null) return;
            if (info != null) info.Changement = () => _infobulle.SetToolTip(c, info.Texte());
            _infobulle.SetToolTip(c, info == null ? null : info.Texte());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _infobulle.Dispose();
            base.Dispose(disposing);
        }
    }

    #endregion

    #region Localisation

    public class LocalizeEventArgs : EventArgs
    {
        public LocalizeEventArgs(string key)
        {
            Key = key;
        }

        public bool Handled { get; set; }
        public string Key { get; private set; }
        public string LocalizedValue { get; set; }
    }

    public class DotNetBarManager
    {
        public delegate void LocalizeStringEventHandler(object sender, LocalizeEventArgs e);
    }

    /// <summary>Point d'accroche de la traduction des textes du toolkit (les stand-ins n'ont pas de texte à traduire).</summary>
    public static class LocalizationKeys
    {
#pragma warning disable 67
        /// <summary>
        /// This stub never raises LocalizeString, so handlers never run, whereas DotNetBar raises
        /// it for its built-in strings so the application can supply translations.
        /// </summary>
        public static event DotNetBarManager.LocalizeStringEventHandler LocalizeString;
#pragma warning restore 67
    }

    #endregion
}
