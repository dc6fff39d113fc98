#region Usings

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace BrideLor.UI.GroupGrid.Columns
{
	/// <summary>
	/// Edits a double cell and writes each change straight into the bound object, then saves it and
	/// refreshes its group.
	/// </summary>
	public class DoubleInputGhGridEditingControl : BrideLor.UI.Controls.DoubleInputGh , IDataGridViewEditingControl 
	{
        private DataGridView _dataGridView;
        private int _rowIndex;
        private bool _valueChanged = false;
        
        #region "Constructor"
        public DoubleInputGhGridEditingControl()
            : base()
        {
            // Writes happen on every value change, not only when the edit is committed.
            this.ValueChanged += new EventHandler(DoubleInputGhGridEditingControl_ValueChanged);

            //Pour cette cellule, on se démarque par le curseur. 
            this.Cursor = Cursors.Hand;
            this.Dock = DockStyle.Fill;
            
            //Le -1 va permettre de modifier le bord gauche de la cellule
            this.Margin = new Padding(-1, -1,0,0);
        }
        #endregion


        #region "Main"

        #region "Events"
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        
        /// <summary>
        /// Evénement déclenché quand on insère dans le contrôle, on stocke dans la
        /// propriété de l'objet
        /// </summary>
        private void DoubleInputGhGridEditingControl_ValueChanged(object sender, EventArgs e) 
        {
            if (sender == null || (!(sender is DoubleInputGhGridEditingControl)))
            {
                return;
            }
              
            DoubleInputGhGridEditingControl editGridCtrl = (DoubleInputGhGridEditingControl)sender;
            

            //Si cet editeur ne concerne pas cette ligne, on sort
            if (editGridCtrl.EditingControlRowIndex != this._rowIndex)
            {
                return;
            }
            // Value must hold a boxed double here; unboxing anything else, null included, throws.
            double inputValue = (double)this.Value;
            
            //Proprité dans laquelle stocker les données
            string targetPropertyName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;

            //Récupération des informations de l'objet
            object targetObject = ((GroupGridView)this._dataGridView).GetObjectAt(this._rowIndex);

            //Mise à jour dans l'objet via la propriété correspondante
            Type objType = targetObject.GetType();
            // The column Name must match a public property of the row object that accepts a
            // double, or nothing can be written.
            System.Reflection.PropertyInfo objPropertyInfo = objType.GetProperty(targetPropertyName);
	        objPropertyInfo.SetValue(targetObject, inputValue, null);
            
            //On force la mise à  jour, car il faut que ce soit fait avant la fin de l'édition d'un cell,
            //sinon l'update ne se fait pas, car appelé avant l'affectation de la valeur dans la cell
            _valueChanged = true;

            //Sauvegarde de l'objet s'il possède une méthode Save
            // Only a single parameterless Save works: it is called with no arguments, and
            // overloads of Save make GetMethod throw.
            System.Reflection.MethodInfo saveMethod = objType.GetMethod("Save");
            if (saveMethod != null)
            {
                try
                {
                    saveMethod.Invoke(targetObject, null);
                }
                catch
                {
                    // Any error raised by Save is swallowed and shown only by a red background,
                    // which PrepareEditingControlForEdit resets on the next edit.
                    this.BackColor = Color.Red;
                }
            }

            // Marks the cell dirty after the object is updated, so the grid commits the edit;
            // RefreshRow then updates the group with the new value.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            
            //Mise à jour du groupe
            ((GroupGridView)this._dataGridView).RefreshRow(this._rowIndex);
        }
        #endregion



		#region IDataGridViewEditingControl members
		/// <summary>
		/// The cell style is applied in PrepareEditingControlForEdit instead.
		/// </summary>
		public void ApplyCellStyleToEditingControl(System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
		{
		}

		public System.Windows.Forms.DataGridView EditingControlDataGridView 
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
                // The grid reads the displayed text through GetEditingControlFormattedValue, not
                // this getter.
                return double.NaN;
			}
			set
			{
                Text = Convert.ToString(value);
			}
		}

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
		/// Returning true keeps every key, arrows and Tab included, in the control while editing.
		/// </summary>
		public bool EditingControlWantsInputKey(System.Windows.Forms.Keys keyData, bool dataGridViewWantsInputKey)
		{
            //Determines whether the control being edited wants to intercept pressing of a given key.
            return true;
		}

		public System.Windows.Forms.Cursor EditingPanelCursor 
        {
			get
			{
				return Cursors.Default;
			}
		}

		public object GetEditingControlFormattedValue(System.Windows.Forms.DataGridViewDataErrorContexts context)
		{
            // NaN means no value and is shown as an empty cell.
            if ((Value is double) && (double.IsNaN((double)Value)))
            {
                return string.Empty;
            }
            else
            {
                return Convert.ToString(Value);
            }
		}

		/// <summary>
        /// Called just before the control is placed into a cell in edit mode.
        /// </summary>
        /// <param name="selectAll"></param>
        public void PrepareEditingControlForEdit(bool selectAll)
		{
            //Les variables nécessaires à l'édition sont ici présentes 
            //et on peut donc récupérer la bonne variable dans l'objet correspondant

            //Nom de la colonne correspondant (utilisé souvent pour savoir quelle propriété il faut mettre à jour lors d'un événement , particulièrement quand on utilise la même cellule dans plusieurs colonnes)
            string targetPropertyName = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].Name;

            //Récupération des informations de l'objet
            object targetObject = ((GroupGridView)this._dataGridView).GetObjectAt(this._rowIndex);

            //Récupération de la propriété de l'objet
            Type objType = targetObject.GetType();
            System.Reflection.PropertyInfo objPropertyInfo = objType.GetProperty(targetPropertyName);
            // The property must be of type double exactly; unboxing another numeric type throws.
            Value = (double)objPropertyInfo.GetValue(targetObject, null);

            //Le contrôle prend l'apparence de la colonne
            this.BackColor = this._dataGridView.Columns[this._dataGridView.CurrentCell.ColumnIndex].DefaultCellStyle.BackColor;
            // Removing both borders and matching the border color to the background makes the
            // editor blend into the cell.
            base.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Border.Border = DevComponents.DotNetBar.eStyleBorderType.None;
            Border.BorderColor = this.BackColor;
		}
		
        #endregion


        #region "Properties"
        /// <summary>
        /// Get if the row need to be repositionned
        /// </summary>
        public bool RepositionEditingControlOnValueChange 
        {
            get
            {
                // The editing control keeps its place when the value changes.
                return false;
            }
        }
        #endregion

        #endregion

	}

}
