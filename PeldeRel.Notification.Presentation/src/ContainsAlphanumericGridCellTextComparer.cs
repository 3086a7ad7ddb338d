/*
 * Decides whether a grid cell's text contains the typed search text, regardless of case. The
 * grid-cell overload turns the cell value into a string and hands it to the string overload as
 * both the value and the formatted value. It wraps the outcome in a GridCellTextComparerResult
 * scored zero for a hit and decimal.MaxValue for a miss. The string overload accepts an exact
 * match first, then runs both strings through GotoStrategyHelper.SubstituteIgnoreCaseCharacters
 * and tests for an upper-cased substring; unlike ContainsGridCellTextComparer, it also accepts
 * search text made only of digits.
 */
#region Using Directives

using Torderel.Framework.Windows.Controls;
using System;
using System.Globalization;
using System.Linq;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Searches the grid for containing searches.
    /// </summary>
    internal sealed class ContainsAlphanumericGridCellTextComparer : AbstractGridCellTextComparer
    {
        #region C`Tor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainsAlphanumericGridCellTextComparer"/> class.
        /// </summary>
        public ContainsAlphanumericGridCellTextComparer()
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
        /// <returns><br>True if the value or formatted value contains the search text, otherwise false.</br></returns>
        public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
        {
            // Checked before any substitution, so two nulls or two empty strings match here. Only
            // the formatted value is ever read; the normalized value parameter is not used.
            if (normalizedFormattedValue == normalizedSearchText)
                return true;

            if (!String.IsNullOrEmpty(normalizedFormattedValue))
                normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);

            if (!String.IsNullOrEmpty(normalizedSearchText))
                normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

            if (normalizedSearchText == null)
                return false;

            if (normalizedFormattedValue == null)
                return false;

            // Both sides are upper-cased with the current culture and then tested with an ordinal
            // Contains, so cell "Bescheid" and search "heid" give "BESCHEID" containing "HEID". An
            // empty search text is contained in every cell and therefore matches all of them.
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
            var gridCellValue = gridCell.Value != null ? gridCell.Value.ToString() : string.Empty;

            var compareResult = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);
            return new GridCellTextComparerResult(gridCell, searchText, compareResult ? decimal.Zero : decimal.MaxValue);
        }

        #endregion
    }
}
