using System;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld.Columns
{
    /// <summary>
    /// Editable checkbox column whose clicks write straight into the row object.
    /// </summary>
    public class CheckBoxColumn : GroupGridEditableColumn<CheckBoxCell>
    {
        public CheckBoxColumn()
        {
            
        }
    }

    public class CheckBoxCell : DataGridViewCheckBoxCell
    {
      
        public CheckBoxCell()
        {
            ReadOnly = false;
        }


        /// <summary>
        /// Méthode de conversion du contenu des cellules
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(DataGridViewCellEventArgs e)
        {

            // A null or DBNull value converts to false, so the first click on an empty cell sets
            // true.
            bool newState = !Convert.ToBoolean(Value);

            // Needs a ColumnInfo in the column Tag, otherwise this throws, and takes the bound
            // object from the row Tag.
            BrideLor.UI.GroupGrid.ColumnInfo ci = (BrideLor.UI.GroupGrid.ColumnInfo)DataGridView.Columns[e.ColumnIndex].Tag;
            System.Reflection.PropertyInfo propInfo = ci.PropertyInfo;

            object rowObject = DataGridView.Rows[e.RowIndex].Tag;
            // A group header row has no object: the click only opens or closes its group.
            if (rowObject == null) return;

            propInfo.SetValue(rowObject, newState, null);

            Type t = rowObject.GetType();
            // Save is looked up by name only, so an overloaded Save makes GetMethod throw an
            // AmbiguousMatchException.
            System.Reflection.MethodInfo methodInfo = t.GetMethod("Save");
            // Si la méthode Save existe on l'invoque
            if (methodInfo != null) methodInfo.Invoke(rowObject, null);

            // Refreshes the displayed values from the object. Rows that are not GroupGridViewRow
            // give null here.
            GroupGridViewRow row = DataGridView.Rows[RowIndex] as GroupGridViewRow;

            row.UpdateValues();
        }


        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();

            if (DataGridView != null)
            {

            }
        }
    }
}
