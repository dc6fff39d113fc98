/*
 * Cell editor for a GroupGridView that reuses DateTimeInputGh and writes edits straight into the
 * row's object. PrepareEditingControlForEdit reads the DateTime property named after the current
 * column from the object at the editing row; when the value changes, the same property is set by
 * reflection, a parameterless Save is called if present, the cell is marked dirty and the row
 * refreshed. Both paths need EditingControlDataGridView and EditingControlRowIndex set first, and
 * the grid must be a GroupGridView.
 */
using System;
using System.Windows.Forms;
using BrideLor.UI.Controls;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class DateTimeInputGhGridEditingControl : DateTimeInputGh, IDataGridViewEditingControl
    {
        #region constructeur

        public DateTimeInputGhGridEditingControl()
        {
            // Hooks the base class's ValueChanged, which is raised after validation whenever the
            // value changes.
            this.ValueChanged += new EventHandler(DateTimeInputGhGridEditingControl_ValueChanged);
            Cursor = Cursors.Hand;
            Dock = DockStyle.Fill;
            Margin = new Padding(0, 0, 0, 0);
        }

        #endregion constructeur


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }


        private void DateTimeInputGhGridEditingControl_ValueChanged(object sender, EventArgs e)
        {
            if (sender == null || !(sender is DateTimeInputGhGridEditingControl)) return;

            DateTimeInputGhGridEditingControl gridEditCtrl = (DateTimeInputGhGridEditingControl)sender;

            // Acts only for the row this editor is attached to.
            if (gridEditCtrl.EditingControlRowIndex != _rowIndex) return;


            DateTime value = (DateTime)this.Value;

            // the current column's name is the name of the row object's property
            string columnName = _dataGridView.Columns[_dataGridView.CurrentCell.ColumnIndex].Name;

            object rowObject = (_dataGridView as GroupGridView).GetObjectAt(_rowIndex);

            Type rowObjType = rowObject.GetType();
            PropertyInfo propInfo = rowObjType.GetProperty(columnName);
            // The column name must match a public property of the row object that accepts a
            // DateTime.
            propInfo.SetValue(rowObject, value, null);

            _valueChanged = true;

            // Only a public parameterless Save is looked up; if the type has none, the value is
            // set but not saved.
            MethodInfo methodInfo = rowObjType.GetMethod("Save", Type.EmptyTypes);
            // Si la méthode Save existe on l'invoque
            if (methodInfo != null) methodInfo.Invoke(rowObject, null);

            EditingControlDataGridView.NotifyCurrentCellDirty(true);

            (_dataGridView as GroupGridView).RefreshRow(_rowIndex);
        }


        #region IDataGridViewEditingControl Membres

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {

        }

        private DataGridView _dataGridView;
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return _dataGridView;
            }
            set
            {
                _dataGridView = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                return Value;
            }
            set
            {
                this.Value = value;
            }
        }

        int _rowIndex;
        public int EditingControlRowIndex
        {
            get
            {
                return _rowIndex;
            }
            set
            {
                _rowIndex = value;
            }
        }

        bool _valueChanged = false;
        public bool EditingControlValueChanged
        {
            get
            {
                return _valueChanged;
            }
            set
            {
                _valueChanged = value;
            }
        }

        /// <summary>
        /// Claims every key, so the grid handles no keys itself while this editor is open.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return true;
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // DateTime.MinValue, which the Value setter stores for null, shows as an empty cell;
            // other values use Convert.ToString with the current culture.
            return this.Value is DateTime && (DateTime)this.Value == DateTime.MinValue ?
                string.Empty : Convert.ToString(this.Value);
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            this.ButtonDropDown.Visible = true;
            // With DefaultHour 10, picking a calendar day while the time is at hour 0 yields 10:00
            // on that day.
            DefaultHour = 10;

            this.CustomFormat = "dd/MM/yyyy HH:mm";

            // the current column's name is the name of the row object's property
            string columnName = _dataGridView.Columns[_dataGridView.CurrentCell.ColumnIndex].Name;

            object rowObject = (_dataGridView as GroupGridView).GetObjectAt(_rowIndex);

            Type rowObjType = rowObject.GetType();
            PropertyInfo propInfo = rowObjType.GetProperty(columnName);

            this.Value = (DateTime)propInfo.GetValue(rowObject, null);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        #endregion
    }
}
