/*
 * A user control that lists a GroupGridView's columns in display order with check boxes. Checking
 * an item shows its column and unchecking hides it, while moving an item with the Ascend/Descend
 * methods or by drag and drop sets that column's DisplayIndex. Assigning DataGridView fills the
 * list: columns are copied into _arrayList, sorted by DisplayIndex, and turned into items whose
 * Tag is the column. _populating stays true until OnLoad, so check changes made before then never
 * reach the grid. _droppedItemIndex follows the item under the drag cursor so the draw handlers
 * can mark the drop spot.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld
{
    /// <summary>
    /// Summary for ColumnSelector.
    /// </summary>
    class ColumnsSelector : System.Windows.Forms.UserControl
    {
        #region Data members

        private System.ComponentModel.IContainer components = null;

        private GroupGrid.GroupGridView _dataGridView;
        /// <summary>
        /// Working copy of the grid's columns, cleared, refilled and sorted on each population.
        /// </summary>
        private ArrayList _arrayList = new ArrayList();
        /// <summary>
        /// Set from construction until OnLoad; both check handlers return early while it is true.
        /// </summary>
        private bool _populating = true;
        /// <summary>
        /// Index of the item under the drag cursor, or -1 when there is none; the draw handlers
        /// compare against it.
        /// </summary>
        int _droppedItemIndex = -1;
        /// <summary>
        /// Set only while a drop removes and reinserts an item, so that churn does not change
        /// column visibility.
        /// </summary>
        bool _changingColumnIndex = false;
        
        #endregion

        #region Infrastructure

        public ColumnsSelector()
        {
            _populating = true;

            InitializeComponent();
        }

        #region IDisposable events and methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region Public properties

        public GroupGrid.GroupGridView DataGridView
        {
            get
            {
                return _dataGridView;
            }
            set
            {
                _dataGridView = value;
                // Assigning null keeps whatever items are already listed.
                if (_dataGridView != null)
                {
                    PopulateColumnsList();
                }
            }
        }

        #endregion

        #region Public methods

        public void CheckAll()
        {
            // Each change of Checked raises ItemCheck and then ItemChecked, so after load this
            // makes every column visible.
            listViewEx.BeginUpdate();
            foreach (ListViewItem lvi in listViewEx.Items)
                lvi.Checked = true;
            listViewEx.EndUpdate();
        }

        public void UnCheckAll()
        {
            // After load, the ItemCheck handler refuses to uncheck the sorted column or the only
            // checked item, so those items stay checked.
            listViewEx.BeginUpdate();
            foreach (ListViewItem lvi in listViewEx.Items)
                lvi.Checked = false;
            listViewEx.EndUpdate();
        }

        #endregion

        #region Workers

        private void DataGridViewCollectionToArrayList()
        {
            // With no grid set, the previous contents of _arrayList are left as they are.
            if (_dataGridView == null)
                return;

            _arrayList.Clear();
            foreach (DataGridViewColumn column in _dataGridView.Columns)
            {
                _arrayList.Add(column);
            }

            // ArrayList.Sort is not stable, so columns with equal DisplayIndex can come out in
            // either order.
            _arrayList.Sort(new DataGridViewColumnComparer());
        }

        /// <summary>
        /// Orders columns by ascending DisplayIndex; both arguments must be DataGridViewColumn or
        /// the casts throw.
        /// </summary>
        class DataGridViewColumnComparer : IComparer
        {
            public int Compare(Object x, Object y)
                {
                    DataGridViewColumn dataGridViewColumnX = (DataGridViewColumn) x;
                    DataGridViewColumn dataGridViewColumnY = (DataGridViewColumn) y;
                    if (dataGridViewColumnX.DisplayIndex < dataGridViewColumnY.DisplayIndex)
                        return -1;
                    else if (dataGridViewColumnX.DisplayIndex > dataGridViewColumnY.DisplayIndex)
                        return 1;
                    else
                        return 0;
                }
        }

        /// <summary>
        /// Appends one item per column in sorted order without clearing first; PopulateColumnsList
        /// clears the list beforehand.
        /// </summary>
        private void ArrayListToListViewEx()
        {
            foreach (DataGridViewColumn dataGridViewColumn in _arrayList)
            {
                ListViewItem listViewItem = new ListViewItem();

                setlistViewItemTextFromDataGridViewColumn(listViewItem, dataGridViewColumn);

                listViewEx.Items.Add(listViewItem);
            }
        }

        private void PopulateColumnsList()
        {
            listViewEx.Items.Clear();

            DataGridViewCollectionToArrayList();
            
            // The check handlers are detached while items are created checked, then attached again
            // after EndUpdate. The designer code never attaches them, so the first population is
            // what hooks them, and the removal before each addition keeps a single subscription.
            listViewEx.ItemChecked -= new ItemCheckedEventHandler(listViewEx1_ItemChecked);
            listViewEx.ItemCheck -= new ItemCheckEventHandler(listViewEx1_ItemCheck);
            listViewEx.BeginUpdate();
            listViewEx.Items.Clear();
            ArrayListToListViewEx();
            listViewEx.EndUpdate();
            listViewEx.ItemChecked += new ItemCheckedEventHandler(listViewEx1_ItemChecked);
            listViewEx.ItemCheck += new ItemCheckEventHandler(listViewEx1_ItemCheck);
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // From this point check changes reach the grid.
            _populating = false;
        }

        private void listViewEx1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Acts only after load and outside a drop, and assigns Visible only when it differs
            // from the check state.
            if (_populating || _changingColumnIndex)
            {
                return;
            }
            else
            {                
                DataGridViewColumn dataGridViewColumn = e.Item.Tag as DataGridViewColumn;
                if (dataGridViewColumn.Visible != e.Item.Checked)
                {
                    dataGridViewColumn.Visible = e.Item.Checked;
                }
            }
        }

        /// <summary>
        /// Runs before a check state changes and can veto the change by rewriting NewValue. The
        /// column the grid is sorted by is always kept checked, and unchecking is refused when the
        /// item is the single checked one. Example: with A sorted and A, B, C checked, unchecking A
        /// is reverted; after B is unchecked, unchecking C is refused.
        /// </summary>
        private void listViewEx1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_populating)
                return;

            DataGridViewColumn dataGridViewColumn = listViewEx.Items[e.Index].Tag as DataGridViewColumn;

            if (dataGridViewColumn == _dataGridView.SortedColumn)
            {
                e.NewValue = CheckState.Checked;
            }
            else if ((listViewEx.CheckedItems.Count == 1) &&
              (e.CurrentValue == CheckState.Checked))
                e.NewValue = CheckState.Checked;
        }

        private void setlistViewItemTextFromDataGridViewColumn(ListViewItem listViewItem, DataGridViewColumn dataGridViewColumn)
        {
            String strColName = "";
            // A ColumnInfo tag supplies the display name; otherwise the header text is used.
            if (dataGridViewColumn.Tag != null && dataGridViewColumn.Tag is ColumnInfo)
                strColName = ((ColumnInfo)dataGridViewColumn.Tag).DisplayName;
            else
                strColName = dataGridViewColumn.HeaderText;
            if (listViewItem == null)
                listViewItem = new ListViewItem();
            listViewItem.Text = strColName;
            listViewItem.Checked = dataGridViewColumn.Visible;
            listViewItem.Tag = dataGridViewColumn;
            // The tooltip text fills the second, Description column.
            listViewItem.SubItems.Add(dataGridViewColumn.ToolTipText);
        }

        public void DescendSelectedColumn()
        {
            if (listViewEx.SelectedItems.Count == 0)
                return;

            ListViewItem listViewItem = listViewEx.SelectedItems[0];
            // The last item cannot move down.
            if (listViewItem.Index >= listViewEx.Items.Count - 1)
                return;

            // The old position is saved because the item's Index is -1 once it is removed from the
            // list.
            int ndx = listViewItem.Index;
            //sort in the listviewEx
            listViewEx.BeginUpdate();
            listViewEx.Items.RemoveAt(listViewItem.Index);
            listViewEx.Items.Insert(ndx + 1, listViewItem);
            listViewEx.EndUpdate();
            
            //sort in the datagridview
            DataGridViewColumn column = (DataGridViewColumn)listViewItem.Tag;

                // Every grid column is listed, hidden ones included, so the item's new list
                // position is also its display position. Example: the item at 2 moves to 3 and its
                // column gets DisplayIndex 3, and the grid shifts the other columns.
                column.DisplayIndex = listViewItem.Index;

            listViewEx.Focus();
        }

        public void AscendSelectedColumn()
        {
            if (listViewEx.SelectedItems.Count == 0)
                return;

            ListViewItem listViewItem = listViewEx.SelectedItems[0];
            // The first item cannot move up.
            if (listViewItem.Index == 0)
                return;

            int ndx = listViewItem.Index;
            //sort in the listviewEx
            listViewEx.BeginUpdate();
            listViewEx.Items.RemoveAt(listViewItem.Index);
            listViewEx.Items.Insert(ndx - 1, listViewItem);
            listViewEx.EndUpdate();
            
            //sort in the datagridview
            DataGridViewColumn column = (DataGridViewColumn)listViewItem.Tag;

            column.DisplayIndex = listViewItem.Index;
          
            listViewEx.Focus();
        }

        private void listViewEx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (listViewEx.SelectedItems.Count == 0)
                return;

            // Drag coordinates are in screen space and are converted to the list's client space
            // before the hit test.
            Point p = listViewEx.PointToClient(new Point(e.X, e.Y)); 
            ListViewItem lsvItem = listViewEx.GetItemAt(p.X, p.Y);
            // Clearing the marker index means later redraws no longer paint the insertion line.
            _droppedItemIndex = -1;

            // DataObject stored the dragged item under its type's full name in ItemDrag, so it is
            // read back under the same key.
            ListViewItem lsvDraggedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem).FullName);
            if (lsvDraggedItem == null)
                return;
                
            // A drop on empty space or on the dragged item itself only redraws the dragged item.
            if (lsvItem != null && (lsvDraggedItem.Index != lsvItem.Index))
            {
                //sort should be done only if the place the item is dragged in for relative sorting is different
                //from the item to be dragged. if it is same then do nothing.
                if (lsvItem.Index != lsvDraggedItem.Index)
                {
                    //sort in the listviewEx
                    this._changingColumnIndex = true;
                    // The target's Index is read after the removal, so the dragged item lands just
                    // above the target. Example: dragging item 1 onto item 4 gives a target Index
                    // of 3 after the removal, and the item is inserted at 3.
                    listViewEx.BeginUpdate();
                    listViewEx.Items.RemoveAt(lsvDraggedItem.Index);
                    listViewEx.Items.Insert(lsvItem.Index, lsvDraggedItem);
                    listViewEx.EndUpdate();
                    this._changingColumnIndex = false;

                    //sort in the datagridview
                    DataGridViewColumn column = (DataGridViewColumn)lsvDraggedItem.Tag;
                    // The dragged item's new list position becomes its column's DisplayIndex.
                    column.DisplayIndex = lsvDraggedItem.Index;

                }
            }
            else
            {
                listViewEx.RedrawItems(lsvDraggedItem.Index, lsvDraggedItem.Index, false);
            }
        }

        private void listViewEx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only list items whose Tag is a DataGridViewColumn are accepted, as a move; anything
            // else shows no drop effect.
            ListViewItem lsvDraggedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem).FullName);
            if (lsvDraggedItem != null && lsvDraggedItem.Tag != null && lsvDraggedItem.Tag is DataGridViewColumn)
                e.Effect = DragDropEffects.Move; 
            else 
                e.Effect = DragDropEffects.None;
        }

        private void listViewEx_DragLeave(object sender, System.EventArgs e)
        {
            // Leaving the list redraws the marked item to erase its line, then clears the marker.
            if (_droppedItemIndex != -1)
                listViewEx.RedrawItems(_droppedItemIndex, _droppedItemIndex, true);
            _droppedItemIndex = -1;
        }

        /// <summary>
        /// Tracks the item under the cursor: the previously marked row is redrawn to erase its
        /// line, then the new row is redrawn so the draw handlers paint the line at its top.
        /// </summary>
        private void listViewEx_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point p = listViewEx.PointToClient(new Point(e.X, e.Y)); 
            ListViewItem lsvItem = listViewEx.GetItemAt(p.X, p.Y);
            int oldDroppedItemIndex = _droppedItemIndex;
            if (lsvItem == null)
                _droppedItemIndex = -1;
            else
            {
                _droppedItemIndex = lsvItem.Index;
            }
            if (oldDroppedItemIndex >= 0)
                listViewEx.RedrawItems(oldDroppedItemIndex, oldDroppedItemIndex, true);
            if (lsvItem != null && lsvItem.Index >= 0)
                listViewEx.RedrawItems(lsvItem.Index, lsvItem.Index, false);
        }

        private void listViewEx_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // Only list view items start a drag; the item is wrapped in a DataObject so DragEnter
            // and DragDrop can read it back by type name.
            if (e.Item is ListViewItem == false)
                return;
            listViewEx.DoDragDrop(new DataObject(e.Item), DragDropEffects.Move);
        }

        /// <summary>
        /// Draws a gray, full-width line at the top of the item under the drag cursor, which is
        /// where the dragged item would be inserted.
        /// </summary>
        private void listViewEx_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == _droppedItemIndex)
            {
                Rectangle rect = e.Bounds;
                e.Graphics.DrawLine(Pens.Gray, new Point(0, rect.Top), new Point(listViewEx.Width, rect.Top));
            }
        }

        /// <summary>
        /// Draws the same full-width line during the subitem pass.
        /// </summary>
        private void listViewEx_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
        {
            if (e.ItemIndex == _droppedItemIndex)
            {
                Rectangle rect = e.Bounds;
                e.Graphics.DrawLine(Pens.Gray, new Point(0, rect.Top), new Point(listViewEx.Width, rect.Top));
            }
        }



        #endregion

        #region Designer stuff

        private DevComponents.DotNetBar.Controls.ListViewEx listViewEx;
        private System.Windows.Forms.ColumnHeader CHColumnName;
        private System.Windows.Forms.ColumnHeader CHColumnDescription;

        /// <summary>
        /// Check boxes drive column visibility and AllowDrop enables the drag handlers; the list is
        /// single-select in details view.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewEx = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.CHColumnName = new System.Windows.Forms.ColumnHeader();
            this.CHColumnDescription = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            
            this.listViewEx.CheckBoxes = true;
            this.listViewEx.AllowDrop = true;
            this.listViewEx.Border.Class = "ListViewBorder";
            this.listViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.CHColumnName, this.CHColumnDescription });
            this.listViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.MultiSelect = false;
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(415, 446);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            this.listViewEx.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewEx_DrawItem);
            this.listViewEx.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewEx_DragDrop);
            this.listViewEx.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewEx_DragEnter);
            this.listViewEx.DragLeave += new System.EventHandler(this.listViewEx_DragLeave);
            this.listViewEx.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewEx_ItemDrag);
            this.listViewEx.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewEx_DragOver);
            this.listViewEx.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewEx_DrawSubItem);
            
            this.CHColumnName.Text = "Colonne";
            this.CHColumnName.Width = 200;
            this.CHColumnDescription.Text = "Description";
            this.CHColumnDescription.Width = 500;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewEx);
            this.Name = "ColumnsSelector";
            this.Size = new System.Drawing.Size(415, 446);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
