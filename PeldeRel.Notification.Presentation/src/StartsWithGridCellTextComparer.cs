/*
 * Decides whether a grid cell's text begins with the typed search text, ignoring case. The
 * grid-cell overload converts the cell value to a string, passes it as both value and formatted
 * value, and scores a hit zero and a miss decimal.MaxValue. The string overload accepts an exact
 * match, then normalizes numeric search text when the cell is all digits. It then substitutes
 * characters in both non-empty strings through GotoStrategyHelper.SubstituteIgnoreCaseCharacters
 * and tests the prefix.
 */
#region Using Directives

using System;
using System.Globalization;
using Torderel.Framework.Windows.Controls;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Internal comparer implementation searches the grid for starting searches.
    /// </summary>
    internal sealed class StartsWithGridCellTextComparer : AbstractGridCellTextComparer
    {
        #region C`Tor

        /// <summary>
        /// Initializes a new instance of the <see cref="StartsWithGridCellTextComparer"/> class.
        /// </summary>
        public StartsWithGridCellTextComparer()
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
        /// <returns>True if the value or formatted value beginning with search text, otherwise false</returns>
        public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
        {
            if (normalizedFormattedValue == normalizedSearchText)
                return true;

            char[] numbers = "0123456789".ToCharArray();
            // Entered when the cell text is only digits, and also when it is empty, since trimming
            // leaves nothing in both cases.
            if (normalizedFormattedValue != null && string.IsNullOrEmpty(normalizedFormattedValue.TrimStart(numbers)))
            {
                long searchValue;
                if (long.TryParse(normalizedSearchText, out searchValue))
                {
                    // Reformatting drops leading zeros, so search "0042" becomes "42" and matches
                    // cell "42" exactly. The new text also feeds the prefix test below, so "0042"
                    // finds cell "4200" too.
                    normalizedSearchText = searchValue.ToString(CultureInfo.CurrentCulture);
                }

                if (normalizedFormattedValue == normalizedSearchText)
                    return true;
            }

            if (!String.IsNullOrEmpty(normalizedFormattedValue))
                normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);

            if (!String.IsNullOrEmpty(normalizedSearchText))
                normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

            if (normalizedFormattedValue == null)
                return false;

            // Ordinal prefix test ignoring case, so "Bes" finds "bescheid". An empty search text
            // is a prefix of every cell and matches all of them.
            return normalizedSearchText != null && normalizedFormattedValue.StartsWith(normalizedSearchText, StringComparison.OrdinalIgnoreCase);
        }

		/// <summary>
		/// Compares a grid cell value with the search text.
		/// </summary>
		/// <param name="gridCell">The grid cell object.</param>
		/// <param name="searchText">The search text as string.</param>
		/// <returns>An instance of a 'GridCellTextComparerResult'.</returns>
		public override GridCellTextComparerResult Compare(GridCell gridCell, string searchText)
		{
			var gridCellValue = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;

			var compareResult = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);
			return new GridCellTextComparerResult(gridCell, searchText, compareResult ? decimal.Zero : decimal.MaxValue);
		}
		
		#endregion
    }
}
