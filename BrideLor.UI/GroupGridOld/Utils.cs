/*
 * Reads property attributes with fallbacks for when an attribute is absent, and searches named
 * properties of an object for a substring. Each lookup reads only attributes declared directly on
 * the property, not inherited ones, and uses the first one found.
 */
using System;
using System.Reflection;
using BrideLor.UI.GroupGridOld.ComponentModel;


namespace BrideLor.UI.GroupGridOld
{
    internal static class Utils
    {
        #region Getting Attributes

        /// <summary>
        /// Falls back to the property name, so a header is never empty because an attribute is
        /// missing.
        /// </summary>
        internal static string GetDisplayNameAttribute(PropertyInfo propertyInfo)
        {
            
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);
            if (attributes == null || attributes.Length == 0)
                return propertyInfo.Name;
            return ((System.ComponentModel.DisplayNameAttribute)attributes.GetValue(0)).DisplayName;
        }

        /// <summary>
        /// A missing attribute yields a new default instance, so callers never receive null.
        /// </summary>
        internal static DataGridViewColumnAttribute GetPropertyDataGridViewColumnAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(DataGridViewColumnAttribute), false);
            if (attributes == null || attributes.Length == 0)
                return new DataGridViewColumnAttribute();
            return (DataGridViewColumnAttribute)attributes.GetValue(0);
        }

        /// <summary>
        /// Falls back to the property name rather than an empty string, so such columns show their
        /// name as the tooltip.
        /// </summary>
        internal static string GetDescriptionAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes == null || attributes.Length == 0)
                return propertyInfo.Name;
            return ((System.ComponentModel.DescriptionAttribute)attributes.GetValue(0)).Description;
        }

        internal static bool GetBrowsableAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false);
            if (attributes == null || attributes.Length == 0)
                return true;
            return ((System.ComponentModel.BrowsableAttribute)attributes.GetValue(0)).Browsable;
        }

        #endregion Getting Attributes

        internal static object GetValue(PropertyInfo propertyInfo, object item)
        {
            return propertyInfo.GetValue(item, null);
        }

        /// <summary>
        /// Case-sensitive substring search: with search properties {"Nom"} and Nom = "Dupont",
        /// "pon" matches but "PON" does not. Properties missing on the runtime type and null values
        /// are skipped, and an empty search list gives false for a non-null object.
        /// </summary>
        internal static bool ObjectContainsString(object obj, string[] searchProperties, string matchString)
        {
            if (obj != null)
            {
                foreach (string prop in searchProperties)
                {
                    PropertyInfo pInfo = obj.GetType().GetProperty(prop);
                    if (pInfo != null)
                    {
                        object val = GetValue(pInfo, obj);
                        if (val != null)
                        {
                            string stringval = Convert.ToString(val);
                            if (stringval.Contains(matchString))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            else
            {
                // A null object counts as a match, so null items are never filtered out.
                return true;
            }
        }

    }

    class GroupGridEditableColumn
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
