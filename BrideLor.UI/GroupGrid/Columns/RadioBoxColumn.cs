/*
 * Grid column whose cells are RadioBoxGhCell; its override of the editable-appearance hook does
 * nothing.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

namespace BrideLor.UI.GroupGrid.Columns
{
    /// <summary>
    /// Colonne contenant des RadioButton
    /// </summary>
    public class RadioBoxColumn : GroupGridEditableColumn<RadioBoxGhCell>
    {
        protected override void updateEditableAppearance()
        {
           
        }


    }
}
