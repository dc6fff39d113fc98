/*
 * Shows a list of objects as a tree of groups, one level per property named in PropertyNames,
 * under a single root node that holds every item. When a list is set, Reorganize builds the first
 * level of groups in one of two ways: a caller-supplied PreBuildPropertyTree delegate, or C#
 * source generated for the item type, compiled in memory and called by reflection to sort items by
 * path and open a group per distinct first-level value. AddObject and a background fill pass items
 * one at a time to makeNode, and UpdateObject and RemoveObject find and clean groups by the
 * slash-separated path from getXPath. Deeper levels can be filled from a node's items on a
 * background worker, and group nodes created on worker threads are added through Invoke, so the
 * control's handle is created in the constructor. Selection, clicks, keys, hierarchy changes and
 * the end of a fill are raised as events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System.ComponentModel.Design;
using System.CodeDom.Compiler;
using System.Text;
using Microsoft.CSharp;
using System.CodeDom;

namespace BrideLor.UI.GroupTrees
{
    /// <summary>
    /// Composant permettant de visualiser des listes d'objets groupées à plusieurs niveaux
    /// </summary>
    public class GroupTreeView : UserControl
    {
        /// <summary>
        /// Shared by every instance: each call to MakeAssembly increments it and appends it to the
        /// generated method names, and GetGroupNodes looks those methods up with the same value
        /// right after, so it must not change between the two.
        /// </summary>
        private static int _assemblyIndex = 0;
        /// <summary>
        /// Arbre
        /// </summary>
        DotNetTreeControl treeControl1;
        protected DevComponents.DotNetBar.Bar bar2;
        protected DevComponents.DotNetBar.LabelItem lbl_Count;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        protected internal DevComponents.DotNetBar.Bar bar1;
        protected DevComponents.DotNetBar.ButtonItem btn_Refresh;
        protected DevComponents.DotNetBar.ButtonItem btn_Columns;
        private DevComponents.DotNetBar.ButtonItem btn_AlphaStyle;
        protected DevComponents.DotNetBar.ButtonItem btn_OpenAllGroups;
        protected DevComponents.DotNetBar.ButtonItem btn_CloseAllGroups;
        protected DevComponents.DotNetBar.ButtonItem btn_CopySelection;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        IContainer components = null;
        /// <summary>
        /// Places items one by one in the tree on a worker thread; its progress and completion
        /// handlers update the bottom panel and the status bar on the UI thread.
        /// </summary>
        BackgroundWorker _bwFill = new BackgroundWorker();
        /// <summary>
        /// Runs for the control's lifetime, polling _reorganisationRequested and starting _bwFill
        /// when it is idle.
        /// </summary>
        BackgroundWorker _bwLoader = new BackgroundWorker();
        /// <summary>
        /// Set on the UI thread, read and cleared by the _bwLoader thread.
        /// </summary>
        bool _reorganisationRequested = false;
        /// <summary>
        /// Cached from the first item of the list by ObjectType or by compareRows.
        /// </summary>
        Type _objectType = null;
        string[] _propertyNames = null;
        /// <summary>
        /// Cache of the PropertyInfo for each non-empty name in PropertyNames; cleared whenever
        /// PropertyNames is set.
        /// </summary>
        PropertyInfo[] _properties = null;
        /// <summary>
        /// Source text of the last generated helper; MakeAssembly fills it and Reorganize resets
        /// it.
        /// </summary>
        string _xPathCode = null;

        /// <summary>
        /// Returns the first-level group nodes when a caller builds them itself; GetGroupNodes then
        /// skips code generation and marks the root as PreBuilt.
        /// </summary>
        public delegate List<GroupNode> PreBuildPropertyTreesDelegate(GroupTreeView groupTreeView);

        /// <summary>
        /// Cette propriété permet de sélectionner la construction précalculée des noeuds pour une indexation plus rapide
        /// </summary>
        public PreBuildPropertyTreesDelegate PreBuildPropertyTree;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public GroupTreeView()
            : base()
        {
            InitializeComponent();

            // The fill worker reports progress to the bottom panel and can be stopped between two
            // items by the Annuler button.
            _bwFill.WorkerReportsProgress = true;
            _bwFill.DoWork += new DoWorkEventHandler(bwFill_DoWork);
            _bwFill.ProgressChanged += new ProgressChangedEventHandler(bwFill_ProgressChanged);
            _bwFill.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwFill_RunWorkerCompleted);
            _bwFill.WorkerSupportsCancellation = true;

            _bwLoader.WorkerSupportsCancellation = true;
            _bwLoader.DoWork += new DoWorkEventHandler(bwLoader_DoWork);
            // Reading Handle creates the window handle now, so Invoke calls made from worker
            // threads have a handle to marshal onto even before the control is shown.
            IntPtr h = this.Handle;
            // The polling loop starts at construction and runs until the handle is destroyed.
            _bwLoader.RunWorkerAsync();

            addNode = new addNodeToCollectionDelegate(addNodeToCollection);
            treeControl1.KeyDown += new KeyEventHandler(treeControl1_KeyDown);

            // Single root holding every item; its level of -1 sits above the level-0 groups, and
            // Reorganize and the fill completion reach it as Nodes[0].
            _topNode = new GroupNode(null, "Tous les éléments", -1);
            treeControl1.Nodes.Add(_topNode);
            this.HandleDestroyed += new EventHandler(GroupTreeView_HandleDestroyed);
        }

        /// <summary>
        /// Cancelling lets the polling loop end, so it stops marshalling calls onto a control whose
        /// handle is gone.
        /// </summary>
        void GroupTreeView_HandleDestroyed(object sender, EventArgs e)
        {
            _bwLoader.CancelAsync();
        }

        /// <summary>
        /// Libère les ressources utilisées
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tree fills the space between the toolbar at the top and, at the
        /// bottom, the hidden progress panel with its cancel button and the hidden status bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.lbl_Count = new DevComponents.DotNetBar.LabelItem();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.treeControl1 = new BrideLor.UI.GroupTrees.DotNetTreeControl();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btn_Refresh = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Columns = new DevComponents.DotNetBar.ButtonItem();
            this.btn_AlphaStyle = new DevComponents.DotNetBar.ButtonItem();
            this.btn_OpenAllGroups = new DevComponents.DotNetBar.ButtonItem();
            this.btn_CloseAllGroups = new DevComponents.DotNetBar.ButtonItem();
            this.btn_CopySelection = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar2
            // 
            this.bar2.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lbl_Count});
            this.bar2.Location = new System.Drawing.Point(0, 381);
            this.bar2.Margin = new System.Windows.Forms.Padding(4);
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Size = new System.Drawing.Size(408, 23);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar2.TabIndex = 2;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            this.bar2.Visible = false;
            // 
            // lbl_Count
            // 
            this.lbl_Count.Name = "lbl_Count";
            this.lbl_Count.Text = "Veuillez patienter...";
            // 
            // progressBarX1
            // 
            this.progressBarX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarX1.Location = new System.Drawing.Point(0, 0);
            this.progressBarX1.Margin = new System.Windows.Forms.Padding(4);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(336, 25);
            this.progressBarX1.TabIndex = 3;
            this.progressBarX1.Text = "progressBarX1";
            // 
            // treeControl1
            // 
            this.treeControl1.AllowDrop = true;
            this.treeControl1.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.treeControl1.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.treeControl1.BackgroundStyle.BackColor2 = System.Drawing.Color.Azure;
            this.treeControl1.BackgroundStyle.BackColorGradientAngle = 45;
            this.treeControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeControl1.DragDropEnabled = false;
            this.treeControl1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.treeControl1.Location = new System.Drawing.Point(0, 25);
            this.treeControl1.Margin = new System.Windows.Forms.Padding(4);
            this.treeControl1.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.AnyNode;
            this.treeControl1.Name = "treeControl1";
            this.treeControl1.PathSeparator = ";";
            this.treeControl1.Size = new System.Drawing.Size(408, 331);
            this.treeControl1.SuspendPainting = false;
            this.treeControl1.TabIndex = 0;
            this.treeControl1.Text = "treeControl1";
            this.treeControl1.SelectionChanged += new System.EventHandler(this.treeControl1_SelectionChanged);
            this.treeControl1.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.treeControl1_BeforeExpand);
            this.treeControl1.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.treeControl1_NodeClick);
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_Refresh,
            this.btn_Columns,
            this.btn_AlphaStyle,
            this.btn_OpenAllGroups,
            this.btn_CloseAllGroups,
            this.btn_CopySelection});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Margin = new System.Windows.Forms.Padding(4);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(408, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 2;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Image = global::BrideLor.UI.Properties.Resources.Refresh16;
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Text = "Réinitialiser";
            this.btn_Refresh.Tooltip = "Réinitialiser";
            // 
            // btn_Columns
            // 
            this.btn_Columns.BeginGroup = true;
            this.btn_Columns.Image = global::BrideLor.UI.Properties.Resources.Columns16;
            this.btn_Columns.Name = "btn_Columns";
            this.btn_Columns.Text = "Modifier la hiérarchie";
            this.btn_Columns.Tooltip = "Modifier la hiérarchie";
            this.btn_Columns.Click += new System.EventHandler(this.btn_Columns_Click);
            // 
            // btn_AlphaStyle
            // 
            this.btn_AlphaStyle.AutoCheckOnClick = true;
            this.btn_AlphaStyle.Image = global::BrideLor.UI.Properties.Resources.AlphaSort16;
            this.btn_AlphaStyle.Name = "btn_AlphaStyle";
            this.btn_AlphaStyle.Text = "btn_AlphaStyle";
            this.btn_AlphaStyle.Tooltip = "Trier par ordre alphabétique";
            this.btn_AlphaStyle.Visible = false;
            this.btn_AlphaStyle.Click += new System.EventHandler(this.btn_AlphaStyle_Click);
            // 
            // btn_OpenAllGroups
            // 
            this.btn_OpenAllGroups.Image = global::BrideLor.UI.Properties.Resources.OpenAllGroups16;
            this.btn_OpenAllGroups.Name = "btn_OpenAllGroups";
            this.btn_OpenAllGroups.Text = "Développer le noeud courant";
            this.btn_OpenAllGroups.Tooltip = "Développer le noeud courant";
            this.btn_OpenAllGroups.Click += new System.EventHandler(this.btn_OpenAllGroups_Click);
            // 
            // btn_CloseAllGroups
            // 
            this.btn_CloseAllGroups.Image = global::BrideLor.UI.Properties.Resources.CloseAllGroups16;
            this.btn_CloseAllGroups.Name = "btn_CloseAllGroups";
            this.btn_CloseAllGroups.Text = "Fermer le noeud courant";
            this.btn_CloseAllGroups.Tooltip = "Fermer le noeud courant";
            this.btn_CloseAllGroups.Click += new System.EventHandler(this.btn_CloseAllGroups_Click);
            // 
            // btn_CopySelection
            // 
            this.btn_CopySelection.Image = global::BrideLor.UI.Properties.Resources.Copy16;
            this.btn_CopySelection.Name = "btn_CopySelection";
            this.btn_CopySelection.Text = "Copier la sélection";
            this.btn_CopySelection.Tooltip = "Copier dans le presse papier";
            this.btn_CopySelection.Click += new System.EventHandler(this.btn_CopySelection_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.progressBarX1);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 356);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(408, 25);
            this.panel1.TabIndex = 4;
            this.panel1.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(336, 0);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Annuler";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GroupTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.treeControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.bar2);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "GroupTreeView";
            this.Size = new System.Drawing.Size(408, 404);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Ce getter retourne la Collection des racines de l'arbre
        /// </summary>
        public NodeCollection Nodes
        {
            get { return treeControl1.Nodes; }
        }

        /// <summary>
        /// Ce getter retourne la Collection de colonnes de l'arbre
        /// </summary>
        public ColumnHeaderCollection Columns
        {
            get { return treeControl1.Columns; }
        }

        /// <summary>
        /// Ce getter retourne le type des objets constituant la liste
        /// </summary>
        public Type ObjectType
        {
            get
            {
                // Computed once from the first item's runtime type and kept afterwards; stays null
                // while the list is null or empty.
                if (_objectType == null && _list != null && _list.Count > 0)
                {
                    _objectType = _list[0].GetType();
                }
                return _objectType;
            }
        }

        /// <summary>
        /// Ce getter retourne la liste des propriétés (regroupées) des objets de la collection
        /// </summary>
        public PropertyInfo[] Properties
        {
            get
            {
                // With no item type there is nothing to reflect on, so null is returned rather
                // than an empty array.
                if (ObjectType == null) return null;
                if (_properties == null)
                {
                    List<PropertyInfo> list = new List<PropertyInfo>();
                    foreach (string propertyName in this.PropertyNames)
                    {
                        // Empty names are skipped; a name the type lacks gives a null entry,
                        // because GetProperty returns null, and the code generator skips null
                        // entries.
                        if (!string.IsNullOrEmpty(propertyName))
                        {
                            list.Add(ObjectType.GetProperty(propertyName));
                        }
                    }
                    _properties = list.ToArray();
                }
                return _properties;
            }
        }

        private bool _showLeaves;
        /// <summary>
        /// Cette propriété permet de choisir de montrer les feuilles de l'arbre (seulement si l'arbre est affiché en colonnes)
        /// </summary>
        [Browsable(true)]
        public bool ShowLeaves
        {
            get { return _showLeaves; }
            // Read by makeNode and bwDevelopNode_DoWork when nodes are built; changing it does not
            // rebuild the tree.
            set { _showLeaves = value; }
        }

        /// <summary>
        /// Cette propriété permet d'obtenir le noeud sélectionné
        /// </summary>
        public GroupNode SelectedNode
        {
            get
            {
                return treeControl1.SelectedNode as GroupNode;
            }
            set
            {
                treeControl1.SelectedNode = value;
            }
        }

        /// <summary>
        /// Cette propriété permet d'obtenir les noeuds sélectionnés
        /// </summary>
        public GroupNode[] SelectedNodes
        {
            get
            {
                List<GroupNode> list = new List<GroupNode>();
                // The foreach casts each selected node, so every selected node must be a
                // GroupNode.
                foreach (GroupNode node in treeControl1.SelectedNodes)
                {
                    list.Add(node);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Cette propriété permet de savoir si on affiche les colonnes
        /// </summary>
        public bool ColumnsVisible
        {
            get { return treeControl1.ColumnsVisible; }
            set { treeControl1.ColumnsVisible = value; }
        }

        /// <summary>
        /// Cette propriété permet de récupérer ou de définir les propriétés nécessaires pour une hiérarchisation de l'arbre
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                if (_propertyNames == null)
                {
                    // Null becomes an empty array, so Properties and other callers can always
                    // enumerate it.
                    _propertyNames = new string[0];
                }
                return _propertyNames;
            }
            set
            {
                _propertyNames = value;
                // The cached PropertyInfo array is dropped before Reorganize, so the tree is
                // rebuilt from the new names.
                _properties = null;
                Reorganize();
            }
        }

        IList _list;
        /// <summary>
        /// Cette propriété permet de définir la liste à partitionner pour l'affichage
        /// </summary>
        public IList List
        {
            get { return _list; }

            set
            {
                // Reorganize may compile and run generated code synchronously, so the wait cursor
                // is shown for its duration and the previous cursor restored afterwards.
                Cursor c = System.Windows.Forms.Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                _list = value;
                Reorganize();
                Cursor.Current = c;
            }
        }



        startEvaluationDelegate _startEvalFunction;

        /// <summary>
        /// Cette propriété permet de récupérer ou de définir une méthode prise en charge avant l'évaluation de tous les noeuds
        /// </summary>
        public startEvaluationDelegate StartEvalFunction
        {
            get { return _startEvalFunction; }
            set { _startEvalFunction = value; }
        }

        evalNodeDelegate _evalFunction = null;

        /// <summary>
        /// Cette propriété permet de récupérer ou de définir une méthode prise en charge pour l'évaluation de tous les noeuds
        /// </summary>
        public evalNodeDelegate EvalNodeFunction
        {
            get { return _evalFunction; }
            set { _evalFunction = value; }
        }

        /// <summary>
        /// Cette propriété permet de récupérer ou de définir si on peut sélectionner plusieurs noeuds
        /// </summary>
        public bool MultiSelect
        {
            get { return treeControl1.MultiSelect; }
            set { treeControl1.MultiSelect = value; }
        }

        /// <summary>
        /// Cette fonction retourne une chaine de caractères représentant la sélection de l'utilisateur. Ces données sont prêtes à être collées sous Excel
        /// </summary>
        /// <returns>
        /// Chaîne de caractères où chaque ligne correspond à une ligne de la sélection
        /// </returns>
        public string GetCopyString()
        {
            // With a selection, each ancestor's text is written on its own line, outermost first,
            // then the selected subtree from indentation level 0; without one, every root is
            // written in full.
            string result = "";
            if (SelectedNode != null)
            {
                // Walks up from the selected node; each step puts the parent's text before what
                // was gathered so far, so the outermost ancestor ends up first.
                for (DevComponents.AdvTree.Node node = SelectedNode; node.Parent != null; node = node.Parent)
                {
                    result = node.Parent.Text + Environment.NewLine + result;
                }
                result += getCopyString(SelectedNode, 0);
            }
            else
            {
                foreach (GroupNode node in treeControl1.Nodes)
                {
                    result += getCopyString(node, 0);
                }
            }
            return result;
        }

        /// <summary>
        /// Cette fonction permet de récupérer un noeud à partir d'un xpath
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public GroupNode GetNodeFromXPath(string xPath)
        {
            // A root matches when the path equals its XPath or continues it after a slash; the
            // search below it then returns the deepest node built on the path, or null when none
            // of its children carries it.
            foreach (GroupNode node in Nodes)
            {
                if (xPath == node.XPath || xPath.StartsWith(node.XPath + "/"))
                {
                    return getNodeFromXPath(node, xPath);
                }
            }
            return null;
        }

        /// <summary>
        /// Cette méthode permet de réorganiser la collection en mode simple
        /// </summary>
        public void Reorganize()
        {
            // The generated source is discarded first, whichever branch follows.
            _xPathCode = null;
            // Without grouping properties, or with no item type to read them from, the tree is
            // left as it is.
            if (Properties==null || Properties.Length==0)
            {
                return ;
            }
            if (_list != null)
            {
                // The first-level groups are built, through the caller's delegate or through
                // compiled code, before the root is touched, so the root is rewritten only once
                // that step returns.
                List<GroupNode> list = GetGroupNodes();
                (Nodes[0] as GroupNode).Items.Clear();
                // The root receives every item of the list, copied into an array first.
                object[] items=new object[_list.Count];
                _list.CopyTo(items, 0);
                (Nodes[0] as GroupNode).Items.AddRange(items);
                // Existing groups under the root are replaced by the new ones.
                Nodes[0].Nodes.Clear();
                Nodes[0].Nodes.AddRange(list.ToArray());
                // Clearing the selection before selecting the root means the root is selected
                // afresh after every reorganisation.
                SelectedNode = null;
                SelectedNode = Nodes[0] as GroupNode;
            }
            else
            {
                // Without a list, the root loses its groups and items and the progress bar and
                // status text are reset.
                _topNode.Nodes.Clear();
                _topNode.Items.Clear();
                progressBarX1.Value = 0;
                lbl_Count.Text = "Veuillez patienter...";
                if (_list == null || _list.Count == 0) return;
                _reorganisationRequested = true;
                treeControl1.BackColor = Color.Gray;
                if (_bwFill.IsBusy)
                {
                    _bwFill.CancelAsync();
                }
                panel1.Visible = true;
            }
        }

        /// <summary>
        /// Cette méthode permet de bloquer le rafraichissement visuel de l'arbre temporairement
        /// </summary>
        public void BeginUpdate()
        {
            treeControl1.BeginUpdate();
        }

        /// <summary>
        /// Cette méthode permet de rétablir le rafraichissement visuel de l'arbre
        /// </summary>
        public void EndUpdate()
        {
            treeControl1.EndUpdate();
        }

        /// <summary>
        /// Cette méthode permet d'ajouter un objet à la liste des éléments
        /// </summary>
        /// <param name="obj"></param>
        public void AddObject(object obj)
        {
            // Null is ignored. The list must already be set; when it holds items, the new object
            // must have exactly the runtime type of the first, so a subclass is rejected with an
            // exception.
            if (obj == null) return;
            if (_list.Count>0)
            {
                if (_list[0].GetType() == obj.GetType())
                {
                    _list.Add(obj);
                }
                else
                {
                    throw new Exception("L'objet n'est pas du même type que les éléments de la liste sous-jascente");
                }
            }
            else
            {
                _list.Add(obj);
            }           
            // The object is then placed from the root at level 0, creating any missing groups
            // along its path.
            makeNode(null, obj, 0);
        }


        /// <summary>
        /// Cette méthode permet de mettre à jour un objet dans la liste représentative
        /// </summary>
        public void UpdateObject(object obj, string previousXPath)
        {
            // The node is found by the path the object had before its values changed, since
            // getXPath on the object now gives the new path.
            GroupNode currentNode = GetNodeFromXPath(previousXPath);
            // The object leaves its old groups first, then the list, so AddObject checks its type
            // against the remaining items and files it under its new path.
            CleanNode(currentNode, obj);
            _list.Remove(obj);
            AddObject(obj);
        }

        /// <summary>
        /// Cette méthode permet de supprimer un objet de la liste représentative
        /// </summary>
        public void RemoveObject(object obj)
        {
            // Objects not in the list are ignored. The node is found by the object's current path,
            // so its grouping values must still be those it was placed with; UpdateObject takes
            // the old path instead.
            if (_list.Contains(obj))
            {
                _list.Remove(obj);
                string xPath = getXPath(obj);
                GroupNode node = GetNodeFromXPath(xPath);
                CleanNode(node, obj);
            }
        }

        /// <summary>
        /// Cette méthode supprime récursivement un objet d'un nœud et de ses parents, et retire les nœuds devenus vides
        /// </summary>
        /// <param name="node"></param>
        /// <param name="obj"></param>
        public void CleanNode(GroupNode node, object obj)
        {
            // Removes the object from the node, its leaf if shown, and then from every ancestor; a
            // node left empty is detached, except the root.
            if (node != null && node.Items.Contains(obj))
            {
                // When leaves are shown, the leaf whose Tag is the object is detached from this
                // node; only the first such leaf is removed.
                foreach (GroupNode feuille in node.Nodes)
                {
                    if (feuille.Tag == obj)
                    {
                        feuille.Remove();
                        break;
                    }
                }
                node.Items.Remove(obj);
                // The parent is read before the node may be detached, so the walk up continues
                // from it.
                GroupNode parent = node.Parent;
                // A group left with no items is detached; a node without a parent, such as the
                // root, is kept even when empty.
                if (node.Items.Count == 0 && node.Parent != null)
                {
                    node.Remove();
                }

                if (parent != null)
                {
                    // Each ancestor that still lists the object repeats the same steps, so item
                    // lists stay consistent up to the root.
                    CleanNode(parent, obj);
                }
            }
        }

        void bwFill_DoWork(object sender, DoWorkEventArgs e)
        {
            // No argument means a full fill: the root is emptied and every item is placed from
            // level 0. A GroupNode argument places the items below that node at its level instead.
            if (e.Argument == null)
            {
                _topNode.Nodes.Clear();
                _topNode.Items.Clear();

            }
            GroupNode parentNode = e.Argument as GroupNode;

            try
            {
                int count = 0;
                // Items are copied into an array first, so the loop walks a snapshot of the list
                // as it was when the fill started.
                IList list = _list;
                Type t = _list[0].GetType();
                object[] listItems=new object[_list.Count];
                _list.CopyTo(listItems, 0);

                foreach (object item in listItems)
                {
                    // Cancellation is checked before each item; setting e.Cancel marks the run as
                    // cancelled for the completion handler.
                    if (e.Cancel || _bwFill.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    makeNode(parentNode, item, parentNode == null ? 0 : parentNode.Level);
                    count++;
                    // Progress is reported every 50 items: with 400 items, the 150th gives 100 *
                    // 150 / 400 = 37 percent in integer division and the text 150/400.
                    if (count % 50 == 0)
                    {
                        (sender as BackgroundWorker).ReportProgress(100 * count / list.Count, string.Format("Chargement en cours : {0}/{1}", count, list.Count));
                    }
                }
            }
            catch
            {
            }
        }
        void bwFill_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Any percentage from 0 to 100 shows the progress panel; the status text comes from
            // the user state, which must not be null.
            if (e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100)
            {
                panel1.Visible = true;
            }
            lbl_Count.Text = e.UserState.ToString();
            progressBarX1.Value = e.ProgressPercentage;
        }
        void bwFill_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Whether the fill finished or was cancelled, the status bar shows the item count and
            // the root is refilled from the list; after a cancellation the progress panel stays
            // visible.
            this.BackColor = Color.White;
            if (!e.Cancelled) panel1.Visible = false;
            lbl_Count.Text = _list.Count + " enregistrements";
            // The selection is cleared and the root reselected, then ReorganizedEvent is raised
            // with null arguments so listeners can format the new nodes.
            SelectedNode = null;
            (Nodes[0] as GroupNode).Items.Clear();
            object[] items=new object[_list.Count];
            _list.CopyTo(items, 0);
            (Nodes[0] as GroupNode).Items.AddRange(items);
            SelectedNode = Nodes[0] as GroupNode;
            if (ReorganizedEvent!=null)
            {
                ReorganizedEvent(this, null);
            }
        }


        void bwLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.Name = "Boucle groupTreeView";
            // Every 10 ms, a pending request is started only while _bwFill is idle; the flag is
            // cleared before the call, and Invoke runs runReorganize on the UI thread and waits
            // for it.
            while (!_bwLoader.CancellationPending)
            {
                Thread.Sleep(10);
                if (_reorganisationRequested && !_bwFill.IsBusy)
                {
                    _reorganisationRequested = false;
                    this.Invoke(new runreorganizeDelegate(runReorganize));
                }

            }
        }

        private void runReorganize()
        {
            // Runs on the UI thread; the tree is greyed and the fill worker started without an
            // argument, which makes it a full fill.
            treeControl1.Refresh();
            treeControl1.BackColor = Color.Gray;
            _bwFill.RunWorkerAsync();
        }

        delegate void addNodeToCollectionDelegate(NodeCollection collection, GroupNode node);
        addNodeToCollectionDelegate addNode;
        /// <summary>
        /// Called through Invoke from worker threads so nodes are added on the UI thread; updates
        /// are suspended around the addition only when the parent node is visible and expanded.
        /// </summary>
        void addNodeToCollection(NodeCollection collection, GroupNode node)
        {
            bool vis = collection.ParentNode.Visible && collection.ParentNode.Expanded;
            if (vis) BeginUpdate();
            collection.Add(node);
            if (vis) EndUpdate();
        }

        void addLeaf(NodeCollection nodes, GroupNode leaf)
        {
            // Inserts the leaf before the first node that sorts after it, so a leaf equal to
            // existing ones goes after them and insertion order is kept among equals.
            string leafText = leaf.Text;
            int index=0;
            for (; index < nodes.Count; index++)
            {
                string nodeText = nodes[index].Text;

                // When both texts start with an integer word, the numbers are compared, so 9 Bar
                // sorts before 10 Foo, which a text comparison would reverse; otherwise the whole
                // texts are compared with String.CompareTo.
                string leafFirstWord = leafText.Split(' ')[0];
                string nodeFirstWord = nodeText.Split(' ')[0];
                int leafNumber, nodeNumber;
                if (int.TryParse(leafFirstWord, out leafNumber) &&
                    int.TryParse(nodeFirstWord, out nodeNumber))
                {
                    if (leafNumber < nodeNumber)
                    {
                        break;
                    }
                }
                else
                {
                    if (leafText.CompareTo(nodeText) < 0)
                    {
                        break;
                    }
                }
            }
            index = Math.Max(index, 0);
            index = Math.Min(nodes.Count, index);

            nodes.Insert(index, leaf);
        }

        /// <summary>
        /// The root created in the constructor; makeNode files level-0 items and groups under it.
        /// </summary>
        GroupNode _topNode;

        /// <summary>
        /// Places one item by descending from parentNode, or from the root when null: the item is
        /// added to each group it passes, a child whose XPath is the item's path or a prefix of it
        /// followed by a slash is followed, and otherwise a group for Properties[level] with the
        /// item's value is created and entered. It stops when the parent's XPath equals the item's
        /// path or when level reaches the number of properties.
        /// </summary>
        GroupNode makeNode(GroupNode parentNode, object tagObject, int level)
        {
            // Level 0 means the item enters from the root, so the root's item list gets it here;
            // deeper calls add it to parentNode instead.
            if (level == 0)
            {
                _topNode.Items.Add(tagObject);
            }

            // For grouping properties City and Year, an item in Paris for 2020 has the path
            // /Paris/2020; a group with XPath /Paris matches it as a prefix, one with XPath /Par
            // does not, because a slash must follow the prefix.
            string xPath = getXPath(tagObject);
            string xp = parentNode == null ? "" : parentNode.XPath;

            NodeCollection nodes;
            if (parentNode == null)
            {
                nodes = _topNode.Nodes;
            }
            else
            {
                nodes = parentNode.Nodes;
                parentNode.Items.Add(tagObject);
            }

            // Reaching a node whose XPath is the whole path means the item's deepest group is
            // found; a leaf for the item is added only when leaves are shown.
            if (parentNode != null && xPath == parentNode.XPath)
            {
                if (_showLeaves)
                {
                    GroupNode node = new GroupNode(null, tagObject, level + 1);
                    node.Items.Add(tagObject);
                    node.Tag = tagObject;
                    node.Text = Convert.ToString(tagObject);
                    addLeaf(parentNode.Nodes, node);
                }
                return null;
            }
            else
            {
                foreach (GroupNode currentNode in nodes)
                {
                    if (xPath == currentNode.XPath || xPath.StartsWith(currentNode.XPath + "/"))
                    {

                        // level += 1 passes the next level down; the item follows the first
                        // matching child only.
                        return makeNode(currentNode, tagObject, level += 1);
                    }
                }

                // A missing group is created only while grouping properties remain below this
                // level.
                if (level < this.Properties.Length)
                {

                    PropertyInfo prop = Properties[level];
                    GroupNode node=new GroupNode(prop, prop.GetValue(tagObject,null), level);
                    // Added through Invoke because makeNode runs on the fill worker as well as on
                    // the UI thread; on the UI thread Invoke runs the call directly.
                    this.Invoke(new addNodeToCollectionDelegate(addNodeToCollection), new object[] { nodes, node });
                    return makeNode(node, tagObject, level += 1);
                }
                return null;

            }
        }

        /// <summary>
        /// Searches the children of ParentNode with the same prefix rule as makeNode and returns
        /// null when none of them matches.
        /// </summary>
        private GroupNode getNodeFromXPath(GroupNode ParentNode, string xPath)
        {
            foreach (GroupNode node in ParentNode.Nodes)
            {
                if (xPath == node.XPath || xPath.StartsWith(node.XPath + "/"))
                {
                    // The deepest node built on the path: the node whose path it is, or the last
                    // group whose children (groups not opened yet, or leaves) do not carry the path.
                    GroupNode enfant = getNodeFromXPath(node, xPath);
                    return enfant != null ? enfant : node;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the reference list for the generated code: the item type's assembly, then every
        /// assembly loaded in the application domain that has a file.
        /// </summary>
        private string[] GetReferencedAssemblies(Type t)
        {
            Assembly assembly = t.Assembly;
            System.Collections.Generic.List<string> assemblies = new System.Collections.Generic.List<string>();

            assemblies.Add(assembly.Location);
            Assembly[] classAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            
            foreach (Assembly r in classAssemblies)
            {
                // A dynamic assembly has no file to reference (its Location throws), nor has one
                // compiled in memory by an earlier reorganisation (its Location is empty).
                if (!r.IsDynamic && r.Location.Length > 0)
                {
                    assemblies.Add(r.Location);
                }
            }

            return assemblies.ToArray();
        }

        /// <summary>
        /// Cette méthode retourne la liste des noeuds pré-remplis
        /// </summary>
        /// <returns></returns>
        public List<GroupNode> GetGroupNodes()
        {
            // Starting node list for the generated code, which continues grouping from its first
            // node when it has one; here it starts empty.
            List<GroupNode> groupNodes=new List<GroupNode>();
            // A caller-supplied builder takes precedence: the root is marked PreBuilt and the
            // builder's result is returned as is.
            if (PreBuildPropertyTree != null)
            {
                ((GroupNode)Nodes[0]).PreBuilt = true;
                groupNodes = PreBuildPropertyTree(this);
                return groupNodes;
            } 
            else
            {
                if (List == null || List.Count == 0)
                {
                    return new List<GroupNode>();
                }
                
                // Compiling the helper increments _assemblyIndex, and the method names looked up
                // next carry the new value.
                Assembly assembly = MakeAssembly();          
                
                Type helper = assembly.GetType("BrideLor.UI.GroupTrees.XPathGenHelper");
                MethodInfo getSortedPathsMethod = helper.GetMethod("GetXPathGenForCollection" + _assemblyIndex);
                // The first generated call returns the items paired with their paths, sorted so
                // equal paths are adjacent; the second turns that sorted list into the first-level
                // groups.
                object sortedPaths = getSortedPathsMethod.Invoke(null, new object[] { List });

                MethodInfo makeGroupNodeMethod = helper.GetMethod("MakeGroupNode" + _assemblyIndex);
                return makeGroupNodeMethod.Invoke(null, new object[] { sortedPaths, this.Properties, groupNodes }) as List<GroupNode>;
            }
                      
        }

        /// <summary>
        /// Cette méthode construit une assembly dynamique servant à la création des noeuds plus rapidement...
        /// </summary>
        /// <returns></returns>
        public Assembly MakeAssembly()
        {
            // Set to true, it limits the generated code to the first grouping level: only that
            // level's label and node are generated, each new group gets a FantomNode child and the
            // items, and the loops that would build deeper levels stop at once.
            bool sansEnfant = true;
            if (List == null || List.Count == 0)
            {
                return null;
            }
            // Each compiled assembly gets a new number, so its method names differ from those of
            // earlier compilations.
            _assemblyIndex++;
            Type objectType = List[0].GetType();
            // Types are written in C# by the provider: a reflection FullName is no C# name for a
            // nested type (Outer+Inner) nor for a generic one (Nullable`1[[...]]).
            CSharpCodeProvider fournisseurDeNoms = new CSharpCodeProvider();
            string nomObjet = fournisseurDeNoms.GetTypeOutput(new CodeTypeReference(objectType));
                 
            // The generated GetXPathGen method builds a path of the same shape as getXPath, one
            // slash and value per level, but slashes inside values are kept and a null value adds
            // an empty level.
            _xPathCode = @"
            using System;
            using System.Text;
            using System.Collections;
            using System.Collections.Generic;
            using BrideLor.UI.GroupTrees;        
            using System.Reflection;

            namespace BrideLor.UI.GroupTrees
            {
            public static partial class XPathGenHelper 
            {
                public static string GetXPathGen" + _assemblyIndex + @"(" + nomObjet + @" obj)
                {
                    string result = """";" + Environment.NewLine;

                        
                                                        
            // Null entries, for names the type lacks, are left out of the generated path.
            foreach (PropertyInfo info in this.Properties)
            {
                if(info != null)
                {
                _xPathCode +=   @"    
                    result += ""/"" + obj." + info.Name + @";" + Environment.NewLine;
                }
            }

            // For the paths /A/z and /AB/a, the generated comparison compares A with AB at the
            // first level, so every /A path sorts before every /AB path and a group stays
            // contiguous.
            _xPathCode += @"
                    return result;
                }

                public static int compare" + _assemblyIndex + @"(object[] a, object[] b)
                {
                    // Level by level: a culture comparison of whole paths interleaves the levels,
                    // which would split a group between items of other groups.
                    string[] niveauxA = ((string)a[0]).Split('/'), niveauxB = ((string)b[0]).Split('/');
                    for (int i = 0; i < niveauxA.Length && i < niveauxB.Length; i++)
                    {
                        if (niveauxA[i] != niveauxB[i]) return niveauxA[i].CompareTo(niveauxB[i]);
                    }
                    return niveauxA.Length - niveauxB.Length;
                }

                public static List<object[]> GetXPathGenForCollection" + _assemblyIndex + @"( IList collection)
                {       
                    List<object[]> results = new List<object[]>();
                    
                    foreach(" + nomObjet + @" item in collection)
                    {
                        string xPath = GetXPathGen" + _assemblyIndex + @"(item);
                        object[] tab = new object[]{xPath, item};                   
                        results.Add(tab);           
                    }      
                    results.Sort(compare" + _assemblyIndex + @");
                    return results;
                }";

                // The generated MakeGroupNode method receives the sorted pairs, the PropertyInfo
                // array and a starting node list, and returns that list with the new groups
                // appended.
                _xPathCode += @"

                public static List<GroupNode> MakeGroupNode" + _assemblyIndex + @" (List<object[]> items, PropertyInfo[] properties, List<GroupNode> preBuiltNodes)
                {
                    ";
                    foreach (PropertyInfo info in this.Properties)
                    {
                        if(info != null)
                        {
                            // Only the first non-null property gets a label variable, holding its
                            // DisplayName or, without one, its name; the break stops after it.
                            _xPathCode += "\r\n                        string lb" + info.Name + " = ";
                            string labelName = "";
                            object[] attribs = info.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
                            if (attribs.Length > 0)
                            {
                                labelName = ((System.ComponentModel.DisplayNameAttribute)info.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true)[0]).DisplayName;
                            }
                            else
                            {
                                labelName = info.Name;
                            }
                            _xPathCode += "\"" + labelName + "\";" ;
                            break;
                        }
                    }
                    // initNode starts at the first prebuilt node, if there is one.
                    _xPathCode += @"
                    List<GroupNode> liste = preBuiltNodes;
                    GroupNode initNode = liste.Count > 0 ? liste[0] : null;
                    ";
                    foreach (PropertyInfo info in this.Properties)
                    {
                        if(info != null)
                        {
                        // Each level keeps its current value and node; when prebuilt nodes are
                        // passed in, the generated code walks down their first-child chain so that
                        // grouping continues from those nodes instead of starting new ones. A nullable
                        // type starts at null.
                        Type sousType = Nullable.GetUnderlyingType(info.PropertyType);
                        // Besides nullable types, reference types also start at null, DateTime at
                        // DateTime.MinValue, bool at false and other value types at zero cast to
                        // the type; the cast of Tag requires a starting node's Tag to hold a value
                        // of the property type.
                        string nomType = fournisseurDeNoms.GetTypeOutput(new CodeTypeReference(info.PropertyType));
                        _xPathCode += @"
                    " +
                                nomType + " current" + info.Name +
                                " = " + (info.PropertyType.IsClass || sousType != null?"null":((info.PropertyType == typeof(DateTime))?"DateTime.MinValue":((info.PropertyType == typeof(Boolean))?"false":"("+nomType+")0")))+@";
                      " +
                                "GroupNode " + info.Name + "Node = null;" + @"
                        if(initNode != null)
                        {
                            " + info.Name + "Node = initNode;" + @"
                            current" + info.Name + " = (" + nomType + ")initNode.Tag;" + @"
                            initNode = initNode.Nodes.Count > 0 ? (GroupNode)initNode.Nodes[0] : null;
                        }

                    ";
                        }
                    }

                // For each sorted pair the item is cast back to the object type; a new group opens
                // whenever its value differs from the current one or no group exists yet, so
                // sorted values Lyon, Lyon, Paris yield two groups.
                _xPathCode += @"
                    foreach(object[] item in items)
                    {
                        //Console.WriteLine((string)item[0]);
                        " + nomObjet + " typedItem = item[1] as " + nomObjet + @";" + Environment.NewLine;
                
                        bool begin = true;
                        for (int i = 0; i < this.Properties.Length; i++)
                        {
                            PropertyInfo pi = this.Properties[i];
                            if (pi == null)
                            {
                                continue;
                            }
                            // Later levels would be chained with else, but sansEnfant ends the
                            // loop after the first non-null property.
                            if (!begin) { _xPathCode += "\r\n                        else "; }
                            
                            _xPathCode += @"
                        if(typedItem." + pi.Name + " !=  current" + pi.Name + " || " + pi.Name + @"Node == null) 
                        {
                            //Console.WriteLine(typedItem." + pi.Name + @" + ""  - "" + current" + pi.Name + @");
                            current" + pi.Name + " = typedItem." + pi.Name + @";
                            " + pi.Name + "Node = new GroupNode(properties[" + i + "], typedItem." + pi.Name + "," + i + ", lb" + pi.Name + @");";
                    
                            // A level below the first is attached to the node of the level above;
                            // the first level goes into the returned list.
                            if (i > 0)
                            {
                                _xPathCode += @"
                            " + this.Properties[i - 1].Name + "Node.Nodes.Add(" + pi.Name + "Node);";
                            }
                            else
                            {
                                _xPathCode += @"
                            liste.Add(" + pi.Name + "Node);";
                                if (sansEnfant)
                                {
                                _xPathCode += Environment.NewLine + "FantomNode n = new FantomNode(); ";            
                                _xPathCode += " " + pi.Name + "Node.Nodes.Add(n);";
                                }
                            }
                            // This would build every deeper level under a new group; with
                            // sansEnfant it stops before its first step.
                            for (int j = i + 1; j < this.Properties.Length; j++)
                            {
                                if (sansEnfant) break;
                                _xPathCode += @"
                            " + this.Properties[j].Name + "Node = new GroupNode(properties[" + j + "], typedItem." + this.Properties[j].Name + "," + j + ", lb" + this.Properties[j].Name + @");
                            " + this.Properties[j - 1].Name + "Node.Nodes.Add(" + this.Properties[j].Name + "Node);";
                            }
                            _xPathCode += @"
                        }";
                            begin = false;
                            if (sansEnfant) break; //on n'ajoute pas les éléments, c'est moins rapide
                        }
      
                    // Each item is added to the current first-level group only, since sansEnfant
                    // ends the loop after the first property.
                    foreach (PropertyInfo pi in this.Properties)
                    {
                        _xPathCode += @"
                    " + pi.Name + "Node.Items.Add(typedItem);";
                        if (sansEnfant) break;
                    }

                    _xPathCode += @"    
                    }

                return liste;
                }           
            }
            }";
            // Compiled in memory against the references from GetReferencedAssemblies, so the
            // generated code can name the item type and GroupNode.
            CSharpCodeProvider cscp = new CSharpCodeProvider();
            CompilerParameters cp = new CompilerParameters(GetReferencedAssemblies(objectType));
            cp.GenerateExecutable = false;
            cp.GenerateInMemory = true;
            CompilerResults cr = cscp.CompileAssemblyFromSource(cp, new string[] { _xPathCode });

            // When compilation fails, the compiler's errors are thrown.
            if (cr.Errors.HasErrors)
            {
                // Each error is written with its line and column in the generated source, then its
                // text.
                StringBuilder error = new StringBuilder("Compiler Errors :\r\n");
                foreach (CompilerError ce in cr.Errors)
                {
                    error.AppendFormat("Line {0},{1}\t: {2}\n", ce.Line, ce.Column, ce.ErrorText);
                }
                throw new Exception(error.ToString());
            }
            else
            {
                return cr.CompiledAssembly;
            }
        }

        /// <summary>
        /// Cette méthode permet de récupérer le xpath d'un objet donné présent dans la liste
        /// </summary>
        /// <param name="obj">Objet dont on souhaite récupérer le xpath</param>
        /// <returns></returns>
        public string getXPath(object obj)
        {
            // Each grouping property adds a slash and its value, with slashes in the value
            // replaced by underscores so a value cannot add a level: A/B gives /A_B. A null value
            // gives /[Non renseigné].
            string xPath = "";
            foreach (PropertyInfo property in this.Properties)
            {
                object value = property.GetValue(obj, null);
                if (value != null)
                {
                    xPath += "/" + value.ToString().Replace("/", "_");
                }
                else
                {
                    xPath += "/[Non renseigné]";
                }
            }
            return xPath;
        }
        /// <summary>
        /// Orders two items by each grouping property's value as text, the first difference
        /// deciding; a null item sorts before any other.
        /// </summary>
        private int compareRows(object item1, object item2)
        {
            // Caches the type from item1 before the null checks below.
            if (_objectType == null)
            {
                _objectType = item1.GetType();
            }

            if (item1 == null && item2 == null) return 0;
            if (item1 == null) return -1;
            if (item2 == null) return 1;

            foreach (PropertyInfo property in this.Properties)
            {
                string value1 = Convert.ToString(property.GetValue(item1, null));
                string value2 = Convert.ToString(property.GetValue(item2, null));

                int result = value1.CompareTo(value2);
                if (result != 0) return result;
            }

            return 0;

        }

        /// <summary>
        /// Cette méthode dessine le composant
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
            }
            catch (Exception x)
            {
                throw x;
            }

        }

        /// <summary>
        /// Skips hidden nodes and nodes whose text is [Non renseigné], with their subtrees. Each
        /// node gives one line: two spaces per level, then every cell's text followed by a tab, so
        /// a level-2 node with cells Paris and 12 gives four spaces, Paris, tab, 12, tab.
        /// </summary>
        private string getCopyString(GroupNode node, int level)
        {
            if (!node.Visible || node.Text == "[Non renseigné]") return "";
            
            string result = "";
            string tabs = "";
            for (int i = 0; i < level; i++) tabs += "  ";

            result = tabs;
            foreach (Cell c in node.Cells)
            {
                result += c.Text + "\t";
            }
            result += Environment.NewLine;
            foreach (GroupNode n in node.Nodes)
            {
                result += getCopyString(n, level + 1);
            }
            return result;
        }

        /// <summary>
        /// Cette méthode développe le noeud sélectionné ainsi que tous ses noeuds éventuels enfants
        /// </summary>
        public void ExpandCurrent()
        {
            // With no selected node nothing happens; otherwise the node's descendants are expanded
            // and the node itself opened.
            GroupNode node = treeControl1.SelectedNode as GroupNode;
            if (node == null) return;
            node.ExpandAll();
            node.Expand();
        }

        /// <summary>
        /// Cette méthode ferme le noeud sélectionné ainsi que tous ses noeuds éventuels enfants
        /// </summary>
        public void CloseCurrent()
        {
            GroupNode node = treeControl1.SelectedNode as GroupNode;
            if (node == null) return;
            node.CollapseAll();
        }

        /// <summary>
        /// Cette méthode développe tous les noeuds de l'arbre
        /// </summary>
        public void ExpandAll()
        {
            treeControl1.ExpandAll();
        }
        /// <summary>
        /// Cette méthode ferme tous les noeuds de l'arbre
        /// </summary>
        public void CollapseAll()
        {
            treeControl1.CollapseAll();
        }


        /// <summary>
        /// Setting PropertyNames from the dialog rebuilds the tree before HierarchyChanged is
        /// raised with null arguments; cancelling the dialog changes nothing.
        /// </summary>
        private void btn_Columns_Click(object sender, EventArgs e)
        {
            ColumnsManagerDialog dialog = new ColumnsManagerDialog();
            dialog.TreeView = this;
            dialog.StartPosition = FormStartPosition.CenterParent;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                PropertyNames = dialog.SelectedProperties;
                if (HierarchyChanged != null)
                {
                    HierarchyChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Evénement fired lorsque l'on change la hiérarchie
        /// </summary>
        public event EventHandler HierarchyChanged;

        /// <summary>
        /// Evénement fired lorsque l'on sélectionne un noeud de l'arbre
        /// </summary>
        public event EventHandler NodeClick;

        /// <summary>
        /// Evénement fired lorsque l'on appuie sur une touche du clavier lorsque le focus est sur le noeud de l'arbre
        /// </summary>
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Evénement fired lorsque l'on change la sélection dans l'arbre
        /// </summary>
        public event SelectedNodeChangedEventHandler SelectedNodeChanged;

        /// <summary>
        /// Evénement fired lorsque l'arbre a fini sa réorganisation, utile pour formatter les feuilles feuilles
        /// </summary>
        public event EventHandler ReorganizedEvent;

        private void btn_AlphaStyle_Click(object sender, EventArgs e)
        {
        }

        private void btn_OpenAllGroups_Click(object sender, EventArgs e)
        {
            this.ExpandCurrent();
        }

        private void btn_CloseAllGroups_Click(object sender, EventArgs e)
        {
            this.CloseCurrent();
        }

        private void btn_CopySelection_Click(object sender, EventArgs e)
        {
            // Puts the text from GetCopyString on the clipboard as plain text.
            string s = this.GetCopyString();
            Clipboard.SetData(DataFormats.Text, s);
        }

        /// <summary>
        /// Cette méthode appelle les delegates enregistrées pour le démarrage du calcul et l'évaluation de tous les noeuds, on calcule l'intégralité de l'arbre ou seulement la sélection si la sélection n'est pas vide
        /// </summary>
        /// <param name="bw">BackGrounWorker associé au thread de calcul</param>
        /// <param name="e">Paramètres de l'événement du BackGrounWorker</param>
        public void DoEval(BackgroundWorker bw, DoWorkEventArgs e)
        {
            evalNodes(bw, e);
        }


        /// <summary>
        /// The start function runs once, then the node function runs on each root node when nothing
        /// is selected, or on each selected node otherwise.
        /// </summary>
        private void evalNodes(BackgroundWorker bw, DoWorkEventArgs e)
        {
            if (_startEvalFunction != null)
            {
                _startEvalFunction(bw, e);
            }
            if (_evalFunction != null)
            {
                if (treeControl1.SelectedNodes.Count == 0)
                {
                    foreach (GroupNode node in treeControl1.Nodes)
                    {
                        _evalFunction(node, bw, e);
                    }
                }
                else
                {
                    foreach (GroupNode node in treeControl1.SelectedNodes)
                    {
                        _evalFunction(node, bw, e);
                    }
                }
            }
        }

        private void treeControl1_SelectionChanged(object sender, EventArgs e)
        {
            // The selected node is passed as the event's sender and its Items list as the
            // argument; with no selection, an empty list is passed.
            GroupNode node = (GroupNode)treeControl1.SelectedNode;
            if (SelectedNodeChanged != null)
            {
                List<object> list = (node == null) ? new List<object>() : node.Items;
                SelectedNodeChanged(node, list);
            }
        }

        public delegate void SelectedNodeChangedEventHandler(object sender, IList obj);

        /// <summary>
        /// Délégué chargé de l'évaluation d'un noeud
        /// </summary>
        /// <param name="node">Noeud à évaluer</param>
        /// <param name="bw">Objet rapportant la progression de l'évaluation</param>
        /// <param name="e">Paramètres du background worker</param>
        /// <returns>Résultat de l'évaluation</returns>
        public delegate string evalNodeDelegate(GroupNode node, BackgroundWorker bw, DoWorkEventArgs e);

        /// <summary>
        /// Délégué appelé avant l'évaluation des noeuds
        /// </summary>
        /// <param name="bw">Objet rapportant la progression de l'évaluation</param>
        /// <param name="e">Paramètres du background worker</param>
        public delegate void startEvaluationDelegate(BackgroundWorker bw, DoWorkEventArgs e);

        /// <summary>
        /// Cette méthode permet de comparer les valeurs de deux propriétés
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        private int compareProps(PropertyInfo p1, PropertyInfo p2)
        {
            // Orders properties by name with String.CompareTo, for the context menu.
            return p1.Name.CompareTo(p2.Name);
        }

        private void treeControl1_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            // NodeClick is raised with null arguments before any menu handling.
            if (NodeClick != null)
            {
                NodeClick(this, null);
            }
            // A node that has children loses its context menu.
            if (e.Node.Nodes.Count > 0)
            {
                e.Node.ContextMenu = null;
            }
            // On a right click of a childless node without a menu, a menu is built once and kept
            // on the node: one entry per property of the first item's type, sorted by name,
            // leaving out grouping properties, those marked Browsable(false) and those without a
            // DisplayName.
            if (e.Button == MouseButtons.Right &&
                e.Node.ContextMenu == null &&
                List.Count > 0 &&
                e.Node.Nodes.Count == 0)
            {
                ContextMenu c = new ContextMenu();
                PropertyInfo[] usedProps = this.Properties;
                PropertyInfo[] notUsedProps = List[0].GetType().GetProperties();
                List<PropertyInfo> sortedProps = new List<PropertyInfo>();
                sortedProps.AddRange(notUsedProps);
                sortedProps.Sort(new Comparison<PropertyInfo>(compareProps));

                foreach (PropertyInfo info in sortedProps)
                {
                    bool notAvailable = false;
                    foreach (PropertyInfo i in usedProps)
                    {
                        if (i == info)
                        {
                            notAvailable = true;
                            break;
                        }
                    }
                    if (notAvailable)
                    {
                        continue;
                    }
                    System.ComponentModel.DisplayNameAttribute[] dn = (System.ComponentModel.DisplayNameAttribute[])info.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
                    System.ComponentModel.BrowsableAttribute[] browsable = (System.ComponentModel.BrowsableAttribute[])info.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
                    if (browsable.Length > 0 && !browsable[0].Browsable)
                    {
                        continue;
                    }
                    if (dn.Length == 0)
                    {
                        continue;
                    }

                    MenuItem item = new MenuItem();
                    // The entry shows the DisplayName and carries the PropertyInfo in its Tag for
                    // menuItem_Click.
                    item.Text = dn[0].DisplayName;
                    item.Tag = info;
                    c.MenuItems.Add(item);
                    item.Click += new EventHandler(menuItem_Click);
                }
                e.Node.ContextMenu = c;
            }
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            // The chosen property is applied to the currently selected node.
            PropertyInfo info = (sender as MenuItem).Tag as PropertyInfo;
            GroupNode node = this.SelectedNode;
            developNode(node, info);
        }

        /// <summary>
        /// Each call runs on its own new BackgroundWorker, passing the node and the property as one
        /// object array.
        /// </summary>
        internal void developNode(GroupNode gn, PropertyInfo propertyInfo)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bwDevelopNode_DoWork);
            bw.RunWorkerAsync(new object[] { gn, propertyInfo });
        }


        private void bwDevelopNode_DoWork(object sender, DoWorkEventArgs e)
        {
            GroupNode gn = (e.Argument as object[])[0] as GroupNode;
            PropertyInfo propertyInfo = (e.Argument as object[])[1] as PropertyInfo;
            // Without a property only leaves are added: when leaves are shown and the node's Level
            // equals the number of grouping properties, one leaf per item is inserted in sorted
            // order; otherwise nothing happens.
            if (propertyInfo == null)
            {
                if (_showLeaves && gn.Level == _properties.Length)
                {
                    foreach (object obj in gn.Items)
                    {
                        GroupNode node = new GroupNode(null, obj, gn.Level + 1);
                        node.Items.Add(obj);
                        node.Tag = obj;
                        node.Text = Convert.ToString(obj);
                        addLeaf(gn.Nodes, node);
                    }
                }
                return;
            }

            // Each item joins the existing child whose Tag has the same text as the item's value,
            // a null value joining the child tagged [Non renseigné]; otherwise a new child is
            // created at the next level.
            foreach (object item in gn.Items)
            {
                object value = propertyInfo.GetValue(item, null);
                bool found = false;
                foreach (GroupNode node in gn.Nodes)
                {
                    if (Convert.ToString(node.Tag) == Convert.ToString(value) || (value==null && Convert.ToString(node.Tag)=="[Non renseigné]"))
                    {
                        node.Items.Add(item);
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    GroupNode node = new GroupNode(propertyInfo, value, gn.Level + 1);
                    node.Items.Add(item);
                    // The new child gets a FantomNode placeholder when grouping levels remain
                    // below it, or when it is at the last level and leaves are shown: with two
                    // grouping properties, a child at level 1 always gets one, a child at level 2
                    // only when leaves are shown.
                    if (gn.Level + 1 < _properties.Length)
                    {
                        FantomNode fnode = new FantomNode();
                        node.Nodes.Add(fnode);
                    }
                    if (gn.Level + 1 == _properties.Length && _showLeaves)
                    {
                        node.Nodes.Add(new FantomNode());
                    }
                    // New children are added on the UI thread through Invoke.
                    this.Invoke(new addNodeToCollectionDelegate(addNodeToCollection), new object[] { gn.Nodes, node });
                }
            }
        }

        private void treeControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses on the tree are raised again with this control as sender.
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        private void treeControl1_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stops the fill between two items; the completion handler then leaves the progress
            // panel visible.
            _bwFill.CancelAsync();
        }

        /// <summary>
        /// Used by the polling loop to run runReorganize on the UI thread.
        /// </summary>
        private delegate void runreorganizeDelegate();

        private delegate void updateCountDelegate();

    }
}
