/*
 * Group header for image columns: it holds a value given at construction, matches and orders rows
 * by comparing values as strings, and builds a French label that counts the group's items. It
 * reads and sets fields inherited from DefaultGroup, such as the column, value, label text and
 * item count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideLor.UI.GroupGrid.Sorting
{
    class ImageGroup : DefaultGroup
    {
        private Image _image;

        public ImageGroup( DataGridViewColumn columnImage, object value)
            : base(columnImage)
        {
            _val = value;
        }

        public override string GetText()
        {
            // With no column the label is "value (n éléments)"; otherwise Text comes first, so
            // Text "État", value "Ouvert" and 3 items give "État : Ouvert (3 éléments)", and a
            // count of exactly 1 reads "1 élément".
            if (_column == null)
                return String.Format("{0} ({1})", Convert.ToString(Value), (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
            else
                return String.Format("{0} : {1} ({2})", _text, Convert.ToString(Value), (_itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments"));
        }

        public override bool MatchesValue(object value)
        {
            // Appending "" turns null into an empty string, so a null value and "" match each
            // other.
            return String.Compare(Value + "", value + "") == 0;
        }

        public override object Value
        {
            get
            {
                return _val;
            }
            set
            {
                _val = value;
            }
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

        /// <summary>
        /// The image is not copied, so a clone's Image is null until it is set again.
        /// </summary>
        public override object Clone()
        {
            ImageGroup o = new ImageGroup(_column, _val);
            o._column = _column;
            o._val = _val;
            o._collapsed = _collapsed;
            o._text = _text;
            o._height = _height;
            return o;
        }


        public override int CompareTo(object obj)
        {
            // obj is converted as a whole, so when it is another group the comparison uses that
            // group's own string form, not its value.
            return String.Compare(Convert.ToString(_val), Convert.ToString(obj));
        }

    }
}
