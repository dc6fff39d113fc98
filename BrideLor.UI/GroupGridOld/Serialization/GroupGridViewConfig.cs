using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BrideLor.UI.GroupGridOld.Serialization
{
    /// <summary>
    /// Saved state of a grid: sort, column layout, grouping and the groups left open.
    /// </summary>
    public class GroupGridViewConfig
    {
        // Available int properties
        private int _sortIndex = -1;

        // Available SortOrder properties
        private SortOrder _sortOrder = SortOrder.None;
        /// <summary>
        /// Abstract Order of the columns from the left hand side to the Right hand side
        /// </summary>
        private GroupGridColumnConfig[] _groupGridColumns = new GroupGridColumnConfig[0];
        /// <summary>
        /// Abstract bool to know if we should show the grid in groups
        /// </summary>
        private bool _showGroups;

        /// <summary>
        /// Has no setter, so XmlSerializer fills this list in place while reading; it must stay
        /// non-null.
        /// </summary>
        private List<String> _openedGroups = new List<string>();

        public GroupGridViewConfig()
        {
        }

        #region Propriétés

        /// <summary>
        /// Abstract int to specify where the column to sort on is
        /// </summary>
        [XmlElement]
        public int SortIndex
        {
            get { return _sortIndex; }
            set { _sortIndex = value; }
        }

        /// <summary>
        /// Abstract SortOrder to specify in which order we should sort
        /// </summary>
        [XmlElement]
        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }
        /// <summary>
        /// Abstract Order of the columns from the left hand side to the Right hand side
        /// </summary>
        [XmlElement]
        public GroupGridColumnConfig[] GroupGridColumns
        {
            get { return _groupGridColumns; }
            set { _groupGridColumns = value; }
        }
        /// <summary>
        /// Abstract bool to know if we should show the grid in groups
        /// </summary>
        [XmlElement]
        public bool ShowGroups
        {
            get { return _showGroups; }
            set { _showGroups = value; }
        }

        [XmlElement]
        public List<string> OpenedGroups
        {
            get { return _openedGroups; }
        }
        #endregion
    }
}
