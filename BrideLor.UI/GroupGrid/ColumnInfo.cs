/*
 * Holds one grid column's default layout, sort and grouping settings together with the property it
 * shows.
 */
using System.Reflection;
using System.Xml.Serialization;
using System.ComponentModel;

namespace BrideLor.UI.GroupGrid
{
    public class ColumnInfo
    {
        public GroupGrid.ComponentModel.DataGridViewColumnAttribute.GroupStyles GroupStyle;
        public ListSortDirection ListSortDirection;
        public int DefaultWidth;
        public bool FixedWidth;
        public bool DefaultVisibility;
        public int DefaultDisplayIndex;
        public string DisplayName;
        /// <summary>
        /// Skipped by XML serialization, so a deserialized instance has no PropertyInfo until one
        /// is assigned.
        /// </summary>
        [XmlIgnore]
        public PropertyInfo PropertyInfo;

    }
}
