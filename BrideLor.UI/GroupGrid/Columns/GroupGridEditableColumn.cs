using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideLor.UI
{
    /// <summary>
    /// Marque les colonnes éditables (GroupGrid et GroupGridOld) : la saisie en ligne les ouvre.
    /// </summary>
    public interface IGroupGridEditableColumn
    {
    }
}

namespace BrideLor.UI.GroupGrid.Columns
{
    #region GroupGridEditableColumn<CellType> Class

    /// <summary>
    /// Column whose cells are created from CellType through its public parameterless constructor; a
    /// CellType without one fails at construction.
    /// </summary>
    public class GroupGridEditableColumn<CellType> : DataGridViewColumn, IGroupGridEditableColumn
        where CellType : DataGridViewCell
    {

        // Grid whose ReadOnlyChanged the column listens to.
        private DataGridView _grille;

        #region Constructor

        public GroupGridEditableColumn()
            : base((DataGridViewCell)typeof(CellType).GetConstructor(new Type[] { }).Invoke(new object[] { }))
        {
            // Starts read-only, so cells show the grid's normal background until ReadOnly is set
            // to false.
            ReadOnly = true;
            updateEditableAppearance();
        }

        #endregion Constructor



        /// <summary>
        /// Méthode appelée lorsque la valeur associée à la propriété DataGridView
        /// est modifiée
        /// </summary>
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();

            // The previous grid's subscription is removed, so a column moved or re-added listens
            // to its current grid only, once.
            if (_grille != null) _grille.ReadOnlyChanged -= new EventHandler(DataGridView_ReadOnlyChanged);
            _grille = DataGridView;
            if (DataGridView != null)
            {
                DataGridView.ReadOnlyChanged += new EventHandler(DataGridView_ReadOnlyChanged);
                updateEditableAppearance();
            }
        }


        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                if (base.ReadOnly != value)
                {
                    base.ReadOnly = value;
                }
                // Appearance is refreshed even when the value is unchanged, so a repeated
                // assignment still repaints the colour.
                updateEditableAppearance();
            }
        }

        /// <summary>
        /// Méthode permettant de mettre à jour l'apparence de la grille en
        /// fonction des caractéristiques Editable et ReadOnly.
        /// </summary>
        protected virtual void updateEditableAppearance()
        {
            // Before the column belongs to a grid there is no grid style to copy, so the colour is
            // applied later from OnDataGridViewChanged.
            if (DataGridView != null)
            {
                DefaultCellStyle.BackColor = ReadOnly ? DataGridView.DefaultCellStyle.BackColor : Color.PaleGreen;
            }
        }


        #region Events Handling

        private void DataGridView_ReadOnlyChanged(object sender, EventArgs e) { updateEditableAppearance(); }

        #endregion Events Handling

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Accepts CellType or one of its base types, not subclasses of CellType; null is
                // let through to the base class.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(CellType)))
                {
                    throw new InvalidCastException("Le modèle de cellule doit être de type " + typeof(CellType).Name);
                }
                base.CellTemplate = value;
            }
        }
    }


    #endregion GroupGridEditableColumn<CellType> Class


}
