/*
 * A text-box grid cell whose in-place editor is the control type given as the generic argument. It
 * holds values of any type and gives null as the new-row value. A mouse press on the cell commits
 * any pending edit, makes this cell current and starts editing, so one click opens the editor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideLor.UI.GroupGrid.Columns
{
  public class BaseItemPickerCell<BaseItemPickerType> : DataGridViewTextBoxCell
  {
    public BaseItemPickerCell() : base()
    {
      this.ReadOnly = false;
    }

    private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
    }

    private void DataGridView_SelectionChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Runs whenever the cell joins or leaves a grid; when it joins, the new grid's selection and
    /// value-change events are hooked, and when it leaves, DataGridView is null and nothing is
    /// hooked.
    /// </summary>
    protected override void OnDataGridViewChanged()
    {
      base.OnDataGridViewChanged();
      if (DataGridView != null)
      {
        DataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
        DataGridView.CellValueChanged += new DataGridViewCellEventHandler(DataGridView_CellValueChanged);
      }
    }
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
    {
      // Sous Mono, celle de DataGridViewTextBoxCell met sa propre zone de texte à la place de l'éditeur d'EditType.
      if (Type.GetType("Mono.Runtime") == null) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
    }

    protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
    {
      base.OnMouseDown(e);
      if (DataGridView != null)
      {
        // The commit runs before the current cell moves, so a value typed in another cell is
        // pushed through under the current-cell-change context.
        DataGridView.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
        // Setting CurrentCell throws when the grid cannot leave or commit the previous cell; that
        // exception is swallowed and BeginEdit is still attempted.
        try
        {
          // RowIndex is -1 for a cell of a shared row or a template cell, which cannot become the
          // current cell.
          if (RowIndex > -1)
          {
            DataGridView.CurrentCell = this;
          }
        }
        catch { }
        // Passing false starts the edit without selecting all of the editor's text.
        DataGridView.BeginEdit(false);
      }
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
      base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
    }

    public override Type EditType
    {
      get
      {
        return typeof(BaseItemPickerType);
      }
    }

    public override Type ValueType
    {
      get
      {
        return typeof(object);
      }
    }

    public override Type FormattedValueType
    {
      get
      {
        // When the inherited formatted type is not String, the row, column and type are written to
        // the console; the inherited value is returned unchanged in every case.
        if (base.FormattedValueType != typeof(String))
          Console.WriteLine(this.RowIndex + " " + this.ColumnIndex + " : " + base.FormattedValueType);
        return base.FormattedValueType;
      }
    }

    public override object DefaultNewRowValue
    {
      get
      {
        return null;
      }
    }
  }
}
