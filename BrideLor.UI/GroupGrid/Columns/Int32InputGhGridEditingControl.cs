/*
 * Hosts an integer input as a GroupGridView cell's editing control. PrepareEditingControlForEdit
 * loads the current column's property from the row object by reflection. Each ValueChanged writes
 * the int straight back, calls the object's Save if present, marks the cell dirty and refreshes
 * the row. Both paths read _dataGridView and _rowIndex, so the grid must have set
 * EditingControlDataGridView and EditingControlRowIndex first.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using BrideLor.UI.Controls;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class Int32InputGhGridEditingControl : IntegerInputGh, IDataGridViewEditingControl
    {
        private System.Windows.Forms.DataGridView _dataGridView;
        private int _rowIndex;
        /// <summary>
        /// Set by every committed edit and reported through EditingControlValueChanged; the grid
        /// can clear it through that setter.
        /// </summary>
        private bool _valueChanged = false;

        public Int32InputGhGridEditingControl()
            : base()
        {
            this.ValueChanged += new EventHandler(Int32InputGhGridEditingControl_ValueChanged);
            this.Cursor = Cursors.Hand;
            this.Dock = DockStyle.Fill;
            this.Margin = new Padding(0, 0, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        void Int32InputGhGridEditingControl_ValueChanged(object sender, EventArgs e)
        {
            if (sender == null || !(sender is Int32InputGhGridEditingControl))
            {
                return;
            }
            Int32InputGhGridEditingControl ctrl = (Int32InputGhGridEditingControl)sender;
            if (ctrl.EditingControlRowIndex != this._rowIndex)
            {
                return;
            }
            // Value must hold a boxed int or this cast throws. The column's Name must equal a
            // public property name on the row object, since the property is looked up by that
            // name.
            int currentValue = (int)this.Value;
            //commit change to business object
            string currentCellProperty = _dataGridView.Columns[_dataGridView.CurrentCell.ColumnIndex].Name;
            object o = ((GroupGridView)_dataGridView).GetObjectAt(_rowIndex);
            Type t = o.GetType();
            PropertyInfo p = t.GetProperty(currentCellProperty);
            p.SetValue(o, currentValue, null);

            _valueChanged = true;
            //if object supports in memory save => dirty status
            MethodInfo mi = t.GetMethod("Save");
            if (mi != null)
            {
                try
                {
                    mi.Invoke(o, null);
                }
                catch
                {
                    this.BackColor = Color.Red;
                }
            }
            // Marks the cell as holding uncommitted changes, then RefreshRow redraws the row from
            // the updated object.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            ((GroupGridView)_dataGridView).RefreshRow(_rowIndex);
        }

        #region IDataGridViewEditingControl Implementation
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return this._dataGridView;
            }
            set
            {
                this._dataGridView = value;
            }
        }


        public object EditingControlFormattedValue
        {
            get
            {
                return this.Value;
            }
            set
            {
                Text = Convert.ToString(value);
            }
        }

        public int EditingControlRowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return this._valueChanged;
            }
            set
            {
                this._valueChanged = value;
            }
        }

        /// <summary>
        /// Returning true keeps every key, including arrows and Tab, in the control instead of
        /// letting the grid use it for navigation.
        /// </summary>
        public bool EditingControlWantsInputKey(System.Windows.Forms.Keys keyData, bool dataGridViewWantsInputKey)
        {
            return true;
        }

        public System.Windows.Forms.Cursor EditingPanelCursor
        {
            get
            {
                return System.Windows.Forms.Cursors.Default;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // int.MinValue is shown as an empty cell: Value int.MinValue gives "", Value 42 gives
            // "42".
            if (this.Value is int && (int) this.Value == int.MinValue)
            {
                return string.Empty;
            }
            else
            {
                return Convert.ToString(this.Value);
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            string currentCellProperty = _dataGridView.Columns[_dataGridView.CurrentCell.ColumnIndex].Name;
            object o = ((GroupGridView)_dataGridView).GetObjectAt(_rowIndex);
            Type t = o.GetType();
            PropertyInfo p = t.GetProperty(currentCellProperty);
            // The unboxing cast needs the property to hold an int; null or another type throws.
            Value = (int)p.GetValue(o, null);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
