// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.AdvTree
// tree control, columns and event types, written from the callers in this repository. The tree is shown by a
// docked WinForms TreeView that draws each node's cells in the columns; a header strip shows the columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    #region Types simples

    public enum eMultiSelectRule { AnyNode }
    public enum eTreeAction { Code, Mouse }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(eTreeAction action, Node node)
        {
            Action = action;
            Node = node;
        }

        public eTreeAction Action { get; private set; }
        public Node Node { get; private set; }
    }

    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button)
        {
            Node = node;
            Button = button;
        }

        public MouseButtons Button { get; private set; }
        public Node Node { get; private set; }
    }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class ElementStyleCollection
    {
        private readonly List<ElementStyle> _liste = new List<ElementStyle>();

        /// <summary>
        /// Styles are only kept in this list; nothing in this stub reads them, so they never change
        /// how nodes look, unlike AdvTree, where nodes take their look from registered styles.
        /// </summary>
        public void Add(ElementStyle style)
        {
            _liste.Add(style);
        }
    }

    public class ColumnWidth
    {
        public ColumnWidth()
        {
            Absolute = 100;
        }

        public int Absolute { get; set; }
    }

    public class ColumnHeader
    {
        public ColumnHeader()
        {
            Width = new ColumnWidth();
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public ColumnWidth Width { get; private set; }
    }

    public class ColumnHeaderCollection
    {
        private readonly List<ColumnHeader> _liste = new List<ColumnHeader>();
        private readonly AdvTree _arbre;

        internal ColumnHeaderCollection(AdvTree arbre)
        {
            _arbre = arbre;
        }

        internal int Count { get { return _liste.Count; } }
        internal ColumnHeader this[int index] { get { return _liste[index]; } }

        public void Add(ColumnHeader column)
        {
            _liste.Add(column);
            _arbre.MajEntete();
        }

        /// <summary>Abscisse du début de la colonne.</summary>
        internal int Debut(int index)
        {
            int x = 0;
            for (int i = 0; i < index; i++) x += _liste[i].Width.Absolute;
            return x;
        }
    }

    #endregion

    /// <summary>Arbre à colonnes : le modèle (Node) est montré par un TreeView interne.</summary>
    public class AdvTree : Control, ISupportInitialize
    {
        internal readonly Vue _vue = new Vue();
        private readonly Control _entete = new Control();
        private readonly List<Node> _choix = new List<Node>();
        private Node _selection;
        private bool _interne;
        private bool _columnsVisible = true;

        public AdvTree()
        {
            Nodes = new NodeCollection(null, this);
            Columns = new ColumnHeaderCollection(this);
            SelectedNodes = new SelectedNodesCollection(_choix);
            BackgroundStyle = new ElementStyle();
            Styles = new ElementStyleCollection();

            _vue.Dock = DockStyle.Fill;
            _vue.HideSelection = false;
            _vue.DrawMode = TreeViewDrawMode.OwnerDrawText;
            _vue.DrawNode += Dessiner;
            _vue.BeforeExpand += delegate(object s, TreeViewCancelEventArgs e) { Ouvrir(e, true); };
            _vue.BeforeCollapse += delegate(object s, TreeViewCancelEventArgs e) { Ouvrir(e, false); };
            // La vue choisit d'elle-même un premier noeud (Action Unknown) : seuls clic et clavier comptent
            // (Mono donne aussi Unknown pour le clavier, d'où Vue.Clavier).
            _vue.AfterSelect += delegate(object s, TreeViewEventArgs e)
            {
                if (!_interne && (e.Action != TreeViewAction.Unknown || _vue.Clavier)) Choisir((Node)e.Node.Tag, ModifierKeys == Keys.Control);
            };
            _vue.NodeMouseClick += Cliquer;
            _vue.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            _entete.Dock = DockStyle.Top;
            _entete.Height = Font.Height + 6;
            _entete.Visible = false;
            _entete.Paint += PeindreEntete;
            Controls.Add(_vue);
            Controls.Add(_entete);
        }

        #region Propriétés

        public ElementStyle BackgroundStyle { get; private set; }
        public ColumnHeaderCollection Columns { get; private set; }
        /// <summary>
        /// Only stored: nothing in this stub reads it, so nodes can't be dragged, whereas in
        /// AdvTree this property turns node drag and drop on or off.
        /// </summary>
        public bool DragDropEnabled { get; set; }
        public string LicenseKey { get; set; }
        public bool MultiSelect { get; set; }
        public eMultiSelectRule MultiSelectRule { get; set; }
        /// <summary>
        /// NodeStyle, NodesConnector, PathSeparator and BackgroundStyle are kept but never read
        /// here; AdvTree uses them to style nodes, draw connector lines, build node paths and paint
        /// the background.
        /// </summary>
        public ElementStyle NodeStyle { get; set; }
        public NodeCollection Nodes { get; private set; }
        public NodeConnector NodesConnector { get; set; }
        public string PathSeparator { get; set; }
        public SelectedNodesCollection SelectedNodes { get; private set; }
        public ElementStyleCollection Styles { get; private set; }

        public bool ColumnsVisible
        {
            get { return _columnsVisible; }
            set { _columnsVisible = value; MajEntete(); }
        }

        /// <summary>Changer de noeud lève SelectionChanged et SelectedIndexChanged ; remettre le même ne lève rien.</summary>
        public Node SelectedNode
        {
            get { return _selection; }
            set
            {
                if (value == _selection && _choix.Count == (value == null ? 0 : 1)) return;
                _selection = value;
                _choix.Clear();
                if (value != null) _choix.Add(value);
                Executer(delegate
                {
                    bool avant = _interne;
                    _interne = true;
                    TreeNode tn = value == null ? null : value._tn;
                    _vue.SelectedNode = tn != null && tn.TreeView == _vue ? tn : null;
                    _interne = avant;
                    _vue.Invalidate();
                });
                LeverSelection();
            }
        }

        #endregion

        #region Méthodes

        public void BeginUpdate()
        {
            _vue.BeginUpdate();
        }

        public void EndUpdate()
        {
            _vue.EndUpdate();
        }

        public void ExpandAll()
        {
            foreach (Node n in Nodes) n.ExpandAll();
        }

        public void CollapseAll()
        {
            foreach (Node n in Nodes) n.CollapseAll();
        }

        /// <summary>Reconstruit toute la vue depuis les noeuds.</summary>
        public virtual void RefreshItems()
        {
            Executer(delegate
            {
                _vue.BeginUpdate();
                Nodes.Reconstruire();
                _interne = true;
                _vue.SelectedNode = _selection == null ? null : _selection._tn;
                _interne = false;
                _vue.EndUpdate();
            });
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _vue.BackColor = BackColor;
        }

        #endregion

        #region Evénements

        public event AdvTreeNodeCancelEventHandler BeforeExpand;
        public event TreeNodeMouseEventHandler NodeClick;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectionChanged;

        /// <summary>Lève BeforeExpand ; vrai si un abonné annule l'ouverture.</summary>
        internal bool LeverBeforeExpand(Node node, eTreeAction action)
        {
            AdvTreeNodeCancelEventArgs e = new AdvTreeNodeCancelEventArgs(action, node);
            if (BeforeExpand != null) BeforeExpand(this, e);
            return e.Cancel;
        }

        private void LeverSelection()
        {
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Vue

        /// <summary>Vrai quand l'appel vient d'un autre fil que celui de la fenêtre.</summary>
        internal bool AutreFil
        {
            get
            {
                Control c = this;
                while (c != null && !c.IsHandleCreated) c = c.Parent;
                return c != null && c.InvokeRequired;
            }
        }

        /// <summary>Exécute sur le fil de la fenêtre (plus tard si l'appel vient d'un autre fil).</summary>
        internal void Executer(MethodInvoker action)
        {
            Control c = this;
            while (c != null && !c.IsHandleCreated) c = c.Parent;
            if (c != null && c.InvokeRequired) c.BeginInvoke(action);
            else action();
        }

        /// <summary>Met l'image du noeud (et au besoin de ses descendants) ouverte ou fermée comme le noeud.</summary>
        internal void AppliquerEtat(Node n, bool descendants)
        {
            TreeNode tn = n._tn;
            if (tn == null || tn.TreeView != _vue) return;
            bool avant = _interne;
            _interne = true;
            if (n._expanded && tn.Nodes.Count > 0 && !tn.IsExpanded) tn.Expand();
            else if (!n._expanded && tn.IsExpanded) tn.Collapse(true);
            _interne = avant;
            if (descendants)
            {
                foreach (Node e in n.Nodes) AppliquerEtat(e, true);
            }
        }

        internal void MajEntete()
        {
            _entete.Visible = _columnsVisible && Columns.Count > 0;
            _entete.Invalidate();
            _vue.Invalidate();
        }

        /// <summary>Ouverture ou fermeture demandée dans la vue : le noeud passe par OnExpandChanging.</summary>
        private void Ouvrir(TreeViewCancelEventArgs e, bool ouvrir)
        {
            Node n = e.Node.Tag as Node;
            if (!_interne && n != null) e.Cancel = !n.Avant(ouvrir, eTreeAction.Mouse);
        }

        /// <summary>Ctrl ajoute le noeud à la sélection quand MultiSelect est vrai.</summary>
        private void Choisir(Node n, bool ajouter)
        {
            if (ajouter && MultiSelect && n != null && _selection != null)
            {
                if (!_choix.Contains(n)) _choix.Add(n);
                _selection = n;
                _vue.Invalidate();
                LeverSelection();
            }
            else
            {
                SelectedNode = n;
            }
        }

        private void Cliquer(object sender, TreeNodeMouseClickEventArgs e)
        {
            Node n = e.Node.Tag as Node;
            if (n == null) return;
            if (e.Button != MouseButtons.Left && !_choix.Contains(n)) SelectedNode = n;
            if (NodeClick != null) NodeClick(this, new TreeNodeMouseEventArgs(n, e.Button));
            if (e.Button == MouseButtons.Right && n.ContextMenu != null) n.ContextMenu.Show(_vue, e.Location);
        }

        /// <summary>Dessine les cellules du noeud : la première depuis le noeud, les suivantes dans leurs colonnes.</summary>
        private void Dessiner(object sender, DrawTreeNodeEventArgs e)
        {
            Node n = e.Node.Tag as Node;
            if (n == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0)
            {
                e.DrawDefault = true;
                return;
            }
            Font police = e.Node.NodeFont ?? _vue.Font;
            bool choisi = _choix.Contains(n);
            Color couleur = choisi ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? _vue.ForeColor : e.Node.ForeColor);
            if (choisi)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds.X, e.Bounds.Y, Math.Max(e.Bounds.Width, _vue.ClientSize.Width - e.Bounds.X), e.Bounds.Height);
            }
            TextFormatFlags drapeaux = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
            int x = e.Bounds.X;
            for (int i = 0; i < n.Cells.Count; i++)
            {
                string texte = (n.Cells[i].Text ?? string.Empty).Replace('\r', ' ').Replace('\n', ' ');
                if (i > 0) x = i < Columns.Count ? Math.Max(x, Columns.Debut(i)) : x + 8;
                int fin = i < Columns.Count ? Columns.Debut(i) + Columns[i].Width.Absolute : x + TextRenderer.MeasureText(e.Graphics, texte, police).Width;
                Rectangle r = new Rectangle(x, e.Bounds.Y, Math.Max(0, fin - x), e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, texte, police, r, couleur, drapeaux);
                x = Math.Max(x, fin);
            }
        }

        /// <summary>
        /// The header is only painted and takes no mouse input, so columns can't be resized or
        /// sorted from it as AdvTree headers allow.
        /// </summary>
        private void PeindreEntete(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                Rectangle r = new Rectangle(Columns.Debut(i), 0, Columns[i].Width.Absolute, _entete.Height);
                ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
                r.Inflate(-3, 0);
                TextRenderer.DrawText(e.Graphics, Columns[i].Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        #endregion

        /// <summary>TreeView qui signale quand une touche est en cours de traitement.</summary>
        internal class Vue : TreeView
        {
            internal bool Clavier;

            protected override void OnKeyDown(KeyEventArgs e)
            {
                Clavier = true;
                try
                {
                    base.OnKeyDown(e);
                }
                finally
                {
                    Clavier = false;
                }
            }
        }
    }
}
