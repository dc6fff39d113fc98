using System;
using System.Windows.Forms;
using System.Reflection;
using BrideLor.UI.GroupGrid;

namespace BrideLor.UI.GroupGrid.Columns
{
    public class CheckBoxCell : DataGridViewCheckBoxCell
    {
        public CheckBoxCell()
            : base()
        {
            this.ReadOnly = false;
        }


        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            try
            {
                base.OnContentClick(e);
                // La case de Mono bascule sans passer par EditingCellFormattedValue : la valeur basculée y est passée ici.
                if (!ReadOnly && Type.GetType("Mono.Runtime") != null) EditingCellFormattedValue = base.EditingCellFormattedValue;
            }
            catch (Exception ex)
            {
                // L'échec (un Save refusé...) est montré à l'utilisateur : la case n'est pas enregistrée.
                MessageBoxGh.Show("La modification de la case à cocher a échoué.", ex);
            }
        }

        protected override object GetValue(int rowIndex)
        {
            return base.GetValue(rowIndex);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            return base.SetValue(rowIndex, value);
        }

        public override object EditingCellFormattedValue
        {
            get
            {
                return base.EditingCellFormattedValue;
            }
            set
            {
            
                base.EditingCellFormattedValue = value;
                Console.WriteLine(value);
                bool val = Convert.ToBoolean(value);
                // The column's Tag must hold a ColumnInfo that names the property to set, or this
                // cast fails.
                ColumnInfo info = (ColumnInfo)DataGridView.Columns[ColumnIndex].Tag;

                PropertyInfo prop = info.PropertyInfo;
                // A row with no backing object is left alone. The grid's own value is already set
                // above, but no change event is raised.
                object owner = (DataGridView as GroupGridView).GetObjectAt(RowIndex);
                if (owner == null)
                    return;
                prop.SetValue(owner, val,null);
                Type t = owner.GetType();
                // Any public parameterless Save method on the row object is called, so every
                // toggle persists immediately. When there is no such Save method, only the property
                // changes.
                MethodInfo methodInfo = t.GetMethod("Save", Type.EmptyTypes);
                if (methodInfo != null)
                {
                    methodInfo.Invoke(owner, null);
                }
                base.Value = value;
                // Raised by hand so CheckBoxColumn refreshes the row straight away.
                this.RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, RowIndex));
            }
        }
    }
}
