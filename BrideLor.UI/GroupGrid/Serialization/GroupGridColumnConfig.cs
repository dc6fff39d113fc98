using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGrid.Serialization
{
    /// <summary>
    /// One column's saved layout, serialized to XML as part of the grid configuration.
    /// </summary>
    public class GroupGridColumnConfig
    {
        // Available string properties
        private string _name;

        // Available int properties
        private int _displayIndex;
        private int _width;

        // Available bool properties
        private bool _visible;

        /// <summary>
        /// Parameterless constructor required by XmlSerializer.
        /// </summary>
        public GroupGridColumnConfig()
        {
        }

        public GroupGridColumnConfig(DataGridViewColumn dataGridViewColumn)
        {
            Name = dataGridViewColumn.Name;
            // In design mode the column's Index is stored instead of DisplayIndex, so the saved
            // order follows the column collection rather than the on-screen order.
            DisplayIndex = BrideLor.UI.Utils.DesignMode ? dataGridViewColumn.Index : dataGridViewColumn.DisplayIndex;
            Width = dataGridViewColumn.Width;
            Visible = dataGridViewColumn.Visible;
        }

        #region Propriétés
        /// <summary>
        /// Abstract string Name of the column
        /// </summary>
        [XmlElement]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Abstract int DisplayIndex of the column
        /// </summary>
        [XmlElement]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set { _displayIndex = value; }
        }

        /// <summary>
        /// Abstract int Width of the column
        /// </summary>
        [XmlElement]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Abstract bool Visible of the column
        /// </summary>
        [XmlElement]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        #endregion
        /// <summary>
        /// Debug string output
        /// </summary>
        /// <returns>Debug String</returns>
        public override string ToString()
        {
            return Name + " display:" + DisplayIndex + " w:" + Width + " visible:" + Visible;
        }
    }
}
