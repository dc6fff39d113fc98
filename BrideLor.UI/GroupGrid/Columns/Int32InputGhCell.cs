/*
 * Grid cell that stores its value as a string and edits it with an Int32InputGhGridEditingControl.
 * A mouse press commits any pending edit, makes this cell current and opens its editor without
 * selecting the text. On Mono the base editor setup is left out.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideLor.UI.GroupGrid.Columns
{    
	public class Int32InputGhCell : DataGridViewTextBoxCell
	{
        #region Nettoyage des ressources
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
		void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.Style.BackColor = Color.Blue;
		}

        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        public Int32InputGhCell()
            : base()
        {
            this.ReadOnly = false;            
        }
        #endregion
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
        }

        #region Overridden DataGridViewCell members
        /// <summary>
        /// Type.GetType("Mono.Runtime") returns a type only on Mono, so on the .NET Framework the
        /// base setup runs as usual.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Sous Mono, celle de DataGridViewTextBoxCell met sa propre zone de texte à la place de l'éditeur d'EditType.
            if (Type.GetType("Mono.Runtime") == null) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        /// <summary>
        /// Only a cell in an unshared row can become current, since a shared cell reports RowIndex
        /// -1. Any exception from setting CurrentCell is swallowed, so BeginEdit is still
        /// attempted; its false argument asks it not to select all of the text.
        /// </summary>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (this.DataGridView != null)
            {
                this.DataGridView.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
                try
                {
                    if (RowIndex > -1)
                    {
                        this.DataGridView.CurrentCell = this;
                    }
                }
                catch { }
                this.DataGridView.BeginEdit(false);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        /// <summary>
        /// The grid creates an instance of this type as the editor when editing begins, and
        /// InitializeEditingControl above then prepares it.
        /// </summary>
        public override Type EditType
        {
            get { return typeof(Int32InputGhGridEditingControl); }
        }

        public override Type ValueType
        {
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
        #endregion   
	}
}
