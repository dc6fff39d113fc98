using System;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld.Sorting
{
    /// <summary>
    /// This class is the core of the GroupGridView class.
    /// It is normally the GroupGridViewRowGroup, but the user could inherit this from it's own class (implementing the IGroupGridViewRowGroup interface)
    /// The class :
    /// - Contains the value that has to be shown for a group. By default the value passed from the rows.
    /// - Contains the way to text format the value before printing it on screen.
    /// - Contains all the interactive methods needed to work with the GroupGridView
    /// </summary>
    internal class DefaultGroup : IGroupGridViewRowGroup, IComparable, ICloneable
    {
        protected object _val;
        protected string _text;
        protected DataGridViewColumn _column;
        protected bool _collapsed = true;
        protected int _itemCount;
        protected int _height;
        /// <summary>
        /// Constructor that sets all the internal variables onto default values
        /// </summary>
        public DefaultGroup()
            : this(null)
        {
        }
        /// <summary>
        /// Build using the usual text column which will use the column name as group name
        /// This is the constructor used for the default way of grouping
        /// </summary>
        /// <param name="Column">The column which has to be the base for the grouping</param>
        public DefaultGroup(DataGridViewColumn Column)
        {
            _val = null;
            _column = Column;
            // Default group header height, in pixels.
            _height = 22;
        }

        /// <summary>
        /// This is the method where you can change the displayed text of the group.
        /// Here we show the header + value + item count
        /// </summary>
        public virtual string GetText(int filteredRowsCount)
        {
            if (_column == null)
            {
                // -1 means no filter is active; any other value is shown as "shown/total", for
                // example "(3/10 éléments)".
                if (filteredRowsCount == -1)
                    return string.Format("Groupe inconnu : {0} ({1})", Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount + " éléments");
                else
                    return string.Format("Groupe inconnu : {0} ({2}/{1})", Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount + " éléments", filteredRowsCount);
            }
            else if (_column is DataGridViewCheckBoxColumn)
            {
                // A check box column's value is cast to bool, so a null or non-bool group value
                // throws here.
                if (filteredRowsCount == -1)
                    return string.Format("{0} : {1} ({2})", _column.HeaderText, (bool)_val == true ? "Oui" : "Non", _itemCount == 1 ? "1 élément" : _itemCount + " éléments");
                else
                    return string.Format("{0} : {1} ({3}/{2})", _column.HeaderText, (bool)_val == true ? "Oui" : "Non", _itemCount == 1 ? "1 élément" : _itemCount + " éléments", filteredRowsCount);
            }
            else
            {
                if (filteredRowsCount == -1)
                    return string.Format("{0} : {1} ({2})", _column.HeaderText, Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount + " éléments");
                else
                    return string.Format("{0} : {1} ({3}/{2})", _column.HeaderText, Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount + " éléments", filteredRowsCount);
            }
        }

        /// <summary>
        /// Retourne ou défini la valeur contenu dans le groupe.
        /// </summary>
        public virtual object Value
        {
            get { return _val; }
            set { _val = value; }
        }
        /// <summary>
        /// Retourne ou défini si le groupe est réduit
        /// </summary>
        public virtual bool Collapsed
        {
            get { return _collapsed; }
            // Needs a column attached to a GroupGridView; every change, even to the same value,
            // refreshes the grid.
            set { _collapsed = value; ((GroupGrid.GroupGridView)_column.DataGridView).RefreshAfterCollapse(); }
        }
        /// <summary>
        /// Retourner ou défini le nombre d'éléments dans le groupe.
        /// </summary>
        public virtual int ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        /// <summary>
        /// Retourne ou défini la hauteur du groupe.
        /// </summary>
        public virtual int Height
        {
            get { return _height; }
            set { _height = value; }
        }


        /// <summary>
        /// Retourne un clone de l'objet
        /// </summary>
        public virtual object Clone()
        {
            // ItemCount is not copied, so a clone starts at zero items.
            DefaultGroup g = new DefaultGroup();
            g._column = this._column;
            g._val = this._val;
            g._collapsed = this._collapsed;
            g._text = this._text;
            g._height = this._height;

            return g;
        }

        public virtual int CompareTo(object obj)
        {
            // Compares the group value with the argument itself, not with its Value, ignoring
            // case; null converts to an empty string.
            return String.Compare(Convert.ToString(_val).ToUpper(), Convert.ToString(obj).ToUpper());
        }

        public DataGridViewColumn Column
        {
            get { return _column; }
            set { _column = value; }
        }

        /// <summary>
        /// Determine si un valeur correspond à la valeur contenu dans le groupe.
        /// </summary>
        public virtual bool MatchesValue(object value)
        {
            // Values match when their string forms are equal, so 1 and "1" fall into the same
            // group.
            return Convert.ToString(value) == Convert.ToString(Value);
        }
    }
}
