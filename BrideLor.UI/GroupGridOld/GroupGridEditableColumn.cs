using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideLor.UI.GroupGridOld
{
    #region GroupGridEditableColumn<CellType> Class

    /// <summary>
    /// Same column as in GroupGrid, except it starts editable and shows editable cells in light
    /// blue.
    /// </summary>
    public class GroupGridEditableColumn<CellType> : DataGridViewColumn, IGroupGridEditableColumn
        where CellType : DataGridViewCell
    {

        #region Constructor

        public GroupGridEditableColumn()
            : base((DataGridViewCell)typeof(CellType).GetConstructor(new Type[] { }).Invoke(new object[] { }))
        {
            // Editable by default, so cells take the light blue background once the column is in a
            // grid.
            ReadOnly = false;
            updateEditableAppearance();
        }

        #endregion Constructor

        // Grid whose ReadOnlyChanged is subscribed.
        private DataGridView _grille;



        /// <summary>
        /// Méthode appelée lorsque la valeur associée à la propriété DataGridView
        /// est modifiée
        /// </summary>
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();

            // The grid the column leaves is unsubscribed, so it neither keeps the column nor
            // updates it.
            if (_grille != null)
            {
                _grille.ReadOnlyChanged -= new EventHandler(DataGridView_ReadOnlyChanged);
            }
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
                base.ReadOnly = value;
                updateEditableAppearance();
            }
        }

        /// <summary>
        /// Méthode permettant de mettre à jour l'apparence de la grille en
        /// fonction des caractéristiques Editable et ReadOnly.
        /// </summary>
        private void updateEditableAppearance()
        {
            if (DataGridView != null)
            {
                // Before the column is in a grid nothing is coloured; OnDataGridViewChanged
                // applies the colour later.
                DefaultCellStyle.BackColor = ReadOnly ? DataGridView.DefaultCellStyle.BackColor : Color.LightBlue;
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
                // Takes only a CellType or a subclass of it; null reaches the base setter.
                if (value != null &&
                    !typeof(CellType).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Le modèle de cellule doit être de type " + typeof(CellType).Name);
                }
                base.CellTemplate = value;
            }
        }
    }


    #endregion GroupGridEditableColumn<CellType> Class


}
