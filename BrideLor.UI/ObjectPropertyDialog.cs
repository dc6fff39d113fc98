using System.Windows.Forms;

namespace BrideLor.UI
{
    public partial class ObjectPropertyDialog : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public ObjectPropertyDialog()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Permet d'accéder au PropertyGrid du contrôle
        /// </summary>
        public System.Windows.Forms.PropertyGrid PropertyGrid
        {
            // Exposes the grid itself, so callers set SelectedObject and its options directly.
            get { return this.propertyGrid; }
        }

    }
}
