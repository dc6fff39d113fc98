/*
 * A user control that lists a grid's columns as checkable rows: the check box drives each column's
 * visibility and the row order drives display order. Setting DataGridView copies the grid's
 * columns, sorted by DisplayIndex, into _columns and builds one ListViewItem per column, with the
 * column kept in its Tag. The two check handlers refuse to hide the grid's sorted column or the
 * last checked one. Moves by AscendSelectedColumn, DescendSelectedColumn or dragging remove and
 * reinsert an item with _changingColumnIndex set, then hand the whole list order to the grid.
 * While dragging, _droppedItemIndex holds the hovered row, which the draw handlers mark with a
 * gray line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using DevComponents.DotNetBar.Controls;

namespace BrideLor.UI.GroupGrid
{
    public partial class ColumnsSelector2 : UserControl
    {
        #region inner class
        /// <summary>
        /// Orders columns by DisplayIndex, ascending; equal indexes compare as 0.
        /// </summary>
        private class DataGridViewColumnComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                DataGridViewColumn col1 = (DataGridViewColumn)x;
                DataGridViewColumn col2 = (DataGridViewColumn)y;
                if (col1.DisplayIndex < col2.DisplayIndex)
                    return -1;
                else if (col1.DisplayIndex > col2.DisplayIndex)
                    return 1;
                else
                {

                    return 0;
                }
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// The grid's columns in DisplayIndex order, refilled on each population; it only feeds
        /// ArrayListToListViewEx.
        /// </summary>
        private ArrayList _columns = new ArrayList();
        /// <summary>
        /// True from construction until OnLoad; while true, both check handlers return at once, so
        /// check states set before loading never touch the grid.
        /// </summary>
        private bool _populating = true;
        /// <summary>
        /// Index of the row under the cursor during a drag, or -1 for none; the draw handlers
        /// compare each row's index against it.
        /// </summary>
        private int _droppedItemIndex = -1;
        /// <summary>
        /// Set during a move (drag or up/down buttons), because removing and reinserting an item
        /// raises ItemChecked, and that must not change column visibility.
        /// </summary>
        private bool _changingColumnIndex = false;
        private GroupGridView _dataGridView = null;
        public ColumnsSelector2()
        {
            _populating = true;
            InitializeComponent();
        }

        #region properties
        /// <summary>
        /// Assigning a non-null grid rebuilds the list at once; assigning null keeps the current
        /// items and leaves the handlers without a grid.
        /// </summary>
        public GroupGridView DataGridView
        {
            get { return _dataGridView; }
            set
            {
                _dataGridView = value;
                if (_dataGridView != null)
                    this.PopulateColumnsList();
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Each assignment raises the check events, so once loaded this makes every listed column
        /// visible; BeginUpdate only holds back repainting.
        /// </summary>
        public void CheckAll()
        {
            listViewEx.BeginUpdate();
            foreach (ListViewItem item in listViewEx.Items)
                item.Checked = true;
            listViewEx.EndUpdate();
        }

        /// <summary>
        /// The check handlers keep the grid's sorted column checked and refuse to uncheck the last
        /// checked item, so once loaded those items stay checked.
        /// </summary>
        public void UnCheckAll()
        {
            listViewEx.BeginUpdate();
            foreach (ListViewItem item in listViewEx.Items)
                item.Checked = false;
            listViewEx.EndUpdate();
        }

        /// <summary>
        /// Does nothing without a grid, leaving _columns as it was.
        /// </summary>
        private void DataGridViewCollectionToArrayList()
        {
            if (_dataGridView == null)
                return;

            _columns.Clear();
            foreach (DataGridViewColumn col in _dataGridView.Columns)
            {
                _columns.Add(col);
            }
            // Sorting here is what makes list position match DisplayIndex; the reorder methods
            // rely on that when they give the list order back to the grid.
            _columns.Sort(new DataGridViewColumnComparer());
        }

        /// <summary>
        /// Appends items after any already present; the caller clears the list first.
        /// </summary>
        private void ArrayListToListViewEx()
        {
            DataGridViewColumn column;
            ListViewItem lvi;
            foreach (object item in _columns)
            {
                column = (DataGridViewColumn)item;
                lvi = new ListViewItem();
                this.setListViewItemFromDataGridViewColumn(lvi, column);
                this.listViewEx.Items.Add(lvi);
            }
        }

        /// <summary>
        /// The check handlers are detached while items are built, because setting Checked from each
        /// column's Visible would otherwise write back to the grid; removing before adding also
        /// keeps repeated grid assignments from stacking handlers.
        /// </summary>
        private void PopulateColumnsList()
        {
            listViewEx.Items.Clear();
            this.DataGridViewCollectionToArrayList();
            listViewEx.ItemChecked -= new ItemCheckedEventHandler(listViewEx_ItemChecked);
            listViewEx.ItemCheck -= new ItemCheckEventHandler(listViewEx_ItemCheck);
            listViewEx.BeginUpdate();
            listViewEx.Items.Clear();
            this.ArrayListToListViewEx();
            listViewEx.EndUpdate();
            listViewEx.ItemChecked += new ItemCheckedEventHandler(listViewEx_ItemChecked);
            listViewEx.ItemCheck += new ItemCheckEventHandler(listViewEx_ItemCheck);

        }
        #endregion

        #region eventHandlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // From here on, check changes reach the grid.
            _populating = false;
        }

        /// <summary>
        /// Runs after a check state has changed and copies it to the column's Visible. Example:
        /// unchecking the sorted column sets Checked back to true, which raises this event again
        /// with Checked true, so Visible stays true.
        /// </summary>
        private void listViewEx_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_populating || _changingColumnIndex)
                return;

            DataGridViewColumn column = e.Item.Tag as DataGridViewColumn;
            // La ListView de Mono ne tient pas compte du NewValue de listViewEx_ItemCheck : ses deux refus sont faits ici.
            if (!e.Item.Checked && (column == this._dataGridView.SortedColumn || this.listViewEx.CheckedItems.Count == 0))
                e.Item.Checked = true;
            // Visible is written only when it differs from the check state.
            if (column.Visible != e.Item.Checked)
            {
                column.Visible = e.Item.Checked;
            }
        }

        /// <summary>
        /// Runs before a check state changes and forces the new value back to Checked for the
        /// sorted column, or when the item is the only checked one. Example: with two items
        /// checked, unchecking one is allowed; then CheckedItems.Count is 1 and the other is
        /// refused.
        /// </summary>
        private void listViewEx_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_populating)
                return;

            DataGridViewColumn column = listViewEx.Items[e.Index].Tag as DataGridViewColumn;

            if (column == this._dataGridView.SortedColumn)
            {
                e.NewValue = CheckState.Checked;
            }
            else if (this.listViewEx.CheckedItems.Count == 1 && e.CurrentValue == CheckState.Checked)
                e.NewValue = CheckState.Checked;

        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// The label is the DisplayName of a ColumnInfo tag when present, else the header text; the
        /// tooltip becomes the sub-item shown under the Description header. The column stored in
        /// Tag is what every other handler reads back.
        /// </summary>
        private void setListViewItemFromDataGridViewColumn(ListViewItem listViewItem, DataGridViewColumn dataGridViewColumn)
        {

            string text = "";

            if (dataGridViewColumn.Tag != null && dataGridViewColumn.Tag is ColumnInfo)
                text = ((ColumnInfo)dataGridViewColumn.Tag).DisplayName;
            else
                text = dataGridViewColumn.HeaderText;


            if (listViewItem == null)
                listViewItem = new ListViewItem();

            listViewItem.Text = text;
            listViewItem.Checked = dataGridViewColumn.Visible;
            listViewItem.Tag = dataGridViewColumn;
            listViewItem.SubItems.Add(dataGridViewColumn.ToolTipText);
        }


        #endregion

        #region ordonare
        /// <summary>
        /// Does nothing without a selection or when the item is already last. The index is saved
        /// before RemoveAt because the removed item no longer has a position. Example: the item at
        /// 2 of 5 is removed and inserted at 3.
        /// </summary>
        public void DescendSelectedColumn()
        {
            if (this.listViewEx.SelectedItems.Count == 0)
                return;
            ListViewItem item = this.listViewEx.SelectedItems[0];
            if (item.Index >= this.listViewEx.Items.Count - 1)
                return;

            int index = item.Index;

            _changingColumnIndex = true;
            this.listViewEx.BeginUpdate();
            this.listViewEx.Items.RemoveAt(item.Index);
            this.listViewEx.Items.Insert(index + 1, item);
            this.listViewEx.EndUpdate();
            _changingColumnIndex = false;

            this.appliquerOrdre();
            this.listViewEx.Focus();
        }

        /// <summary>
        /// Does nothing without a selection or when the item is already first. Example: the item at
        /// 3 is removed and inserted at 2.
        /// </summary>
        public void AscendSelectedColumn()
        {

            if (this.listViewEx.SelectedItems.Count == 0)
                return;

            ListViewItem item = this.listViewEx.SelectedItems[0];

            if (item.Index == 0)
                return;


            int index = item.Index;

            _changingColumnIndex = true;
            this.listViewEx.BeginUpdate();
            this.listViewEx.Items.RemoveAt(item.Index);
            this.listViewEx.Items.Insert(index - 1, item);
            this.listViewEx.EndUpdate();
            _changingColumnIndex = false;

            this.appliquerOrdre();

            this.listViewEx.Focus();
        }

        /// <summary>
        /// The grid takes the whole list order: one DisplayIndex set alone is misplaced under Mono.
        /// </summary>
        private void appliquerOrdre()
        {
            // Collects the columns from the item tags in the list's current order.
            List<DataGridViewColumn> ordre = new List<DataGridViewColumn>();
            foreach (ListViewItem i in listViewEx.Items)
                ordre.Add((DataGridViewColumn)i.Tag);
            _dataGridView.OrdonnerColonnes(ordre);
        }
        #endregion


        #region Drag Handling
        /// <summary>
        /// Moves the dragged item onto the row under the drop point and clears the marker.
        /// itemTo.Index is read after the removal, so the item always lands just above the target.
        /// Example: with A B C D E, dropping B on E gives A C D B E; dropping E on B gives A E B C
        /// D.
        /// </summary>
        private void listViewEx_DragDrop(object sender, DragEventArgs e)
        {
            if (this.listViewEx.SelectedItems.Count == 0)
                return;

            Point clientPoint = this.listViewEx.PointToClient(new Point(e.X, e.Y));

            ListViewItem itemTo = this.listViewEx.GetItemAt(clientPoint.X, clientPoint.Y);
            _droppedItemIndex = -1;

            // Reads the data under the ListViewItem type's full name, the format under which
            // ItemDrag's DataObject stores it.
            ListViewItem draggedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem).FullName);
            if (draggedItem == null)
                return;

            if ((itemTo != null) && (draggedItem.Index != itemTo.Index))
            {
                if (draggedItem.Index != itemTo.Index)
                {
                    _changingColumnIndex = true;
                    this.listViewEx.BeginUpdate();
                    this.listViewEx.Items.RemoveAt(draggedItem.Index);
                    this.listViewEx.Items.Insert(itemTo.Index, draggedItem);
                    this.listViewEx.EndUpdate();
                    _changingColumnIndex = false;
                    this.appliquerOrdre();
                }

            }
            else
            {

                // A drop outside any row or onto itself only repaints the dragged row.
                this.listViewEx.RedrawItems(draggedItem.Index, draggedItem.Index, false);
            }
        }

        /// <summary>
        /// Only a ListViewItem whose Tag is a column is accepted as a move; anything else gets no
        /// drop effect.
        /// </summary>
        private void listViewEx_DragEnter(object sender, DragEventArgs e)
        {
            ListViewItem itemDragged = (ListViewItem)e.Data.GetData(typeof(ListViewItem).FullName);
            if ((itemDragged != null) && (itemDragged.Tag != null) && (itemDragged.Tag is DataGridViewColumn))
                e.Effect = DragDropEffects.Move;

            else e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Repaints the marked row so its line disappears when the cursor leaves the list.
        /// </summary>
        private void listViewEx_DragLeave(object sender, EventArgs e)
        {
            if (_droppedItemIndex != -1)
                listViewEx.RedrawItems(_droppedItemIndex, _droppedItemIndex, true);

            _droppedItemIndex = -1;
        }

        /// <summary>
        /// Moves the marker: the previous row is repainted to erase its line, then the row now
        /// under the cursor is repainted to draw it.
        /// </summary>
        private void listViewEx_DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = this.listViewEx.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = this.listViewEx.GetItemAt(clientPoint.X, clientPoint.Y);

            int prevDroppedItemIndex = _droppedItemIndex;
            if (item == null)
                _droppedItemIndex = -1;
            else
                _droppedItemIndex = item.Index;

            if (prevDroppedItemIndex >= 0)
                this.listViewEx.RedrawItems(prevDroppedItemIndex, prevDroppedItemIndex, true);

            if ((item != null) && (item.Index >= 0))
                this.listViewEx.RedrawItems(item.Index, item.Index, false);
        }

        /// <summary>
        /// The dragged item is wrapped in a DataObject, which stores it under its type's full name
        /// for the lookups in DragEnter and DragDrop.
        /// </summary>
        private void listViewEx_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!(e.Item is ListViewItem)) return;

            this.listViewEx.DoDragDrop(new DataObject(e.Item), DragDropEffects.Move);
        }
        #endregion

        #region drawHandling
        /// <summary>
        /// Draws a 1-pixel gray line across the list's full width at the top edge of the marked
        /// row.
        /// </summary>
        private void listViewEx_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == _droppedItemIndex)
            {
                Rectangle rc = e.Bounds;
                e.Graphics.DrawLine(new Pen(Color.Gray, 1f), new Point(0, rc.Top), new Point(listViewEx.Width, rc.Top));
            }
        }
        /// <summary>
        /// The same line is drawn while sub-items are painted, so it spans the whole row.
        /// </summary>
        private void listViewEx_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ItemIndex == _droppedItemIndex)
            {
                Rectangle rc = e.Bounds;
                e.Graphics.DrawLine(new Pen(Color.Gray, 1f), new Point(0, rc.Top), new Point(listViewEx.Width, rc.Top));
            }
        }
        #endregion
    }
}
