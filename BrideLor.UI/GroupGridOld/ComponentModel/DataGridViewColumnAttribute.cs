/*
 * Attribute describing how a property appears as a grid column: cell type, width, frozen state,
 * header image, grouping style, visibility and display position. Most constructors chain to the
 * seven-argument one, filling gaps with width 100, not frozen, no image, Default grouping, visible
 * and display index 0; the four-argument one chains to the five-argument one, which sets only the
 * first five values and keeps the field defaults for the rest. Only GroupStyle, Visible and
 * DisplayIndex can change after construction.
 */
using System;
using System.Drawing;

namespace BrideLor.UI.GroupGridOld.ComponentModel
{
    public class DataGridViewColumnAttribute : Attribute
    {
        #region enums

        public enum ColumnTypes { Normal, CheckBox, Image };
        public enum GroupStyles { Default, Alphabetic, OutlookDateTime };

        #endregion enums
        private Image _headerImage;
        private ColumnTypes _columnType = ColumnTypes.Normal;
        private int _width = 100;
        private bool _frozen = false;
        private GroupStyles _groupStyle = GroupStyles.Default;
        private bool _visible = true;
        private int _displayIndex = 0;

        public DataGridViewColumnAttribute(ColumnTypes columnType, int width, bool frozen, Image headerImage, GroupStyles groupStyle, bool visible, int displayIndex)
        {
            _columnType = columnType;
            _width = width;
            _frozen = frozen;
            _headerImage = headerImage;
            _groupStyle = groupStyle;
            _visible = visible;
            _displayIndex = displayIndex;
        }

        public DataGridViewColumnAttribute(ColumnTypes columnType, int width, bool frozen, GroupStyles groupStyle, bool visible, int displayIndex) : this(columnType, width, frozen, null, groupStyle, visible, displayIndex) { }

        /// <summary>
        /// The fixedWidth argument is stored as Frozen; Visible and DisplayIndex keep their initial
        /// values true and 0.
        /// </summary>
        public DataGridViewColumnAttribute(ColumnTypes columnType, int width, bool fixedWidth, Image headerImage, GroupStyles groupStyle)
        {
            _columnType = columnType;
            _width = width;
            _frozen = fixedWidth;
            _headerImage = headerImage;
            _groupStyle = groupStyle;
        }

        public DataGridViewColumnAttribute(ColumnTypes columnType, int width, bool fixedWidth, Image headerImage) : this(columnType, width, fixedWidth, headerImage, GroupStyles.Default) { }

        public DataGridViewColumnAttribute() : this(ColumnTypes.Normal, 100, false, null, GroupStyles.Default, true, 0) { }
        public DataGridViewColumnAttribute(ColumnTypes columnType) : this(columnType, 100, false, null, GroupStyles.Default, true, 0) { }
        public DataGridViewColumnAttribute(ColumnTypes columnType, int width, bool frozen) : this(columnType, width, frozen, null, GroupStyles.Default, true, 0) { }

        public ColumnTypes ColumnType { get { return _columnType; } }
        public int Width { get { return _width; } }
        public bool Frozen { get { return _frozen; } }
        public Image HeaderImage { get { return _headerImage; } }
        /// <summary>
        /// Having a setter lets it be given as a named argument in attribute syntax, such as
        /// GroupStyle = GroupStyles.Alphabetic.
        /// </summary>
        public GroupStyles GroupStyle { get { return _groupStyle; } set { _groupStyle = value; } }
        public bool Visible { get { return _visible; } set { _visible = value; } }
        public int DisplayIndex { get { return _displayIndex; } set { _displayIndex = value; } }

    }
}
