/*
 * Editing control hosted by a DataGridView for integer cells of a grouped grid. Each ValueChanged
 * writes the value into the row's bound object (its Tag) by reflection, using the current column's
 * name as the property name, then marks the cell dirty and refreshes the row.
 * PrepareEditingControlForEdit reads that property back into the control. Both paths need
 * EditingControlDataGridView and EditingControlRowIndex to be set first.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using DevComponents.Editors;
using BrideLor.UI.Controls;

namespace BrideLor.UI.GroupGridOld.Columns
{
    public class Int32InputGhGridEditingControl : IntegerInputGh, IDataGridViewEditingControl
    {


        private DataGridView _dataGridView;


        private int _rowIndex;

        private bool _valueChanged = false;

        public Int32InputGhGridEditingControl() : base()
        {
            this.ValueChanged += new EventHandler(Int32InputGhGridEditingControl_ValueChanged);
            this.Cursor = Cursors.Hand;
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        void Int32InputGhGridEditingControl_ValueChanged(object sender, EventArgs e)
        {


            // récupération du control
            if (sender == null) return;
            if (!(sender is Int32InputGhGridEditingControl)) return;
            Int32InputGhGridEditingControl dataEditingControl = (Int32InputGhGridEditingControl)sender;

            if (dataEditingControl.EditingControlRowIndex != this._rowIndex) return;

            // récupération de la valeur saisie par l'utilisateur
            int newValue = (int)this.Value;

            // récupération de la cellule editée
            string editingCellName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;

            // par reflexion, obtention de l'objet souhaité
            object boundObject = ((GroupGridViewRow)this._dataGridView.Rows[this._rowIndex]).Tag;
            Type objType = boundObject.GetType();
            PropertyInfo objProperty = objType.GetProperty(editingCellName);
            // Empty text arrives as int.MinValue and is stored as such; the bound type needs a
            // public property named exactly like the column that accepts an int.
            objProperty.SetValue(boundObject, newValue, null);

            // The grid reads this flag through EditingControlValueChanged when it commits the
            // edit.
            this._valueChanged = true;

            //notification de modification de la cellule
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);

            ((GroupGridViewRow)this._dataGridView.Rows[this._rowIndex]).UpdateValues();
        }

        #region Implementation d'interfaces

        /// <summary>
        /// Applique les styles de cellule dans le control
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }



        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }


        public object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            set
            {
                // Only a boxed int is kept; any other value, a formatted string included, clears
                // the text through the Value setter.
                Value = value;
            }
        }


        public int EditingControlRowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }


        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning true keeps every key, arrows included, inside the control instead of
            // letting the grid handle it.
            return true;
        }

        public Cursor EditingPanelCursor
        {
            // The panel keeps the default cursor while the control itself uses the hand cursor set
            // in the constructor.
            get { return Cursors.Default; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // Value is always a boxed int here, so int.MinValue maps to an empty cell and anything
            // else to plain digits without group separators, e.g. 1234567 gives "1234567".
            if (this.Value is Int32 && (int)this.Value == int.MinValue) return string.Empty;
            return Convert.ToString(this.Value);
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {

            // recuperation de la cellule editée
            string editingCellName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;

            // par reflexion, obtention de l'objet souhaité
            object boundObject = ((GroupGridViewRow)this._dataGridView.Rows[this._rowIndex]).Tag;
            Type objType = boundObject.GetType();
            PropertyInfo objProperty = objType.GetProperty(editingCellName);
            // The property must hold an int for the unboxing cast; setting Value then updates the
            // text, which can raise ValueChanged and write the value back.
            int val = (int)objProperty.GetValue(boundObject, null);

            // affectation de la valeur au control
            this.Value = val;
        }


        public bool RepositionEditingControlOnValueChange
        {
            // The grid neither moves nor resizes the control when its value changes.
            get { return false; }
        }
        #endregion

    }
}
