/*
 * Sorts grid cells, read through a reflected Value property, so that whole numbers come first in
 * numeric order and all other texts follow in ordinal order ignoring case.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Collections;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    ///     Compares two specified strings (which contains numerics and alphanumerics) and return information about the comparison.
    /// </summary>
    internal sealed class NumericAndAlphanumericSortComparer : IComparer
    {
        #region Fields

        private PropertyInfo cellValue;

        #endregion

        #region IComparerImplementation

        /// <summary>
        /// Compares two specified strings (which contains numerics and alphanumerics) and return information about the comparison.
        /// </summary>
        /// <param name="x">First instance of GridCell to compare.</param>
        /// <param name="y">Second instance of GridCell to compare.</param>
        /// <returns>Information about the comparison.</returns>
        public int Compare(object x, object y)
        {
            var xValue = (string)GetCellValuePropertyInfo(x).GetValue(x, null);
            var yValue = (string)GetCellValuePropertyInfo(y).GetValue(y, null);

            int intX;
            int intY;

            // Null, empty and values outside the int range fail to parse and are sorted as text.
            // When both parse, "9" sorts before "10", which plain text order would reverse.
            var xIsNumeric = int.TryParse(xValue, out intX);
            var yIsNumeric = int.TryParse(yValue, out intY);

            if (xIsNumeric && yIsNumeric)
                return intX.CompareTo(intY);
            if (xIsNumeric)
                return -1;
            if (yIsNumeric)
                return 1;

            // Ordinal comparison ignoring case, so "Akte" and "akte" are equal; a null value sorts
            // before any text.
            return String.Compare(xValue, yValue, StringComparison.OrdinalIgnoreCase);
        }
        private PropertyInfo GetCellValuePropertyInfo(object cellObject)
        {
            return cellValue ?? (cellValue = cellObject.GetType().GetProperty("Value"));
        }

        #endregion
    }
}
