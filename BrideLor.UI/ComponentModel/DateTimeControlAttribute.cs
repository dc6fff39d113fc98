/*
 * Attribute that holds a choice between a date-only and a date-and-time style; the constructor
 * sets it and DateTimeStyle reads or changes it later.
 */
using System;

namespace BrideLor.UI.ComponentModel
{
    public class DateTimeControlAttribute : Attribute
    {
        private DateTimeStyles _dateTimeStyle = DateTimeStyles.DateTime;

        public enum DateTimeStyles { Date, DateTime }

        public DateTimeControlAttribute(DateTimeStyles dateTimeStyle)
        {
            _dateTimeStyle = dateTimeStyle;
        }

        public DateTimeStyles DateTimeStyle
        {
            get { return _dateTimeStyle; }
            set { _dateTimeStyle = value; }
        }

    }
}
