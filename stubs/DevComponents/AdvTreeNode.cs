// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.AdvTree
// nodes, cells and their collections, written from the callers in this repository. The node model lives here;
// AdvTree (AdvTree.cs) shows it through a WinForms TreeView, each Node having its TreeNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    #region Node

    /// <summary>Noeud d'arbre : son texte est celui de la première cellule.</summary>
    public class Node
    {
        internal NodeCollection _collection;
        internal TreeNode _tn;
        internal bool _expanded;
        private bool _annule;
        private ElementStyle _style;

        public Node()
        {
            Cells = new CellCollection(this);
            Cells.Add(new Cell());
            Nodes = new NodeCollection(this, null);
        }

        public CellCollection Cells { get; private set; }
        public NodeCollection Nodes { get; private set; }
        public ContextMenu ContextMenu { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get { return true; } }
        public bool HasChildNodes { get { return Nodes.Count > 0; } }
        public Node Parent { get { return _collection == null ? null : _collection.ParentNode; } }
        public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }

        public string Text
        {
            get { return Cells[0].Text; }
            set { Cells[0].Text = value; }
        }

        public ElementStyle Style
        {
            get { return _style; }
            set { _style = value; MajVue(); }
        }

        /// <summary>Arbre qui montre le noeud ; null tant que le noeud n'y est pas attaché.</summary>
        public AdvTree TreeControl
        {
            get
            {
                Node n = this;
                while (n.Parent != null) n = n.Parent;
                return n._collection == null ? null : n._collection._arbre;
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set { Changer(value); }
        }

        public void Expand()
        {
            Changer(true);
        }

        /// <summary>Ouvre le noeud et tous ses descendants.</summary>
        public void ExpandAll()
        {
            Changer(true);
            foreach (Node n in Nodes) n.ExpandAll();
        }

        public void CollapseAll()
        {
            foreach (Node n in Nodes) n.CollapseAll();
            Changer(false);
        }

        public void Remove()
        {
            if (_collection != null) _collection.Retirer(this);
        }

        /// <summary>Appelée avant que le noeud s'ouvre ou se ferme ; avant l'ouverture elle lève BeforeExpand de l'arbre.</summary>
        protected virtual void OnExpandChanging(bool expanded, eTreeAction action)
        {
            AdvTree arbre = TreeControl;
            if (expanded && arbre != null) _annule = arbre.LeverBeforeExpand(this, action);
        }

        /// <summary>Passe par OnExpandChanging puis retient l'état ; faux si l'ouverture est annulée.</summary>
        internal bool Avant(bool valeur, eTreeAction action)
        {
            _annule = false;
            OnExpandChanging(valeur, action);
            if (!_annule) _expanded = valeur;
            return !_annule;
        }

        private void Changer(bool valeur)
        {
            if (valeur == _expanded || !Avant(valeur, eTreeAction.Code)) return;
            AdvTree arbre = TreeControl;
            if (arbre != null) arbre.Executer(delegate { arbre.AppliquerEtat(this, false); });
        }

        /// <summary>Reporte texte, couleur et cellules sur la vue.</summary>
        internal void MajVue()
        {
            AdvTree arbre = TreeControl;
            if (arbre == null) return;
            arbre.Executer(delegate
            {
                if (_tn == null || _tn.TreeView == null) return;
                _tn.Text = Text ?? string.Empty;
                _tn.ForeColor = _style == null ? System.Drawing.Color.Empty : _style.TextColor;
                _tn.TreeView.Invalidate();
            });
        }

        /// <summary>Construit l'image TreeNode du noeud et de ses descendants.</summary>
        internal TreeNode Creer()
        {
            _tn = new TreeNode(Text ?? string.Empty);
            _tn.Tag = this;
            if (_style != null) _tn.ForeColor = _style.TextColor;
            foreach (Node n in Nodes) _tn.Nodes.Add(n.Creer());
            return _tn;
        }
    }

    #endregion

    #region Collections

    /// <summary>Noeuds enfants d'un noeud, ou racines d'un arbre ; les changements sont reportés sur la vue.</summary>
    public class NodeCollection : IEnumerable
    {
        private readonly List<Node> _liste = new List<Node>();
        internal readonly AdvTree _arbre;

        internal NodeCollection(Node parent, AdvTree arbre)
        {
            ParentNode = parent;
            _arbre = arbre;
        }

        public Node ParentNode { get; private set; }

        public int Count
        {
            get { lock (_liste) return _liste.Count; }
        }

        public Node this[int index]
        {
            get { lock (_liste) return _liste[index]; }
        }

        public void Add(Node node)
        {
            Insert(-1, node);
        }

        public void AddRange(Node[] nodes)
        {
            foreach (Node n in nodes) Add(n);
        }

        public void Insert(int index, Node node)
        {
            node.Remove();
            lock (_liste)
            {
                if (index < 0) _liste.Add(node);
                else _liste.Insert(index, node);
            }
            node._collection = this;
            Changer(delegate(TreeNodeCollection vue, AdvTree arbre)
            {
                vue.Insert(index < 0 ? vue.Count : Math.Min(index, vue.Count), node.Creer());
                arbre.AppliquerEtat(node, true);
                if (ParentNode != null) arbre.AppliquerEtat(ParentNode, false);
            });
        }

        public void Clear()
        {
            lock (_liste)
            {
                foreach (Node n in _liste) n._collection = null;
                _liste.Clear();
            }
            Changer(delegate(TreeNodeCollection vue, AdvTree arbre) { vue.Clear(); });
            // Le noeud choisi, s'il était dans la collection ou sous elle, n'est plus choisi.
            AdvTree choix = Arbre;
            if (choix != null && choix.SelectedNode != null && choix.SelectedNode.TreeControl != choix) choix.SelectedNode = null;
        }

        internal void Retirer(Node node)
        {
            lock (_liste)
            {
                if (!_liste.Remove(node)) return;
            }
            node._collection = null;
            TreeNode tn = node._tn;
            Changer(delegate(TreeNodeCollection vue, AdvTree arbre) { if (tn != null && tn.TreeView != null) tn.Remove(); });
        }

        /// <summary>Parcourt une copie : la liste peut changer pendant le parcours (remplissage en tâche de fond).</summary>
        public IEnumerator GetEnumerator()
        {
            lock (_liste) return _liste.ToArray().GetEnumerator();
        }

        private AdvTree Arbre
        {
            get { return _arbre ?? ParentNode.TreeControl; }
        }

        /// <summary>Collection de la vue qui montre ces noeuds ; null si elle n'est pas montrée.</summary>
        private TreeNodeCollection Vue
        {
            get
            {
                if (_arbre != null) return _arbre._vue.Nodes;
                TreeNode tn = ParentNode._tn;
                return tn == null || tn.TreeView == null ? null : tn.Nodes;
            }
        }

        /// <summary>
        /// Sur le fil de l'interface, le changement est fait tout de suite sur la vue ; depuis un autre fil,
        /// la collection est reconstruite plus tard sur le fil de l'interface.
        /// </summary>
        private void Changer(Action<TreeNodeCollection, AdvTree> changement)
        {
            AdvTree arbre = Arbre;
            if (arbre == null) return;
            if (arbre.AutreFil)
            {
                arbre.Executer(Reconstruire);
                return;
            }
            TreeNodeCollection vue = Vue;
            if (vue != null) changement(vue, arbre);
        }

        internal void Reconstruire()
        {
            AdvTree arbre = Arbre;
            TreeNodeCollection vue = Vue;
            if (arbre == null || vue == null) return;
            vue.Clear();
            foreach (Node n in this) vue.Add(n.Creer());
            foreach (Node n in this) arbre.AppliquerEtat(n, true);
            if (ParentNode != null) arbre.AppliquerEtat(ParentNode, false);
        }
    }

    public class Cell
    {
        private string _text;
        internal Node _node;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (_node != null) _node.MajVue();
            }
        }
    }

    /// <summary>Cellules d'un noeud ; la première porte Node.Text.</summary>
    public class CellCollection : IEnumerable
    {
        private readonly List<Cell> _liste = new List<Cell>();
        private readonly Node _node;

        internal CellCollection(Node node)
        {
            _node = node;
        }

        internal int Count { get { return _liste.Count; } }

        public Cell this[int index] { get { return _liste[index]; } }

        public void Add(Cell cell)
        {
            cell._node = _node;
            _liste.Add(cell);
            _node.MajVue();
        }

        public IEnumerator GetEnumerator()
        {
            return _liste.GetEnumerator();
        }
    }

    public class SelectedNodesCollection : IEnumerable
    {
        private readonly List<Node> _liste;

        internal SelectedNodesCollection(List<Node> liste)
        {
            _liste = liste;
        }

        public int Count { get { return _liste.Count; } }

        public IEnumerator GetEnumerator()
        {
            return _liste.ToArray().GetEnumerator();
        }
    }

    #endregion
}
