/*
 * Shows a list of objects in a virtual-mode grid. Each object is wrapped in a DataSourceRow whose
 * values follow the column order built from the type's properties. Every change to data, filter,
 * sort or group state ends in construireLignes, which rebuilds the display list _lignes. Cell
 * events then read that list: OnCellValueNeeded supplies values, and header rows are painted and
 * toggled by the grid itself. Open groups are remembered by the text of their value in _ouverts,
 * which survives rebuilds. DataType must be set before objects are added, because rows are built
 * from the current property array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using BrideLor.UI.GroupGrid.ComponentModel;
using BrideLor.UI.GroupGrid.Serialization;
using BrideLor.UI.GroupGrid.Sorting;
using BrideLor.UI.GroupGridOld;

namespace BrideLor.UI.GroupGrid
{
    /// <summary>
    /// Grille (VirtualMode) qui montre une liste d'objets : une colonne par propriété visible,
    /// des lignes d'en-tête de groupe entre les lignes d'objets quand les groupes sont affichés.
    /// </summary>
    public class GroupGridView : DataGridView
    {
        /// <summary>
        /// AllFields searches every column, VisibleFields only the visible ones, and OneField only
        /// the column whose Name equals SearchFieldName; passeLeFiltre turns this into a list of
        /// column names.
        /// </summary>
        public enum FilterTypes { AllFields, VisibleFields, OneField }

        #region Groupe affiché

        /// <summary>Un groupe : son en-tête et ses lignes.</summary>
        private class Groupe
        {
            /// <summary>
            /// The same instance is placed in _lignes as a header row, and its Value text is the
            /// key looked up in _ouverts.
            /// </summary>
            public IGroupGridViewRowGroup Entete;
            /// <summary>
            /// Holds every filtered row of the group in sorted order, even while the group is
            /// closed, so ItemCount and LignesFiltrees still count them.
            /// </summary>
            public List<DataSourceRow> Lignes = new List<DataSourceRow>();
        }

        #endregion

        #region Variables

        /// <summary>
        /// Type of the bound objects; null until DataType is set or AddObjects infers it from its
        /// first item.
        /// </summary>
        private Type _dataType;
        /// <summary>
        /// Properties in column order. Each DataSourceRow is built from this array, so value index
        /// i in a row matches Columns[i]; rows built against an older array would not line up.
        /// </summary>
        private PropertyInfo[] _proprietes = new PropertyInfo[0];
        /// <summary>
        /// Every bound object, unfiltered, in insertion order; filtering and sorting work on
        /// copies, never on this list.
        /// </summary>
        private readonly List<DataSourceRow> _donnees = new List<DataSourceRow>();
        // Une entrée par ligne de la grille : DataSourceRow (objet) ou IGroupGridViewRowGroup (en-tête).
        private readonly List<object> _lignes = new List<object>();
        /// <summary>
        /// Rebuilt by every construireLignes; it stays empty when groups are not shown or no column
        /// is sorted.
        /// </summary>
        private readonly List<Groupe> _groupes = new List<Groupe>();
        /// <summary>
        /// Keys of the open groups (the group value as text). The set persists across rebuilds, so
        /// two groups whose values print the same share one open state.
        /// </summary>
        private readonly HashSet<string> _ouverts = new HashSet<string>();
        /// <summary>
        /// Only read in creerColonnes, so overrides must be registered before DataType is set.
        /// </summary>
        private readonly ColumnTypeOverride _columnTypeOverride = new ColumnTypeOverride();
        /// <summary>
        /// A null value means rows keep insertion order and no groups are built.
        /// </summary>
        private DataGridViewColumn _triee;
        private ListSortDirection _sens = ListSortDirection.Ascending;
        /// <summary>
        /// Never null because the setter maps null to empty; an empty string disables filtering.
        /// </summary>
        private string _filterString = string.Empty;
        private FilterTypes _filterType = FilterTypes.VisibleFields;
        private string _searchFieldName;
        private bool _showGroups;
        private bool _allowSaisieEnLigne;
        private string _defaultColumnConfiguration;
        private bool _allowGroups = true;
        /// <summary>
        /// Count of objects that passed the filter at the last rebuild, including those hidden in
        /// closed groups.
        /// </summary>
        private int _objectCount;
        // Contenu d'une cellule image sans image : Mono ne change pas DBNull en image et dessine son
        // image manquante pour null.
        private static readonly Image _imageVide = new Bitmap(1, 1);

        #endregion

        /// <summary>
        /// VirtualMode makes cells ask OnCellValueNeeded for their values. With no new-row line,
        /// RowCount can equal _lignes.Count exactly.
        /// </summary>
        public GroupGridView()
        {
            VirtualMode = true;
            AllowUserToAddRows = false;
            RowTemplate = new GroupGridViewRow();
        }

        public GroupGridView(IContainer container) : this()
        {
            // Registers the grid with the designer container so it is disposed with it.
            container.Add(this);
        }

        #region Evènements

        public event EventHandler DataTypeChanged;
        public event EventHandler FilterStringChanged;
        public event EventHandler ShowGroupsChanged;
        public event EventHandler ObjectRowDoubleClicked;
        public event EventHandler AllowSaisieEnLigneChanged;
        public event EventHandler DefaultColumnConfigChanged;

        #endregion

        #region Propriétés

        /// <summary>Type des objets : le changer recrée les colonnes et vide la grille.</summary>
        public Type DataType
        {
            get { return _dataType; }
            set
            {
                // Assigning the same type returns early, so bound data is kept.
                if (value == _dataType) return;
                _dataType = value;
                // The old rows were built on the previous property array, so they are dropped
                // right after the new columns exist.
                creerColonnes();
                _donnees.Clear();
                _ouverts.Clear();
                // Reassigning the current value re-applies the read-only state to the new editable
                // columns.
                SaisieEnLigne = SaisieEnLigne;
                construireLignes();
                // Applies the XML layout if one is set, otherwise the attribute widths, visibility
                // and order.
                RestoreDefaultColumnsConfig();
                if (DataTypeChanged != null) DataTypeChanged(this, EventArgs.Empty);
            }
        }

        public string FilterString
        {
            get { return _filterString; }
            set
            {
                // Null and empty are the same filter, so switching between them raises no event.
                value = value ?? string.Empty;
                if (value == _filterString) return;
                _filterString = value;
                construireLignes();
                if (FilterStringChanged != null) FilterStringChanged(this, EventArgs.Empty);
            }
        }

        public FilterTypes FilterType
        {
            get { return _filterType; }
            // Has no equality check: every assignment rebuilds the rows, even with the same value.
            set { _filterType = value; construireLignes(); }
        }

        /// <summary>Nom de la colonne où chercher quand FilterType vaut OneField.</summary>
        public string SearchFieldName
        {
            get { return _searchFieldName; }
            set
            {
                _searchFieldName = value;
                // A non-null name forces OneField, e.g. "Nom" then searches only the Nom column;
                // setting null leaves FilterType as it was.
                if (value != null) _filterType = FilterTypes.OneField;
                construireLignes();
            }
        }

        /// <summary>Groupes sur la colonne triée (la première colonne affichée si aucune ne l'est).</summary>
        public bool ShowGroups
        {
            get { return _showGroups; }
            set
            {
                if (value == _showGroups) return;
                _showGroups = value;
                // Groups need a sort column, so the first displayed column is sorted ascending;
                // Sort rebuilds once and the line below rebuilds again. With no visible column,
                // _triee stays null and the list stays flat.
                if (value && _triee == null)
                {
                    DataGridViewColumn premiere = premiereColonneAffichee();
                    if (premiere != null)
                    {
                        Sort(premiere, ListSortDirection.Ascending);
                    }
                }
                construireLignes();
                if (ShowGroupsChanged != null) ShowGroupsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Un clic sur un en-tête de colonne trie sur cette colonne.</summary>
        public bool Sortable { get; set; }

        public bool AllowSaisieEnLigne
        {
            get { return _allowSaisieEnLigne; }
            set
            {
                if (value == _allowSaisieEnLigne) return;
                _allowSaisieEnLigne = value;
                // Withdrawing permission also forces the grid back to read-only.
                if (!value) SaisieEnLigne = false;
                if (AllowSaisieEnLigneChanged != null) AllowSaisieEnLigneChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saisie en ligne : la grille quitte ReadOnly et les colonnes éditables
        /// (IGroupGridEditableColumn) aussi ; les colonnes générées restent en lecture seule.
        /// </summary>
        public bool SaisieEnLigne
        {
            // The getter only reflects the grid's ReadOnly, not the permission flag.
            get { return !ReadOnly; }
            set
            {
                // Editing needs both the request and the permission: value true with
                // AllowSaisieEnLigne false still gives read-only.
                bool lectureSeule = !(value && _allowSaisieEnLigne);
                ReadOnly = lectureSeule;
                foreach (DataGridViewColumn col in Columns)
                {
                    // Only IGroupGridEditableColumn columns follow; columns generated in
                    // creerColonnes were set read-only there and stay so.
                    if (col is IGroupGridEditableColumn) col.ReadOnly = lectureSeule;
                }
            }
        }

        public bool HighlightSelectedRow { get; set; }

        public bool HighlightSelectedColumnHeaders { get; set; }

        /// <summary>Disposition par défaut : XML d'un GroupGridViewConfig (voir SaveAs).</summary>
        public string DefaultColumnConfiguration
        {
            get { return _defaultColumnConfiguration; }
            set
            {
                // The layout is re-applied on every assignment when columns exist and the value is
                // non-empty, but the event fires only on a real change.
                bool change = value != _defaultColumnConfiguration;
                _defaultColumnConfiguration = value;
                if (Columns.Count > 0 && !string.IsNullOrEmpty(value)) RestoreDefaultColumnsConfig();
                if (change && DefaultColumnConfigChanged != null) DefaultColumnConfigChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Interdire les groupes les cache.</summary>
        public bool AllowGroups
        {
            get { return _allowGroups; }
            // Setting true does not show groups again; only false has an effect beyond storing.
            set { _allowGroups = value; if (!value) ShowGroups = false; }
        }

        /// <summary>Nom de l'assembly des types que le concepteur propose pour DataType (gardé tel quel).</summary>
        public string AssemblyName { get; set; }

        /// <summary>Hauteur des lignes d'en-tête de groupe (0 : celle des autres lignes).</summary>
        public int GroupRowHeight { get; set; }

        public List<object> SelectedObjects { get { return GetSelectedObjects(); } }

        /// <summary>Classe de colonne à employer pour une propriété (avant DataType).</summary>
        public ColumnTypeOverride ColumnTypeOverride { get { return _columnTypeOverride; } }

        /// <summary>
        /// Counts unfiltered data, so it is false when objects are bound but all are filtered out.
        /// </summary>
        public bool NoBoundData { get { return _donnees.Count == 0; } }

        /// <summary>Nombre d'objets qui passent le filtre.</summary>
        public int ObjectCount { get { return _objectCount; } }

        /// <summary>
        /// True as soon as one column implements IGroupGridEditableColumn, whatever the current
        /// read-only state.
        /// </summary>
        public bool HasEditableColumns
        {
            get
            {
                foreach (DataGridViewColumn col in Columns)
                {
                    if (col is IGroupGridEditableColumn) return true;
                }
                return false;
            }
        }

        /// <summary>Objet de la ligne courante (null sur un en-tête de groupe).</summary>
        public object FirstSelectedObject { get { return GetObjectAt(CurrentCellAddress.Y); } }

        /// <summary>Colonne du tri en cours (celle de DataGridView reste vide en VirtualMode).</summary>
        public new DataGridViewColumn SortedColumn { get { return _triee; } }

        #endregion

        #region Données

        /// <summary>
        /// DataType comes first so rows use the matching properties. When the type is unchanged the
        /// setter keeps old data, hence the explicit Clear. A null list leaves an empty grid.
        /// </summary>
        public void BindData(Type type, IList list)
        {
            DataType = type;
            _donnees.Clear();
            if (list != null)
            {
                foreach (object o in list) _donnees.Add(new DataSourceRow(o, _proprietes));
            }
            construireLignes();
        }

        /// <summary>Nombre d'objets liés, filtrés ou non.</summary>
        public int GetRowCount()
        {
            return _donnees.Count;
        }

        /// <summary>Nombre d'objets qui passent le filtre.</summary>
        public int getFilteredCounts()
        {
            return _objectCount;
        }

        public object[] GetAllObjects()
        {
            object[] objets = new object[_donnees.Count];
            // Tag is the bound object itself, in insertion order, ignoring the filter.
            for (int i = 0; i < objets.Length; i++) objets[i] = _donnees[i].Tag;
            return objets;
        }

        /// <summary>Lignes des objets qui passent le filtre, dans l'ordre de la grille, groupes fermés compris.</summary>
        internal List<DataSourceRow> LignesFiltrees()
        {
            // Without groups, _lignes holds only DataSourceRow entries, so the cast holds; with
            // groups, rows are taken from _groupes to include closed ones.
            if (_groupes.Count == 0) return _lignes.ConvertAll(ligne => (DataSourceRow)ligne);
            List<DataSourceRow> lignes = new List<DataSourceRow>();
            foreach (Groupe g in _groupes) lignes.AddRange(g.Lignes);
            return lignes;
        }

        /// <summary>Objet de la ligne rowIndex, null sur un en-tête de groupe.</summary>
        public object GetObjectAt(int rowIndex)
        {
            // Out-of-range indexes give null, so callers may pass -1, for example
            // CurrentCellAddress.Y when there is no current cell.
            if (rowIndex < 0 || rowIndex >= _lignes.Count) return null;
            DataSourceRow ligne = _lignes[rowIndex] as DataSourceRow;
            return ligne == null ? null : ligne.Tag;
        }

        /// <summary>Ligne affichée de l'objet (comparer null : Equals), -1 s'il n'est pas affiché.</summary>
        public int GetObjectIndex(object item, IComparer comparer)
        {
            for (int i = 0; i < _lignes.Count; i++)
            {
                DataSourceRow ligne = _lignes[i] as DataSourceRow;
                // Returns the first matching object row; header rows are skipped because the cast
                // gives null.
                if (ligne != null && (comparer == null ? Equals(ligne.Tag, item) : comparer.Compare(ligne.Tag, item) == 0)) return i;
            }
            return -1;
        }

        public List<object> GetSelectedObjects()
        {
            List<int> index = new List<int>();
            // Indexes are sorted so objects come back in grid order, not in the order the rows
            // were selected; header rows drop out as null.
            foreach (DataGridViewRow row in SelectedRows) index.Add(row.Index);
            index.Sort();
            List<object> objets = new List<object>();
            foreach (int i in index)
            {
                object o = GetObjectAt(i);
                if (o != null) objets.Add(o);
            }
            return objets;
        }

        public void SelectObject(object item, IComparer comparer)
        {
            // Groups are opened first, because an object inside a closed group has no row and
            // GetObjectIndex would return -1.
            ouvrirGroupes(new object[] { item });
            int i = GetObjectIndex(item, comparer);
            if (i < 0) return;
            ClearSelection();
            DataGridViewColumn col = premiereColonneAffichee();
            // The current cell is set before Selected, since moving the current cell can reset the
            // selection.
            if (col != null) CurrentCell = Rows[i].Cells[col.Index];
            Rows[i].Selected = true;
        }

        public void SelectObjects(object[] items)
        {
            ouvrirGroupes(items);
            ClearSelection();
            foreach (object item in items)
            {
                // Matching uses Equals; objects not shown are skipped silently.
                int i = GetObjectIndex(item, null);
                if (i >= 0) Rows[i].Selected = true;
            }
        }

        public void AddObject(object obj)
        {
            AddObjects(new object[] { obj });
        }

        public void AddObjects(IList items)
        {
            // With no type yet, the first item's runtime type becomes DataType, which also builds
            // the columns that the new rows need.
            if (_dataType == null && items.Count > 0) DataType = items[0].GetType();
            foreach (object o in items) _donnees.Add(new DataSourceRow(o, _proprietes));
            construireLignes();
        }

        public void RemoveObject(object obj)
        {
            RemoveObjects(new object[] { obj });
        }

        public void RemoveObjects(IList items)
        {
            // Removes every row whose object the list contains, so duplicates go together.
            _donnees.RemoveAll(ligne => items.Contains(ligne.Tag));
            construireLignes();
        }

        /// <summary>Relit l'objet de la ligne et le replace dans son groupe.</summary>
        public void RefreshRow(int index)
        {
            // A header index yields null, which relire ignores, but the grid is still rebuilt.
            relire(GetObjectAt(index));
            construireLignes();
        }

        public void RefreshSelectedRows()
        {
            foreach (object o in GetSelectedObjects()) relire(o);
            construireLignes();
        }

        private void relire(object obj)
        {
            // Matches by reference. The row is rebuilt from the object, so its values are read
            // again and it may move to another sort position or group.
            int i = _donnees.FindIndex(ligne => ligne.Tag == obj);
            if (obj != null && i >= 0) _donnees[i] = new DataSourceRow(obj, _proprietes);
        }

        #endregion

        #region Tri et groupes

        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            // Clears the glyph of the previous sort column only if that column still belongs to
            // this grid.
            if (_triee != null && _triee.DataGridView == this) _triee.HeaderCell.SortGlyphDirection = SortOrder.None;
            _triee = dataGridViewColumn;
            _sens = direction;
            ColumnInfo info = dataGridViewColumn.Tag as ColumnInfo;
            // The direction is also kept in ColumnInfo.
            if (info != null) info.ListSortDirection = direction;
            dataGridViewColumn.HeaderCell.SortGlyphDirection = direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            construireLignes();
        }

        public void ExpandAllGroups()
        {
            // Adds the current groups only; groups that appear later start closed unless their key
            // was already open.
            foreach (Groupe g in _groupes) _ouverts.Add(cle(g.Entete));
            construireLignes();
        }

        public void CollapseAllGroups()
        {
            _ouverts.Clear();
            construireLignes();
        }

        public void RefreshAfterCollapse()
        {
            construireLignes();
        }

        private static string cle(IGroupGridViewRowGroup groupe)
        {
            // Convert.ToString gives "" for a null value, so a null key never reaches the set.
            return Convert.ToString(groupe.Value);
        }

        /// <summary>Ouvre les groupes qui cachent ces objets.</summary>
        private void ouvrirGroupes(IList items)
        {
            bool ouvert = false;
            foreach (Groupe g in _groupes)
            {
                // A group qualifies when it is closed and one of its rows holds one of the items,
                // tested with the list's Contains.
                if (!_ouverts.Contains(cle(g.Entete)) && g.Lignes.Exists(ligne => items.Contains(ligne.Tag)))
                {
                    ouvert = _ouverts.Add(cle(g.Entete));
                }
            }
            // Rebuilds only when the flag is set, since opening changes which rows exist.
            if (ouvert) construireLignes();
        }

        /// <summary>Groupe de la colonne selon son style (Sum se groupe comme Default).</summary>
        private IGroupGridViewRowGroup creerGroupe(DataGridViewColumn col)
        {
            ColumnInfo info = col.Tag as ColumnInfo;
            if (col is DataGridViewImageColumn)
            {
                // Image columns always group by image, whatever GroupStyle says. Their header text
                // is empty (see creerColonnes), so the group label takes the display name.
                ImageGroup image = new ImageGroup(col, null);
                image.Text = info != null ? info.DisplayName : col.HeaderText;
                return image;
            }
            // Without ColumnInfo, and for any style other than Alphabetic or OutlookDateTime,
            // DefaultGroup is used.
            switch (info != null ? info.GroupStyle : DataGridViewColumnAttribute.GroupStyles.Default)
            {
                case DataGridViewColumnAttribute.GroupStyles.Alphabetic:
                    return new AlphabeticGroup(col);
                case DataGridViewColumnAttribute.GroupStyles.OutlookDateTime:
                    return new OutlookDateTimeGroup(col);
                default:
                    return new DefaultGroup(col);
            }
        }

        private bool passeLeFiltre(object obj)
        {
            // An empty filter accepts everything without building the field list.
            if (_filterString.Length == 0) return true;
            List<string> champs = new List<string>();
            foreach (DataGridViewColumn col in Columns)
            {
                // Example: with visible Nom and hidden Id under VisibleFields, only Nom is
                // searched; under AllFields both are.
                if (_filterType == FilterTypes.AllFields || (_filterType == FilterTypes.VisibleFields && col.Visible)
                    || (_filterType == FilterTypes.OneField && col.Name == _searchFieldName))
                {
                    champs.Add(col.Name);
                }
            }
            return Utils.ObjectContainsString(obj, champs.ToArray(), _filterString);
        }

        /// <summary>
        /// Refait la liste des lignes : filtre, tri sur la colonne triée, puis groupes (dans l'ordre
        /// des lignes triées) dont seuls les ouverts montrent leurs objets. La sélection est gardée.
        /// </summary>
        private void construireLignes()
        {
            // The selection is read before _lignes is cleared, because GetSelectedObjects maps
            // current row indexes through it.
            List<object> selection = GetSelectedObjects();
            // FindAll keeps _donnees order, which is the order left when no column is sorted.
            List<DataSourceRow> lignes = _donnees.FindAll(ligne => passeLeFiltre(ligne.Tag));
            _objectCount = lignes.Count;
            if (_triee != null)
            {
                // Sorts by the property named like the column, in the current direction.
                lignes.Sort(new DataSourceRowComparer(new ObjectComparer(_triee.Name, _sens)));
            }
            _lignes.Clear();
            _groupes.Clear();
            // Groups are built only when groups are shown and a sort column exists; otherwise the
            // filtered rows are listed flat.
            if (_showGroups && _triee != null)
            {
                string nom = _triee.Name;
                // Une colonne image se groupe sur la propriété qui la décrit (nom sans "Image").
                if (_triee is DataGridViewImageColumn && nom.EndsWith("Image")) nom = nom.Substring(0, nom.Length - 5);
                foreach (DataSourceRow ligne in lignes)
                {
                    // Null values are grouped under an empty string, so null and "" share one
                    // group.
                    object valeur = ligne[nom] ?? string.Empty;
                    // Groups are searched linearly, and a new group is appended, so group order
                    // follows the first appearance of each value in the sorted rows.
                    Groupe groupe = _groupes.Find(g => g.Entete.MatchesValue(valeur));
                    if (groupe == null)
                    {
                        groupe = new Groupe { Entete = creerGroupe(_triee) };
                        // The header takes the value of the first row that created the group.
                        groupe.Entete.Value = valeur;
                        _groupes.Add(groupe);
                    }
                    groupe.Lignes.Add(ligne);
                }
                foreach (Groupe g in _groupes)
                {
                    // ItemCount counts all rows of the group, open or closed.
                    g.Entete.ItemCount = g.Lignes.Count;
                    _lignes.Add(g.Entete);
                    if (_ouverts.Contains(cle(g.Entete))) _lignes.AddRange(g.Lignes.ToArray());
                }
            }
            else
            {
                _lignes.AddRange(lignes.ToArray());
            }
            // Without columns no grid rows exist yet, so only the lists are rebuilt.
            if (Columns.Count > 0)
            {
                // Le nombre de lignes ne change que s'il le faut : une relecture pendant une
                // saisie en ligne garde la cellule en cours.
                if (RowCount != _lignes.Count) RowCount = _lignes.Count;
                for (int i = 0; i < _lignes.Count; i++)
                {
                    // Tag de la ligne : son objet (null sur un en-tête de groupe).
                    Rows[i].Tag = GetObjectAt(i);
                    // Heights are touched only when GroupRowHeight is positive; object rows get
                    // the template height back.
                    if (GroupRowHeight > 0) Rows[i].Height = _lignes[i] is IGroupGridViewRowGroup ? GroupRowHeight : RowTemplate.Height;
                }
                // Selection is restored by Equals; objects now filtered out or inside a closed
                // group lose it.
                ClearSelection();
                foreach (object o in selection)
                {
                    int i = GetObjectIndex(o, null);
                    if (i >= 0) Rows[i].Selected = true;
                }
            }
            // In virtual mode, cell values are only re-read when the grid repaints.
            Invalidate();
        }

        #endregion

        #region Colonnes

        /// <summary>
        /// Une colonne par propriété visible (Browsable) du type : Name = nom de la propriété,
        /// Tag = ColumnInfo ; classe, largeur, visibilité, ordre et style de groupe viennent de
        /// DataGridViewColumnAttribute et de ColumnTypeOverride.
        /// </summary>
        private void creerColonnes()
        {
            // The sort column would not survive Columns.Clear, so the sort is dropped too.
            _triee = null;
            Columns.Clear();
            List<PropertyInfo> proprietes = new List<PropertyInfo>();
            if (_dataType != null)
            {
                foreach (PropertyInfo p in _dataType.GetProperties())
                {
                    // Properties that fail the Browsable test get neither a column nor an entry in
                    // _proprietes, keeping indexes aligned.
                    if (!Utils.GetBrowsableAttribute(p)) continue;
                    DataGridViewColumnAttribute att = Utils.GetPropertyDataGridViewColumnAttribute(p);
                    Type typeColonne = _columnTypeOverride[p.Name];
                    DataGridViewColumn col;
                    if (typeColonne != null)
                    {
                        // The override class is created through its parameterless constructor, and
                        // its ReadOnly is left alone so editable columns can follow SaisieEnLigne.
                        col = (DataGridViewColumn)Activator.CreateInstance(typeColonne);
                    }
                    else
                    {
                        if (att.ColumnType == DataGridViewColumnAttribute.ColumnTypes.CheckBox) col = new DataGridViewCheckBoxColumn();
                        else if (att.ColumnType == DataGridViewColumnAttribute.ColumnTypes.Image) col = new DataGridViewImageColumn();
                        else col = new DataGridViewTextBoxColumn();
                        col.ReadOnly = true;
                    }
                    ColumnInfo info = new ColumnInfo();
                    info.PropertyInfo = p;
                    info.GroupStyle = att.GroupStyle;
                    info.ListSortDirection = ListSortDirection.Ascending;
                    info.DefaultWidth = att.Width;
                    info.FixedWidth = att.Frozen;
                    info.DefaultVisibility = att.Visible;
                    info.DefaultDisplayIndex = att.DisplayIndex;
                    info.DisplayName = Utils.GetDisplayNameAttribute(p);
                    col.Tag = info;
                    col.Name = p.Name;
                    // ValueType is the property type.
                    col.ValueType = p.PropertyType;
                    col.HeaderText = col is DataGridViewImageColumn ? string.Empty : info.DisplayName;
                    if (col is DataGridViewImageColumn) col.DefaultCellStyle.NullValue = null;
                    col.ToolTipText = Utils.GetDescriptionAttribute(p);
                    // Programmatic mode stops the grid from sorting on its own; header clicks go
                    // through OnColumnHeaderMouseClick and Sort.
                    col.SortMode = DataGridViewColumnSortMode.Programmatic;
                    // The attribute's Frozen flag only fixes the width here; the column itself is
                    // not frozen.
                    col.Resizable = att.Frozen ? DataGridViewTriState.False : DataGridViewTriState.True;
                    Columns.Add(col);
                    proprietes.Add(p);
                }
            }
            // Rows created after this point read values in the same order as the columns just
            // added.
            _proprietes = proprietes.ToArray();
        }

        public void ShowColumnsManagerDialog()
        {
            using (ColumnsManagerDialog2 dlg = new ColumnsManagerDialog2())
            {
                dlg.DataGridView = this;
                dlg.ShowDialog(FindForm());
            }
        }

        /// <summary>Cache les colonnes dont le nom contient l'un des textes donnés, montre les autres.</summary>
        public void ShowUsefulColumns(string[] hiddenColumns)
        {
            foreach (DataGridViewColumn col in Columns)
            {
                // Matching is by substring: "Date" hides both "DateCreation" and "DateFin". Every
                // other column is shown.
                col.Visible = !Array.Exists(hiddenColumns, h => col.Name.Contains(h));
            }
        }

        /// <summary>Première colonne affichée (Columns.GetFirstColumn rend toujours null sous Mono).</summary>
        private DataGridViewColumn premiereColonneAffichee()
        {
            DataGridViewColumn premiere = null;
            foreach (DataGridViewColumn col in Columns)
            {
                // Keeps the visible column with the smallest DisplayIndex, or null when none is
                // visible.
                if (col.Visible && (premiere == null || col.DisplayIndex < premiere.DisplayIndex)) premiere = col;
            }
            return premiere;
        }

        /// <summary>
        /// Reprend DefaultColumnConfiguration s'il y en a une, sinon largeur, visibilité et ordre
        /// donnés par les attributs.
        /// </summary>
        public void RestoreDefaultColumnsConfig()
        {
            if (!string.IsNullOrEmpty(_defaultColumnConfiguration))
            {
                XmlReaderSettings reglages = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so the layout XML cannot load external
                // resources.
                reglages.DtdProcessing = DtdProcessing.Prohibit;
                reglages.XmlResolver = null;
                using (XmlReader lecteur = XmlReader.Create(new StringReader(_defaultColumnConfiguration), reglages))
                {
                    ApplyConfig((GroupGridViewConfig)new XmlSerializer(typeof(GroupGridViewConfig)).Deserialize(lecteur));
                }
                // A stored layout replaces the attribute defaults entirely.
                return;
            }
            List<DataGridViewColumn> colonnes = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn col in Columns) colonnes.Add(col);
            // Tri stable : à index égal, l'ordre de déclaration.
            colonnes.Sort((a, b) => a.Tag is ColumnInfo && b.Tag is ColumnInfo && ((ColumnInfo)a.Tag).DefaultDisplayIndex != ((ColumnInfo)b.Tag).DefaultDisplayIndex
                ? ((ColumnInfo)a.Tag).DefaultDisplayIndex.CompareTo(((ColumnInfo)b.Tag).DefaultDisplayIndex) : a.Index.CompareTo(b.Index));
            // Columns without ColumnInfo keep their current visibility and width but still take
            // part in the ordering.
            foreach (DataGridViewColumn col in colonnes)
            {
                ColumnInfo info = col.Tag as ColumnInfo;
                if (info == null) continue;
                col.Visible = info.DefaultVisibility;
                // A width of zero or less keeps the current width.
                if (info.DefaultWidth > 0) col.Width = info.DefaultWidth;
            }
            OrdonnerColonnes(colonnes);
        }

        /// <summary>
        /// Range les colonnes dans l'ordre donné. Mono départage une DisplayIndex déjà prise par
        /// l'ordre de la collection, pas en faveur de la colonne déplacée : chaque colonne est donc
        /// envoyée à la fin, dans l'ordre voulu.
        /// </summary>
        internal void OrdonnerColonnes(IEnumerable<DataGridViewColumn> ordre)
        {
            // The Mono runtime is detected by the presence of its Mono.Runtime type.
            bool mono = Type.GetType("Mono.Runtime") != null;
            // Example: columns A, B, C with the order C, A, B. Sending each to the last place
            // gives A,B,C, then B,C,A, then C,A,B.
            foreach (DataGridViewColumn col in ordre) col.DisplayIndex = mono ? int.MaxValue : Columns.Count - 1;
        }

        public void ApplyConfig(GroupGridViewConfig config)
        {
            // Place voulue de chaque colonne : celle de la configuration, sinon sa place actuelle.
            Dictionary<DataGridViewColumn, int> places = new Dictionary<DataGridViewColumn, int>();
            // Columns the configuration does not name keep their current position as their target.
            foreach (DataGridViewColumn col in Columns) places[col] = col.DisplayIndex;
            foreach (GroupGridColumnConfig c in config.GroupGridColumns)
            {
                // Names with no matching column are skipped, so a layout from another type only
                // affects shared names.
                if (!Columns.Contains(c.Name)) continue;
                DataGridViewColumn col = Columns[c.Name];
                col.Width = c.Width;
                col.Visible = c.Visible;
                places[col] = c.DisplayIndex;
            }
            List<DataGridViewColumn> ordre = new List<DataGridViewColumn>(places.Keys);
            // Equal targets are broken by current DisplayIndex, so a named column and an unnamed
            // one at the same place keep their present order.
            ordre.Sort((a, b) => places[a] != places[b] ? places[a].CompareTo(places[b]) : a.DisplayIndex.CompareTo(b.DisplayIndex));
            OrdonnerColonnes(ordre);
            _ouverts.Clear();
            _ouverts.UnionWith(config.OpenedGroups);
            // Written to the field, not the property, so no automatic sort happens; the event is
            // raised once at the end.
            _showGroups = config.ShowGroups;
            // SortIndex -1, or any index outside the columns, clears the sort; both branches
            // rebuild the rows.
            if (config.SortIndex >= 0 && config.SortIndex < Columns.Count)
            {
                Sort(Columns[config.SortIndex], config.ListSortDirection);
            }
            else
            {
                if (_triee != null) _triee.HeaderCell.SortGlyphDirection = SortOrder.None;
                _triee = null;
                construireLignes();
            }
            if (ShowGroupsChanged != null) ShowGroupsChanged(this, EventArgs.Empty);
        }

        /// <summary>Enregistre la disposition (XML de GroupGridViewConfig) dans le fichier choisi.</summary>
        public void SaveAs()
        {
            GroupGridViewConfig config = new GroupGridViewConfig();
            // SortIndex is the collection index, not the display position, so it only fits a grid
            // with the same columns.
            config.SortIndex = _triee == null ? -1 : _triee.Index;
            config.ListSortDirection = _sens;
            config.ShowGroups = _showGroups;
            foreach (DataGridViewColumn col in Columns) config.GroupGridColumns.Add(new GroupGridColumnConfig(col));
            config.OpenedGroups.AddRange(_ouverts);
            string dossier = Path.Combine(BrideLor.UI.Utils.ApplicationConfigDirectory, "Configuration");
            // The folder is created if missing so the dialog can open in it.
            Directory.CreateDirectory(dossier);
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.InitialDirectory = dossier;
                dlg.Filter = "Disposition de grille (*.xml)|*.xml";
                // The suggested file name comes from the data type, e.g. a type Client gives
                // "Client.xml", or from the control name when no type is set.
                dlg.FileName = (_dataType != null ? _dataType.Name : Name) + ".xml";
                if (dlg.ShowDialog() != DialogResult.OK) return;
                // An existing file of that name is overwritten.
                using (StreamWriter fichier = new StreamWriter(dlg.FileName))
                {
                    new XmlSerializer(typeof(GroupGridViewConfig)).Serialize(fichier, config);
                }
            }
        }

        /// <summary>Copie les objets sélectionnés (colonnes affichées, séparées par des tabulations).</summary>
        public void CopyToClipBoard()
        {
            List<DataGridViewColumn> colonnes = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Visible) colonnes.Add(col);
            }
            // Columns follow the on-screen order, not the collection order.
            colonnes.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            StringBuilder texte = new StringBuilder();
            // Image columns have an empty header, so their header cell stays blank.
            texte.AppendLine(string.Join("\t", colonnes.ConvertAll(c => c.HeaderText).ToArray()));
            foreach (object o in GetSelectedObjects())
            {
                // Rows are found by reference; the value index is the column index because rows
                // and columns share the property order.
                DataSourceRow ligne = _donnees.Find(l => l.Tag == o);
                // Une image s'écrit comme dans l'export Excel.
                texte.AppendLine(string.Join("\t", colonnes.ConvertAll(c => ligne[c.Index] is Image ? TexteImage(ligne, c.Index) : Convert.ToString(ligne[c.Index])).ToArray()));
            }
            Clipboard.SetText(texte.ToString());
        }

        /// <summary>Texte d'une cellule image (copie, export Excel) : son infobulle, sinon "X" s'il y a une image, sinon rien.</summary>
        internal static string TexteImage(DataSourceRow ligne, int index)
        {
            // Example: an image cell with tooltip "Urgent" gives "Urgent", an image with no
            // tooltip gives "X", and a non-image value gives "".
            return !(ligne[index] is Image) ? string.Empty : ligne.GetToolTipText(index).Length > 0 ? ligne.GetToolTipText(index) : "X";
        }

        #endregion

        #region Surcharges DataGridView

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            // Header rows and indexes past _lignes yield no value; the Count check guards columns
            // beyond the row's values.
            DataSourceRow ligne = e.RowIndex < _lignes.Count ? _lignes[e.RowIndex] as DataSourceRow : null;
            if (ligne != null && e.ColumnIndex < ligne.Count) e.Value = ligne[e.ColumnIndex];
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // Null or DBNull in an image column is replaced by the one-pixel image and marked
            // formatted.
            if (e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewImageColumn && (e.Value == null || e.Value is DBNull))
            {
                e.Value = _imageVide;
                e.FormattingApplied = true;
            }
            if (!HighlightSelectedRow)
            {
                // When highlighting is off, selected cells keep their normal colours.
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        /// <summary>Les cellules d'un en-tête de groupe n'ont que le fond ; le texte vient en OnRowPostPaint.</summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            // The column header of the current cell's column takes the highlight colour.
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && HighlightSelectedColumnHeaders && CurrentCellAddress.X == e.ColumnIndex)
            {
                e.CellStyle.BackColor = SystemColors.Highlight;
            }
            // Every cell of a header row is filled with the group background and marked handled,
            // so no cell content is drawn.
            if (!e.Handled && e.RowIndex >= 0 && e.RowIndex < _lignes.Count && _lignes[e.RowIndex] is IGroupGridViewRowGroup)
            {
                using (SolidBrush fond = new SolidBrush(Color.FromArgb(224, 232, 244)))
                {
                    e.Graphics.FillRectangle(fond, e.CellBounds);
                }
                e.Handled = true;
            }
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            IGroupGridViewRowGroup groupe = e.RowIndex < _lignes.Count ? _lignes[e.RowIndex] as IGroupGridViewRowGroup : null;
            if (groupe == null) return;
            // The text area starts 4 pixels in and spans at least the client width, so the label
            // is not cut at the edge of the first columns.
            Rectangle zone = new Rectangle(e.RowBounds.X + 4, e.RowBounds.Y, Math.Max(e.RowBounds.Width, ClientSize.Width) - 4, e.RowBounds.Height);
            // The arrow shows the open state kept in _ouverts.
            string signe = _ouverts.Contains(cle(groupe)) ? "▼ " : "► ";
            using (Font gras = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, signe + groupe.GetText(), gras, zone, Color.FromArgb(21, 66, 139), TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            // A line under the header separates the group from its rows.
            e.Graphics.DrawLine(Pens.SteelBlue, zone.Left, zone.Bottom - 1, zone.Right, zone.Bottom - 1);
        }

        /// <summary>Un clic sur un en-tête de groupe l'ouvre ou le ferme.</summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            IGroupGridViewRowGroup groupe = e.RowIndex >= 0 && e.RowIndex < _lignes.Count ? _lignes[e.RowIndex] as IGroupGridViewRowGroup : null;
            if (groupe == null) return;
            // Remove returns false for a closed group, which is then added: a single set toggle.
            if (!_ouverts.Remove(cle(groupe))) _ouverts.Add(cle(groupe));
            construireLignes();
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            // The event carries no object; handlers can read FirstSelectedObject. Header rows give
            // null and raise nothing.
            if (GetObjectAt(e.RowIndex) != null && ObjectRowDoubleClicked != null) ObjectRowDoubleClicked(this, EventArgs.Empty);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            // Header rows have no object, so editing them is cancelled.
            if (GetObjectAt(e.RowIndex) == null) e.Cancel = true;
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            // Sorting reacts only to a left click, and only when Sortable is set.
            if (!Sortable || e.Button != MouseButtons.Left || e.ColumnIndex < 0) return;
            DataGridViewColumn col = Columns[e.ColumnIndex];
            // Clicking the ascending sort column turns it descending; any other click sorts
            // ascending.
            Sort(col, col == _triee && _sens == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        #endregion
    }
}
