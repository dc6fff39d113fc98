/*
 * A grid column whose text cells write edits straight into the bound object. The column's
 * ColumnInfo tag supplies the property, the GroupGridView supplies the object for the row, and the
 * text is stored through reflection. If the object's type has a public method named Save, it is
 * invoked with no arguments, and then the row is refreshed. This write-back happens both when a
 * value is set and when the cell is left.
 */
using System.Windows.Forms;
using System;
using System.Reflection;

namespace BrideLor.UI.GroupGrid.Columns
{
    /// <summary>
    /// Summary description for TextBoxColumn.
    /// </summary>
  public class TextBoxColumn: GroupGridEditableColumn<TextBoxCell>
    {
        public TextBoxColumn()
        {
        }
    }

    public class TextBoxCell : DataGridViewTextBoxCell
    {
        public TextBoxCell()
            : base()
        {
            this.ReadOnly = false;
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            // Without a grid there is no column tag or bound object to write to, so the value is
            // refused.
            if (this.DataGridView == null)
                return false;
            // Convert.ToString turns null into an empty string, so the property always receives a
            // string, never null.
            string txt = Convert.ToString(value);
            ColumnInfo columnInfo = this.DataGridView.Columns[this.ColumnIndex].Tag as ColumnInfo;
            PropertyInfo propertyInfo = columnInfo.PropertyInfo;
            object objectAt = (this.DataGridView as GroupGridView).GetObjectAt(rowIndex);
            propertyInfo.SetValue(objectAt, txt, null);

            Type type = objectAt.GetType();
            MethodInfo methodInfo = type.GetMethod("Save");
            if (methodInfo != null)
            {
                methodInfo.Invoke(objectAt, null);
            }
            (this.DataGridView as GroupGridView).RefreshRow(this.RowIndex);
            // The cell stores the value itself only after the object has been updated and saved.
            return base.SetValue(rowIndex, value);
        }

        protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
        {
            base.OnKeyUp(e, rowIndex);
        }

        protected override void OnLeave(int rowIndex, bool throughMouseClick)
        {
            string txt = Convert.ToString(this.Value);
            ColumnInfo columnInfo = this.DataGridView.Columns[this.ColumnIndex].Tag as ColumnInfo;
            PropertyInfo propertyInfo = columnInfo.PropertyInfo;
            object objectAt = (this.DataGridView as GroupGridView).GetObjectAt(rowIndex);
            // When the row has no bound object, nothing is written, and the base OnLeave is
            // skipped as well.
            if (objectAt == null)
            {
                return;
            }
            propertyInfo.SetValue(objectAt, txt, null);

            Type type = objectAt.GetType();
            MethodInfo methodInfo = type.GetMethod("Save");
            if (methodInfo != null)
            {
                methodInfo.Invoke(objectAt, null);
            }
            (this.DataGridView as GroupGridView).RefreshRow(this.RowIndex);

            base.OnLeave(rowIndex, throughMouseClick);
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (this.DataGridView != null)
            {
            }
        }
    }
}
