/*
 * Groups grid rows by how far a date lies from the current moment, with French labels such as last
 * month, next week or another year. Setting Value turns a DateTime into a double code through
 * compare, measured against DateTime.Now at that moment. groupName turns the code back into a
 * label, and GetText adds the column header and the item count. MatchesValue and CompareTo compute
 * the same code for a row's value and compare it with the stored one.
 */
using System;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGrid.Sorting
{
    class OutlookDateTimeGroup : DefaultGroup
    {

        #region Constructor
        public OutlookDateTimeGroup()
            : base()
        { }
        public OutlookDateTimeGroup(DataGridViewColumn Column)
            : base(Column)
        { }
        #endregion

        #region data adapters
        /// <summary>
        /// Maps 1 to 12 to French month names; any other index gives an empty string.
        /// </summary>
        private string MonthName(int MonthIndex)
        {
            switch (MonthIndex)
            {
                case 1:
                    return "Janvier";
                case 2:
                    return "Février";
                case 3:
                    return "Mars";
                case 4:
                    return "Avril";
                case 5:
                    return "Mai";
                case 6:
                    return "Juin";
                case 7:
                    return "Juillet";
                case 8:
                    return "Août";
                case 9:
                    return "Septembre";
                case 10:
                    return "Octobre";
                case 11:
                    return "Novembre";
                case 12:
                    return "Décembre";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Encodes the distance from d2 to d1 as one number. A different year gives the year
        /// itself, negative when d1 is earlier. A different month of the same year gives the month
        /// number, negative when d1 is earlier. The same month gives the week gap divided by 10,
        /// strictly between -1 and 1. Example: with d2 in May, a March date of the same year gives
        /// -3, labelled "Mars dernier".
        /// </summary>
        private double compare(DateTime  d1, DateTime d2)
        {
            if (d1.Year == d2.Year)
            {
                if (d1.Month < d2.Month)
                    return -d1.Month;
                else if (d1.Month > d2.Month)
                    return d1.Month;
                else
                {
                    // Weeks start on Sunday; the gap is counted between the Sundays that open the
                    // two weeks, so early January days are not put in the previous year's last week.
                    int ecart = (int)(d1.Date.AddDays(-(int)d1.DayOfWeek) - d2.Date.AddDays(-(int)d2.DayOfWeek)).TotalDays / 7;
                    // Example: opening Sundays 14 days apart with d1 earlier give -14 / 7 = -2, so
                    // the code is -0.2.
                    if (ecart == 0)
                        return 0;
                    else
                        return ecart / 10.0;
                }
            }
            else if (d1.Year < d2.Year)
                return -d1.Year;
            else
                return d1.Year;
        }
        #endregion

        /// <summary>
        /// Reverses compare: codes beyond ±12 are years, ±1 to ±12 are months, and the open
        /// interval between -1 and 1 holds week gaps; -0.2 gives "Il y a 2 semaines" because -0.2 ×
        /// 10 truncates to -2. A year Y earlier gives -Y and the label "Année Y". NaN, produced for
        /// unset dates, is tested first because it fails every range test and would otherwise land
        /// in "Cette semaine".
        /// </summary>
        private string groupName(double value)
        {
            if (double.IsNaN(value))
            {
                return "Non renseignée";
            }
            else if (value < -12 || value > 12)
                return "Année " + Math.Abs(value).ToString();
            else if (-12 <= value && value <= -1)
                return MonthName(Math.Abs((int)value)) + " dernier";
            else if (1 <= value && value <= 12)
                return MonthName(Math.Abs((int)value)) + " prochain";
            else if (-1 < value && value < 0)
            {
                if (value == -0.1)
                return "La semaine dernière";
                else
                return "Il y a " + Math.Abs((int)(value * 10)) + " semaines";
            }
            else if (0 < value && value < 1)
            {
                if (value == 0.1)
                    return "La semaine prochaine";
                else
                return "Dans " + Math.Abs((int)(value * 10)) + " semaines";
            }
            else //value == 0
                return "Cette semaine";
        }
        #region DefaultGroup members
        /// <summary>
        /// Without a column only the label and the count are shown; one item reads "1 élément", and
        /// any other count, zero included, uses the plural.
        /// </summary>
        public override string GetText()
        {
            if (_column == null)
            {
                return string.Format("{0} ({1})",
                       this.groupName((double)this.Value),
                       _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments");
            }
            else
            {
                return string.Format("{0} : {1} ({2})",
                       _column.HeaderText,
                       this.groupName((double)this.Value),
                       _itemCount == 1 ? "1 élément" : _itemCount.ToString() + " éléments");
            }
        }

        public override object Value
        {
            get { return this._val; }
            set
            {
                // DateTime.MinValue marks an unset date and maps to NaN; non-DateTime values, null
                // included, fall into the current-week group.
                if (value is DateTime)
                {
                    if ((DateTime)value == DateTime.MinValue)
                    {
                        _val = double.NaN;
                    }
                    else
                    {
                        _val = compare((DateTime)value, DateTime.Now);
                    }
                }
                else
                    _val = 0.0;
            }
        }

        /// <summary>
        /// A non-DateTime value leaves the code at 0, which matches the current-week group, as the
        /// setter does. Double.CompareTo treats NaN as equal to NaN, so unset dates match the "Non
        /// renseignée" group, which an == test would not.
        /// </summary>
        public override bool MatchesValue(object value)
        {
            double dCorrespond = 0;
            if (value is DateTime)
            {
                if ((DateTime)value == DateTime.MinValue)
                {
                    dCorrespond = double.NaN;
                }
                else
                {
                    dCorrespond = compare((DateTime)value, DateTime.Now);
                }
            }
            return ((double)_val).CompareTo(dCorrespond) == 0;
        }

        public override object Clone()
        {
            OutlookDateTimeGroup grp = new OutlookDateTimeGroup();
            grp._column = this._column;
            grp._val = _val;
            grp._collapsed = _collapsed;
            grp._text = _text;
            grp._height = _height;
            return grp;
        }

        /// <summary>
        /// Only a DateTime argument is compared; anything else, and a group whose code is NaN,
        /// return 0. Example: a group coded -3 compared with a date in the current week, code 0,
        /// returns -1.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj.GetType() == typeof(DateTime))
            {
                double dCorrespond = compare((DateTime)obj, DateTime.Now);
                if (this._val.GetType() == typeof(double))
                {
                    if ((double)_val < dCorrespond)
                        return -1;
                    if ((double)_val > dCorrespond)
                        return 1;
                }
            }

            return 0;
        }
        #endregion
    }
}
