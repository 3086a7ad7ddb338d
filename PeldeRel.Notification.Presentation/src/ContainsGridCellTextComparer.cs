/*
 * Decides whether a grid cell's text contains the typed search text, regardless of case, but
 * refuses search text made only of digits unless it equals the cell text exactly. The grid-cell
 * overload converts the cell value to a string, passes it as both value and formatted value, and
 * scores a hit zero and a miss decimal.MaxValue. The string overload runs the exact check, then
 * the digit rule, then GotoStrategyHelper.SubstituteIgnoreCaseCharacters on both non-empty
 * strings, and finally an upper-cased substring test.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Linq;
using Torderel.Framework.Windows.Controls;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Internal comparer implementation searches the grid for containing searches, but not for purely numeric search texts.
    /// </summary>
    internal sealed class ContainsGridCellTextComparer : AbstractGridCellTextComparer
    {
        #region C`Tor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainsGridCellTextComparer"/> class.
        /// </summary>
        public ContainsGridCellTextComparer()
        {
            this.IgnoreHiddenColumn = false;
        }

        #endregion

        #region Comparing

        /// <summary>
        /// Compares the normalized value of the grid cell with the normalized search text and the normalized formatted value of the cell.
        /// </summary>
        /// <param name="normalizedValue">The normalized value of the grid cell.</param>
        /// <param name="normalizedFormattedValue">The normalized formatted value of the cell.</param>
        /// <param name="normalizedSearchText">The normalized searchText.</param>
        /// <returns>True if the value or formatted value contains the search text, otherwise false.</returns>
        public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
        {
            if (normalizedFormattedValue == normalizedSearchText)
                return true;

            char[] numbers = "0123456789".ToCharArray();
            // TrimStart removes every leading digit, so an all-digit text leaves an empty string:
            // "2021" is rejected here while "2021a" goes on. A cell "2021" still matches "2021"
            // through the exact check above, but "20" no longer finds it. Empty search text also
            // ends here, so it matches only empty cells.
            if (normalizedSearchText != null && string.IsNullOrEmpty(normalizedSearchText.TrimStart(numbers)))
                return false;

            if (!String.IsNullOrEmpty(normalizedFormattedValue))
                normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);

            if (!String.IsNullOrEmpty(normalizedSearchText))
                normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

            if (normalizedSearchText == null)
                return false;

            if (normalizedFormattedValue == null)
                return false;

            return normalizedFormattedValue.ToUpper(CultureInfo.CurrentCulture).Contains(normalizedSearchText.ToUpper(CultureInfo.CurrentCulture));
        }

		/// <summary>
		/// Compares a grid cell value with the search text.
		/// </summary>
		/// <param name="gridCell">The grid cell object.</param>
		/// <param name="searchText">The search text as string.</param>
		/// <returns>An instance of a 'GridCellTextComparerResult'.</returns>
		public override GridCellTextComparerResult Compare(GridCell gridCell, string searchText)
		{
			// A null cell value becomes an empty string and a null search text is passed on as
			// empty, so the string overload never sees null from this path.
			var gridCellValue = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;
			
			var compareResult = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);

			return new GridCellTextComparerResult(gridCell, searchText, compareResult ? decimal.Zero : decimal.MaxValue);
		}
		
		#endregion
    }
}
