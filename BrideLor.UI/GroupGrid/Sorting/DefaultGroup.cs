/*
 * Group objects for a grouped grid. DefaultGroup gathers rows whose cell text equals its value,
 * and AlphabeticGroup gathers rows by the upper-cased first letter of that text. Each group keeps
 * its value, column, row count, height and collapsed state. It builds its header text with a
 * singular or plural item count, compares itself to a value for sorting, and can be cloned.
 */
using System;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGrid.Sorting
{
    /// <summary>
    /// Represents a sortable set of rows that are grouped together.
    /// </summary>
    class DefaultGroup : IGroupGridViewRowGroup
    {
        protected object _val;
        protected string _text;
        protected DataGridViewColumn _column;
        protected int _itemCount;
        /// <summary>
        /// Groups start collapsed and 22 pixels high.
        /// </summary>
        protected bool _collapsed = true;
        protected int _height;
        public DefaultGroup() : this(null) { }
        public DefaultGroup(DataGridViewColumn Column)
        {
            _val = null;
            _column = Column;
            this._height = 22;
        }
        public virtual string GetText()
        {
            if (_column == null)
            {
                // Without a column, the header reads as an unknown group and calls ToString on
                // Value; for example, value 3 with one item gives "Groupe inconnu : 3 (1
                // élément)".
                return string.Format("Groupe inconnu : {0} ({1})", Value.ToString(), (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
            }
            else
            {
                // For checkbox columns a bool reads Oui or Non; an empty value (null, DBNull, "")
                // reads as empty text, as in other columns.
                if (_column is DataGridViewCheckBoxColumn)
                {
                    return string.Format("{0} : {1} ({2})", _column.HeaderText, (_val is bool ? ((bool)_val ? "Oui" : "Non") : Convert.ToString(_val)), (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
                }
                else
                {
                    // Example: header "Ville", value "Metz" and 4 items give "Ville : Metz (4
                    // éléments)".
                    return string.Format("{0} : {1} ({2})", _column.HeaderText, Value, (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
                }
            }
        }
        public virtual object Value
        {
            get { return this._val; }
            set { this._val = value; }

        }
        public virtual int ItemCount
        {
            get { return this._itemCount; }
            set { this._itemCount = value; }
        }
        public virtual int Height
        {
            get { return this._height; }
            set { this._height = value; }
        }
        public virtual object Clone()
        {
            // The clone copies the column, value, collapsed state, text and height, but starts
            // with an item count of 0.
            DefaultGroup clone = new DefaultGroup();
            clone._column = this._column;
            clone._val = this._val;
            clone._collapsed = this._collapsed;
            clone._text = this._text;
            clone._height = this._height;
            return clone;
        }
        /// <summary>
        /// Compares the upper-cased text of the value with that of obj, so "abc" and "ABC" give 0,
        /// and a null value counts as empty text.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            // Default IComparable comparison.
            return string.Compare(Convert.ToString(this._val).ToUpper(), Convert.ToString(obj).ToUpper());
        }
        public DataGridViewColumn Column
        {
            get { return this._column; }
            set { this._column = value; }
        }
        /// <summary>
        /// Unlike CompareTo, this test is case-sensitive: 5 matches "5", but "abc" does not match
        /// "ABC".
        /// </summary>
        public virtual bool MatchesValue(object value)
        {
            // Default IComparable comparison.
            return (Convert.ToString(value) == Convert.ToString(this.Value));
        }
    }

    /// <summary>
    /// Represents a sortable set of rows that are grouped together.
    /// This implementation creates one group per letter.
    /// </summary>
    class AlphabeticGroup : DefaultGroup
    {
        public AlphabeticGroup() : base() { }
        public AlphabeticGroup(DataGridViewColumn Column) : base(Column) { }
        public override string GetText()
        {
            if (_column == null)
            {
                return string.Format("{0} ({1})", Value.ToString(), (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
            }
            else
            {
                return string.Format("{0} : {1} ({2})", _column.HeaderText, Convert.ToString(Value), (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
            }
        }
        public override object Value
        {
            get { return this._val; }
            set
            {
                // Null or empty input stores null. Anything else keeps only its first character,
                // upper-cased, so "bassin" becomes "B".
                if (value == null || Convert.ToString(value).Length == 0)
                {
                    this._val = null;
                }
                else
                {
                    this._val = value.ToString().Substring(0, 1).ToUpper();
                }
            }

        }

        public override bool MatchesValue(object value)
        {
            // An empty value matches only the group whose value is empty.
            if (string.IsNullOrEmpty(string.Concat(value)))
            {
                return string.IsNullOrEmpty(string.Concat((this.Value)));
            }
            else
            {
                bool isValEmpty, localMatchsOk;
                isValEmpty = ( string.IsNullOrEmpty(string.Concat(value)) && string.IsNullOrEmpty(string.Concat((this.Value))) );

                localMatchsOk = isValEmpty;
                if (!localMatchsOk)
                {
                    // Otherwise the upper-cased first character of value must equal the stored
                    // letter, so "metz" matches a group set from "Marseille".
                    localMatchsOk = (!string.IsNullOrEmpty(string.Concat(value)) && !string.IsNullOrEmpty(string.Concat((this.Value))) && (value.ToString().Substring(0, 1).ToUpper() == this.Value.ToString()));
                }

                return (localMatchsOk);
            }

            
        }

        /// <summary>
        /// As in the base class, the item count is not copied to the clone.
        /// </summary>
        public override object Clone()
        {
            AlphabeticGroup clone = new AlphabeticGroup();
            clone._column = this._column;
            clone._val = this._val;
            clone._collapsed = this._collapsed;
            clone._text = this._text;
            clone._height = this._height;
            return clone;
        }
        /// <summary>
        /// obj may not be null here; the letter (empty for the group of empty values) is compared
        /// with the first letter of obj's text, a date's included, e.g. "B" vs "bassin" gives 0.
        /// </summary>
        public override int CompareTo(object obj)
        {
            // Dates and any other non-empty text are compared by their first upper-cased
            // character. Empty text is compared as it is, so a group with a null value gives 0
            // against it.
            if (obj.GetType() == typeof(DateTime))
                return string.Compare(Convert.ToString(_val).ToUpper(), obj.ToString().Substring(0, 1).ToUpper());
            else if (obj.ToString().Length > 0)
                return string.Compare(Convert.ToString(_val).ToUpper(), obj.ToString().Substring(0, 1).ToUpper());
            else
                return string.Compare(Convert.ToString(_val).ToUpper(), obj.ToString());

        }
    }

}
