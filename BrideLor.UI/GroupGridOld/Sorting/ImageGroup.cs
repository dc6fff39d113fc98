/*
 * A grouping header for the grid that holds an arbitrary value and an image. It builds its caption
 * from that value and the row counts, and orders groups by the text of their values.
 */
using System;
using System.Runtime;
using System.Drawing;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld.Sorting
{
    internal class ImageGroup : DefaultGroup
    {
        private Image _image;

        public ImageGroup(DataGridViewColumn columnImage, object value)
            : base(columnImage)
        {
            _val = value;
        }


        /// <summary>
        /// A filteredRowsCount of -1 means no filter count is shown; otherwise it comes before the
        /// total. For example, value A with 3 items and 2 filtered gives "A (2/3 éléments)". When a
        /// column is set, the caption text and " : " come first.
        /// </summary>
        public override string GetText(int filteredRowsCount)
        {
            if (_column == null)
            {
                if (filteredRowsCount == -1)
                {
                    return string.Format("{0} ({1})", Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments");
                }
                else
                {
                    return string.Format("{0} ({2}/{1})", Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments", filteredRowsCount);
                }
            }
            else
            {
                if (filteredRowsCount == -1)
                {
                    return string.Format("{0} : {1} ({2})", _text, Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments");
                }
                else
                {
                    return string.Format("{0} : {1} ({3}/{2})", _text, Value.ToString(), _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments", filteredRowsCount);
                }
            }
        }


        public override object Value
        {
            get { return _val; }
            set { _val = value; }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override object Clone()
        {
            ImageGroup clone = new ImageGroup(_column, _val);
            clone._column = _column;
            clone._val = _val;
            clone._collapsed = _collapsed;
            clone._text = _text;
            clone._height = _height;
            return clone;
        }

        #region IComparable Members

        /// <summary>
        /// Compares the string form of this value with the string form of obj itself, using
        /// culture-sensitive comparison. So a value of 10 against "9" sorts before it, and null
        /// converts to an empty string.
        /// </summary>
        public override int CompareTo(object obj)
        {
            return String.Compare(Convert.ToString(_val), Convert.ToString(obj));
        }

        #endregion
    }
}
