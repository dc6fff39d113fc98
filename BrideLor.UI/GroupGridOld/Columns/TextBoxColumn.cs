using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace BrideLor.UI.GroupGridOld.Columns
{
    public class TextBoxColumn : GroupGridEditableColumn<TextBoxCell>
    {
        public TextBoxColumn()
        {

        }
    }

    public class TextBoxCell : DataGridViewTextBoxCell
    {
        public TextBoxCell()
        {
            ReadOnly = false;            
        }

        /// <summary>
        /// The cell text is written as a string to the property named by the column's ColumnInfo on
        /// the row's object, so that property must accept a string. A public method named
        /// "Save" on the object runs after the write, and only then is the row refreshed.
        /// </summary>
        protected override void OnLeave(int rowIndex, bool throughMouseClick)
        {
            string s = Convert.ToString(Value);
            BrideLor.UI.GroupGrid.ColumnInfo columnInfo = (BrideLor.UI.GroupGrid.ColumnInfo)DataGridView.Columns[ColumnIndex].Tag;
            System.Reflection.PropertyInfo prop = columnInfo.PropertyInfo;

            // The object the grid shows on the row now: none on a group header, nor on a row the
            // grid is removing (a filter), whose cell is left as it is.
            object obj = ((BrideLor.UI.GroupGrid.GroupGridView)DataGridView).GetObjectAt(rowIndex);
            if (obj == null)
            {
                base.OnLeave(rowIndex, throughMouseClick);
                return;
            }
            prop.SetValue(obj, s, null);
            Type type = obj.GetType();
            // An object with no public Save method is updated in memory only.
            System.Reflection.MethodInfo mi = type.GetMethod("Save");

            if (mi != null)
            {
                mi.Invoke(obj,null);
            }
            GroupGridViewRow row = DataGridView.Rows[RowIndex] as GroupGridViewRow;
            row.UpdateValues();

            base.OnLeave(rowIndex, throughMouseClick);
        }

        /// <summary>
        /// A committed edit is written, saved and its row read again here: the grid (virtual mode)
        /// keeps no value of its own, and the cell may be left before the commit, OnLeave then
        /// writing the value the cell had.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {
            object obj = DataGridView == null ? null : DataGridView.Rows[rowIndex].Tag;
            if (obj != null)
            {
                ((BrideLor.UI.GroupGrid.ColumnInfo)DataGridView.Columns[ColumnIndex].Tag).PropertyInfo.SetValue(obj, Convert.ToString(value), null);
                System.Reflection.MethodInfo mi = obj.GetType().GetMethod("Save");
                if (mi != null)
                {
                    mi.Invoke(obj, null);
                }
                ((GroupGridViewRow)DataGridView.Rows[rowIndex]).UpdateValues();
            }
            return base.SetValue(rowIndex, value);
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
        }
    }
}
