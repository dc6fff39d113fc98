/*
 * Groups a date column by the gap between each row's date and now instead of by the date itself.
 * The gap is a double: NaN for DateTime.MinValue, the signed year number when the years differ,
 * the signed month number when only the months differ, a signed tenth per week within the same
 * month, and 0 for the current week. groupName turns that number into a French label and GetText
 * adds the column header and item counts. MatchesValue and CompareTo compute the same gap for an
 * incoming date so rows are matched and ordered gap against gap; since the gap is measured from
 * DateTime.Now, the same date can fall into another group as time passes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld.Sorting
{
    /// <summary>
    /// Groupe les dates par rapport à la date du jour (semaines, mois, années)
    /// </summary>
    internal class OutlookDateTimeGroup : DefaultGroup
    {
        public OutlookDateTimeGroup()
        {
        }

        public OutlookDateTimeGroup(DataGridViewColumn Column)
            : base(Column)
        {
        }

        /// <summary>
        /// Only 1 to 12 have a name; any other index gives an empty string.
        /// </summary>
        private string MonthName(int MonthIndex)
        {
            switch (MonthIndex)
            {
                case 1: return "Janvier";
                case 2: return "Février";
                case 3: return "Mars";
                case 4: return "Avril";
                case 5: return "Mai";
                case 6: return "Juin";
                case 7: return "Juillet";
                case 8: return "Août";
                case 9: return "Septembre";
                case 10: return "Octobre";
                case 11: return "Novembre";
                case 12: return "Décembre";
                default: return "";
            }
        }

        /// <summary>
        /// Calcule l'écart entre deux dates : année, mois ou dixièmes pour les semaines
        /// </summary>
        private double compare(DateTime d1, DateTime d2)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            Calendar calendar = culture.Calendar;
            // The result is the number of d1's year or month, not a difference, signed by whether
            // d1 is before or after d2: a March date against a July now gives -3, an October one
            // gives 10. Within one month, weeks 10 and 12 give -0.2.
            if (d1.Year == d2.Year)
            {
                if (d1.Month < d2.Month)
                    return -d1.Month;
                else if (d1.Month > d2.Month)
                    return d1.Month;
                else
                {
                    // Weeks start on Sunday, week 1 being the one of January 1st, whatever the
                    // current culture's own rule is: early January days stay in this year's weeks.
                    int week1 = calendar.GetWeekOfYear(d1, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                    int week2 = calendar.GetWeekOfYear(d2, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                    // The same week gives 0, which groupName labels "Cette semaine".
                    if (week1 == week2)
                        return 0d;
                    else
                        return (week1 - week2) / 10d;
                }
            }
            else if (d1.Year < d2.Year)
                return -d1.Year;
            else
                return d1.Year;
        }

        private string groupName(double value)
        {
            // NaN is tested first because every comparison with NaN is false. Beyond ±12 the value
            // is a year shown as its absolute number, between 1 and 12 a month, and weeks inside
            // one month differ by less than 10, so their tenths stay strictly between -1 and 1.
            if (double.IsNaN(value))
                return "Non renseignée";
            else if (value < -12d || value > 12d)
                return "Année " + Math.Abs(value).ToString();
            else if (-12d <= value && value <= -1d)
                return MonthName(Math.Abs((int)value)) + " dernier";
            else if (1d <= value && value <= 12d)
                return MonthName(Math.Abs((int)value)) + " prochain";
            else if (-1d < value && value < 0d)
            {
                // (week1 - week2) / 10d for a gap of -1 gives the same double as the literal -0.1,
                // so the exact comparison holds; for -0.3, value * 10 is slightly past -3 and the
                // int cast truncates it back to -3.
                if (value == -0.1)
                    return "La semaine dernière";
                else
                    return "Il y a " + Math.Abs((int)(value * 10d)) + " semaines";
            }
            else if (0d < value && value < 1d)
            {
                // Same as the negative side: a one-week gap matches 0.1 exactly, larger gaps are
                // truncated back to whole weeks.
                if (value == 0.1)
                    return "La semaine prochaine";
                else
                    return "Dans " + Math.Abs((int)(value * 10d)) + " semaines";
            }
            else
                return "Cette semaine";
        }

        public override string GetText(int filteredRowsCount)
        {
            if (_column == null)
            {
                if (filteredRowsCount == -1)
                    return string.Format("{0} ({1})", groupName((double)Value), _itemCount == 1 ? "1 élément" : _itemCount + " éléments");
                else
                    return string.Format("{0} ({2}/{1})", groupName((double)Value), _itemCount == 1 ? "1 élément" : _itemCount + " éléments", filteredRowsCount);
            }
            else
            {
                if (filteredRowsCount == -1)
                    return string.Format("{0} : {1} ({2})", _column.HeaderText, groupName((double)Value), _itemCount == 1 ? "1 élément" : _itemCount + " éléments");
                else
                    return string.Format("{0} : {1} ({3}/{2})", _column.HeaderText, groupName((double)Value), _itemCount == 1 ? "1 élément" : _itemCount + " éléments", filteredRowsCount);
            }
        }

        public override object Value
        {
            get { return _val; }
            set
            {
                // A null value throws here; any value other than a DateTime goes to the current
                // week.
                if (value.GetType() == typeof(DateTime))
                {
                    if ((DateTime)value == DateTime.MinValue)
                        _val = double.NaN;
                    else
                        _val = compare((DateTime)value, DateTime.Now);
                }
                else
                    _val = 0d;
            }
        }

        /// <summary>
        /// Value holds the gap to today, not the date: a date matches when its gap is the same.
        /// </summary>
        public override bool MatchesValue(object value)
        {
            // Same mapping as the Value setter, so an incoming date is turned into a gap before
            // comparing.
            double ecart = !(value is DateTime) ? 0d : (DateTime)value == DateTime.MinValue ? double.NaN : compare((DateTime)value, DateTime.Now);
            // double.CompareTo treats two NaN values as equal, so undated rows match the "Non
            // renseignée" group, which == would not do; Value must have been set, since a null
            // _val cannot be unboxed.
            return ((double)_val).CompareTo(ecart) == 0;
        }

        public override object Clone()
        {
            // _itemCount is not copied, so a clone starts with a count of zero.
            OutlookDateTimeGroup g = new OutlookDateTimeGroup();
            g._column = this._column;
            g._val = this._val;
            g._collapsed = this._collapsed;
            g._text = this._text;
            g._height = this._height;

            return g;
        }

        public override int CompareTo(object obj)
        {
            // Anything other than a DateTime, and a group whose value is NaN, compares as equal
            // (0).
            if (obj.GetType() == typeof(DateTime))
            {
                double other = compare((DateTime)obj, DateTime.Now);
                if (_val.GetType() == typeof(double))
                {
                    if ((double)_val < other)
                        return -1;
                    if ((double)_val > other)
                        return 1;
                }
            }
            return 0;
        }
    }
}
