using DevComponents.DotNetBar;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Panneau DotNetBar de la bibliothèque (cadre de l'ExceptionViewerDialog).
    /// </summary>
    public class PanelExGh : PanelEx
    {
    }
}
