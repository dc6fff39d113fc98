/*
 * Groups grid rows by the upper-cased first character of a value and builds each group's header
 * text.
 */
using System;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld.Sorting {
    class AlphabeticGroup: DefaultGroup {
        /// <summary>
        /// filteredRowsCount of -1 means no filter; for example, column "Nom", key "D", 3 items and
        /// 2 rows shown give "Nom : D (2/3 éléments)".
        /// </summary>
        public override string GetText(int filteredRowsCount) {
            if (_column == null) {
                if (filteredRowsCount == -1) {
                    return string.Format("{0} ({1})", Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments");
                } else {
                    return string.Format("{0} ({2}/{1})", Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments", filteredRowsCount);
                }
            } else {
                if (filteredRowsCount == -1) {
                    return string.Format("{0} : {1} ({2})", _column.HeaderText, Value.ToString(), _itemCount == 1 ? "1 élément" 
                                                                                                             : _itemCount.ToString() + " éléments");
                } else {
                    return string.Format("{0} : {1} ({3}/{2})", _column.HeaderText, Value.ToString(), _itemCount == 1 ? "1 élément" 
                                                                                                                : _itemCount.ToString() + " éléments", filteredRowsCount);
                }
            }
        }

        public AlphabeticGroup() {
        }

        public AlphabeticGroup(DataGridViewColumn Column)
            : base(Column) {
        }

        public override object Value {
            get { return _val;}
            // For example "dupont" becomes "D"; null or an empty text becomes an empty key.
            set { _val = String.IsNullOrEmpty(value + "") ? string.Empty : value.ToString().Substring(0, 1).ToUpper(); }
        }

        public override bool MatchesValue(object value) {
            // An empty value belongs only to the empty-key group.
            if (String.IsNullOrEmpty(value + "")) {
                return String.IsNullOrEmpty(Value + "");
            } else {
                return value.ToString().Substring(0, 1).ToUpper()==Value.ToString();
            }
        }

        public override object Clone() {
            // Copies the column, key, collapsed state, text and height into a new group.
            AlphabeticGroup clone = new AlphabeticGroup();
            clone._column = _column;
            clone._val = _val;
            clone._collapsed = _collapsed;
            clone._text = _text;
            clone._height = _height;
            return clone;
        }

        /// <summary>
        /// A DateTime argument is compared by the first character of its text, the one its group
        /// keeps (the group holds no date); an empty string is compared whole, and anything else
        /// by its upper-cased first character.
        /// </summary>
        public override int CompareTo(object obj) {
            if (obj.GetType() == typeof(DateTime)) return String.Compare(_val.ToString(), obj.ToString().Substring(0, 1).ToUpper());
            if (obj.ToString().Length<1) return String.Compare(_val.ToString().ToUpper(), obj.ToString());
                return String.Compare(_val.ToString().ToUpper(), obj.ToString().Substring(0, 1).ToUpper());
        }
    }
}
