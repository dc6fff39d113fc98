/*
 * Wraps a GroupGridView between a top toolbar (bar1) and a bottom status bar (bar2), and passes
 * most of its properties and calls through to that grid. Toolbar clicks either act on the grid
 * directly (groups, columns, select all, copy, filter, inline entry) or only raise the control's
 * own events, leaving add, modify, delete and refresh to the host. Grid events feed
 * updateControls, setControlsFromSelection, setControlsFromFilter and updateCountLabel, which keep
 * the buttons and labels in step with the grid's ShowGroups, SaisieEnLigne, FilterType and
 * selection. The filter box and its context menu write FilterString, FilterType and
 * SearchFieldName on the grid. Excel export runs on a BackgroundWorker behind a modal progress
 * form.
 */
namespace BrideLor.UI.GroupGrid
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    
	public	class		GroupGridViewControl : UserControl
    {
		#region Variables globales 

		//-----------------------------
		//	Variables globales
		//-----------------------------

		protected DevComponents.DotNetBar.ButtonItem btn_Refresh;
		protected DevComponents.DotNetBar.ButtonItem btn_Add;
		protected DevComponents.DotNetBar.ButtonItem btn_Maj;
		protected DevComponents.DotNetBar.ButtonItem btn_Del;
		protected DevComponents.DotNetBar.ButtonItem btn_Groups;
		protected DevComponents.DotNetBar.ButtonItem btn_OpenAllGroups;
		protected DevComponents.DotNetBar.ButtonItem btn_CloseAllGroups;
		protected DevComponents.DotNetBar.ButtonItem btn_SelectAll;
		protected DevComponents.DotNetBar.ButtonItem btn_CopySelection;
		protected DevComponents.DotNetBar.ButtonItem btn_Columns;
		protected DevComponents.DotNetBar.LabelItem lbl_Selection;
		protected DevComponents.DotNetBar.Bar bar2;
		private DevComponents.DotNetBar.ButtonItem btn_AlphaStyle;
		protected DevComponents.DotNetBar.ButtonItem btn_SaisieEnLigne;
		private DevComponents.DotNetBar.TextBoxItem txt_Filter;
		private DevComponents.DotNetBar.LabelItem lbl_Filter;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem cmi_VisibleFields;
		private System.Windows.Forms.ToolStripMenuItem cmi_AllFields;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private DevComponents.DotNetBar.LabelItem lbl_Count;
		/// <summary>
		/// The single grid that every pass-through member reads or writes; it is created in
		/// InitializeComponent, so nothing here may touch it before the constructor has run that
		/// method.
		/// </summary>
		private GroupGridView _groupGridView;
		/// <summary>
		/// Not placed on either bar; hosts reach it through BaseItemAllowSaisieEnLigne, and its
		/// Enabled state acts as a switch that baseItemAllowSaisieEnLigne_EnabledChanged copies
		/// into AllowSaisieEnLigne.
		/// </summary>
		private DevComponents.DotNetBar.ButtonItem baseItemAllowSaisieEnLigne;
		/// <summary>
		/// Starts disabled in InitializeComponent and is enabled only by
		/// _groupGridView_DataTypeChanged once DataType is non-null.
		/// </summary>
		public DevComponents.DotNetBar.Bar bar1;
		private DevComponents.DotNetBar.ButtonItem btn_ExportToExcel;

		#endregion

		#region Constructeur

		//-----------------------------
		//		Constructeur
		//-----------------------------
		public GroupGridViewControl()
		{
			// Must come first: every following line uses controls this call creates.
			InitializeComponent();

			// Hooked here, outside the designer code, because GroupGridView_FilterStringChanged
			// unhooks and rehooks this same handler while it copies the grid's filter back into
			// the box.
			txt_Filter.TextBox.TextChanged += new EventHandler(txt_FilterTextBox_TextChanged);

			// Brings the buttons and filter labels into line with the grid state set in
			// InitializeComponent (groups off, inline entry off, filter on visible fields).
			updateControls();
            setControlsFromFilter();
            // Recomputes the item count on every repaint of the grid, so the label follows adds,
            // removals and filtering without extra calls.
            this._groupGridView.Paint += new PaintEventHandler(GroupGridView2_Paint);
            // OnCellFormatting does nothing here; a derived control overrides it to format cells,
            // and this subscription makes that override run.
            this._groupGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnCellFormatting);
            this.baseItemAllowSaisieEnLigne.EnabledChanged += new System.EventHandler(this.baseItemAllowSaisieEnLigne_EnabledChanged);
		}

        public virtual void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }
		#endregion 

		#region Properties

		//-------------------------------------------
		//		Filter diverses
		//-------------------------------------------

		public void SetFilterString(string filtre)
		{
			_groupGridView.FilterString = filtre;
		}


		/// <summary>
		/// Retourne toutes les lignes de la gridview
		/// </summary>
		/// <returns></returns>
		public object[] GetItems()
		{
			return _groupGridView.GetAllObjects();
		}

		public bool NoBoundData { get { return _groupGridView.NoBoundData; } }


        public DataGridViewColumnCollection Columns
        {
            get { return this._groupGridView.Columns; }
        }

        public ColumnTypeOverride ColumnTypeOverride { get { return _groupGridView.ColumnTypeOverride; } }

        public DevComponents.DotNetBar.BaseItem BaseItemAllowSaisieEnLigne { get { return this.baseItemAllowSaisieEnLigne; } }

		/// <summary>
		/// Indique/obtient si la ligne sélectionnée doit être surlignée
		/// </summary>
		public bool HighlightSelectedRow
		{
			get{ return _groupGridView.HighlightSelectedRow;}
			set{ _groupGridView.HighlightSelectedRow = value;}
		}

        /// <summary>
		/// Obtient/définit si la sélection peut être multiple
		/// </summary>
		public bool MultiSelect
        {
            get { return _groupGridView.MultiSelect; }
            set { _groupGridView.MultiSelect = value; }
        }

        /// <summary>
        /// Obtient/définit si les cellules peuvent être éditées
        /// </summary>
        public bool AllowSaisieEnLigne
        {
            get
            {
                return _groupGridView.AllowSaisieEnLigne;
            }
            set
            {
                // Allowing inline entry also switches it on at once, and disallowing it switches
                // it off, since SaisieEnLigne receives the same value.
                _groupGridView.AllowSaisieEnLigne = value;
                SaisieEnLigne = value;
            }
        }

        /// <summary>
        /// Obtient/définit si la gridview est en saisie en ligne
        /// </summary>
        public bool SaisieEnLigne
        {
            get
            {
                return _groupGridView.SaisieEnLigne;
            }
            set
            {
                _groupGridView.SaisieEnLigne = value;
            }
        }

        /// <summary>
        /// Obtient/indique si les lignes peuvent être triées
        /// </summary>
        [Browsable(true)]
        public bool Sortable
        {
            get { return _groupGridView.Sortable; }
            set { _groupGridView.Sortable = value; }
        }

        //-------------------------------------------
        //		Labels diverses
        //-------------------------------------------
        private string _elementNameSingulier = "élément";
        public string ElementNameSingulier
        {
            get { return _elementNameSingulier; }
            set { _elementNameSingulier = value; }
        }

        private string _elementNamePluriel = "éléments";
        public string ElementNamePluriel
        {
            get { return _elementNamePluriel; }
            set { _elementNamePluriel = value; }
        }


		/// <summary>
		/// TypeToString.AssemblyName is reached through the type itself, so the value is shared by
		/// every instance of this control rather than kept per control.
		/// </summary>
		[Description(" Obtient et définit le nom de l'assembly contenant le type d'objets de la gridview")]
      	public string AssemblyName{ get{ return TypeConverters.TypeToString.AssemblyName; } set{ TypeConverters.TypeToString.AssemblyName = value; }}

		private bool _showStatusBar = true;
		[Description("Affiche ou cache la barre d'outils supérieure")]
		public bool ShowToolBar
		{
			get{ return _showToolBar;}
			set
			{
				_showToolBar = value;
				bar1.Visible = value;
			}
		}
		private bool _showToolBar = true;

		public object XmlId { get; set; }

		[Description("Affiche ou cache la barre de statut inférieure")]
		public bool ShowStatusBar
		{
			get{ return _showStatusBar;}
			set
			{
				_showStatusBar = value;
				bar2.Visible = value;
			}
		}

		/// <summary>
		/// indique si les groupes sont utilisés. Si oui, ils peuvent être affichés à tout moment
		/// </summary>
		public bool ShowGroups
		{
			get{ return _groupGridView.ShowGroups; } 
			set
			{
				// updateControls then resets the Groups button's check mark and enables or
				// disables the open, close and alpha buttons to match.
				this._groupGridView.ShowGroups = value ;
				updateControls();
			}
		}

	    /// <summary>
	    /// Write-only: false hides the Groups button and also turns groups off, so no grouping
	    /// stays on screen without its button; true only shows the button and leaves ShowGroups as
	    /// it was.
	    /// </summary>
	    public bool AllowGroups
	    {
	        set
	        {
	            btn_Groups.Visible = value;
                if (!value) ShowGroups = false;
	        }
	    }

		/// <summary>
		/// Indique si les modifications/ajouts/suppression sont possibles
		/// </summary>
		[Description("Affiche ou cache les boutons Ajout, Modification et Supression de la barre d'outils")]
		public bool AllowEdit
		{
			get{ return _allowEdit;}
			set
			{
				// Shows or hides the add, modify and delete buttons together; BtnAddVisible,
				// BtnMajVisible and BtnRemoveVisible can still change one of them afterwards.
				_allowEdit = value;
				btn_Add.Visible = value;
				btn_Maj.Visible = value;
				btn_Del.Visible = value;
			}
		}
		private bool _allowEdit = false;

		/// <summary>
		/// Affiche ou cache l'edit box de filtre
		/// </summary>
		public bool AllowFilter
		{
			get{ return _allowFilter;}
			set
			{
				_allowFilter = value;
				// txt_Filter is hidden in InitializeComponent, so the filter box appears only
				// after this is set to true.
				txt_Filter.Visible = value;
			}
		}
		private bool _allowFilter = false;

		/// <summary>
		/// Obtient/définit le type des objets affichés dans la gridview
		/// </summary>
		[TypeConverter(typeof(TypeConverters.TypeToString))]
		public Type DataType
		{
			get{ return _groupGridView.DataType;}
			set
			{
				// Assigning the type the grid already has does nothing, so the grid's own DataType
				// handling runs only for a real change.
				if (value != _groupGridView.DataType) _groupGridView.DataType = value;
			}
		}

		public	bool	BtnAddVisible{ get {return btn_Add.Visible;} set{btn_Add.Visible = value;}}
		public	bool	BtnRemoveVisible{ get {return btn_Del.Visible;} set{btn_Del.Visible = value;}}
		public	bool	BtnRefreshVisible{ get {return btn_Refresh.Visible;} set{btn_Refresh.Visible = value;}}
		public	bool	BtnGroupsVisible{ get {return btn_Groups.Visible;} set{btn_Groups.Visible = value;}}
		public	bool	BtnMajVisible{ get {return btn_Maj.Visible;} set{btn_Maj.Visible = value;}}
		public	bool	BtnColumnsVisible{ get {return btn_Columns.Visible;} set{btn_Columns.Visible = value;}}
		public	bool	BtnCloseAllVisible{get {return btn_CloseAllGroups.Visible;} set{btn_CloseAllGroups.Visible = value;}}
		public	bool	BtnOpenAllVisible{get {return btn_OpenAllGroups.Visible;} set{btn_OpenAllGroups.Visible = value;}}

		public	bool	BtnSaisieEnLigneVisible
		{
			get{return _saisieEnLigneVisible;}
			set
			{
				// The flag alone does not show the button: updateControls shows it only when
				// AllowSaisieEnLigne, this flag and the grid's HasEditableColumns are all true.
				_saisieEnLigneVisible = value;
				updateControls();
			}
		}

		private bool _saisieEnLigneVisible = false;

		/// <summary>
		/// Affiche les colonnes 'utiles' c'est à dire pas dont le nom contient hiddenColumns
		/// </summary>
		/// <param name="hiddenColumns"></param>
		public void	ShowUsefulColumns(string[] hiddenColumns)
		{
            _groupGridView.ShowUsefulColumns(hiddenColumns);
		}

		public void	SaveAs()
		{
			_groupGridView.SaveAs();
		}

		/// <summary>
		/// Resélectionne la première ligne
		/// </summary>
		public void ReselectFirstRow()
		{
            // Clearing and then setting Selected makes the selection change even when row 0 was
            // already selected, so selection handlers run again; with no rows nothing happens.
            if (this._groupGridView.Rows.Count > 0)
			{
                this._groupGridView.Rows[0].Selected = false;
                this._groupGridView.Rows[0].Selected = true;
			}
		}

		/// <summary>
		/// Trie la grille sur le champ spécifié dans le fases spécifié, les autres tris sont effacés
		/// </summary>
		/// <param name="columnName"></param>
		public void Sort(string columnName, ListSortDirection direction)
		{
            // columnName must be a column Name, not its HeaderText; an unknown name makes the
            // collection indexer hand the grid a null column.
            this._groupGridView.Sort(this.Columns[columnName], direction);
        }
        #endregion

        #region Public

		/// <summary>
		/// Lie la gridview a la la liste specifiée
		/// </summary>
		/// <param name="dataSource">Liste d'objets à binder ou null/nothing</param>
		public void BindData(IList dataSource)
		{
            // A null or empty list still binds, with the current DataType and a null list, so the
            // grid is emptied rather than left with old rows.
            if (dataSource == null || dataSource.Count == 0)
            {
                this._groupGridView.BindData(DataType, null);	
            }
            else
			{
                Type filterDataType = DataType;

                // Only the first item is inspected. DataType is kept when that item is of that
                // type or a subclass, otherwise its runtime type is used. Example: DataType Person
                // with first item an Employee deriving from Person binds as Person; a first item
                // of type Order binds as Order. Only the local value changes here, not the
                // DataType property.
                Type objectType = dataSource[0].GetType();
                if (filterDataType == null || (objectType != filterDataType && !objectType.IsSubclassOf (filterDataType)))
                {
                    filterDataType = objectType;
                }
				_groupGridView.BindData(filterDataType,dataSource);	
			}

            // After each bind inline entry is switched back on when it is allowed; when it is not,
            // SaisieEnLigne keeps whatever value it had.
            if (AllowSaisieEnLigne) this.SaisieEnLigne = true;

            // The new type can change HasEditableColumns, which decides whether the inline entry
            // button is shown.
            this.updateControls();
		}

		/// <summary>
		/// Retourne l'élément de la ligne rowIndex ou null/nothing s'il n'y a pas d'objet a cette ligne
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		public object GetItemAt(int rowIndex)
		{
			return _groupGridView.GetObjectAt(rowIndex);
		}

		public int  GetObjectIndex(object item, IComparer comparer)
		{
			return _groupGridView.GetObjectIndex(item,comparer);
		}

		/// <summary>
		/// Retourne le premier objet sélectionné s'il y en a
		/// </summary>
		/// <returns></returns>
		public object GetSelectedObject()
		{
		    var objs = _groupGridView.GetSelectedObjects();
		    // Falls back to the grid's FirstSelectedObject when the selected-objects list is
		    // empty.
		    return objs.Count > 0 ? objs[0] : _groupGridView.FirstSelectedObject;
		}

		/// <summary>
		/// Retourne une List contenant la liste des objets sélectionnés
		/// </summary>
		/// <returns></returns>
		public List<object> GetSelectedObjects()
		{
			return _groupGridView.GetSelectedObjects() ;
		}


		/// <summary>
		/// Ajoute l'obj spécifié à la grille
		/// </summary>
		/// <param name="obj"></param>
		public void AddItem(object obj)
		{
			_groupGridView.AddObject(obj);
            // Control.Refresh repaints the grid as a child, which runs GroupGridView2_Paint and so
            // brings the count label up to date before the new item is selected.
            this.Refresh();
			_groupGridView.SelectObject(obj,null);
		}

		/// <summary>
		/// Supprime les elements de Items
		/// </summary>
		/// <param name="items"></param>
		public void RemoveItems(List<object> items)
		{
			_groupGridView.RemoveObjects(items);
			// As in AddItem, the repaint is what updates the count label after removal.
			this.Refresh();
		}

		/// <summary>
		/// Ajoute les items a la gridview
		/// </summary>
		/// <param name="items"></param>
		public void AddItems(List<object> items)
		{
			_groupGridView.AddObjects(items);
			this.Refresh();
		}

        public void RemoveItem(object item)
        {
            _groupGridView.RemoveObject(item);
            this.Refresh();
        }

		/// <summary> 
		/// Rafraichit la ligne d'index index
		/// </summary>
		/// <param name="index"></param>
		public void UpdateRow(int index)
		{
			_groupGridView.RefreshRow(index);
		}

		public void UpdateSelectedRows()
		{
			_groupGridView.RefreshSelectedRows();
		}

		/// <summary>
		/// Sélectionne l'item donné
		/// </summary>
		public void SetSelectedObject(object item,IComparer comparer)
		{
			_groupGridView.SelectObject(item,comparer); 
		}

		/// <summary>
		/// Sélectionne les items donnés
		/// </summary>
		/// <param name="items"></param>
		public void SetSelectedObject(object[]items)
		{
			_groupGridView.SelectObjects(items); 
        }

        /// <summary>
        /// Resélectionne la première ligne des lignes sélectionnées
        /// </summary>
        public void	ReDoSelection()
        {
            // Toggles the first selected row off and on so the selection changes and its handlers
            // run again; other selected rows are left as they are.
            if (this._groupGridView.SelectedRows.Count > 0)
            {
                int i = this._groupGridView.SelectedRows[0].Index;
                this._groupGridView.Rows[i].Selected = false;
                this._groupGridView.Rows[i].Selected = true;
            }
        }

		#endregion

		#region Configurations
		
		
		
		[Browsable(true)]
		public string DefaultConfigurationExec
		{
			get
			{ 
				return _defaultConfigExec;
			}
		   
			set
			{
                _defaultConfigExec = value;
                // Stored on this control and passed to the grid, which uses it as the default
                // column configuration.
                _groupGridView.DefaultColumnConfiguration = value;
			}
		}
		private string _defaultConfigExec = null;

		[Browsable(true)]
		[DesignOnly(true)]
		public string DefaultConfigurationDesign
		{
            // Always reads null, so the value is held only by DefaultConfigurationExec; the setter
            // passes it on only when Utils.DesignMode is true and is ignored otherwise.
            get
            {
                return null;
            }
			set
			{
				if (BrideLor.UI.Utils.DesignMode) DefaultConfigurationExec = value;
			}
        }
        
        private void groupGridView1_DefaultColumnConfigChanged(object sender, EventArgs e)
        {
            // Because DefaultConfigurationDesign always reads null, this sets the default column
            // configuration to null on both this control and the grid.
            DefaultConfigurationExec = DefaultConfigurationDesign;
        }
        
        #endregion
				
		#region Methodes privées

		/// <summary>
		/// Met a jour le label count
		/// </summary>
		private void updateCountLabel()
		{
			int c = _groupGridView.ObjectCount;
			// More than one uses the plural name, exactly one the singular; zero or any negative
			// count shows a literal "0" with the singular name, since that format never reads c.
			// Example: 3 gives "3 éléments", 0 gives "0 élément". Trim drops the trailing space
			// when the name is empty.
			if (c > 1) 
			{
				lbl_Count.Text = string.Format("{0} {1}",c,_elementNamePluriel).Trim();
			}
			else if (c == 1)
			{
				lbl_Count.Text = string.Format("{0} {1}",c,_elementNameSingulier).Trim();
			}
			else
			{
				lbl_Count.Text = string.Format("0 {1}",c,_elementNameSingulier).Trim();
			}
		}

		/// <summary>
		/// active/desactive, affiche/cache les boutons necessaires en fonction de
		/// la propriété showgroups et de la saisie en ligne
		/// </summary>
		private void	updateControls()
		{
			// The open, close and alpha buttons only make sense with groups shown, so they follow
			// ShowGroups.
			btn_Groups.Checked = _groupGridView.ShowGroups;
			btn_OpenAllGroups.Enabled = _groupGridView.ShowGroups;
			btn_CloseAllGroups.Enabled = _groupGridView.ShowGroups;
			btn_AlphaStyle.Enabled = _groupGridView.ShowGroups;
			
			btn_SaisieEnLigne.Checked = _groupGridView.SaisieEnLigne;
            btn_SaisieEnLigne.Visible = AllowSaisieEnLigne && BtnSaisieEnLigneVisible && _groupGridView.HasEditableColumns;

			// Repaints the toolbar so the changed Checked, Enabled and Visible states show at
			// once.
			bar1.Refresh();
		}

		/// <summary>
		/// active/desactive les boutons "copier sélection", "del" et "maj"
		/// </summary>
		private void	setControlsFromSelection()
		{
			List<object>items= _groupGridView.GetSelectedObjects();
			// Copy, delete and modify need at least one selected object.
			bool	enabled = items.Count >0;
			btn_CopySelection.Enabled = enabled;
			btn_Del.Enabled = enabled;
			btn_Maj.Enabled = enabled;
			string s = "s";
			if (items.Count <= 1)s="";
			// The suffix is used twice through {1}: 2 selected gives "2 enregistrements
			// sélectionnés", 0 or 1 gives no "s". The label is left empty when
			// HighlightSelectedRow is false.
			lbl_Selection.Text = this.HighlightSelectedRow ? string.Format("{0} enregistrement{1} sélectionné{1}",items.Count.ToString(),s):string.Empty ;

			// Raised after the labels are set, so subscribers see buttons already matching the new
			// selection.
			fireSelectionChanged();
		}

		/// <summary>
		/// active/desactive les boutons en fonction des manips sur le filtre
		/// </summary>
		private	void	setControlsFromFilter()
		{
            int c = _groupGridView.ObjectCount;
			// The found-count label is shown only while a filter string is set; "s" is added only
			// above one match.
			lbl_Filter.Visible = ( string.IsNullOrEmpty(_groupGridView.FilterString) == false);
			string	s = string.Empty;
			if (c > 1) s="s";
			lbl_Filter.Text = string.Format("Recherche : {0} trouvé{1}",c,s);

			s = string.Empty;
			if (_groupGridView.GetSelectedObjects().Count > 1) s="s";
			// Same selection text as setControlsFromSelection, but SelectionChanged is not raised
			// from here.
			lbl_Selection.Text = this.HighlightSelectedRow ? string.Format("{0} enregistrement{1} sélectionné{1}",_groupGridView.GetSelectedObjects().Count.ToString(),s):string.Empty ;
			bar2.Refresh();

			
			if (_groupGridView.FilterType == GroupGridView.FilterTypes.AllFields)
			{
				txt_Filter.WatermarkText = "Recherche [Tous les champs]";
				txt_Filter.Tooltip = "Rechercher une chaîne de caractères dans tous les champs disponibles";
			}

			if (_groupGridView.FilterType == GroupGridView.FilterTypes.VisibleFields)
			{
				txt_Filter.WatermarkText = "Recherche [Champs affichés]";
				txt_Filter.Tooltip = "Rechercher une chaîne de caractères dans tous les champs affichés";
			}

			// OneField needs a search column: with no SearchFieldName, or a name the Columns
			// indexer does not find (it returns null), the type falls back to VisibleFields and
			// the method calls itself once, which then takes the VisibleFields branch and stops.
			if (_groupGridView.FilterType == GroupGridView.FilterTypes.OneField)
			{
                if (_groupGridView.SearchFieldName == null)
                {
                    _groupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
                    setControlsFromFilter();
                }
                else
				{
                    var column = _groupGridView.Columns[_groupGridView.SearchFieldName];
					if (column != null)
					{
						txt_Filter.WatermarkText = string.Format("Recherche [{0}]",column.HeaderText);
						txt_Filter.Tooltip = string.Format("Rechercher une chaîne de caractères dans le champ [{0}]",column.HeaderText);
					}
					else
					{
                        this._groupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
						setControlsFromFilter();
					}
				}
			}
		}
		#endregion

		#region Evènements

		#region Evènement contrôles toolbar

		private void		btn_SaisieEnLigne_Click(object sender, EventArgs e)
		{
			// Toggles on the grid directly; updateControls then sets the button's check mark from
			// the grid's new state.
			_groupGridView.SaisieEnLigne = !_groupGridView.SaisieEnLigne ;
			updateControls();
		}

		public	event		EventHandler	RowDoubleClick;
		/// <summary>
		/// Raised with the edited row's object as sender and null EventArgs, not with the grid (see
		/// groupGridView1_CellValueChanged).
		/// </summary>
		public	event		EventHandler	CellValueChanged;
		public	event		EventHandler	ButtonRefreshClicked;
		public	event		EventHandler	ButtonAddClicked;
		public	event		EventHandler	ButtonMajClicked;
		public	event		EventHandler	ButtonDelClicked;
		public	event		EventHandler	ButtonColumnsClicked;
		public	event		EventHandler	ShowGroupsChanged;
		public	event		EventHandler	ButtonOpenAllGroupsClicked;
		public	event		EventHandler	ButtonCloseAllGroupsClicked;
		public	event		EventHandler	ButtonSelectAllClicked;
		public	event		EventHandler	ButtonCopySelectionClicked;
		public	event		EventHandler	SelectionChanged;	

		/// <summary>
		/// Protected virtual so a derived control can replace the behaviour; the base only raises
		/// the matching event, so with no subscriber the button does nothing.
		/// </summary>
		protected virtual void btn_Refresh_Click(object sender, EventArgs e)
		{
			if (ButtonRefreshClicked != null)
			{
				ButtonRefreshClicked(sender, e);
			}
		}

		protected virtual void btn_Add_Click(object sender, EventArgs e)
		{
			if (this.ButtonAddClicked != null) ButtonAddClicked(sender,e);
		}

		protected virtual void btn_Maj_Click(object sender, EventArgs e)
		{
			if (this.ButtonMajClicked != null) ButtonMajClicked(sender,e);
		}

		protected virtual void btn_Del_Click(object sender, EventArgs e)
		{
			if (this.ButtonDelClicked != null) ButtonDelClicked(sender,e);
		}

        protected virtual void btn_Columns_Click(object sender, System.EventArgs e)
        {
            // The event is raised only after ShowColumnsManagerDialog returns.
            _groupGridView.ShowColumnsManagerDialog();
			if (this.ButtonColumnsClicked != null) ButtonColumnsClicked(sender,e);
		}

		protected virtual void btn_Groups_Click(object sender, EventArgs e)
		{
			// The ShowGroups setter already runs updateControls. ShowGroupsChanged is raised here
			// with the button as sender; groupGridView1_ShowGroupsChanged also raises it, with the
			// grid as sender, whenever the grid fires its own ShowGroupsChanged.
			ShowGroups = ! ShowGroups;
			updateControls();
			if (ShowGroupsChanged != null) ShowGroupsChanged(sender,e);
		}

		protected virtual void btn_AlphaStyle_Click(object sender, EventArgs e)
		{
		}

		protected virtual void btn_OpenAllGroups_Click(object sender, EventArgs e)
		{
            // Cursor.Current shows the wait cursor while every group expands, and it is set back
            // only after ButtonOpenAllGroupsClicked subscribers have run.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			_groupGridView.ExpandAllGroups();
			if (ButtonOpenAllGroupsClicked != null)
			{
				ButtonOpenAllGroupsClicked(sender,e);
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		protected virtual void btn_CloseAllGroups_Click(object sender, EventArgs e)
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			_groupGridView.CollapseAllGroups();
			if (this.ButtonCloseAllGroupsClicked != null) ButtonCloseAllGroupsClicked(sender,e);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		protected virtual void btn_SelectAll_Click(object sender, EventArgs e)
		{
            _groupGridView.SelectAll();
			if (this.ButtonSelectAllClicked != null) ButtonSelectAllClicked(sender,e);
		}

        public DataGridView GetDataGridView()
        {
            return _groupGridView;
        }

		protected virtual void btn_CopySelection_Click(object sender, EventArgs e)
		{
			// Copies first, then raises the event, so subscribers run after the clipboard is
			// filled.
			_groupGridView.CopyToClipBoard();
			if (this.ButtonCopySelectionClicked != null) ButtonCopySelectionClicked(sender,e);
		}

		#endregion

		#region Evènement Export

        private void btn_ExportToExcel_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Filter = "Classeur Excel 97 - 2003 (*.xls)|*.xls|Classeur Excel 2007 (*.xlsx)|*.xlsx";
            dlg.Title = "Indiquez le fichier dans lequel vous souhaiter intégrer l'export";
            // OverwritePrompt is off so an existing workbook can be chosen without a replace
            // warning.
            dlg.OverwritePrompt = false;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
            
                // bw_DoWork reads the file name from e.Argument, so the worker has to be started
                // with dlg.FileName as its argument; the worker and name are handed to
                // FrmBackgroundWorker, and both handlers are attached before the modal ShowDialog
                // call.
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();

                BrideLor.UI.BackgroundWorkers.FrmBackgroundWorker frm = new BrideLor.UI.BackgroundWorkers.FrmBackgroundWorker(bw, dlg.FileName);

                // No cancellation: once started, the export runs to its end.
                bw.WorkerSupportsCancellation = false;
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);

                frm.ShowDialog();

            }
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker bw = sender as System.ComponentModel.BackgroundWorker;
            string fileName = e.Argument.ToString();

            // The exporter collects per-item errors in a list instead of stopping on the first
            // one; an exception thrown from here ends up in e.Error.
            List<Exception> errors = BrideLor.UI.GroupGrid.Export.Excel.ExportGroupGridViewToExcel(fileName, this, bw);

            // The order, file name then error list, is what bw_RunWorkerCompleted indexes into.
            e.Result = new object[] { fileName, errors };
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When DoWork threw, reading e.Result would throw again, so only the error is shown
            // and the file is not opened.
            if (e.Error != null)
            {
                MessageBoxGh.Show("Une erreur est survenue lors de l'export du fichier Excel", e.Error);
            }
            else
            {
                object[] results = e.Result as object[];
                string fileName = results[0].ToString();
                List<Exception> errors = results[1] as List<Exception>;

                // A partial export still opens the file, after a warning giving how many items
                // failed.
                if (errors.Count > 0)
                {
                    MessageBoxGh.Show(string.Format("Le fihier Excel a été créé mais {0} éléments n'ont pas été exportés", errors.Count), MessageBoxGh.DialogTypes.Warning, MessageBoxButtons.OK);
                }
                try
                {
                    // Opens the file with whatever program the system associates with it; any
                    // failure to launch is ignored.
                    System.Diagnostics.Process.Start(fileName);
                }
                catch { }

            }
        }


        #endregion
                
		//-----------------------------------------------------
		//		Filter diverses
		//-----------------------------------------------------


		private void GroupGridViewControl_Load(object sender, EventArgs e)
		{
			// Sets the selection buttons and label once at load and raises SelectionChanged a
			// first time.
			setControlsFromSelection();
		}


        private void txt_FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Every change of the text, each keystroke included, applies the filter to the grid at
            // once and refreshes the labels.
            _groupGridView.FilterString = txt_Filter.TextBox.Text;
            setControlsFromFilter();
        }

        private void txt_Filter_ButtonCustomClick(object sender, EventArgs e)
        {
            // Clearing the inner TextBox raises TextChanged, which already sends the empty string
            // to the grid; the next line then sets FilterString again from the item's Text.
            this.txt_Filter.TextBox.Text = string.Empty;
            this._groupGridView.FilterString = this.txt_Filter.Text;
        }

        private void txt_Filter_ButtonCustom2Click(object sender, EventArgs e)
        {
            // Opens the menu just below the text box (y equals its height);
            // contextMenuStrip1_Opening rebuilds the items each time.
            contextMenuStrip1.Show(txt_Filter.TextBox, 0, txt_Filter.TextBox.Height);
        }

        private void SearchTypeMenuItem_Click(object sender, EventArgs e)
        {
            // The two fixed items carry no Tag, so only column items reach the Tag branch; a
            // column item sets SearchFieldName and leaves FilterType unchanged here. sender must
            // be a ToolStripMenuItem or the cast throws.
            if (sender == cmi_AllFields)
            {
                _groupGridView.FilterType = GroupGridView.FilterTypes.AllFields;
            }

            if (sender == cmi_VisibleFields)
            {
                _groupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
            }

            if (((ToolStripMenuItem)sender).Tag != null)
            {
                DataGridViewColumn column = ((ToolStripMenuItem)sender).Tag as DataGridViewColumn;

                this._groupGridView.SearchFieldName = column.Name;
            }
            setControlsFromFilter();
        }

        private void populateFilterSearchColumns()
        {
            // The menu is rebuilt on every opening: Clear also drops the designer's separator, and
            // Add("-") puts a new separator in its place.
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.Items.Add(this.cmi_AllFields);
            contextMenuStrip1.Items.Add(this.cmi_VisibleFields);
            contextMenuStrip1.Items.Add("-");

            foreach (DataGridViewColumn col in this._groupGridView.Columns)
            {
                // Columns with an empty header get no item; visible ones are drawn blue. Tag keeps
                // the column for SearchTypeMenuItem_Click, and the check mark goes only to the
                // current OneField target.
                if (col.HeaderText != "")
                {
                    ToolStripMenuItem field = new ToolStripMenuItem(col.HeaderText, null, this.SearchTypeMenuItem_Click);
                    if (col.Visible == true) field.ForeColor = Color.Blue;

                    field.Tag = col;

                    if (_groupGridView.FilterType == GroupGridView.FilterTypes.OneField &&
                                            this._groupGridView.SearchFieldName == col.Name)
                    {
                        field.Checked = true;
                    }
                    else
                    {
                        field.Checked = false;
                    }

                    contextMenuStrip1.Items.Add(field);
                }

            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The check marks are set before the rebuild; populateFilterSearchColumns adds these
            // same two item objects back, so their Checked state carries over.
            cmi_AllFields.Checked = (_groupGridView.FilterType == GroupGridView.FilterTypes.AllFields);
            cmi_VisibleFields.Checked = (_groupGridView.FilterType == GroupGridView.FilterTypes.VisibleFields);

            populateFilterSearchColumns();
        }

		private bool		_deferSelectionChanged = false;
		/// <summary>
		/// Définit la délagation de l'évènement SelectionChanged
		/// </summary>
		protected void		fireSelectionChanged()
		{
			if (SelectionChanged != null)
			{
				if (_deferSelectionChanged)
				{
					// Reading Handle creates the window handle if there is none yet, which
					// BeginInvoke requires. BeginInvoke queues the EventHandler on the UI thread,
					// where WinForms calls it with this control as sender and EventArgs.Empty.
					bool	handleCreated = this.Handle != null ;
					this.BeginInvoke(SelectionChanged);
				}
				else
				{
					// Without deferral, subscribers run at once with null EventArgs.
					SelectionChanged(this,null);
				}
			}
		}

		protected	virtual	void	groupGridView1_SelectionChanged(object sender, EventArgs e)
		{
			setControlsFromSelection();
        }

		private	void	groupGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (CellValueChanged != null)
			{
				// The sender is the edited row's object, fetched by row index.
				CellValueChanged(_groupGridView.GetObjectAt(e.RowIndex),null);
			}
		}

		private	void	groupGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
		}

		private	void	groupGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
		}

		private void GroupGridView2_Paint(object sender, PaintEventArgs e)
		{
			updateCountLabel();
		}

		private	void	groupGridView1_KeyUp(object sender, KeyEventArgs e)
		{
			// Calling the handler directly raises ButtonDelClicked, or a derived override, even
			// when btn_Del is hidden or disabled.
			if (e.KeyCode == Keys.Delete)
			{
				this.btn_Del_Click(this.btn_Del,new EventArgs());
			}
		}

		private void groupGridView1_ReadOnlyChanged(object sender, EventArgs e)
		{
			updateControls();
		}

		private	void	GroupGridView_FilterStringChanged(object sender, EventArgs e)
		{
			// Unhooking keeps the copy below from sending the same string back to the grid through
			// txt_FilterTextBox_TextChanged; removal with a new delegate works because delegates
			// with the same target and method compare equal.
			this.txt_Filter.TextBox.TextChanged -= new EventHandler(this.txt_FilterTextBox_TextChanged);

			txt_Filter.TextBox.Text = this._groupGridView.FilterString;
			setControlsFromFilter();

			this.txt_Filter.TextBox.TextChanged += new EventHandler(this.txt_FilterTextBox_TextChanged);
		}

		private void groupGridView1_SelectionChanged_1(object sender, EventArgs e)
		{
			setControlsFromSelection();
		}

		private	void	groupGridView1_ObjectRowDoubleClicked(object sender, EventArgs e)
		{
			// Goes through the virtual method so a derived control can change what a double-click
			// does.
			groupGridView_ObjectRowDoubleClicked(sender,e);
		}

		protected virtual void groupGridView_ObjectRowDoubleClicked(object sender, EventArgs e)
		{
            if (RowDoubleClick != null)
            {
                // Raised with this control as sender and empty EventArgs; subscribers get the row
                // through GetSelectedObject, not from the event.
                RowDoubleClick(this, new EventArgs());
            }
        }

		private void groupGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}

		private void groupGridView1_ShowGroupsChanged(object sender, EventArgs e)
		{
			updateControls();
			// Passed on with the grid as sender.
			if (ShowGroupsChanged != null) ShowGroupsChanged(sender,e);
		}

		private	void	GroupGridView2_AllowSaisieEnLigneChanged(object sender, EventArgs e)
		{
			updateControls();
		}

		public event DataGridViewRowPostPaintEventHandler RowPostPaint;

		private void groupGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			// Forwarded unchanged, so e's row index and bounds refer to the inner grid.
			if (this.RowPostPaint != null) RowPostPaint(sender,e);
        }


        public event DataGridViewCellPaintingEventHandler CellPainting;

        private void _groupGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Forwarded unchanged; a subscriber that sets e.Handled changes how the grid paints
            // that cell.
            if (this.CellPainting != null) CellPainting(sender, e);
        }

        #endregion

        private void baseItemAllowSaisieEnLigne_EnabledChanged(object sender, EventArgs e)
        {
            // Through the AllowSaisieEnLigne setter this also switches inline entry itself on or
            // off.
            this.AllowSaisieEnLigne = baseItemAllowSaisieEnLigne.Enabled;
        }

        public void ApplyConfig(BrideLor.UI.GroupGrid.Serialization.GroupGridViewConfig config)
        {
            _groupGridView.ApplyConfig(config);
        }

        private void GroupGridViewControl_EnabledChanged(object sender, EventArgs e)
        {
            // A grey background marks the whole grid as disabled.
            _groupGridView.BackgroundColor = this.Enabled ? Color.White : Color.Gray;
        }

        private void _groupGridView_DataTypeChanged(object sender, EventArgs e)
        {
            // The toolbar stays unusable until the grid knows which type of object it shows.
            bar1.Enabled = DataType != null;
        }

		#region Code généré par le Concepteur de composants

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// contextMenuStrip1 was built with this container, so it is disposed here;
				// controls in Controls, the grid and both bars among them, are disposed by
				// base.Dispose.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid is added to Controls before the two bars: docking is laid out from the last
		/// added control, so bar1 takes the top and bar2 the bottom before the Fill grid takes the
		/// rest. bar1 starts disabled, the filter box and the inline entry and alpha buttons start
		/// hidden, and the grid starts in virtual mode with groups, inline entry and sorting off.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.bar1 = new DevComponents.DotNetBar.Bar();
			this.btn_Refresh = new DevComponents.DotNetBar.ButtonItem();
			this.btn_Add = new DevComponents.DotNetBar.ButtonItem();
			this.btn_Maj = new DevComponents.DotNetBar.ButtonItem();
			this.btn_Del = new DevComponents.DotNetBar.ButtonItem();
			this.btn_SaisieEnLigne = new DevComponents.DotNetBar.ButtonItem();
			this.btn_Columns = new DevComponents.DotNetBar.ButtonItem();
			this.btn_Groups = new DevComponents.DotNetBar.ButtonItem();
			this.btn_AlphaStyle = new DevComponents.DotNetBar.ButtonItem();
			this.btn_OpenAllGroups = new DevComponents.DotNetBar.ButtonItem();
			this.btn_CloseAllGroups = new DevComponents.DotNetBar.ButtonItem();
			this.btn_SelectAll = new DevComponents.DotNetBar.ButtonItem();
			this.btn_CopySelection = new DevComponents.DotNetBar.ButtonItem();
			this.btn_ExportToExcel = new DevComponents.DotNetBar.ButtonItem();
			this.txt_Filter = new DevComponents.DotNetBar.TextBoxItem();
			this.baseItemAllowSaisieEnLigne = new DevComponents.DotNetBar.ButtonItem();
			this.bar2 = new DevComponents.DotNetBar.Bar();
			this.lbl_Count = new DevComponents.DotNetBar.LabelItem();
			this.lbl_Filter = new DevComponents.DotNetBar.LabelItem();
			this.lbl_Selection = new DevComponents.DotNetBar.LabelItem();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmi_AllFields = new System.Windows.Forms.ToolStripMenuItem();
			this.cmi_VisibleFields = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this._groupGridView = new GroupGridView(this.components);
			((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._groupGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// bar1
			// 
			this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.bar1.Enabled = false;
			this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.btn_Refresh,
				this.btn_Add,
				this.btn_Maj,
				this.btn_Del,
				this.btn_SaisieEnLigne,
				this.btn_Columns,
				this.btn_Groups,
				this.btn_AlphaStyle,
				this.btn_OpenAllGroups,
				this.btn_CloseAllGroups,
				this.btn_SelectAll,
				this.btn_CopySelection,
				this.btn_ExportToExcel,
				this.txt_Filter});
			this.bar1.Location = new System.Drawing.Point(0, 0);
			this.bar1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.bar1.Name = "bar1";
			this.bar1.RoundCorners = false;
			this.bar1.Size = new System.Drawing.Size(841, 25);
			this.bar1.Stretch = true;
			this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.bar1.TabIndex = 0;
			this.bar1.TabStop = false;
			this.bar1.Text = "bar1";
			// 
			// btn_Refresh
			// 
			this.btn_Refresh.Image = global::BrideLor.UI.Properties.Resources.Refresh16;
			this.btn_Refresh.Name = "btn_Refresh";
			this.btn_Refresh.Text = "Actualiser";
			this.btn_Refresh.Tooltip = "Actualiser les données";
			this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
			// 
			// btn_Add
			// 
			this.btn_Add.BeginGroup = true;
			this.btn_Add.Image = global::BrideLor.UI.Properties.Resources.Add16;
			this.btn_Add.Name = "btn_Add";
			this.btn_Add.Text = "Ajouter";
			this.btn_Add.Tooltip = "Ajouter";
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			// 
			// btn_Maj
			// 
			this.btn_Maj.Image = global::BrideLor.UI.Properties.Resources.Maj16;
			this.btn_Maj.Name = "btn_Maj";
			this.btn_Maj.Text = "Modifier";
			this.btn_Maj.Tooltip = "Modifier";
			this.btn_Maj.Click += new System.EventHandler(this.btn_Maj_Click);
			// 
			// btn_Del
			// 
			this.btn_Del.Image = global::BrideLor.UI.Properties.Resources.Del16;
			this.btn_Del.Name = "btn_Del";
			this.btn_Del.Text = "Supprimer";
			this.btn_Del.Tooltip = "Supprimer";
			this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
			// 
			// btn_SaisieEnLigne
			// 
			this.btn_SaisieEnLigne.Image = global::BrideLor.UI.Properties.Resources.EditGrid16;
			this.btn_SaisieEnLigne.Name = "btn_SaisieEnLigne";
			this.btn_SaisieEnLigne.Text = "buttonItem1";
			this.btn_SaisieEnLigne.Tooltip = "Saisie en ligne";
			this.btn_SaisieEnLigne.Visible = false;
			this.btn_SaisieEnLigne.Click += new System.EventHandler(this.btn_SaisieEnLigne_Click);
			// 
			// btn_Columns
			// 
			this.btn_Columns.BeginGroup = true;
			this.btn_Columns.Image = global::BrideLor.UI.Properties.Resources.Columns16;
			this.btn_Columns.Name = "btn_Columns";
			this.btn_Columns.Text = "Colonnes";
			this.btn_Columns.Tooltip = "Gestion des colonnes";
			this.btn_Columns.Click += new System.EventHandler(this.btn_Columns_Click);
			// 
			// btn_Groups
			// 
			this.btn_Groups.BeginGroup = true;
			this.btn_Groups.Image = global::BrideLor.UI.Properties.Resources.Groups16;
			this.btn_Groups.Name = "btn_Groups";
			this.btn_Groups.Text = "Groupes";
			this.btn_Groups.Tooltip = "Utiliser les groupes";
			this.btn_Groups.Click += new System.EventHandler(this.btn_Groups_Click);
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
			this.btn_OpenAllGroups.Text = "Ouvrir tous les groupes";
			this.btn_OpenAllGroups.Tooltip = "Ouvrir tous les groupes";
			this.btn_OpenAllGroups.Click += new System.EventHandler(this.btn_OpenAllGroups_Click);
			// 
			// btn_CloseAllGroups
			// 
			this.btn_CloseAllGroups.Image = global::BrideLor.UI.Properties.Resources.CloseAllGroups16;
			this.btn_CloseAllGroups.Name = "btn_CloseAllGroups";
			this.btn_CloseAllGroups.Text = "Fermer tous les groupes";
			this.btn_CloseAllGroups.Tooltip = "Fermer tous les groupes";
			this.btn_CloseAllGroups.Click += new System.EventHandler(this.btn_CloseAllGroups_Click);
			// 
			// btn_SelectAll
			// 
			this.btn_SelectAll.BeginGroup = true;
			this.btn_SelectAll.Image = global::BrideLor.UI.Properties.Resources.SelectAll16;
			this.btn_SelectAll.Name = "btn_SelectAll";
			this.btn_SelectAll.Text = "Tout sélectionner";
			this.btn_SelectAll.Tooltip = "Tout sélectionner";
			this.btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
			// 
			// btn_CopySelection
			// 
			this.btn_CopySelection.Image = global::BrideLor.UI.Properties.Resources.Copy16;
			this.btn_CopySelection.Name = "btn_CopySelection";
			this.btn_CopySelection.Text = "Copier la sélection";
			this.btn_CopySelection.Tooltip = "Copier la sélection dans le presse papier";
			this.btn_CopySelection.Click += new System.EventHandler(this.btn_CopySelection_Click);
			// 
			// btn_ExportToExcel
			// 
			this.btn_ExportToExcel.BeginGroup = true;
			this.btn_ExportToExcel.Image = global::BrideLor.UI.Properties.Resources.Excel16;
			this.btn_ExportToExcel.Name = "btn_ExportToExcel";
			this.btn_ExportToExcel.Text = "Exporter toute la liste dans Excel";
			this.btn_ExportToExcel.Click += new System.EventHandler(this.btn_ExportToExcel_Click);
			// 
			// txt_Filter
			// 
			this.txt_Filter.BeginGroup = true;
			this.txt_Filter.ButtonCustom.Image = global::BrideLor.UI.Properties.Resources.smallDelete;
			this.txt_Filter.ButtonCustom.Visible = true;
			this.txt_Filter.ButtonCustom2.Visible = true;
			this.txt_Filter.Caption = "Recherche";
			this.txt_Filter.Name = "txt_Filter";
			this.txt_Filter.TextBoxWidth = 200;
			this.txt_Filter.Tooltip = "Filtrer les enregistrements de la grille";
			this.txt_Filter.Visible = false;
			this.txt_Filter.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
			this.txt_Filter.WatermarkColor = System.Drawing.SystemColors.GrayText;
			this.txt_Filter.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_Filter.WatermarkText = "Recherche";
			this.txt_Filter.ButtonCustomClick += new System.EventHandler(this.txt_Filter_ButtonCustomClick);
			this.txt_Filter.ButtonCustom2Click += new System.EventHandler(this.txt_Filter_ButtonCustom2Click);
			// 
			// baseItemAllowSaisieEnLigne
			// 
			this.baseItemAllowSaisieEnLigne.Name = "baseItemAllowSaisieEnLigne";
			// 
			// bar2
			// 
			this.bar2.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
			this.bar2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.lbl_Count,
				this.lbl_Filter,
				this.lbl_Selection});
			this.bar2.Location = new System.Drawing.Point(0, 431);
			this.bar2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.bar2.Name = "bar2";
			this.bar2.RoundCorners = false;
			this.bar2.Size = new System.Drawing.Size(841, 23);
			this.bar2.Stretch = true;
			this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.bar2.TabIndex = 1;
			this.bar2.TabStop = false;
			this.bar2.Text = "bar2";
			// 
			// lbl_Count
			// 
			this.lbl_Count.Name = "lbl_Count";
			this.lbl_Count.Text = "(aucun élément)";
			// 
			// lbl_Filter
			// 
			this.lbl_Filter.Image = global::BrideLor.UI.Properties.Resources.Find16;
			this.lbl_Filter.Name = "lbl_Filter";
			this.lbl_Filter.PaddingLeft = 10;
			this.lbl_Filter.Text = "(pas de recherche)";
			// 
			// lbl_Selection
			// 
			this.lbl_Selection.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.lbl_Selection.Name = "lbl_Selection";
			this.lbl_Selection.Text = "(aucun élément sélectionné)";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmi_AllFields,
				this.cmi_VisibleFields,
				this.toolStripMenuItem1});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(296, 58);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// cmi_AllFields
			// 
			this.cmi_AllFields.Name = "cmi_AllFields";
			this.cmi_AllFields.Size = new System.Drawing.Size(295, 24);
			this.cmi_AllFields.Text = "Rechercher dans tous les champs";
			this.cmi_AllFields.Click += new System.EventHandler(this.SearchTypeMenuItem_Click);
			// 
			// cmi_VisibleFields
			// 
			this.cmi_VisibleFields.Name = "cmi_VisibleFields";
			this.cmi_VisibleFields.Size = new System.Drawing.Size(295, 24);
			this.cmi_VisibleFields.Text = "Rechercher dans champs visibles";
			this.cmi_VisibleFields.Click += new System.EventHandler(this.SearchTypeMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(292, 6);
			// 
			// _groupGridView
			// 
			this._groupGridView.AllowSaisieEnLigne = true;
			this._groupGridView.AllowUserToAddRows = false;
			this._groupGridView.AllowUserToDeleteRows = false;
			this._groupGridView.AllowUserToOrderColumns = true;
			this._groupGridView.AllowUserToResizeRows = false;
			this._groupGridView.BackgroundColor = System.Drawing.Color.White;
			this._groupGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._groupGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._groupGridView.DataType = null;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._groupGridView.DefaultCellStyle = dataGridViewCellStyle1;
			this._groupGridView.DefaultColumnConfiguration = null;
			this._groupGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._groupGridView.FilterString = "";
			this._groupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
			this._groupGridView.GridColor = System.Drawing.Color.White;
			this._groupGridView.HighlightSelectedColumnHeaders = false;
			this._groupGridView.HighlightSelectedRow = true;
			this._groupGridView.Location = new System.Drawing.Point(0, 25);
			this._groupGridView.Margin = new System.Windows.Forms.Padding(4);
			this._groupGridView.Name = "_groupGridView";
			this._groupGridView.RowHeadersVisible = false;
			this._groupGridView.RowTemplate.Height = 24;
			this._groupGridView.SaisieEnLigne = false;
			this._groupGridView.SearchFieldName = null;
			this._groupGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._groupGridView.ShowGroups = false;
			this._groupGridView.Size = new System.Drawing.Size(841, 406);
			this._groupGridView.Sortable = false;
			this._groupGridView.TabIndex = 3;
			this._groupGridView.VirtualMode = true;
			this._groupGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.groupGridView1_CellValueChanged);
			this._groupGridView.DataTypeChanged += new System.EventHandler(this._groupGridView_DataTypeChanged);
			this._groupGridView.ReadOnlyChanged += new System.EventHandler(this.groupGridView1_ReadOnlyChanged);
			this._groupGridView.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.groupGridView1_CellValidated);
			this._groupGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.groupGridView_RowPostPaint);
			this._groupGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.groupGridView1_CellValidating);
			this._groupGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._groupGridView_CellPainting);
			this._groupGridView.ShowGroupsChanged += new System.EventHandler(this.groupGridView1_ShowGroupsChanged);
			this._groupGridView.FilterStringChanged += new System.EventHandler(this.GroupGridView_FilterStringChanged);
			this._groupGridView.ObjectRowDoubleClicked += new System.EventHandler(this.groupGridView1_ObjectRowDoubleClicked);
			this._groupGridView.SelectionChanged += new System.EventHandler(this.groupGridView1_SelectionChanged_1);
			this._groupGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.groupGridView1_KeyUp);
			this._groupGridView.AllowSaisieEnLigneChanged += new System.EventHandler(this.GroupGridView2_AllowSaisieEnLigneChanged);
			// 
			// GroupGridViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._groupGridView);
			this.Controls.Add(this.bar2);
			this.Controls.Add(this.bar1);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "GroupGridViewControl";
			this.Size = new System.Drawing.Size(841, 454);
			this.Load += new System.EventHandler(this.GroupGridViewControl_Load);
			this.EnabledChanged += new System.EventHandler(this.GroupGridViewControl_EnabledChanged);
			((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._groupGridView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
    }
}
