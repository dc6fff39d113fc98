/*
 * XML-serializable record of one grid column's layout (name, display position, width, visibility),
 * built from a live DataGridViewColumn and rebuilt by XmlSerializer through the parameterless
 * constructor and public setters.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BrideLor.UI.GroupGridOld.Serialization
{
    public class GroupGridColumnConfig
    {
        #region Instance variables

        private String _name;
        private int _displayIndex;
        private int _width;
        private bool _visible;
        #endregion Instance variables

        #region Constructors

        public GroupGridColumnConfig()
        {
        }

        public GroupGridColumnConfig(DataGridViewColumn dataGridViewColumn)
        {
            Name = dataGridViewColumn.Name;
            // In design mode the column's Index is stored in place of DisplayIndex.
            DisplayIndex = BrideLor.UI.Utils.DesignMode ? dataGridViewColumn.Index : dataGridViewColumn.DisplayIndex;
            Width = dataGridViewColumn.Width;
            Visible = dataGridViewColumn.Visible;
        }

        #endregion Constructors

        #region Properties

        [XmlElement]
        public String Name { get { return _name; } set { _name = value; } }
        [XmlElement]
        public int DisplayIndex { get { return _displayIndex; } set { _displayIndex = value; } }
        [XmlElement]
        public int Width { get { return _width; } set { _width = value; } }
        [XmlElement]
        public bool Visible { get { return _visible; } set { _visible = value; } }


        #endregion Properties

        #region Object.ToString Overridden Method
        public override string ToString()
        {
            // Space-separated values; a visible column named Date at position 2 and 120 wide gives
            // Date 2 120 True.
            return String.Format("{0} {1} {2} {3}", Name, DisplayIndex, Width, Visible);
        }
        #endregion Object.ToString Overridden Method
    }
}
