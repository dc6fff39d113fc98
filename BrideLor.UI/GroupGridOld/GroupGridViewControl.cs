/*
 * Wraps a GroupGridView in a user control, with a toolbar docked above it and a status bar below,
 * and turns toolbar clicks, keystrokes and grid events into this control's own events. Callers set
 * DataType or the column configuration properties and then call BindData. The grid's row,
 * selection and filter events come back through handlers that rewrite the count, selection and
 * search labels and enable or disable buttons. The grid holds the live state (groups, filter,
 * SaisieEnLigne, selection), and updateControls, SetControlsFromSelection and
 * SetControlsFromFilter copy that state onto the bars. The search box and the grid's FilterString
 * are kept in step in both directions, and a context menu that is rebuilt on each opening picks
 * the search scope.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using DevComponents.DotNetBar;
using UserControl = System.Windows.Forms.UserControl;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;
using DataGridView = System.Windows.Forms.DataGridView;
using DataGridViewCellStyle = System.Windows.Forms.DataGridViewCellStyle;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using DataGridViewCellEventArgs = System.Windows.Forms.DataGridViewCellEventArgs;
using DataGridViewCellValidatingEventArgs = System.Windows.Forms.DataGridViewCellValidatingEventArgs;
using DataGridViewDataErrorEventArgs = System.Windows.Forms.DataGridViewDataErrorEventArgs;
using DataGridViewCellEventHandler = System.Windows.Forms.DataGridViewCellEventHandler;
using DataGridViewDataErrorEventHandler = System.Windows.Forms.DataGridViewDataErrorEventHandler;
using ToolStripSeparator = System.Windows.Forms.ToolStripSeparator;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using DataGridViewCellValidatingEventHandler = System.Windows.Forms.DataGridViewCellValidatingEventHandler;
using DataGridViewColumnCollection = System.Windows.Forms.DataGridViewColumnCollection;
using DataGridViewColumn = System.Windows.Forms.DataGridViewColumn;
using DataGridViewSelectionMode = System.Windows.Forms.DataGridViewSelectionMode;
using DataGridViewEditMode = System.Windows.Forms.DataGridViewEditMode;
using DataGridViewClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode;
using DataGridViewColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode;
using EventArgs = System.EventArgs;
using Padding = System.Windows.Forms.Padding;
using Resources = BrideLor.UI.Properties.Resources;
using GroupGridView = BrideLor.UI.GroupGrid.GroupGridView;

namespace BrideLor.UI.GroupGridOld
{
    /// <summary>
    /// Contrôle pour l'affichage des données sous forme de grille regroupée.
    /// </summary>
    internal class GroupGridViewControl : UserControl
    {
        /// <summary>
        /// Noun written after the count in lbl_Count for zero or one row. It is read only when
        /// Rows_CollectionChanged next runs, so a change does not relabel the count at once.
        /// </summary>
        public string ElementNameSingulier
        {
            get => _elementNameSingulier;
            set => _elementNameSingulier = value;
        }

        /// <summary>
        /// Noun written after the count in lbl_Count when there is more than one row.
        /// </summary>
        public string ElementNamePluriel
        {
            get => _elementNamePluriel;
            set => _elementNamePluriel = value;
        }

        private string _elementNameSingulier = "élément";
        private string _elementNamePluriel = "éléments";

        /// <summary>
        /// Run-time copy of the column configuration. The constructor hands it to the grid, and the
        /// DefaultConfigurationExec setter forwards later values outside design mode.
        /// </summary>
        private string _defaultConfigExec = null;
        /// <summary>
        /// When true, fireSelectionChanged queues SelectionChanged instead of raising it during the
        /// current call.
        /// </summary>
        private bool _deferSelectionChanged = false;
        /// <summary>
        /// Stored flag for AllowEdit. The getter returns it even after BtnAddVisible, BtnMajVisible
        /// or BtnRemoveVisible has changed a single button.
        /// </summary>
        private bool _allowEdit = false;
        /// <summary>
        /// Stored flag for ShowStatusBar, set together with bar2's visibility.
        /// </summary>
        private bool _showStatusBar = true;

        /// <summary>
        /// Stored flags for ShowToolBar and AllowFilter, set together with the visibility of bar1
        /// and txt_Filter.
        /// </summary>
        private bool _showToolBar = true;
        private bool _allowFilter = false;

        /// <summary>
        /// InitializeComponent must run first, because every handler attached below belongs to
        /// controls that it creates.
        /// </summary>
        public GroupGridViewControl()
        {
            InitializeComponent();

            GroupGridView.CellValidating += new DataGridViewCellValidatingEventHandler(groupGridView1_CellValidating);
            GroupGridView.CellValidated += new DataGridViewCellEventHandler(groupGridView1_CellValidated);

            // Give the grid the exec configuration. It is null until the property is set.
            GroupGridView.DefaultColumnConfiguration = DefaultConfigurationExec;
            // Row collection changes drive the count label. This is the only place
            // Rows_CollectionChanged is attached.
            GroupGridView.CellValueChanged += new DataGridViewCellEventHandler(groupGridView1_CellValueChanged);
            GroupGridView.Rows.CollectionChanged += new CollectionChangeEventHandler(Rows_CollectionChanged);
            // The handler is attached to the inner TextBox of txt_Filter.
            // GroupGridView_FilterStringChanged removes and re-adds this same method, so both
            // places must name the same handler.
            txt_Filter.TextBox.TextChanged += new EventHandler(txt_FilterTextBox_TextChanged);
            // Align the buttons and status labels with the grid's initial state before any data is
            // bound.
            updateControls();
            // Sets the search hint for the grid's starting filter type, which is VisibleFields,
            // and writes the first filter and selection labels.
            SetControlsFromFilter();
        }

        /// <summary>
        /// Passes straight through to the grid. This setter does not call updateControls, so
        /// btn_SaisieEnLigne's check mark is refreshed only by the paths that do call it.
        /// </summary>
        public bool SaisieEnLigne
        {
            get => GroupGridView.SaisieEnLigne;
            set => GroupGridView.SaisieEnLigne = value;
        }

        /// <summary>
        /// Runs on each change to the grid's row collection and takes its count from GetRowCount.
        /// Trim removes the trailing space when the chosen noun is empty.
        /// </summary>
        void Rows_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // The count label is pluralised. For example, 3 gives "3 éléments" and 1 gives "1
            // élément".
            var n = GroupGridView.GetRowCount();
            if (n > 1)
            {
                lbl_Count.Text = string.Format("{0} {1}", n, _elementNamePluriel).Trim();
            }
            else if (n == 1)
            {
                lbl_Count.Text = string.Format("{0} {1}", n, _elementNameSingulier).Trim();
            }
            else
            {
                // The zero branch writes a literal 0 followed by the singular noun, for example "0
                // élément".
                lbl_Count.Text = string.Format("0 {1}", n, _elementNameSingulier).Trim();
            }
        }


        /// <summary>
        /// Raised from groupGridView_ObjectRowDoubleClicked with this control as sender, not the
        /// grid.
        /// </summary>
        public event EventHandler RowDoubleClick;

        /// <summary>
        /// Unlike the button events, the sender here is the bound object of the changed row, or
        /// null for a header cell.
        /// </summary>
        public event EventHandler CellValueChanged;

        private void groupGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The row's Tag, the bound object, is passed as sender, and the arguments are null; a
            // header cell (row -1) has no object and passes null, as GroupGrid's control does.
            CellValueChanged?.Invoke(e.RowIndex < 0 ? null : GroupGridView.Rows[e.RowIndex].Tag, null);
        }

        private void groupGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void groupGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }


        /// <summary>
        /// Raised from btn_Refresh_Click with the toolbar item as sender. This control reloads
        /// nothing itself; subscribers do that work, for example by calling BindData again.
        /// </summary>
        public event EventHandler ButtonRefreshClicked;

        public event EventHandler ButtonAddClicked;

        public event EventHandler ButtonMajClicked;

        /// <summary>
        /// Also raised when the Delete key is released in the grid, with btn_Del as sender.
        /// groupGridView1_KeyUp does not check whether btn_Del is visible or enabled.
        /// </summary>
        public event EventHandler ButtonDelClicked;

        public event EventHandler ButtonColumnsClicked;

        /// <summary>
        /// Raised both by btn_Groups_Click and by the handler for the grid's own ShowGroupsChanged
        /// event.
        /// </summary>
        public event EventHandler ShowGroupsChanged;

        public event EventHandler ButtonOpenAllGroupsClicked;

        public event EventHandler ButtonCloseAllGroupsClicked;

        public event EventHandler ButtonSelectAllClicked;

        public event EventHandler ButtonCopySelectionClicked;

        /// <summary>
        /// Raised through fireSelectionChanged at the end of SetControlsFromSelection, which runs
        /// on each grid selection change and once on Load.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Exposes the grid's own ColumnTypeOverride object. There is no setter, so callers change
        /// that object rather than replace it.
        /// </summary>
        public GroupGrid.ColumnTypeOverride ColumnTypeOverride => GroupGridView.ColumnTypeOverride;


        [Browsable(true)]
        public string DefaultConfigurationExec
        {
            get =>
                _defaultConfigExec;
            // In design mode the value is only stored here. DefaultConfigurationDesign is the path
            // that writes to the grid as well.
            set
            {
                _defaultConfigExec = value;
                if (!BrideLor.UI.Utils.DesignMode)
                {
                    GroupGridView.DefaultColumnConfiguration = value;
                }
            }
        }


        /// <summary>
        /// The getter reads the grid, so it reports whatever configuration the grid currently
        /// holds. Outside design mode the setter writes only the grid and leaves _defaultConfigExec
        /// unchanged until groupGridView1_DefaultColumnConfigChanged copies the value back.
        /// </summary>
        [DesignOnly(true)]
        [Browsable(true)]
        public string DefaultConfigurationDesign
        {
            get
            {
                return GroupGridView.DefaultColumnConfiguration;
            }
            set
            {
                // At design time the exec copy is kept equal to the design value, so both are
                // serialized together.
                if (BrideLor.UI.Utils.DesignMode)
                {
                    DefaultConfigurationExec = value;
                }
                GroupGridView.DefaultColumnConfiguration = value;
            }
        }


        /// <summary>
        /// BindData falls back to the type of the first item when this is null.
        /// </summary>
        [TypeConverter(typeof(BrideLor.UI.TypeConverters.TypeToString))]
        public Type DataType
        {
            get => GroupGridView.DataType;
            set
            {
                // Assign only on a real change, so setting the same type again leaves the grid as
                // it is.
                if (value != GroupGridView.DataType)
                {
                    GroupGridView.DataType = value;
                }
            }
        }

        /// <summary>
        /// When the grid reports a new default configuration, copy it into the exec value so the
        /// two stay in step.
        /// </summary>
        private void groupGridView1_DefaultColumnConfigChanged(object sender, EventArgs e)
        {
            // The getter returns the grid's value, and the exec setter writes it back to the grid
            // outside design mode, so the grid is handed the same configuration it just reported.
            DefaultConfigurationExec = DefaultConfigurationDesign;
        }





        /// <summary>
        /// The grid's live column collection. Changes made through it go straight to the grid and
        /// show up in the search menu the next time it opens.
        /// </summary>
        public DataGridViewColumnCollection Columns =>
            GroupGridView.Columns;



        [Browsable(true)]
        public bool Sortable
        {
            get => GroupGridView.Sortable;
            set =>
                GroupGridView.Sortable = value;
        }

        /// <summary>
        /// When _deferSelectionChanged is set, the grid is repainted first and SelectionChanged is queued with
        /// BeginInvoke, so it runs after the current message. Otherwise it is raised at once, with
        /// this control as sender and null arguments.
        /// </summary>
        protected void fireSelectionChanged()
        {
            // With no subscribers nothing happens at all, not even the Refresh in the deferred
            // branch.
            if (SelectionChanged != null)
            {
                if (_deferSelectionChanged)
                {
                    Refresh();
                    // BeginInvoke needs the control's window handle to exist, so the deferred path
                    // only works once the control has been created on screen.
                    BeginInvoke(SelectionChanged);
                }
                else
                {
                    SelectionChanged(this, null);

                }
            }
        }

        /// <summary>
        /// True when the grid has no rows at all, including after a bind with an empty list.
        /// </summary>
        public bool NoBoundData => GroupGridView.Rows.Count == 0;
        


        [Description(" Obtient et définit le nom de l'assembly contenant le type d'objets de la gridview")]
        public string AssemblyName
        {
            // TypeToString.AssemblyName is accessed through the type, not through this instance.
            // Setting it affects every control that uses the converter.
            get => TypeConverters.TypeToString.AssemblyName;
            set
            {
                TypeConverters.TypeToString.AssemblyName = value;
            }
        }


        /// <summary>
        /// Hiding bar1 hides every item on it, the search box included, while AllowEdit,
        /// AllowFilter and the Btn*Visible flags keep their values.
        /// </summary>
        [Description("Affiche ou cache la barre d'outils supérieure")]
        public bool ShowToolBar
        {
            get => _showToolBar;
            set
            {
                _showToolBar = value;
                bar1.Visible = value;
            }
        }

        public object XmlId { get; set; }


        [Description("Affiche ou cache la barre de statut inférieure")]
        public bool ShowStatusBar
        {
            get => _showStatusBar;
            set
            {
                _showStatusBar = value;
                bar2.Visible = value;
            }
        }

        /// <summary>
        /// Write-only; the current state can be read through BtnGroupsVisible.
        /// </summary>
        public bool AllowGroups
        {
            set
            {
                btn_Groups.Visible = value;
                // Disallowing groups also turns them off, so the grid is never left grouped with
                // no button to undo it.
                if (!value) ShowGroups = false;
            }
        }

        /// <summary>
        /// Reads the grid directly. The setter calls updateControls, so the Groups check mark and
        /// the open, close and alpha buttons follow each change.
        /// </summary>
        public bool ShowGroups
        {
            get
            {
                return GroupGridView.ShowGroups;
            }
            set
            {
                GroupGridView.ShowGroups = value;
                updateControls();
            }
        }


        [Description("Affiche ou cache les boutons Ajout, Modification et Supression de la barre d'outils")]
        public bool AllowEdit
        {
            get => _allowEdit;
            // One flag drives the add, edit and delete buttons together. The Btn*Visible
            // properties can then show or hide single buttons without touching _allowEdit.
            set
            {
                _allowEdit = value;
                btn_Add.Visible = value;
                btn_Maj.Visible = value;
                btn_Del.Visible = value;
            }
        }

        /// <summary>
        /// txt_Filter starts hidden in InitializeComponent, so the search box appears only after
        /// this is set to true.
        /// </summary>
        public bool AllowFilter
        {
            get => _allowFilter;
            set
            {
                _allowFilter = value;
                txt_Filter.Visible = value;
            }
        }

        /// <summary>
        /// Each Btn*Visible property reads and writes one item's Visible directly, without going
        /// through the flags kept by AllowEdit or ShowToolBar.
        /// </summary>
        public bool BtnAddVisible
        {
            get => btn_Add.Visible;
            set { btn_Add.Visible = value; }
        }

        public bool BtnRemoveVisible
        {
            get => btn_Del.Visible;
            set { btn_Del.Visible = value; }
        }

        public bool BtnRefreshVisible
        {
            get => btn_Refresh.Visible;
            set { btn_Refresh.Visible = value; }
        }

        public bool BtnGroupsVisible
        {
            get => btn_Groups.Visible;
            set { btn_Groups.Visible = value; }
        }

        public bool BtnMajVisible
        {
            get => btn_Maj.Visible;
            set { btn_Maj.Visible = value; }
        }

        public bool BtnColumnsVisible
        {
            get => btn_Columns.Visible;
            set { btn_Columns.Visible = value; }
        }

        public bool BtnCloseAllVisible
        {
            get => btn_CloseAllGroups.Visible;
            set { btn_CloseAllGroups.Visible = value; }
        }

        public bool BtnOpenAllVisible
        {
            get => btn_OpenAllGroups.Visible;
            set { btn_OpenAllGroups.Visible = value; }
        }

        /// <summary>
        /// btn_SaisieEnLigne starts hidden in InitializeComponent.
        /// </summary>
        public bool BtnSaisieEnLigneVisible
        {
            get => btn_SaisieEnLigne.Visible;
            set { btn_SaisieEnLigne.Visible = value; }
        }


        /// <summary>
        /// An empty list is sent as null, and DataType goes through even when it is null. For a
        /// non-empty list with no DataType, item 0 must not be null, because GetType is called on
        /// it.
        /// </summary>
        public void BindData(IList dataSource)
        {

            // A null or empty list still binds, using DataType and a null source.
            if (dataSource == null || dataSource.Count == 0)
            {
                GroupGridView.BindData(DataType, null);
            }
            else
            {
                Type type = DataType;

                // When DataType is unset, the runtime type of the first item is used. For example,
                // a list holding Customer objects binds as Customer.
                if (type == null)
                {
                    type = dataSource[0].GetType();
                }
                GroupGridView.BindData(type, dataSource);
            }
        }

        /// <summary>
        /// Called from the constructor, the ShowGroups setter, the Groups and SaisieEnLigne
        /// buttons, and the grid's ReadOnlyChanged and ShowGroupsChanged events.
        /// </summary>
        private void updateControls()
        {
            // Group-related buttons are usable only while groups are shown.
            btn_Groups.Checked = GroupGridView.ShowGroups;
            btn_OpenAllGroups.Enabled = GroupGridView.ShowGroups;
            btn_CloseAllGroups.Enabled = GroupGridView.ShowGroups;
            btn_AlphaStyle.Enabled = GroupGridView.ShowGroups;
            btn_SaisieEnLigne.Checked = GroupGridView.SaisieEnLigne;
        }

        /// <summary>
        /// Updates the buttons and label first and raises SelectionChanged last, so subscribers see
        /// the toolbar already in its new state.
        /// </summary>
        private void SetControlsFromSelection()
        {
            // Copy, delete and edit are enabled only while at least one row is selected.
            bool b = (GroupGridView.SelectedRows.Count > 0);
            btn_CopySelection.Enabled = b;
            btn_Del.Enabled = b;
            btn_Maj.Enabled = b;

            // Plural suffix for the selection text. For example, 2 gives "2 enregistrements
            // sélectionnés".
            string s = "s";
            if (GroupGridView.SelectedRows.Count <= 1) s = "";
            lbl_Selection.Text =
                $"{GroupGridView.SelectedObjects.Count} enregistrement{s} sélectionné{s}";

            fireSelectionChanged();

        }

        /// <summary>
        /// Called from the constructor, after each change to the search text, after a search-menu
        /// choice, and from itself after a fallback. It writes lbl_Filter, lbl_Selection and the
        /// search box hint and tooltip.
        /// </summary>
        private void SetControlsFromFilter()
        {
            int n = GroupGridView.getFilteredCounts();
            // The search label is shown only while a filter string is set.
            lbl_Filter.Visible = !string.IsNullOrEmpty(GroupGridView.FilterString);
            string s = string.Empty;
            // Only counts above one take the plural. For example, 0 gives "0 trouvé" and 5 gives
            // "5 trouvés".
            if (n > 1) s = "s";
            lbl_Filter.Text = $"Recherche : {n} trouvé{s}";
            // The selection text is rewritten here too, with the plural chosen from
            // SelectedObjects. For example, 1 gives "1 enregistrement sélectionné".
            string sSel = GroupGridView.SelectedObjects.Count > 1 ? "s" : string.Empty;
            lbl_Selection.Text = $"{GroupGridView.SelectedObjects.Count} enregistrement{sSel} sélectionné{sSel}";

            // Repaint the status bar so the new label texts and visibility show at once.
            bar2.Refresh();

            // The three FilterType tests are separate if statements, so only the matching one
            // writes the hint. A value that matches none leaves the earlier hint in place.
            if (GroupGridView.FilterType == GroupGridView.FilterTypes.AllFields)
            {
                txt_Filter.WatermarkText = $"Recherche [Tous les champs]";
                txt_Filter.Tooltip = $"Rechercher une chaîne de caractères dans tous les champs disponibles";
            }

            if (GroupGridView.FilterType == GroupGridView.FilterTypes.VisibleFields)
            {
                txt_Filter.WatermarkText = $"Recherche [Champs affichés]";
                txt_Filter.Tooltip = $"Rechercher une chaîne de caractères dans tous les champs affichés";
            }

            if (GroupGridView.FilterType == GroupGridView.FilterTypes.OneField)
            {
                // A OneField search needs a field name. Without one, the search falls back to
                // visible fields and the method calls itself again. That recursion ends because
                // FilterType is no longer OneField.
                if (GroupGridView.SearchFieldName == null)
                {
                    GroupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
                    SetControlsFromFilter();
                }
                else
                {
                    var col = GroupGridView.Columns[GroupGridView.SearchFieldName];
                    if (col != null)
                    {
                        txt_Filter.WatermarkText = $"Recherche [{col.HeaderText}]";
                        txt_Filter.Tooltip = $"Rechercher une chaîne de caractères dans le champ [{col.HeaderText}]";
                    }
                    else
                    {
                        // SI le champ n'existe pas, on  rétablit la recherche dans les champs visibles
                        GroupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
                        // The recursion ends here too, because FilterType has just been set to
                        // VisibleFields.
                        SetControlsFromFilter();
                    }
                }
            }



        }

        /// <summary>
        /// Virtual, so a derived control can override it. An override that does not call the base
        /// version stops both the toolbar updates and SelectionChanged.
        /// </summary>
        protected virtual void groupGridView1_SelectionChanged(object sender, EventArgs e)
        {
            SetControlsFromSelection();
        }

        /// <summary>
        /// Returns the grid's FirstSelectedObject as it stands; no selection rules are applied
        /// here.
        /// </summary>
        public object GetSelectedObject()
        {
            return GroupGridView.FirstSelectedObject;
        }

        /// <summary>
        /// Clearing comes first, so a call that finds no matching row leaves nothing selected.
        /// </summary>
        public void SetSelectedObject(object item, IComparer comparer)
        {
            GroupGridView.ClearSelection();
            // Only the first row for which the comparer returns 0 is selected. The comparer is
            // called on every row until a match, so it must not be null.
            foreach (GroupGridViewRow row in GroupGridView.Rows)
            {
                if (comparer.Compare(row.Tag, item) == 0)
                {
                    row.Selected = true;
                    row.UpdateValues();
                    // Scroll only when the matching row is off screen. This keeps the view still
                    // when the row is already visible.
                    if (!row.Displayed)
                    {
                        // Setting FirstDisplayedScrollingRowIndex scrolls the matching row to the
                        // top of the view.
                        GroupGridView.FirstDisplayedScrollingRowIndex = row.Index;
                    }
                    GroupGridView.Refresh();
                    return;
                }
            }
        }
        /// <summary>
        /// Returns the list that SelectedObjects gives; no copy is made here.
        /// </summary>
        public List<object> GetSelectedObjects()
        {
            return GroupGridView.SelectedObjects;
        }

        #region Buton Click

        /// <summary>
        /// The click handlers are virtual, so a derived control can replace the work done before an
        /// event is raised, or stop the event from being raised.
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
            ButtonAddClicked?.Invoke(sender, e);
        }

        protected virtual void btn_Maj_Click(object sender, EventArgs e)
        {
            ButtonMajClicked?.Invoke(sender, e);
        }

        protected virtual void btn_Del_Click(object sender, EventArgs e)
        {
            ButtonDelClicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles KeyUp rather than KeyDown, so the delete request fires once when the key is
        /// released.
        /// </summary>
        private void groupGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key goes through the same handler as the toolbar button, with btn_Del as
            // sender.
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                btn_Del_Click(btn_Del, new EventArgs());
        }


        protected virtual void btn_Columns_Click(object sender, EventArgs e)
        {
            // The grid's column dialog is opened first. Subscribers are notified after that call
            // returns.
            GroupGridView.ShowColumnsManagerDialog();
            ButtonColumnsClicked?.Invoke(sender, e);
        }

        protected virtual void btn_Groups_Click(object sender, EventArgs e)
        {

            // The ShowGroups setter already refreshes the buttons. The toggle is then announced to
            // subscribers.
            ShowGroups = !ShowGroups;
            updateControls();
            ShowGroupsChanged?.Invoke(sender, e);
        }

        protected virtual void btn_AlphaStyle_Click(object sender, EventArgs e)
        {
        }

        protected virtual void btn_OpenAllGroups_Click(object sender, EventArgs e)
        {
            // The grid expands its groups before the event is raised, so handlers see the groups
            // open.
            GroupGridView.ExpandAllGroups();
            ButtonOpenAllGroupsClicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Same order as opening: the grid collapses its groups before subscribers are notified.
        /// </summary>
        protected virtual void btn_CloseAllGroups_Click(object sender, EventArgs e)
        {
            GroupGridView.CollapseAllGroups();
            ButtonCloseAllGroupsClicked?.Invoke(sender, e);
        }

        protected virtual void btn_SelectAll_Click(object sender, EventArgs e)
        {
            // The grid selects all its rows first, then subscribers are notified.
            GroupGridView.SelectAll();
            ButtonSelectAllClicked?.Invoke(sender, e);
        }

        protected virtual void btn_CopySelection_Click(object sender, EventArgs e)
        {
            // The grid copies its selection first, then subscribers are notified.
            GroupGridView.CopyToClipBoard();
            ButtonCopySelectionClicked?.Invoke(sender, e);
        }


        #endregion

        /// <summary>
        /// The grid's sender and arguments are replaced by this control and a new EventArgs before
        /// the event is raised.
        /// </summary>
        protected virtual void groupGridView_ObjectRowDoubleClicked(object sender, EventArgs e)
        {

            if (RowDoubleClick != null)
            {
                RowDoubleClick(this, new EventArgs());
            }
        }

        private void GroupGridViewControl_Load(object sender, EventArgs e)
        {
            // Set the selection-dependent buttons and labels once the control is loaded, before
            // any selection event has occurred.
            SetControlsFromSelection();
        }

        /// <summary>
        /// Attaching a DataError handler, even an empty one, stops DataGridView from showing its
        /// default error dialog when a cell value cannot be converted or shown.
        /// </summary>
        private void groupGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the toolbar in step when grouping is changed on the grid itself, for example
        /// through the ShowGroups property, and passes the grid as sender.
        /// </summary>
        private void groupGridView1_ShowGroupsChanged(object sender, EventArgs e)
        {
            updateControls();
            ShowGroupsChanged?.Invoke(sender, e);
        }

        private void lbl_Selection_Click(object sender, EventArgs e)
        {

        }

        private void btn_SaisieEnLigne_Click(object sender, EventArgs e)
        {
            // Toggles inline entry on the grid, then refreshes the button's checked state.
            GroupGridView.SaisieEnLigne = !GroupGridView.SaisieEnLigne;
            updateControls();
        }

        /// <summary>
        /// A read-only change on the grid refreshes the group buttons and the SaisieEnLigne check
        /// mark.
        /// </summary>
        private void groupGridView1_ReadOnlyChanged(object sender, EventArgs e)
        {
            updateControls();
        }

        private void txt_FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke updates the grid filter and the match count.
            this.GroupGridView.FilterString = txt_Filter.TextBox.Text;
            SetControlsFromFilter();
        }

        private void GroupGridView_FilterStringChanged(object sender, EventArgs e)
        {
            // Detach the handler while copying the grid's filter into the text box. Setting the
            // text would raise TextChanged, which writes FilterString back to the grid and raises
            // FilterStringChanged again. The handler is re-attached only after the labels are
            // updated.
            txt_Filter.TextBox.TextChanged -= txt_FilterTextBox_TextChanged;
            txt_Filter.TextBox.Text = this.GroupGridView.FilterString;
            SetControlsFromFilter();
            txt_Filter.TextBox.TextChanged += txt_FilterTextBox_TextChanged;
        }

        private void textBoxItem1_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void txt_Filter_ButtonCustomClick(object sender, EventArgs e)
        {
            // Clearing the box raises TextChanged, which already clears the grid filter. The line
            // that follows assigns FilterString again from txt_Filter.Text.
            txt_Filter.TextBox.Text = string.Empty;
            this.GroupGridView.FilterString = txt_Filter.Text;
        }

        private void txt_Filter_ButtonCustom2Click(object sender, EventArgs e)
        {
            // The search-type menu opens just below the text box.
            contextMenuStrip1.Show(txt_Filter.TextBox, 0, txt_Filter.TextBox.Height);
        }

        #region Menu contextuel

        /// <summary>
        /// Shared by the two fixed menu items and by every generated column entry. The fixed items
        /// are told apart by reference and the column entries by their Tag.
        /// </summary>
        private void SearchTypeMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == cmi_AllFields)
            {
                this.GroupGridView.FilterType = GroupGridView.FilterTypes.AllFields;
            }
            if (sender == cmi_VisibleFields)
            {
                this.GroupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
            }
            // Only the generated column entries carry a Tag. The two fixed items are told apart by
            // reference above.
            if (((ToolStripMenuItem)sender).Tag != null)
            {
                DataGridViewColumn col = ((ToolStripMenuItem)sender).Tag as DataGridViewColumn;
                this.GroupGridView.SearchFieldName = col.Name;
            }
            SetControlsFromFilter();
        }

        /// <summary>
        /// Runs each time the menu is about to open, so the check marks show the filter state at
        /// that moment.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mark the current search scope before the column entries are regenerated.
            cmi_AllFields.Checked = this.GroupGridView.FilterType == GroupGridView.FilterTypes.AllFields;
            cmi_VisibleFields.Checked = this.GroupGridView.FilterType == GroupGridView.FilterTypes.VisibleFields;
            populateFilterSearchColumns();
        }

        /// <summary>
        /// The fixed items are the same instances each time, so the Click handlers attached in
        /// InitializeComponent remain in place after Clear.
        /// </summary>
        private void populateFilterSearchColumns()
        {
            // The menu is rebuilt every time it opens, so the column entries and their check marks
            // match the current columns and filter. The two fixed items are re-added first, and
            // "-" adds a separator before the column entries.
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.Items.Add(cmi_AllFields);
            contextMenuStrip1.Items.Add(cmi_VisibleFields);
            contextMenuStrip1.Items.Add("-");
            foreach (DataGridViewColumn col in GroupGridView.Columns)
            {
                // Columns with an empty header are left out of the menu.
                if (col.HeaderText != "")
                {
                    ToolStripMenuItem i = new ToolStripMenuItem(col.HeaderText, null, SearchTypeMenuItem_Click);
                    // Visible columns are shown in blue, so they stand apart from hidden ones that
                    // can still be searched.
                    if (col.Visible) i.ForeColor = Color.Blue;
                    // The column is kept in Tag. SearchTypeMenuItem_Click reads it back to find
                    // the field name.
                    i.Tag = col;
                    // Only one column can carry the check mark, and only while the search is
                    // OneField on that column's Name.
                    if (GroupGridView.FilterType == GroupGridView.FilterTypes.OneField && GroupGridView.SearchFieldName == col.Name)
                    {
                        i.Checked = true;
                    }
                    else { i.Checked = false; }
                    contextMenuStrip1.Items.Add(i);
                }
            }
        }

        #endregion

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Container that owns contextMenuStrip1, which is created with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposing components releases the context menu. The grid and both bars sit in Controls
        /// and are disposed by base.Dispose.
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
        /// Builds the two bars, the search menu and the grid, and sets their starting state: grid
        /// not grouped, search over visible fields, SaisieEnLigne off, search box hidden, edits
        /// made only from code. It also attaches the event handlers the rest of the class relies
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.txt_Filter = new DevComponents.DotNetBar.TextBoxItem();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.lbl_Count = new DevComponents.DotNetBar.LabelItem();
            this.lbl_Selection = new DevComponents.DotNetBar.LabelItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmi_AllFields = new System.Windows.Forms.ToolStripMenuItem();
            this.cmi_VisibleFields = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.GroupGridView = new GroupGridView();
            this.lbl_Filter = new DevComponents.DotNetBar.LabelItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupGridView)).BeginInit();
            this.SuspendLayout();
            // bar1
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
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
            this.txt_Filter});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(560, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // txt_Filter
            this.txt_Filter.BeginGroup = true;
            this.txt_Filter.ButtonCustom.Image = Resources.smallDelete;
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
            this.txt_Filter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxItem1_KeyUp);
            this.txt_Filter.ButtonCustom2Click += new System.EventHandler(this.txt_Filter_ButtonCustom2Click);
            // bar2
            this.bar2.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lbl_Count,
            this.lbl_Filter,
            this.lbl_Selection});
            this.bar2.Location = new System.Drawing.Point(0, 348);
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Size = new System.Drawing.Size(560, 21);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar2.TabIndex = 1;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // lbl_Count
            this.lbl_Count.Name = "lbl_Count";
            this.lbl_Count.Text = "(aucun élément)";
            // lbl_Selection
            this.lbl_Selection.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbl_Selection.Name = "lbl_Selection";
            this.lbl_Selection.Text = "(aucun élément sélectionné)";
            this.lbl_Selection.Click += new System.EventHandler(this.lbl_Selection_Click);
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmi_AllFields,
            this.cmi_VisibleFields,
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(250, 54);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // cmi_AllFields
            this.cmi_AllFields.Name = "cmi_AllFields";
            this.cmi_AllFields.Size = new System.Drawing.Size(249, 22);
            this.cmi_AllFields.Text = "Rechercher dans tous les champs";
            this.cmi_AllFields.Click += new System.EventHandler(this.SearchTypeMenuItem_Click);
            // cmi_VisibleFields
            this.cmi_VisibleFields.Name = "cmi_VisibleFields";
            this.cmi_VisibleFields.Size = new System.Drawing.Size(249, 22);
            this.cmi_VisibleFields.Text = "Rechercher dans champs visibles";
            this.cmi_VisibleFields.Click += new System.EventHandler(this.SearchTypeMenuItem_Click);
            // toolStripMenuItem1
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(246, 6);
            // GroupGridView
            this.GroupGridView.AllowGroups = true;
            this.GroupGridView.AllowUserToAddRows = false;
            this.GroupGridView.AllowUserToDeleteRows = false;
            this.GroupGridView.AllowUserToOrderColumns = true;
            this.GroupGridView.AllowUserToResizeRows = false;
            this.GroupGridView.AssemblyName = "BrideLor.UI";
            this.GroupGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.GroupGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GroupGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.GroupGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.GroupGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GroupGridView.DataType = null;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GroupGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.GroupGridView.DefaultColumnConfiguration = null;
            this.GroupGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.GroupGridView.FilterString = "";
            this.GroupGridView.FilterType = GroupGridView.FilterTypes.VisibleFields;
            this.GroupGridView.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.GroupGridView.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.GroupGridView.GroupRowHeight = 28;
            this.GroupGridView.Location = new System.Drawing.Point(0, 25);
            this.GroupGridView.Name = "GroupGridView";
            this.GroupGridView.RowHeadersVisible = false;
            this.GroupGridView.SaisieEnLigne = false;
            this.GroupGridView.SearchFieldName = null;
            this.GroupGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GroupGridView.ShowGroups = false;
            this.GroupGridView.Size = new System.Drawing.Size(560, 323);
            this.GroupGridView.Sortable = true;
            this.GroupGridView.TabIndex = 2;
            this.GroupGridView.ReadOnlyChanged += new System.EventHandler(this.groupGridView1_ReadOnlyChanged);
            this.GroupGridView.ShowGroupsChanged += new System.EventHandler(this.groupGridView1_ShowGroupsChanged);
            this.GroupGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.groupGridView1_DataError);
            this.GroupGridView.FilterStringChanged += new System.EventHandler(this.GroupGridView_FilterStringChanged);
            this.GroupGridView.ObjectRowDoubleClicked += new System.EventHandler(this.groupGridView_ObjectRowDoubleClicked);
            this.GroupGridView.SelectionChanged += new System.EventHandler(this.groupGridView1_SelectionChanged);
            this.GroupGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.groupGridView1_KeyUp);
            this.GroupGridView.DefaultColumnConfigChanged += new System.EventHandler(this.groupGridView1_DefaultColumnConfigChanged);
            // lbl_Filter
            this.lbl_Filter.Image = Resources.Find16;
            this.lbl_Filter.Name = "lbl_Filter";
            this.lbl_Filter.PaddingLeft = 10;
            this.lbl_Filter.Text = "(pas de recherche)";
            // btn_Refresh
            this.btn_Refresh.Image = Resources.Refresh16;
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Text = "Actualiser";
            this.btn_Refresh.Tooltip = "Actualiser les données";
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // btn_Add
            this.btn_Add.BeginGroup = true;
            this.btn_Add.Image = Resources.Add16;
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Text = "Ajouter";
            this.btn_Add.Tooltip = "Ajouter";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // btn_Maj
            this.btn_Maj.Image = Resources.Maj16;
            this.btn_Maj.Name = "btn_Maj";
            this.btn_Maj.Text = "Modifier";
            this.btn_Maj.Tooltip = "Modifier";
            this.btn_Maj.Click += new System.EventHandler(this.btn_Maj_Click);
            // btn_Del
            this.btn_Del.Image = Resources.Del16;
            this.btn_Del.Name = "btn_Del";
            this.btn_Del.Text = "Supprimer";
            this.btn_Del.Tooltip = "Supprimer";
            this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            // btn_SaisieEnLigne
            this.btn_SaisieEnLigne.Image = Resources.RepeatHS;
            this.btn_SaisieEnLigne.Name = "btn_SaisieEnLigne";
            this.btn_SaisieEnLigne.Text = "buttonItem1";
            this.btn_SaisieEnLigne.Tooltip = "Saisie en ligne";
            this.btn_SaisieEnLigne.Visible = false;
            this.btn_SaisieEnLigne.Click += new System.EventHandler(this.btn_SaisieEnLigne_Click);
            // btn_Columns
            this.btn_Columns.BeginGroup = true;
            this.btn_Columns.Image = Resources.Columns16;
            this.btn_Columns.Name = "btn_Columns";
            this.btn_Columns.Text = "Colonnes";
            this.btn_Columns.Tooltip = "Gestion des colonnes";
            this.btn_Columns.Click += new System.EventHandler(this.btn_Columns_Click);
            // btn_Groups
            this.btn_Groups.BeginGroup = true;
            this.btn_Groups.Image = Resources.Groups16;
            this.btn_Groups.Name = "btn_Groups";
            this.btn_Groups.Text = "Groupes";
            this.btn_Groups.Tooltip = "Utiliser les groupes";
            this.btn_Groups.Click += new System.EventHandler(this.btn_Groups_Click);
            // btn_AlphaStyle
            this.btn_AlphaStyle.AutoCheckOnClick = true;
            this.btn_AlphaStyle.Image = Resources.AlphaSort16;
            this.btn_AlphaStyle.Name = "btn_AlphaStyle";
            this.btn_AlphaStyle.Text = "btn_AlphaStyle";
            this.btn_AlphaStyle.Tooltip = "Trier par ordre alphabétique";
            this.btn_AlphaStyle.Visible = false;
            this.btn_AlphaStyle.Click += new System.EventHandler(this.btn_AlphaStyle_Click);
            // btn_OpenAllGroups
            this.btn_OpenAllGroups.Image = Resources.OpenAllGroups16;
            this.btn_OpenAllGroups.Name = "btn_OpenAllGroups";
            this.btn_OpenAllGroups.Text = "Ouvrir tous les groupes";
            this.btn_OpenAllGroups.Tooltip = "Ouvrir tous les groupes";
            this.btn_OpenAllGroups.Click += new System.EventHandler(this.btn_OpenAllGroups_Click);
            // btn_CloseAllGroups
            this.btn_CloseAllGroups.Image = Resources.CloseAllGroups16;
            this.btn_CloseAllGroups.Name = "btn_CloseAllGroups";
            this.btn_CloseAllGroups.Text = "Fermer tous les groupes";
            this.btn_CloseAllGroups.Tooltip = "Fermer tous les groupes";
            this.btn_CloseAllGroups.Click += new System.EventHandler(this.btn_CloseAllGroups_Click);
            // btn_SelectAll
            this.btn_SelectAll.BeginGroup = true;
            this.btn_SelectAll.Image = Resources.SelectAll16;
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Text = "Tout sélectionner";
            this.btn_SelectAll.Tooltip = "Tout sélectionner";
            this.btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
            // btn_CopySelection
            this.btn_CopySelection.Image = Resources.Copy16;
            this.btn_CopySelection.Name = "btn_CopySelection";
            this.btn_CopySelection.Text = "Copier la sélection";
            this.btn_CopySelection.Tooltip = "Copier dans le presse papier";
            this.btn_CopySelection.Click += new System.EventHandler(this.btn_CopySelection_Click);
            // GroupGridViewControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupGridView);
            this.Controls.Add(this.bar2);
            this.Controls.Add(this.bar1);
            this.Name = "GroupGridViewControl";
            this.Size = new System.Drawing.Size(560, 369);
            this.Load += new System.EventHandler(this.GroupGridViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GroupGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The toolbar items are protected, so a derived control can reach them directly, outside
        /// the visibility properties above.
        /// </summary>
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
        protected internal DevComponents.DotNetBar.Bar bar1;
        /// <summary>
        /// Public field, so callers can change the grid directly. Changes made that way bypass the
        /// properties that keep the toolbar in step, unless the grid raises one of the events
        /// handled above.
        /// </summary>
        public GroupGridView GroupGridView;
        protected DevComponents.DotNetBar.ButtonItem btn_SaisieEnLigne;
        /// <summary>
        /// txt_Filter's inner TextBox carries the filter text. Its TextChanged handler is added and
        /// removed in code, not here.
        /// </summary>
        private DevComponents.DotNetBar.TextBoxItem txt_Filter;
        private DevComponents.DotNetBar.LabelItem lbl_Filter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cmi_VisibleFields;
        private System.Windows.Forms.ToolStripMenuItem cmi_AllFields;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private DevComponents.DotNetBar.LabelItem lbl_Count;
    }
}
