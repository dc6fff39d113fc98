using System;
using System.Data;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGridOld.Sorting
{
    /// <summary>
    /// GroupGridViewRow can be grouped in GroupGridViewRowGroups <b>inside</b> the GroupGridView.DataSource
    /// </summary>
    /// <remarks>for performance reasons, and because the framework requires the inner DataTable SortCompare() method to do the job.
    /// It must be sorted external to it self.</remarks>
    internal interface IGroupGridViewRowGroup : IComparable, ICloneable
    {
        /// <summary>
        /// Returns the group text. the group.Text needs the current DataSource count.
        /// </summary>
        /// <param name="filteredRowsCount"></param>
        /// <returns></returns>
        string GetText(int filteredRowsCount);
        /// <summary>
        /// Gets the value of the group. For instance, if the order_amount column
        /// has been grouped in 1-9, 10-99 and 100-999 dollars, the group value
        /// could be 1, 10 and 100.
        /// </summary>
        object Value{get; set;}

        /// <summary>
        /// Determines whether the group matches the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the group matches the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool MatchesValue(object value);

        /// <summary>
        /// Tells whether the group was expanded or not.
        /// </summary>
        bool Collapsed { get; set; }

        /// <summary>
        /// Gets the underlying column to which the group was mapped when it was created.
        /// </summary>
        DataGridViewColumn Column {get; set;}

        /// <summary>
        /// Gets the number of items the group will contain during rendering.
        /// </summary>
        /// <value>The group's item count.</value>
        int ItemCount { get; set; }

        /// <summary>
        /// Gets the height of the group.
        /// </summary>
        int Height { get; set; }
    }
}
