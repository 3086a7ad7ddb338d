/*
 * Decides whether a grid cell's text equals the typed search text, regardless of case. The
 * grid-cell overload converts the cell value to a string and passes it as both value and formatted
 * value to the string overload. It scores an equal cell zero and any other cell decimal.MaxValue.
 * The string overload accepts an exact match first, then substitutes characters in both non-empty
 * strings through GotoStrategyHelper.SubstituteIgnoreCaseCharacters and compares the upper-cased
 * forms.
 */
#region Using Directives

using System;
using System.Globalization;
using Torderel.Framework.Windows.Controls;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Internal comparer implementation searches the grid for identical searches.
    /// </summary>
    internal sealed class IdenticalGridCellTextComparer : AbstractGridCellTextComparer
    {
        #region C`Tor

        /// <summary>
        /// Initializes a new instance of the <see cref="IdenticalGridCellTextComparer"/> class.
        /// </summary>
        public IdenticalGridCellTextComparer()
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
        /// <returns><br>True if the value or formatted value equals the search text, otherwise false.</br></returns>
        public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
        {
            // Two nulls or two empty strings are equal here, so an empty search text matches empty
            // cells only.
            if (normalizedFormattedValue == normalizedSearchText)
                return true;

            if (!String.IsNullOrEmpty(normalizedFormattedValue))
                normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);

            if (!String.IsNullOrEmpty(normalizedSearchText))
                normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

            if (normalizedFormattedValue == null)
                return false;

            // Whole-string equality after upper-casing with the current culture: "akte" equals
            // "AKTE", but "akt" does not match "akte". A null search text never matches a non-null
            // cell.
            return normalizedSearchText != null && normalizedFormattedValue.ToUpper(CultureInfo.CurrentCulture).Equals(normalizedSearchText.ToUpper(CultureInfo.CurrentCulture));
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
