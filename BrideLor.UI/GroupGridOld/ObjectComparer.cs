using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld
{
    /// <summary>
    /// Sorts objects by the value of a public instance property named PropertyName, read through
    /// reflection.
    /// </summary>
    public class ObjectComparer : IComparer
    {
        /// <summary>
        /// Creates a new ObjectComparer
        /// </summary>
        /// <param name="propertyName">The name of the property to member to perform the comparison on.</param>
        /// <param name="direction">Ascending or Descending</param>
        public ObjectComparer(string propertyName, ListSortDirection direction)
        {
            _propertyName = propertyName;
            _direction = direction;
        }

        private string _propertyName;
        /// <summary>
        /// The name of the property to member to perform the comparison on.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return _propertyName;
            }
            set
            {
                _propertyName = value;
            }
        }

        private ListSortDirection _direction;
        /// <summary>
        /// Gets or sets the sort direction.
        /// </summary>
        public ListSortDirection Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        /// <summary>
        /// Retrieves the value of the property that is to be
        /// used in the sorting operation.
        /// </summary>
        /// <param name="obj">the object being sorted.</param>
        /// <returns>Value of the object's property used in the sort operation.</returns>
        private object getPropertyValue(object obj)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
            string propName = _propertyName;

            // Pour résoudre le problème de tri dans le cas d'une colonne Image qui est liée à une propriété 
            // qui a le même nom - Image du moins c'est un risque
            if (propName.EndsWith("Image"))
            {
                propName = propName.Substring(0, propName.Length - 5);
            }

            Type t = obj.GetType();
            try
            {
                // If no member has this name, or reading it throws, the value is null and it sorts
                // with the other nulls.
                MemberInfo[] members = t.GetMember(propName);

                if (members.Length > 0)
                {
                    return obj.GetType().InvokeMember(propName, flags, null, obj, null);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is greater than
        /// the other or if the two objects are equal.
        /// </summary>
        /// <param name="x">The first to object to evaluate.</param>
        /// <param name="y">The second to object to compare.</param>
        /// <returns>A signed value giving the relative order of the two objects, adjusted for the sort direction.</returns>
        public int Compare(object x, object y)
        {
            int direction = _direction == ListSortDirection.Ascending ? 1 : -1;

            object valX = getPropertyValue(x);
            object valY = getPropertyValue(y);

            // Two nulls are equal, and a null is placed on the opposite side from any non-null
            // value.
            if (valX == null && valY == null)
            {
                return 0;
            }
            else if (valX == null)
            {
                return -1 * direction;
            }
            else if (valY == null)
            {
                return 1 * direction;
            }
            else if (!valX.GetType().Equals(valY.GetType()))
            {
                return compareStrings(valX.ToString(), valY.ToString()) * direction;
            }

            if (valX is string)
            {
                double dValX, dValY;
                // When both strings parse as numbers, they compare numerically, so "9" comes
                // before "10". Otherwise they compare as text.
                if (double.TryParse((string)valX, out dValX) && double.TryParse((string)valY, out dValY))
                {
                    return compareNumbers(dValX, dValY) * direction;
                }
                else
                    return compareStrings((string)valX, (string)valY) * direction;
            }


            if (valX is double)
            {
                return compareNumbers((double)valX, (double)valY) * direction;
            }

            if (valX is int)
                return compareNumbers((int)valX, (int)valY) * direction;

            if (valX is float)
                return compareNumbers((float)valX, (float)valY) * direction;

            if (valX is DateTime)
                return compareDates((DateTime)valX, (DateTime)valY) * direction;

            if (valX is bool)
                return compareBooleans((bool)valX, (bool)valY) * direction;

            if (valX is long)
                return compareNumbers((long)valX, (long)valY) * direction;

            if (valX is short)
                return compareNumbers((short)valX, (short)valY) * direction;
             
            // Any type not listed above falls back to comparing its ToString text.
            return compareStrings(valX.ToString(), valY.ToString()) * direction;

        }

        protected int compareStrings(string val1, string val2)
        {
            // string.Compare uses the current culture.
            return string.Compare(val1, val2);
        }

        protected int compareDates(DateTime val1, DateTime val2)
        {
            return DateTime.Compare(val1, val2);
        }

        /// <summary>
        /// int, long, short and float are widened to double here. A NaN is equal to every value.
        /// </summary>
        protected int compareNumbers(double val1, double val2)
        {
            if (val1 > val2)
                return 1;
            else if (val1 < val2)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// false sorts before true.
        /// </summary>
        protected int compareBooleans(bool val1, bool val2)
        {
            if (val1 == true && val1 != val2)
                return 1;
            else if (val1 == false && val1 != val2)
                return -1;
            else
                return 0;
        }

    }
}
