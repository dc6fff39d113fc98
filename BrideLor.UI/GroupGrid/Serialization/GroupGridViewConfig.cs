/*
 * XML-serializable snapshot of a grouped grid's state: the sort column index and direction,
 * per-column settings, whether groups are shown, and which groups are open.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BrideLor.UI.GroupGrid.Serialization
{
    public class GroupGridViewConfig
    {
        private int _sortIndex;
        private ListSortDirection _listSortDirection;
        private List<GroupGridColumnConfig> _groupGridColumns;
        private bool _showGroups;
        /// <summary>
        /// Created with the object and exposed without a setter, so the list is filled in place
        /// rather than replaced.
        /// </summary>
        private List<string> _openedGroups = new List<string>();
        public GroupGridViewConfig()
        {
            // SortIndex starts at -1 and the column list starts empty, so a new config never holds
            // a null column list.
            this._sortIndex = -1;
            this._groupGridColumns = new List<GroupGridColumnConfig>();
        }
        [XmlElement]
        public int SortIndex
        {
            get { return _sortIndex; }
            set { _sortIndex = value; }
        }
        [XmlElement]
        public ListSortDirection ListSortDirection
        {
            get { return _listSortDirection; }
            set { _listSortDirection = value; }
        }
        [XmlElement]
        public List<GroupGridColumnConfig> GroupGridColumns
        {
            get { return _groupGridColumns; }
            set { _groupGridColumns = value; }
        }
        [XmlElement]
        public bool ShowGroups
        {
            get { return _showGroups; }
            set { _showGroups = value; }
        }

        [XmlElement]
        public List<string> OpenedGroups { get { return _openedGroups; } }
    }

    

}
