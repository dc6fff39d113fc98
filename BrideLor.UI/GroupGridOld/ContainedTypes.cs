/*
 * Builds grid columns from the public properties of an item type and wraps each item of a list
 * data source as a row. Column settings come from the properties' attributes and are kept in a
 * ColumnInfo stored in each column's Tag, which the sort and group methods read back later; the
 * current sort direction is also kept there. Both constructors create the columns before any data
 * source is assigned, because assigning one builds rows from SortedProperties, which matches
 * columns to properties by name. Sorting reorders the row list in place, and CreateGridViewGroup
 * picks the group object for a given column.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using BrideLor.UI.GroupGridOld.ComponentModel;
using BrideLor.UI.GroupGridOld.Sorting;

namespace BrideLor.UI.GroupGridOld
{
    /// <summary>
    /// Per-column settings copied from attributes and kept in DataGridViewColumn.Tag; PropertyInfo
    /// is excluded from XML serialization, so a deserialized instance has it null.
    /// </summary>
    public class ColumnInfo
    {
        public ComponentModel.DataGridViewColumnAttribute.GroupStyles GroupStyle;
        /// <summary>
        /// The only field changed after the column is built: the Sort methods flip it or set it.
        /// </summary>
        public ListSortDirection ListSortDirection;
        public int DefaultWidth;
        public bool FixedWidth;
        public bool DefaultVisibility;
        public int DefaultDisplayIndex;
        public string DisplayName;

        [System.Xml.Serialization.XmlIgnore]
        public PropertyInfo PropertyInfo;
    }

    class DataSourceManager
    {
        object _dataSource;
        Type _itemType;
        List<DataGridViewColumn> _columns = new List<DataGridViewColumn>();
        List<DataSourceRow> _rows = new List<DataSourceRow>();
        DataGridViewColumn _sortedColumn;

        /// <summary>
        /// Builds columns only; with no data source there are no rows until CreateNewItem adds
        /// them.
        /// </summary>
        internal DataSourceManager(Type type, ColumnTypeOverride columnTypeOverride)
        {
            SortedColumn = null;
            createColumns(type, columnTypeOverride);
        }

        internal DataSourceManager(Type type, object dataSource, ColumnTypeOverride columnTypeOverride)
        {
            SortedColumn = null;
            createColumns(type, columnTypeOverride);
            DataSource = dataSource;
        }

        public object DataSource
        {
            get { return _dataSource; }
            // Private: the data source is set only from the constructor, and setting it rebuilds
            // the rows through initManager.
            private set 
            {
                _dataSource = value;
                initManager();
            }
        }

        public List<DataGridViewColumn> DataGridViewColumns { get { return _columns; } }

        /// <summary>
        /// A property with no Browsable attribute counts as browsable; Utils.GetBrowsableAttribute
        /// applies the same rule.
        /// </summary>
        private bool getBrowsableAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), false);
            if (attributes == null || attributes.Length == 0)
                return true;
            return ((BrowsableAttribute)attributes.GetValue(0)).Browsable;
        }

        /// <summary>
        /// Returns properties in column order, not in declaration order, and skips any column whose
        /// name matches no property; it is recomputed on every read, including once per item in
        /// createRows.
        /// </summary>
        internal PropertyInfo[] SortedProperties 
        { 
            get 
            {
                List<PropertyInfo> result = new List<PropertyInfo>();
                foreach (DataGridViewColumn column in _columns)
                {
                    foreach (PropertyInfo prop in _itemType.GetProperties())
                    {
                        if (prop.Name == column.Name)
                        {
                            result.Add(prop);
                            break;
                        }
                    }
                }
                return result.ToArray() ;
            } 
        }

        public List<DataSourceRow> DataSourceRows { get { return _rows; } }

        public DataGridViewColumn SortedColumn
        {
            get { return _sortedColumn; }
            private set { _sortedColumn = value; }
        }

        /// <summary>
        /// None until a column has been sorted; after that it reflects the direction stored in that
        /// column's ColumnInfo.
        /// </summary>
        public SortOrder SortOrder
        {
            get
            {
                if (_sortedColumn != null)
                {
                    ColumnInfo ci = (ColumnInfo)_sortedColumn.Tag;
                    switch (ci.ListSortDirection)
                    {
                        case ListSortDirection.Ascending:
                            return SortOrder.Ascending;
                        case ListSortDirection.Descending:
                            return SortOrder.Descending;
                    }
                }
                return SortOrder.None;
            }
        }

        /// <summary>
        /// A data source that is not an IList leaves the row list as it was, which is empty after
        /// construction.
        /// </summary>
        private void initManager()
        {
            if (_dataSource == null)
                return;
            if (_dataSource is System.Collections.IList)
                initList();
        }

        private void initList()
        {
            System.Collections.IList list = (System.Collections.IList)_dataSource;
            // An empty list returns before createRows, so the current row list is kept unchanged.
            if (list.Count == 0)
                return;
            Type itemType = list[0].GetType();            
            createRows();
        }

        /// <summary>
        /// A null type leaves _itemType null and keeps the column list created by the field
        /// initializer, which is empty.
        /// </summary>
        private void createColumns(Type type, ColumnTypeOverride columnTypeOverride)
        {
            _itemType = type;
            if (type == null)
                return;

            _columns = new List<DataGridViewColumn>();
            _sortedColumn = null;
            PropertyInfo[] propertyInfos = type.GetProperties();
            
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // Properties marked non-browsable get no column.
                if (!Utils.GetBrowsableAttribute(propertyInfo))
                    continue;

                // A property without the attribute still gets a column, built from a default
                // attribute instance.
                DataGridViewColumnAttribute att = Utils.GetPropertyDataGridViewColumnAttribute(propertyInfo);
                DataGridViewColumn col = null;
                // The override table is indexed by property name; a non-null type replaces the
                // attribute's column type and must have a public parameterless constructor, and
                // such columns are not made read-only here.
                Type overrideColumnType = columnTypeOverride[propertyInfo.Name];
                
                if (overrideColumnType == null)
                {
                    switch (att.ColumnType)
                    {
                        case DataGridViewColumnAttribute.ColumnTypes.CheckBox:
                            col = new DataGridViewCheckBoxColumn();
                            break;
                        case DataGridViewColumnAttribute.ColumnTypes.Image:
                            col = new DataGridViewImageColumn();
                            // A null NullValue makes empty image cells show nothing instead of the
                            // grid's default placeholder image.
                            col.DefaultCellStyle.NullValue = null;
                            break;
                        default:
                            col = new DataGridViewTextBoxColumn();
                            break;
                    }
                    col.ReadOnly = true;
                }
                else
                {
                    col = (DataGridViewColumn)overrideColumnType.GetConstructor(new Type[0]).Invoke(new object[0]);
                }

                // For these value types the cell style's NullValue becomes a value of the same
                // type (NaN or MinValue) instead of the default.
                if (propertyInfo.PropertyType == typeof(double))
                {
                    col.DefaultCellStyle.NullValue = Double.NaN;
                }
                else if (propertyInfo.PropertyType == typeof(DateTime))
                {
                    col.DefaultCellStyle.NullValue = DateTime.MinValue;
                }
                else if (propertyInfo.PropertyType == typeof(int))
                {
                    col.DefaultCellStyle.NullValue = int.MinValue;
                }
                else if (propertyInfo.PropertyType == typeof(float))
                {
                    col.DefaultCellStyle.NullValue = float.NaN;
                }

                ColumnInfo colInf = new ColumnInfo();
                colInf.PropertyInfo = propertyInfo;
                colInf.GroupStyle = att.GroupStyle;
                colInf.ListSortDirection = ListSortDirection.Ascending;
                colInf.DefaultWidth = att.Width;
                colInf.FixedWidth = att.Frozen;
                colInf.DefaultVisibility = att.Visible;
                colInf.DefaultDisplayIndex = att.DisplayIndex;
                colInf.DisplayName = Utils.GetDisplayNameAttribute(propertyInfo);

                col.Tag = colInf;

                col.Visible = colInf.DefaultVisibility;

                col.ValueType = propertyInfo.PropertyType;
                col.Name = propertyInfo.Name;
                // The header is set again just below: image columns end up with an empty header,
                // the others with DisplayName, which holds this same text.
                col.HeaderText = Utils.GetDisplayNameAttribute(propertyInfo);
                //Do not display a header text in a column image
                if (att.ColumnType == DataGridViewColumnAttribute.ColumnTypes.Image)
                    col.HeaderText = "";
                else
                    col.HeaderText = colInf.DisplayName;

                // Without a Description attribute the tooltip falls back to the property name.
                col.ToolTipText = Utils.GetDescriptionAttribute(propertyInfo);
                col.SortMode = DataGridViewColumnSortMode.Automatic;
                // A width of 0 or less keeps the column's default width.
                if (att.Width > 0)
                {
                    col.Width = att.Width;
                }

                // The attribute's Frozen flag is used here as a fixed width: the column cannot be
                // resized, and DataGridViewColumn.Frozen is left unchanged.
                if (att.Frozen)
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Resizable = DataGridViewTriState.False;
                }
                else
                {
                    // The minimum width is half the width but at least 30: a width of 100 gives
                    // 50, and a width of 40 gives 30.
                    col.MinimumWidth = Math.Max(30, col.Width / 2);
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Resizable = DataGridViewTriState.True;
                }

                _columns.Add(col);
            }
        }

         /// <summary>
         /// Copies the list into an array before wrapping each item, and each row is built from
         /// SortedProperties, so the columns must already exist.
         /// </summary>
         private void createRows()
        {
            _rows = new List<DataSourceRow>();
            System.Collections.IList list = (System.Collections.IList)_dataSource;
            if (list.Count == 0)
                return;

            PropertyInfo[] propertyInfos = _itemType.GetProperties();
            object[] dataObjects = new object[list.Count];
            list.CopyTo(dataObjects, 0);
            foreach (object itemObj in dataObjects)
            {
                DataSourceRow row = new DataSourceRow(itemObj, SortedProperties);
                _rows.Add(row);
            }
        }

        /// <summary>
        /// Provides the reference to the group with given Column and Value
        /// </summary>
         public IGroupGridViewRowGroup CreateGridViewGroup(int ColumnIndex, DataSourceRow dataSourceRow)
         {
             // An image column, whose name must end in "Image", groups by the value of the property
             // named without that suffix (Etat for EtatImage); otherwise no group is returned.
             if (_columns[ColumnIndex] is DataGridViewImageColumn)
             {
                 string sNameColumn = _columns[ColumnIndex].Name;

                 if (sNameColumn.EndsWith("Image"))
                 {
                     // Properties of datagridviewimagecolumn name p, pImage,
                     // Split the column name to retrieve the associated property using __Image__
                     string sNameProp = sNameColumn.Substring(0, sNameColumn.Length - 5);

                     // The property is looked up on the row's own item through Tag, not on the
                     // manager's item type.
                     PropertyInfo prPropertyNameImage = dataSourceRow.Tag.GetType().GetProperty(sNameProp);

                     // get display names
                     System.ComponentModel.DisplayNameAttribute[] listDisplayNameAttribute = prPropertyNameImage == null
                         ? new System.ComponentModel.DisplayNameAttribute[0]
                         : (System.ComponentModel.DisplayNameAttribute[])prPropertyNameImage.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
                     string sDisplayName = "";
                     if (listDisplayNameAttribute.Length > 0)
                     {
                         sDisplayName = listDisplayNameAttribute[0].DisplayName;
                     }

                     // When the item has no such property the result is null, as it is for image
                     // columns whose name does not end in "Image", so callers must handle a null
                     // group.
                     if (prPropertyNameImage != null)
                     {
                         ImageGroup gGroup = new ImageGroup(_columns[ColumnIndex], prPropertyNameImage.GetValue(dataSourceRow.Tag, null));
                         gGroup.Text = sDisplayName;
                         return gGroup;
                     }
                     else
                         return null;
                 }
                 else
                     return null;
             }
             {
                 // Non-image columns are grouped by the GroupStyle stored in ColumnInfo; a style
                 // with no case here falls back to DefaultGroup.
                 ColumnInfo cinf = (ColumnInfo)_columns[ColumnIndex].Tag;
                 switch (cinf.GroupStyle)
                 {

                     case ComponentModel.DataGridViewColumnAttribute.GroupStyles.Default:
                         return new DefaultGroup(_columns[ColumnIndex]);

                     case ComponentModel.DataGridViewColumnAttribute.GroupStyles.Alphabetic:
                         return new AlphabeticGroup(_columns[ColumnIndex]);


                     case ComponentModel.DataGridViewColumnAttribute.GroupStyles.OutlookDateTime:
                         return new OutlookDateTimeGroup(_columns[ColumnIndex]);
                 }
                 return new DefaultGroup(_columns[ColumnIndex]);
             }
         }

        /// <summary>
        /// Sorting the current column again flips its direction, while a newly chosen column keeps
        /// its stored direction: sort A ascending, A again descending, then B, then A again, and A
        /// is still descending.
        /// </summary>
        public void Sort(DataGridViewColumn dataGridViewColumn)
        {
            ColumnInfo cinf = (ColumnInfo)dataGridViewColumn.Tag;
            if (dataGridViewColumn == _sortedColumn)
                cinf.ListSortDirection = cinf.ListSortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            else
                _sortedColumn = dataGridViewColumn;
            ObjectComparer comparer = new ObjectComparer(dataGridViewColumn.Name, cinf.ListSortDirection);
            // List.Sort is not stable, so rows with equal keys may change their relative order
            // from one sort to the next.
            _rows.Sort(new DataSourceRowComparer(comparer));
        }

        /// <summary>
        /// Any order other than Descending, None included, sorts ascending, and this column becomes
        /// the sorted one.
        /// </summary>
        public void Sort(DataGridViewColumn dataGridViewColumn, SortOrder sortOrder)
        {
            ColumnInfo cinf = (ColumnInfo)dataGridViewColumn.Tag;
            if (sortOrder == SortOrder.Descending)
                cinf.ListSortDirection = ListSortDirection.Descending;
            else
                cinf.ListSortDirection = ListSortDirection.Ascending;
            _sortedColumn = dataGridViewColumn;
            ObjectComparer comparer = new ObjectComparer(dataGridViewColumn.Name, cinf.ListSortDirection);
            _rows.Sort(new DataSourceRowComparer(comparer));
        }

        /// <summary>
        /// The new row is appended at the end without re-sorting, and the item is not added to the
        /// data source list.
        /// </summary>
        internal DataSourceRow CreateNewItem(object item)
        {
            DataSourceRow row = new DataSourceRow(item, this.SortedProperties);
            _rows.Add(row);
            return row;
        }

    }
}
