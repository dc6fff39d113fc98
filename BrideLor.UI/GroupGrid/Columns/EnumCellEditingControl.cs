/*
 * A grid editing control, built on EnumComboBoxGh, that edits an enum property of a row's object
 * in a GroupGridView. When the row index is assigned or editing is prepared, it finds on the row
 * object the public property named like the current column, sets the combo's EnumType to that
 * property's type and loads the property's value. When the box raises ValueChanged, the value is
 * written back to the same property, a public Save method on the object is called if one exists,
 * and the row is refreshed. EditingControlDataGridView must be set to a GroupGridView with a
 * current cell before any of this runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using BrideLor.UI.Controls;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class EnumCellEditingControl : EnumComboBoxGh, IDataGridViewEditingControl
    {
        #region variables privées
        private DataGridView _dataGridView;
        private object _formattedValue;
        private int _rowIndex;
        private bool _valueChanged;
        #endregion
        public EnumCellEditingControl()
        {
            // Subscribing in the constructor makes every value change write straight through to
            // the row object, not only at the end of the edit.
            ValueChanged += ChangedHandler;
        }

        private void ChangedHandler(object sender, EventArgs e)
        {
            // Events from any other sender are ignored; the row check only lets through a sender
            // editing the same row as this control.
            if (sender == null || (!(sender is EnumCellEditingControl)))
                return;
            EnumCellEditingControl ctrl = (EnumCellEditingControl)sender;
            if (ctrl.EditingControlRowIndex != this._rowIndex)
                return;

            object val = this.Value;
            // Setting the underlying object to the new value
            string colName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;
            object dataSource = ((GroupGridView)this._dataGridView).GetObjectAt(this._rowIndex);
            System.Type type = dataSource.GetType();
            // The column's Name must match a public property of the row object, otherwise there is
            // no property to write to.
            PropertyInfo property = type.GetProperty(colName);
            property.SetValue(dataSource, val, null);

            // The edit is flagged as changed before Save runs, so the grid sees it even when
            // saving fails.
            this._valueChanged = true;
            // Try to invoke the Save() method to save the underlying object
            // Save is looked up by name only; a row object without a parameterless public Save is
            // left unsaved, and a failing Save turns the control red instead of throwing.
            MethodInfo saveMethod = type.GetMethod("Save");
            if (saveMethod != null)
            {
                try
                {
                    saveMethod.Invoke(dataSource, null);
                }
                catch
                {
                    this.BackColor = System.Drawing.Color.Red;
                }
            }

            ((GroupGridView)this._dataGridView).RefreshRow(this._rowIndex);
        }

        #region IDataGridViewEditingControl members
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Nothing to do for this box edit
        }

        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return _formattedValue; }
            set { _formattedValue = value; }
        }

        public int EditingControlRowIndex
        {
            get { return _rowIndex; }
            set
            {
                _rowIndex = value;
                // Row 0 loads nothing here; PrepareEditingControlForEdit loads the enum type and
                // value for every row, that one included.
                if (_rowIndex > 0)
                {
                    String colName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;
                    object dataSource = ((GroupGridView)this._dataGridView).GetObjectAt(this._rowIndex);
                    System.Type type = dataSource.GetType();
                    PropertyInfo property = type.GetProperty(colName);
                    // EnumType is set before Value so the value is chosen from the list of the
                    // property's own enum.
                    base.EnumType = property.PropertyType;
                    Value = property.GetValue(dataSource, null);
                }
            }
        }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        /// <summary>
        /// Every key is left to the grid.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return false;
        }

        public System.Windows.Forms.Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The formatted value is the enum value's text; a null Value gives an empty string.
            return Convert.ToString(Value);
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            String colName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;
            object dataSource = ((GroupGridView)this._dataGridView).GetObjectAt(this._rowIndex);
            System.Type type = dataSource.GetType();
            PropertyInfo property = type.GetProperty(colName);
            // Same lookup as in the row index setter: column name to property, then enum type
            // before value.
            base.EnumType = property.PropertyType;
            Value = property.GetValue(dataSource, null);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }
        #endregion
    }
}
