/*
 * A custom grid cell drawn as a radio button image, edited through RadioBoxGhGridEditingControl.
 * Painting clears the cell to white and draws a full or an empty image depending on whether the
 * cell's value parses as true. Hovering a cell makes it the current cell and leaving clears the
 * current cell; a mouse down commits the pending edit, makes this cell current and starts editing,
 * so a single click opens the editor. The editor writes its Checked state into the row object's
 * property through the ColumnInfo kept in the column's Tag, calls a parameterless Save when the
 * object has one, marks the cell dirty and refreshes the row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class RadioBoxGhCell : DataGridViewCell
    {
        private System.ComponentModel.IContainer components = null;

        public RadioBoxGhCell()
            : base()
        {
            // The cell must not be read-only for BeginEdit to open the editor.
            this.ReadOnly = false;
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (this.DataGridView != null)
            {
                // Subscribes on every attach to a grid; a cell taken out of the grid unsubscribes on
                // the grid's next CellValueNeeded.
                DataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(DataGridView_CellValueNeeded);
            }
        }

        private void DataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (this.DataGridView == null)
            {
                ((DataGridView)sender).CellValueNeeded -= DataGridView_CellValueNeeded;
                return;
            }
            DataGridViewRow row = this.DataGridView.Rows[e.RowIndex];
        }

        protected override void OnMouseEnter(int rowIndex)
        {
            DataGridViewRow row = this.DataGridView.Rows[rowIndex];

            // The cell's style is replaced by a copy of itself, so later changes to it affect this
            // cell only.
            Style = new DataGridViewCellStyle(Style);

            // A cell that is shared or not yet in a row or column has index -1 and cannot become
            // the current cell.
            if (RowIndex > -1 && OwningColumn.Index > -1)
            {
                DataGridView.CurrentCell = this;
            }
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            // Leaving the cell clears the grid's current cell, which ends any edit running on it.
            DataGridView.CurrentCell = null;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                dataGridViewCellStyle);
        }
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (this.DataGridView != null)
            {
                // The pending edit of the previous cell is committed before this cell takes over.
                this.DataGridView.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
                try
                {

                    if (RowIndex > -1)
                    {
                        DataGridView.CurrentCell = this;
                    }
                }
                catch { }
                // When the change of current cell is refused, the error is swallowed and BeginEdit
                // still runs on whichever cell is current; false means the content is not
                // selected.
                DataGridView.BeginEdit(false);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            DataGridViewRow row = this.DataGridView.Rows[rowIndex];

            // The whole cell is painted white whatever its selection state, then the image is
            // drawn 2 pixels right and 3 down from the cell's corner.
            graphics.FillRectangle(Brushes.White, cellBounds);
            if ((ColumnIndex > -1 && RowIndex > -1))
            {
                // Value is a bool or, ValueType being String, a string: "True"/"False" from the
                // editor, empty for a null value (a new row, an empty bool?), drawn unchecked.
                bool oncheck;
                bool.TryParse(Convert.ToString(Value), out oncheck);
                if (oncheck)
                {
                    graphics.DrawImage(BrideLor.UI.Properties.Resources.rbFull, cellBounds.X + 2, cellBounds.Y + 3);
                }
                else
                {
                    graphics.DrawImage(BrideLor.UI.Properties.Resources.rbEmpty, cellBounds.X + 2, cellBounds.Y + 3);
                }
            }
        }
        /// <summary>
        /// The grid creates this editor type when editing starts.
        /// </summary>
        public override Type EditType
        {
            get { return typeof(RadioBoxGhGridEditingControl); }
        }

        public override Type ValueType
        {
            // Values are handled as strings, which is why painting parses the value instead of
            // casting it.
            get { return typeof(String); }
        }

        public override Type FormattedValueType
        {
            get { return base.FormattedValueType; }
        }

        public override object DefaultNewRowValue
        {
            get { return null; }
        }
        /// <summary> 
        /// Libérer les ressources utilisées. 
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants Windows Form

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code. 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Style.BackColor = Color.Blue;
        }

        #endregion
    }

    /// <summary>
    /// Editeur de RadioBoxGhCell : un bouton radio dont l'état est écrit dans la propriété de
    /// l'objet de la ligne, qui est ensuite enregistré (Save) s'il le permet.
    /// </summary>
    public class RadioBoxGhGridEditingControl : RadioButton, IDataGridViewEditingControl
    {
        private bool _valueChanged;

        /// <summary>
        /// Runs on every change of Checked, whether from a click or from the grid setting
        /// EditingControlFormattedValue.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            GroupGridView grille = EditingControlDataGridView as GroupGridView;
            object objet = grille == null ? null : grille.GetObjectAt(EditingControlRowIndex);
            // Nothing is written when the grid is not a GroupGridView, the row has no object or no
            // cell is current.
            if (objet == null || grille.CurrentCell == null) return;
            // The column's Tag must hold a ColumnInfo; any other Tag makes the cast throw.
            ColumnInfo info = (ColumnInfo)grille.Columns[grille.CurrentCell.ColumnIndex].Tag;
            info.PropertyInfo.SetValue(objet, Checked, null);
            // Only a public Save with no parameters is called; an exception from it comes out of
            // Invoke wrapped in a TargetInvocationException.
            System.Reflection.MethodInfo save = objet.GetType().GetMethod("Save", Type.EmptyTypes);
            if (save != null) save.Invoke(objet, null);
            _valueChanged = true;
            // Marking the cell dirty lets the grid commit the new value through
            // GetEditingControlFormattedValue.
            grille.NotifyCurrentCellDirty(true);
            grille.RefreshRow(EditingControlRowIndex);
        }

        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get { return _valueChanged; } set { _valueChanged = value; } }
        public Cursor EditingPanelCursor { get { return Cursors.Default; } }
        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object EditingControlFormattedValue
        {
            // bool.ToString gives "True" or "False", the strings the cell's Paint parses back.
            get { return Checked.ToString(); }
            // Null gives false; a string other than "True" or "False" in any case throws a
            // FormatException.
            set { Checked = Convert.ToBoolean(value); }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Keys the grid wants for itself go to the grid, all others to the radio button.
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Each new edit starts as unchanged.
            _valueChanged = false;
        }
    }
}
