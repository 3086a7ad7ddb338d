/*
 * Sorts grid cells by the first structured number found in their text: six digits, a dash, four
 * digits, a slash, three digits, a colon and two digits. The cell text is read through a reflected
 * Value property. Empty texts sort first, then texts without such a number. The rest are ordered
 * by the third group, then the fourth, the second and the first.
 */
#region Using Directives

using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    ///     Compares two specified strings (which contains numerics and alphanumerics) and return information about the comparison.
    /// </summary>
    internal sealed class LawfileNumberSortComparer : IComparer
    {
        #region Fields

        private static readonly Regex regularExpression = new Regex("([0-9]{6})-([0-9]{4})/([0-9]{3}):([0-9]{2})", RegexOptions.IgnoreCase);
        /// <summary>
        /// Cached from the first object compared and reused afterwards, so every object passed in
        /// must be of the type that declares this Value property. The value must also be a string
        /// or null for the casts below.
        /// </summary>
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
            
            if(string.IsNullOrEmpty(xValue) && string.IsNullOrEmpty(yValue))
                return 0;
            if(string.IsNullOrEmpty(xValue))
                return -1;
            if(string.IsNullOrEmpty(yValue))
                return 1;

            // The pattern is not anchored, so surrounding text is ignored and only the first match
            // counts. Two strings without a match compare equal whatever their text.
            var xMatch = regularExpression.Matches(xValue).Count > 0 ? regularExpression.Matches(xValue)[0] : null;
            var yMatch = regularExpression.Matches(yValue).Count > 0 ? regularExpression.Matches(yValue)[0] : null;
            
            if(xMatch == null && yMatch == null)
                return 0;
            if(xMatch == null)
                return -1;
            if(yMatch == null)
                return 1;

            // Each group holds only digits, at most six, so the conversion always succeeds. For
            // example, "999999-0001/010:05" sorts before "000001-0002/011:01" because 10 is less
            // than 11 in the third group, before the other groups are looked at.
            var comaprisonResult = CompareNumericParts(Convert.ToInt32(xMatch.Groups[3].Value), Convert.ToInt32(yMatch.Groups[3].Value));
            if (comaprisonResult == 0)
            {
                comaprisonResult = CompareNumericParts(Convert.ToInt32(xMatch.Groups[4].Value), Convert.ToInt32(yMatch.Groups[4].Value));
            }
            if (comaprisonResult == 0)
            {
                comaprisonResult = CompareNumericParts(Convert.ToInt32(xMatch.Groups[2].Value), Convert.ToInt32(yMatch.Groups[2].Value));
            }
            if (comaprisonResult == 0)
            {
                comaprisonResult = CompareNumericParts(Convert.ToInt32(xMatch.Groups[1].Value), Convert.ToInt32(yMatch.Groups[1].Value));
            }
            return comaprisonResult;
        }
        private PropertyInfo GetCellValuePropertyInfo(object cellObject)
        {
            return cellValue ?? (cellValue = cellObject.GetType().GetProperty("Value"));
        }

        private int CompareNumericParts(int xValue, int yValue)
        {
            if (xValue != yValue)
            {
                if (xValue > yValue)
                    return 1;
                
                return -1;
            }
            
            return 0;
        }

        #endregion
    }
}
