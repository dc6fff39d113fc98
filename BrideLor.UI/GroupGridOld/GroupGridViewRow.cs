using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld
{
    /// <summary>
    /// Ligne de GroupGrid.GroupGridView : son Tag est l'objet affiché (null sur un en-tête de groupe).
    /// </summary>
    public class GroupGridViewRow : DataGridViewRow
    {
        /// <summary>Relit l'objet de la ligne et le replace dans son groupe.</summary>
        public void UpdateValues()
        {
            GroupGrid.GroupGridView grille = DataGridView as GroupGrid.GroupGridView;
            if (grille != null) grille.RefreshRow(Index);
        }
    }
}
