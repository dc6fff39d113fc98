/*
 * Tree nodes that group objects by a chain of properties: each node holds the property it groups
 * on, that property's value as Tag, and its objects in Items. The chain comes from the
 * GroupTreeView hosting the tree control, and ChildProperty picks the next link for the node's
 * children. Children are built lazily: a FantomNode placeholder or the PreBuilt flag makes
 * expansion call developNode on the GroupTreeView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System.ComponentModel;

namespace BrideLor.UI.GroupTrees
{
	public class GroupNode : Node
	{
        #region Properties

        /// <summary>
        /// Null until the node is attached to a tree; the cast expects the tree control's parent to
        /// be a GroupTreeView.
        /// </summary>
        public PropertyInfo[] TreeProperties
        {
            get
            {
                if (this.TreeControl != null)
                    return ((GroupTreeView)this.TreeControl.Parent).Properties;
                return null;
            }
        }

        public PropertyInfo ChildProperty
        {
            get
            {
                PropertyInfo[] properties = TreeProperties;
                if (properties == null)
                    return null;
                // A root with no property starts at the first property; otherwise the one after
                // this node's is returned, e.g. with [A, B, C] a node on B gets C, and a node on C
                // gets null.
                if (this.Parent == null && this.PropertyInfo == null)
                    return properties[0];

                else 
                    for (int i = 0; i < properties.Length-1; i++)
                        if (properties[i] == this.PropertyInfo)
                            return properties[i + 1];
            
                return null;
            }
        }

        public string NodeLabel
        {
            get { return _nodeLabel; }
        }

        private bool _preBuilt;
        public bool PreBuilt
        {
            get { return _preBuilt; }
            set { _preBuilt = value; }
        }

        public new GroupNode Parent
        {
            get { return (GroupNode)base.Parent; }
        }

        private object _data;
        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion 

        private string _xPath = null;
        public string XPath
        {
            get{
                if (_xPath == null)
                {
                    Node node = this;
                    string s = "";

                    // Stops before the root, so the root's Tag is left out; slashes inside a Tag
                    // become underscores, e.g. Tags "A/B" then "C" give "/A_B/C".
                    while (node != null && node.Parent != null)
                    {
                        s = "/" + node.Tag.ToString().Replace("/", "_") + s;
                        node = node.Parent;
                    }

                    // Cached on first read, so later moves of the node do not change it.
                    _xPath = s;
                }
                return _xPath;
            }
        }

        public override string ToString()
        {
            return XPath;
        }

        List<object> _items = new List<object>();
        public List<object> Items
        {
            get { return _items; }
        }

        private PropertyInfo _propertyInfo;
        public PropertyInfo PropertyInfo
        {
            get { return _propertyInfo; }
            set { _propertyInfo = value; }
        }
		
        private string _nodeLabel;
        
        /// <summary>
        /// A FantomNode child marks children not yet built; the children are then all removed
        /// (AddObject may have put some beside the placeholder) and rebuilt from Items. A PreBuilt
        /// node is rebuilt once, then the flag is cleared.
        /// </summary>
        protected override void OnExpandChanging(bool expanded, eTreeAction action)
        {
            bool fantome = false;
            foreach (Node n in this.Nodes) fantome |= n is FantomNode;
            if (fantome)
            {
                this.Nodes.Clear();
                (this.TreeControl.Parent as GroupTreeView).developNode(this, this.ChildProperty);
            }
            else if (this.PreBuilt)
            {
                this.PreBuilt = false;
                (this.TreeControl.Parent as GroupTreeView).developNode(this, this.ChildProperty);
            }
            // Runs after the rebuild, so the expansion sees the new children.
            base.OnExpandChanging(expanded, action);
        }
        public GroupNode(PropertyInfo property, object tag, int level)
        {
            _propertyInfo = property;
            string s = string.Empty;
            // A null tag, or one whose string form is empty, is replaced so the label and XPath
            // get visible text.
            this.Tag = (tag == null || string.IsNullOrEmpty(Convert.ToString(tag)))? "[Non renseigné]" : tag;
            
            if (property != null)
            {
                // The first DisplayNameAttribute, inherited ones included, gives the label prefix;
                // without one the property name is used.
                object[] displayNameAttributes = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);

                if (displayNameAttributes.Length > 0)
                {
                    s = (property.GetCustomAttributes(typeof(DisplayNameAttribute), true)[0] as DisplayNameAttribute).DisplayName + " : ";
                }
                else
                {
                    s = property.Name + " : ";
                }
            }

            _nodeLabel = s + Convert.ToString(this.Tag);
            this.Text = _nodeLabel;
            if (property != null)
            {
                // Levels cycle through six colours: 0 (0,100,0), 1 (0,0,100), 2 (100,0,0), 3
                // (0,50,50), 4 (50,0,50), 5 (50,50,0) as RGB; e.g. level 7 folds to 1. A negative
                // level stays negative and gives black.
                level = level % 6;
                int g = level == 0 ? 100 : (level == 3 || level == 5 ? 50 : 0);
                int b = level == 1 ? 100 : (level == 3 || level == 4 ? 50 : 0);
                int r = level == 2 ? 100 : (level == 4 || level == 5 ? 50 : 0);
                
                this.Style = new ElementStyle();
                this.Style.TextColor = Color.FromArgb(r, g, b);
            }
            else
            {
                // Without a property, as for a FantomNode, the label is just the Tag.
                this.Style = new ElementStyle();
                this.Style.TextColor = Color.Black;
            }
        }
        /// <summary>
        /// Takes the label prefix from propDisplayName and colours by level even when property is
        /// null.
        /// </summary>
        public GroupNode(PropertyInfo property, object tag, int level, string propDisplayName)
        {
            _propertyInfo = property;
            this.Tag = (tag == null || string.IsNullOrEmpty(Convert.ToString(tag))) ? "[Non renseigné]" : tag;

            _nodeLabel = propDisplayName + " : " + Convert.ToString(this.Tag);
            this.Text = _nodeLabel;
            level = level % 6;
            int g = level == 0 ? 100 : (level == 3 || level == 5 ? 50 : 0);
            int b = level == 1 ? 100 : (level == 3 || level == 4 ? 50 : 0);
            int r = level == 2 ? 100 : (level == 4 || level == 5 ? 50 : 0);

            this.Style = new ElementStyle();
            this.Style.TextColor = Color.FromArgb(r, g, b);
        }
    }

    /// <summary>
    /// Placeholder child with no property; its presence makes OnExpandChanging build the real
    /// children.
    /// </summary>
    public class FantomNode : GroupNode
    {
        public FantomNode()
            : base(null, null, 0)
        {
        }
    }
}
