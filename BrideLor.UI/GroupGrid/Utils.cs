/*
 * Reflection helpers for grid columns. Each attribute reader looks only at attributes declared on
 * the property itself, takes the first one found, and falls back to a default when there is none.
 * ObjectContainsString tests an object's named properties for a piece of text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace BrideLor.UI.GroupGrid
{
    internal static class Utils
    {
        internal static string GetDisplayNameAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(DisplayNameAttribute), false);
            // Without a DisplayName attribute, the property name itself is used.
            if (attributes == null || attributes.Length == 0)
                return propertyInfo.Name;
            else
                return ((System.ComponentModel.DisplayNameAttribute)attributes.GetValue(0)).DisplayName;
        }

        internal static GroupGrid.ComponentModel.DataGridViewColumnAttribute GetPropertyDataGridViewColumnAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(GroupGrid.ComponentModel.DataGridViewColumnAttribute), false);
            // A property without the column attribute gets a fresh attribute with its default
            // settings rather than null.
            if (attributes == null || attributes.Length == 0)
                return new BrideLor.UI.GroupGrid.ComponentModel.DataGridViewColumnAttribute();
            else
                return (BrideLor.UI.GroupGrid.ComponentModel.DataGridViewColumnAttribute)attributes.GetValue(0);
        }

        internal static string GetDescriptionAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // As with the display name, a missing Description falls back to the property name.
            if (attributes == null || attributes.Length == 0)
                return propertyInfo.Name;
            else
                return ((System.ComponentModel.DescriptionAttribute)attributes.GetValue(0)).Description;
        }

        internal static bool GetBrowsableAttribute(PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), false);
            // Properties with no Browsable attribute count as browsable.
            if (attributes == null || attributes.Length == 0)
                return true;
            else
                return ((System.ComponentModel.BrowsableAttribute)attributes.GetValue(0)).Browsable;
        }

        internal static object GetValue(PropertyInfo propertyInfo, object item)
        {
            return propertyInfo.GetValue(item, null);
        }


        internal static bool ObjectContainsString(object obj, string[] searchProperties, string matchString)
        {
            // A null object counts as a match, so a search never filters it out.
            if (obj != null)
            {
                foreach (string s in searchProperties)
                {
                    // Names that are not properties of the object's type are skipped, and so are
                    // null values. The search stops at the first hit and is case-sensitive: "ar"
                    // is found in "Mark" but not in "ARC".
                    PropertyInfo p = obj.GetType().GetProperty(s);
                    if (p != null)
                    {
                        object val = Utils.GetValue(p, obj);
                        if (val != null)
                        {
                            string sVal = Convert.ToString(val);
                            if (sVal.Contains(matchString))
                                return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
