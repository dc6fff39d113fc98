/*
 * Lists the groupable properties of a GroupTreeView's object type as checkable items. Setting
 * TreeView rebuilds the list: first the entries of the tree view's Properties, checked, then the
 * remaining public properties of ObjectType, unchecked. A property is listed only if it has a
 * DisplayNameAttribute and is not marked non-groupable. SelectedProperties reads the checked names
 * back in list order, so moving items up or down changes that order. The two check handlers keep
 * at least one item checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using BrideLor.UI.GroupTrees.ComponentModel;


namespace BrideLor.UI.GroupTrees
{
    public partial class ColumnsSelector : UserControl
    {
        public ColumnsSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each name comes from the PropertyInfo that PopulateColumnsList stores in the item's Tag.
        /// The array follows list order and is empty when the list has no items.
        /// </summary>
        public string[] SelectedProperties
        {
            get
            {
                List<string> selected = new List<string>();

                foreach (ListViewItem it in listViewEx1.Items)
                {
                    if (it.Checked)
                    {
                        selected.Add(((PropertyInfo)it.Tag).Name);
                    }
                }
                return selected.ToArray();
            }
        }

        /// <summary>
        /// Null until TreeView is set. While it, or its ObjectType, is null, both property queries
        /// return empty arrays.
        /// </summary>
        private GroupTreeView _treeView;
        public GroupTreeView TreeView
        {
            get
            {
                return _treeView;
            }
            set
            {
                _treeView = value;

                // Assigning null keeps the current items. Assigning a tree view rebuilds the list
                // and discards any checks or moves the user made.
                if (_treeView != null)
                {
                    PopulateColumnsList();
                }
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate batch the repaint. Each item's change still raises the check
        /// events handled below.
        /// </summary>
        public void CheckAll()
        {
            listViewEx1.BeginUpdate();
            foreach (ListViewItem it in listViewEx1.Items) it.Checked = true;
            listViewEx1.EndUpdate();
         }
        /// <summary>
        /// The check handlers refuse to uncheck the last checked item, so one item always stays
        /// checked after this.
        /// </summary>
        public void UnCheckAll()
        {
            listViewEx1.BeginUpdate();
            foreach (ListViewItem it in listViewEx1.Items) it.Checked = false;
            listViewEx1.EndUpdate();
        }

        /// <summary>
        /// Removing the item and inserting it again one slot higher moves it. For example, an item
        /// at index 3 of 5 is removed, leaving 4 items, and is then inserted at 2. An item already
        /// at index 0, or no selection, leaves the list as it is. Only the first selected item is
        /// used; MultiSelect is off.
        /// </summary>
        public void MoveSelectedUp()
        {
            if (listViewEx1.SelectedItems.Count > 0)
            {
                ListViewItem it = listViewEx1.SelectedItems[0];
                int index = it.Index;
                if (index > 0)
                {
                    listViewEx1.BeginUpdate();
                    listViewEx1.Items.Remove(it);
                    listViewEx1.Items.Insert(index - 1, it);
                    listViewEx1.EndUpdate();

                }
            }
        }

        public void MoveSelectedDown()
        {
            if (listViewEx1.SelectedItems.Count > 0)
            {
                ListViewItem it = listViewEx1.SelectedItems[0];
                int index = it.Index;
                // The last item, at Count - 1, cannot move further down.
                if (index < listViewEx1.Items.Count - 1)
                {
                    listViewEx1.BeginUpdate();
                    listViewEx1.Items.Remove(it);
                    listViewEx1.Items.Insert(index + 1, it);
                    listViewEx1.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Walks _treeView.Properties in its own order. It skips null entries, properties whose
        /// first GroupeTreeGroupableAttribute has Groupable set to false, and properties without a
        /// DisplayNameAttribute. A property with no groupable attribute at all counts as groupable.
        /// </summary>
        private PropertyInfo[] getCheckedProperties()
        {
            List<PropertyInfo> checkedProperties = new List<PropertyInfo>();

            if (_treeView != null && _treeView.ObjectType != null)
            {
                foreach (PropertyInfo prop in _treeView.Properties)
                {
                    if (prop == null) continue;

                    GroupeTreeGroupableAttribute atr = null;
                    object[] objAtt = prop.GetCustomAttributes(typeof(GroupeTreeGroupableAttribute), true);
                    if (objAtt != null && objAtt.Length > 0)
                    {
                        atr = (GroupeTreeGroupableAttribute)objAtt[0];
                    }

                    if (atr == null || atr.Groupable == true)
                    {
                        if (prop.GetCustomAttributes(typeof(DisplayNameAttribute), true).Length > 0)
                        {
                            DisplayNameAttribute displayName = ((DisplayNameAttribute[])prop.GetCustomAttributes(typeof(DisplayNameAttribute), true))[0];
                            if (displayName != null)
                            {
                                checkedProperties.Add(prop);
                            }
                        }
                    }
                }
                return checkedProperties.ToArray();
            }
            return checkedProperties.ToArray();
        }

        /// <summary>
        /// Takes the public properties of ObjectType in the order GetProperties returns them, which
        /// .NET does not guarantee. It drops any property whose name matches one in
        /// checkedProperties, then applies the same groupable and DisplayName filters as the
        /// checked list.
        /// </summary>
        private PropertyInfo[] getOtherProperties(PropertyInfo[] checkedProperties)
        {
            List<PropertyInfo> otherProperties = new List<PropertyInfo>();

            if (_treeView != null && _treeView.ObjectType != null)
            {
                foreach (PropertyInfo prop in _treeView.ObjectType.GetProperties())
                {
                    // verifie que la colonne n'est pas une colonne checkée
                    bool bFound = false;
                    foreach (PropertyInfo p in checkedProperties)
                    {
                        if (p.Name == prop.Name)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound == false)
                    {

                        GroupeTreeGroupableAttribute atr = null;
                        object[] objAtt = prop.GetCustomAttributes(typeof(GroupeTreeGroupableAttribute), true);
                        if (objAtt != null && objAtt.Length > 0)
                        {
                            atr = (GroupeTreeGroupableAttribute)objAtt[0];
                        }

                        if (atr == null || atr.Groupable == true)
                        {
                            DisplayNameAttribute[] displayName = (DisplayNameAttribute[])prop.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                            if (displayName.Length > 0)
                            {
                                otherProperties.Add(prop);
                            }
                        }
                    }
                }
                return otherProperties.ToArray();
            }
            return otherProperties.ToArray();
        }
        /// <summary>
        /// Items are cleared and rebuilt in two passes inside one BeginUpdate/EndUpdate. Column 0
        /// shows the display name and column 1 the description, or an empty string when there is
        /// none.
        /// </summary>
        private void PopulateColumnsList()
        {
            listViewEx1.BeginUpdate();
            listViewEx1.Items.Clear();

            PropertyInfo[] colonnesCochees = getCheckedProperties();

            foreach (PropertyInfo prop in colonnesCochees)
            {
                DisplayNameAttribute[] displayName = (DisplayNameAttribute[])prop.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                DescriptionAttribute[] description = (DescriptionAttribute[])prop.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (displayName.Length > 0)
                {
                    string[] s = new string[2];
                    s[0] = displayName.Length > 0 ? displayName[0].DisplayName : prop.Name;
                    s[1] = description.Length > 0 ? description[0].Description : "";
                    ListViewItem it = new ListViewItem(s);
                    it.Tag = prop;
                    // Checked is set before the item is added to the list, so the items from the
                    // first pass start checked.
                    it.Checked = true;
                    listViewEx1.Items.Add(it);
                }
            }

            // Passing the first pass's result lets this pass skip, by name, every property already
            // listed, so those properties are not added a second time.
            PropertyInfo[] autresColonnes = getOtherProperties(colonnesCochees);

            foreach (PropertyInfo prop in autresColonnes)
            {
                DisplayNameAttribute[] displayName = (DisplayNameAttribute[])prop.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                DescriptionAttribute[] description = (DescriptionAttribute[])prop.GetCustomAttributes(typeof(DescriptionAttribute), true);

                if (displayName.Length > 0)
                {
                    string[] s = new string[2];
                    s[0] = displayName.Length > 0 ? displayName[0].DisplayName : prop.Name;
                    s[1] = description.Length > 0 ? description[0].Description : "";
                    ListViewItem it = new ListViewItem(s);
                    it.Tag = prop;

                    listViewEx1.Items.Add(it);
                }
            }
            listViewEx1.EndUpdate();
        }

        private void listViewEx1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Mono's ListView ignores the NewValue set by the ItemCheck handler below: the last
            // checked level, once unchecked, is checked again here.
            if (listViewEx1.CheckedItems.Count == 0) e.Item.Checked = true;
        }

        /// <summary>
        /// When exactly one item is checked and the item changing is currently checked, that item
        /// must be the last checked one, so its new value is forced back to Checked. For example,
        /// with 3 items and 1 checked, clicking the checked one leaves it checked; with 2 checked,
        /// either of them can still be unchecked.
        /// </summary>
        private void listViewEx1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (listViewEx1.CheckedItems.Count == 1 && e.CurrentValue == CheckState.Checked) e.NewValue = CheckState.Checked;
        }
    }
}
