using System;
using System.Drawing;

namespace BrideLor.UI.GroupGrid.ComponentModel
{
    public class DataGridViewColumnAttribute : Attribute
    {
        
        #region Member
        
        /// <summary>
        /// Chooses which DataGridView column class the grid builds for the property.
        /// </summary>
        public enum ColumnTypes
        {
            Normal,
            CheckBox,
            Image,
        }

        /// <summary>
        /// Chooses the group class used when rows are grouped on this column; Sum has no case in
        /// GroupGridView.creerGroupe and so falls back to the default grouping.
        /// </summary>
        public enum GroupStyles
        {
            Default,
            Alphabetic,
            OutlookDateTime,
            Sum
        }

        private Image _headerImage;

        private ColumnTypes _columnType = ColumnTypes.Normal;
        public ColumnTypes ColumnType
        {
            get { return _columnType; }
        }

        /// <summary>
        /// These starting values stay in place only in the constructors that do not set them.
        /// </summary>
        private int _width = 100;
        public int Width
        {
            get { return _width; }
        }

        private bool _frozen = false;
        public bool Frozen
        {
            get { return _frozen; }
        }
        
        private GroupStyles _groupStyle = GroupStyles.Default;

        /// <summary>
        /// Gets or sets the column GroupStyle. Allows to group the elements in the GroupGrid
        /// </summary>
        public GroupStyles GroupStyle
        {
            get { return _groupStyle; }
            set { _groupStyle = value; }
        }

        private bool _visible = true;

        /// <summary>
        /// Gets or sets a value indicating whether the column should be visible initally.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// Zero is also what every shorter constructor passes, so columns keep their declaration
        /// order unless a value is given.
        /// </summary>
        private int _displayIndex = 0;

        /// <summary>
        /// Gets or sets the display index
        /// </summary>
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set { _displayIndex = value; }
        }

        #endregion Member

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="columnType">Type of the column (normal, checkbox or image)</param>
        /// <param name="width">The width of the column</param>
        /// <param name="frozen">Whether the column is fixed to the given withd</param>
        /// <param name="headerImage">To display an image instead of the column's name in the header</param>
        /// <param name="groupStyle">The group style</param>
        /// <param name="visible">Sets whether the column visible initially.</param>
        /// <param name="displayIndex">Sets the display index of the column.</param>
        public DataGridViewColumnAttribute(
            ColumnTypes columnType, 
            int width, 
            bool frozen, 
            Image headerImage, 
            GroupStyles groupStyle,
            bool visible,
            int displayIndex)
        {
            // This is the full constructor; the three-argument, one-argument and parameterless
            // constructors all forward to it with visible true and display index 0.
            _columnType = columnType;
            _width = width;
            _frozen = frozen;
            _headerImage = headerImage;
            _groupStyle = groupStyle;
            _visible = visible;
            _displayIndex = displayIndex;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="columnType">Type of the column (normal, checkbox or image)</param>
        /// <param name="width">The width of the column</param>
        /// <param name="frozen">Whether the column is fixed to the given withd</param>
        /// <param name="groupStyle">The group style</param>
        /// <param name="visible">Sets whether the column visible initially.</param>
        /// <param name="displayIndex">Sets the display index of the column.</param>
        public DataGridViewColumnAttribute(
            ColumnTypes columnType,
            int width,
            bool frozen,
            GroupStyles groupStyle,
            bool visible,
            int displayIndex)
            : this(columnType, width, frozen, null, groupStyle, visible, displayIndex)
        {
        }


        /// <summary>
        /// This constructor does not chain, so Visible and DisplayIndex keep their field values of
        /// true and 0; fixedWidth is stored as Frozen.
        /// </summary>
        public DataGridViewColumnAttribute(
            ColumnTypes columnType,
            int width,
            bool fixedWidth,
            Image headerImage,
            GroupStyles groupStyle)
        {
            this._columnType = columnType;
            this._width = width;
            this._frozen = fixedWidth;
            this._headerImage = headerImage;
            this._groupStyle = groupStyle;
        }

        /// <summary>
        /// Uses GroupStyles.Default for grouping.
        /// </summary>
        public DataGridViewColumnAttribute(
            ColumnTypes columnType,
            int width,
            bool fixedWidth,
            Image headerImage)
            : this(columnType, width, fixedWidth, headerImage, GroupStyles.Default)
        {
        }


        /// <summary>
        /// Same values as the field values: a normal, visible column 100 wide at display index 0.
        /// Utils returns it for properties that have no attribute.
        /// </summary>
        public DataGridViewColumnAttribute()
            : this(ColumnTypes.Normal, 100, false, null, GroupStyles.Default, true, 0)
        {
        }

        public DataGridViewColumnAttribute(ColumnTypes columnType)
            : this(columnType, 100, false, null, GroupStyles.Default, true, 0)
        {
        }

        public DataGridViewColumnAttribute(ColumnTypes columnType, int width, bool frozen)
            : this(columnType, width, frozen, null, GroupStyles.Default, true, 0)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Null unless a constructor that takes an image was used.
        /// </summary>
        public Image HeaderImage
        {
            get { return _headerImage; }
        }
    }
}
