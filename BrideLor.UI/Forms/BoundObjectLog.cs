/*
 * Records one change made to a grid-bound object: the object, whether it was inserted, updated or
 * deleted, and a list of per-property entries holding the old and new values as strings.
 * AddPropertyLog appends an entry stamped to the whole second, and ClearPropertiesLogs empties the
 * list. ToString renders a header line for the object followed by one tab-indented line per entry.
 * The object and the action are fixed at construction, while the list is exposed directly, so
 * callers can also change it without going through these methods.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BrideLor.UI.Forms
{
    /// <summary>
    /// Enregistrement des modifications apportés à un objet de la grille.
    /// </summary>
    public class BoundObjectLog
    {
        #region Members

        /// <summary>
        /// None gives the header line no prefix in ToString; each other action adds its name in
        /// brackets.
        /// </summary>
        public enum Actions
        {
            None,
            Insert,
            Update,
            Delete
        }

        private Actions _action;
        public Actions Action
        {
            get { return _action; }
        }

        private object _boundObject = null;
        public object BoundObject
        {
            get { return _boundObject; }
        }

        /// <summary>
        /// Created once and never replaced, so ClearPropertiesLogs empties the same instance that
        /// callers of PropertiesLogs already hold.
        /// </summary>
        private List<PropertyLog> _propertiesLogs = new List<PropertyLog>();
        public List<PropertyLog> PropertiesLogs
        {
            get { return _propertiesLogs; }
        }

        #endregion Members

        #region Constructors

        /// <summary>
        /// A null boundObject is accepted, but ToString then returns an empty string whatever
        /// entries were added.
        /// </summary>
        public BoundObjectLog(object boundObject, Actions action)
        {
            _boundObject = boundObject;
            _action = action;
        }

        #endregion Constructors

        /// <summary>
        /// Entries are appended in call order; two changes to the same property stay as two
        /// separate entries.
        /// </summary>
        public void AddPropertyLog(string propertyName, string propertyDisplayName, string oldValue, string newValue)
        {
            PropertyLog pl = new PropertyLog();

            // Rebuilds the current time without its milliseconds, so every log entry is stamped to
            // the whole second; the clock is read once, so all parts come from the same instant.
            DateTime now = DateTime.Now;
            pl.LogDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            pl.PropertyName = propertyName;
            pl.PropertyDisplayName = propertyDisplayName;
            pl.OldValue = oldValue;
            pl.NewValue = newValue;

            _propertiesLogs.Add(pl);
        }

        public void ClearPropertiesLogs()
        {
            _propertiesLogs.Clear();
        }

        public override string ToString()
        {
            // Without a bound object the log renders as an empty string, even when entries exist.
            if (BoundObject != null)
            {
                StringBuilder sb = new StringBuilder();

                string action = string.Empty;

                // The prefix joins the object's own text: an Update on an object whose ToString
                // gives "Client 12" yields "(Update) Client 12".
                switch (this.Action)
                {
                    case Actions.None:
                        break;
                    case Actions.Insert:
                        action = "(Insert) ";
                        break;
                    case Actions.Update:
                        action = "(Update) ";
                        break;
                    case Actions.Delete:
                        action = "(Delete) ";
                        break;
                }

                sb.AppendLine(string.Format("{0}{1}", action, this.BoundObject.ToString()));


                // Each entry uses PropertyLog.ToString, so every line carries its date and shows
                // "[Empty]" for missing values.
                foreach (PropertyLog propertyLog in this._propertiesLogs)
                {
                    sb.AppendLine(string.Format("\t{0}", propertyLog.ToString()));
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        #region PropertyLog class

        /// <summary>
        /// One property change, with both values already turned into strings by the caller.
        /// </summary>
        public class PropertyLog
        {
            private DateTime _logDate;

            /// <summary>
            /// Date et heure de la modification.
            /// </summary>
            public DateTime LogDate
            {
                get { return _logDate; }
                set { _logDate = value; }
            }

            private string _propertyName;
            /// <summary>
            /// nom de la propriété.
            /// </summary>
            public string PropertyName
            {
                get { return _propertyName; }
                set { _propertyName = value; }
            }

            private string _propertyDisplayName;
            /// <summary>
            /// nom d'affichage de la propriété.
            /// </summary>
            public string PropertyDisplayName
            {
                get { return _propertyDisplayName; }
                set { _propertyDisplayName = value; }
            }

            private string _oldValue;
            /// <summary>
            /// Ancienne valeur de la propriété.
            /// </summary>
            public string OldValue
            {
                get { return _oldValue; }
                set { _oldValue = value; }
            }

            private string _newValue;
            /// <summary>
            /// Nouvelle valeur de la propriété.
            /// </summary>
            public string NewValue
            {
                get { return _newValue; }
                set { _newValue = value; }
            }

            public override string ToString()
            {
                // The display name is used when it is non-empty, otherwise the property name; a
                // value that is null, empty or equal to the current culture's text for Double.NaN
                // prints as "[Empty]", so OldValue "" and NewValue "12" give "[Empty] -> 12".
                return string.Format("{0} {1} - {2} : {3} -> {4}", 
                    LogDate.ToShortDateString(), 
                    LogDate.ToLongTimeString(), 
                    string.IsNullOrEmpty(this.PropertyDisplayName) ? this.PropertyName : this.PropertyDisplayName, 
                    !string.IsNullOrEmpty(OldValue) && OldValue != Double.NaN.ToString() ? OldValue : "[Empty]", 
                    !string.IsNullOrEmpty(NewValue) && NewValue != Double.NaN.ToString() ? NewValue : "[Empty]");
            }

            /// <summary>
            /// The format string uses only placeholders 2 to 4, so the two date arguments are
            /// ignored, and the values are printed as they are, without the "[Empty]" substitution.
            /// </summary>
            public string ToStringWithoutDate()
            {
                return string.Format("{2} : {3} -> {4}",
                    LogDate.ToShortDateString(),
                    LogDate.ToLongTimeString(),
                    string.IsNullOrEmpty(this.PropertyDisplayName) ? this.PropertyName : this.PropertyDisplayName,
                    OldValue,
                    NewValue);
            }
        }

        #endregion PropertyLog class
    }
}
