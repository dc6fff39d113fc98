/*
 * Declares what a data-bound input control exposes: bound type and property, a value with change
 * event, labels, validity, errors and a reset, plus a filter-string variant.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using BrideLor.UI.Controls;

namespace BrideLor.UI.Controls
{
    public interface IDataBindingControl
    {
        event EventHandler ValueChanged;
        Type BoundType { get; set; }
        string BoundProperty { get; set; }
        bool IsValid { get; }
        object Value { get; set; }
        string DisplayName { get; set; }
        string Description { get; set; }
        bool Mandatory { get; set; }
        bool ReadOnly { get; set; }
        /// <summary>
        /// ReadOnly(true) shows PropertyLabel as read-only in designers and property grids despite
        /// its setter.
        /// </summary>
        [ReadOnly(true)]
        PropertyLabel PropertyLabel { get; set; }
        ErrorProvider ErrorProvider { get; }
        void resetProperties();
    }

    public interface IDataBindingControlWithFilter : IDataBindingControl
    {
        string[] Filter { get; set; }
    }
}
