// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.DotNetBar
// TabControl, a control that draws a strip of tab headers and shows only the panel of the selected tab.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Onglets : chaque TabItem a son panneau (AttachedControl, en général un TabControlPanel placé dans Controls).
    /// Panneaux et onglets peuvent être ajoutés dans n'importe quel ordre ; un clic sur un en-tête choisit l'onglet.
    /// </summary>
    public class TabControl : Control, ISupportInitialize
    {
        private const int HauteurBandeau = 26;
        private int _selectedTabIndex;

        public TabControl()
        {
            Tabs = new TabItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// CanReorderTabs and TabLayoutType are stored but never read. Headers stay in the order
        /// they were added, on one fixed-height strip with each header sized to its text, whereas
        /// DotNetBar lets the user drag tabs to reorder them when CanReorderTabs is true.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public Font SelectedTabFont { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        public TabItemCollection Tabs { get; private set; }
        public int SelectedTabIndex { get => _selectedTabIndex; set { _selectedTabIndex = value; MajPanneaux(); } }

        // Les panneaux ancrés (Dock = Fill) se placent sous le bandeau des onglets.
        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, HauteurBandeau, ClientSize.Width, Math.Max(0, ClientSize.Height - HauteurBandeau)); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            MajPanneaux();
        }

        internal void MajPanneaux()
        {
            for (int i = 0; i < Tabs.Items.Count; i++)
            {
                Control panneau = Tabs.Items[i].AttachedControl;
                if (panneau != null) panneau.Visible = i == _selectedTabIndex;
            }
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            MajPanneaux();
        }

        private List<Rectangle> Entetes(Graphics g)
        {
            List<Rectangle> entetes = new List<Rectangle>();
            int x = 2;
            for (int i = 0; i < Tabs.Items.Count; i++)
            {
                int largeur = TextRenderer.MeasureText(g, Tabs.Items[i].Text ?? "", Police(i)).Width + 16;
                entetes.Add(new Rectangle(x, 3, largeur, HauteurBandeau - 3));
                x += largeur + 1;
            }
            return entetes;
        }

        private Font Police(int index)
        {
            return index == _selectedTabIndex && SelectedTabFont != null ? SelectedTabFont : Font;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (SolidBrush fond = new SolidBrush(BackColor))
            {
                g.FillRectangle(fond, 0, 0, Width, HauteurBandeau);
            }
            List<Rectangle> entetes = Entetes(g);
            for (int i = 0; i < entetes.Count; i++)
            {
                Rectangle r = entetes[i];
                bool choisi = i == _selectedTabIndex;
                if (choisi) r = new Rectangle(r.X, r.Y - 2, r.Width, r.Height + 2);
                g.FillRectangle(choisi ? Brushes.White : SystemBrushes.ControlLight, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height);
                TextRenderer.DrawText(g, Tabs.Items[i].Text, Police(i), r, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            g.DrawLine(SystemPens.ControlDark, 0, HauteurBandeau - 1, Width, HauteurBandeau - 1);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            using (Graphics g = CreateGraphics())
            {
                int i = Entetes(g).FindIndex(r => r.Contains(e.Location));
                if (i >= 0) SelectedTabIndex = i;
            }
        }
    }

    public class TabItemCollection
    {
        private readonly TabControl _proprietaire;
        internal readonly List<TabItem> Items = new List<TabItem>();

        internal TabItemCollection(TabControl proprietaire)
        {
            _proprietaire = proprietaire;
        }

        public void Add(TabItem item)
        {
            Items.Add(item);
            item.Proprietaire = _proprietaire;
            _proprietaire.MajPanneaux();
        }
    }

    public class TabItem : Component
    {
        private Control _attachedControl;
        private string _text;

        public TabItem(IContainer container)
        {
            container.Add(this);
        }

        internal TabControl Proprietaire { get; set; }

        public string Name { get; set; }
        public Control AttachedControl { get => _attachedControl; set { _attachedControl = value; Proprietaire?.MajPanneaux(); } }
        public string Text { get => _text; set { _text = value; Proprietaire?.Invalidate(); } }
    }

    /// <summary>Page d'un TabControl ; lui donner son TabItem suffit à l'y attacher.</summary>
    public class TabControlPanel : PanelEx
    {
        public TabItem TabItem
        {
            set
            {
                if (value != null && value.AttachedControl == null) value.AttachedControl = this;
            }
        }
    }
}
