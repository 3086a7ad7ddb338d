/*
 * Decides whether a grid cell's text contains a search text, ignoring letter case, but refuses
 * search texts made only of digits. The cell overload converts the cell's Value to a string and
 * passes it to the string overload as both value and formatted value. It reports the outcome as a
 * GridCellTextComparerResult scored zero on a match and decimal.MaxValue otherwise. The string
 * overload runs in a fixed order: exact equality, the digits-only rejection,
 * GotoStrategyHelper.SubstituteIgnoreCaseCharacters on both sides, and finally a current-culture
 * upper-cased substring test.
 */
namespace PeldeRel.Configuration.Presentation.CustomComparer
{
	using System;
	using System.Linq;
	using System.Windows.Forms;

	using Torderel.Framework;
	using Torderel.Framework.ObjectBuilder;
	using Torderel.Framework.WorkItemModel;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.Windows.Controls.ComplexControls;
	using Torderel.Framework.Windows.Controls.ExtenderProviders;
	using Torderel.Framework.Windows.Controls.ExtendedControls;
	using Torderel.Framework.Windows.Forms;

	using Torderel.PeldeRel.AppComponents.Interfaces;

	/// <summary>
	/// A string comparer to find out if a string normalizedValue should be marked
	/// as found by string normalizedSearchText.
	/// </summary>
	/// <devdoc>
	/// <para>
	/// This class uses the <see cref="GridCell.FormattedValue"/> and the <see cref="GridCell.Value"/> of
	/// <see cref="GridCell"/> as usually available through <see cref="VirtualGrid.SelectedCell"/>.
	/// </para>
	/// </devdoc>
	internal sealed class ContainsGridCellTextComparer : AbstractGridCellTextComparer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ContainsGridCellTextComparer"/> class.
		/// </summary>
		/// <devdoc>
		/// <para>
		/// We need this behaviour as hide rows whose text doesn't match the display text.
		/// </para>
		/// </devdoc>
		public ContainsGridCellTextComparer()
		{
			this.IgnoreHiddenColumn = false;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Determines whether <paramref name="normalizedValue"/> and <paramref name="normalizedSearchText"/> are equal.
		/// </summary>
		/// <param name="normalizedValue">The value which contains the actual text to look for.</param>
		/// <param name="normalizedFormattedValue">>The formatted value which contains the actual text to look for.</param>
		/// <param name="normalizedSearchText">The searchText.</param>
		/// <returns>
		/// <c>True</c> if <paramref name="normalizedValue"/> and <paramref name="normalizedSearchText"/> are equal; otherwise false.
		/// </returns>
		/// <devdoc>
		/// <para>
		/// We need this behaviour as hide rows whose FormattedText doesn't match the display text.
		/// </para>
		/// </devdoc>
		public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
		{
			// Exact equality is checked before the digit rule, so a digits-only search text still
			// matches a cell holding exactly that text.
			if (normalizedFormattedValue == normalizedSearchText)
			{
				return true;
			}

			// TrimStart with this digit set leaves an empty string exactly when the search text
			// holds nothing but 0 to 9. So "0042" returns false here even for a cell showing "Nr
			// 0042". An empty search text also trims to empty and is rejected, unless the value
			// was empty too and already matched above.
			char[] digits = "0123456789".ToCharArray();
			// Ein Suchtext, der nur aus Ziffern besteht, wird nicht gefunden
			if (normalizedSearchText != null && string.IsNullOrEmpty(normalizedSearchText.TrimStart(digits)))
				return false;

			// The substitution helper is called only for non-empty text; null and empty strings
			// stay as they are.
			if (!string.IsNullOrEmpty(normalizedFormattedValue))
				normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);
			if (!string.IsNullOrEmpty(normalizedSearchText))
				normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);


			// A null on either side gives false; otherwise both sides are upper-cased with the
			// current culture and the value must contain the search text.
			return (normalizedSearchText != null &&
							   normalizedFormattedValue != null &&
							   normalizedFormattedValue.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Contains(normalizedSearchText.ToUpper(System.Globalization.CultureInfo.CurrentCulture)));
		}

		/// <summary>
		/// Determines whether value of <paramref name="gridCell"/> and <paramref name="searchText"/> are equal.
		/// </summary>
		/// <param name="gridCell">The gridCell.</param>
		/// <param name="searchText">The searchText.</param>
		/// <returns>
		/// A result indicating the gridCell, the searchText and the result.
		/// </returns>
		/// <devdoc>
		/// The value of <paramref name="gridCell"/> is normalized before, in order to produce true even if one has a different case then the other.
		/// </devdoc>
		public override GridCellTextComparerResult Compare(GridCell gridCell, string searchText)
		{
			// A null cell value becomes the empty string, and the cell's FormattedValue is not
			// consulted on this path.
			string gridCellValue = (gridCell.Value != null ? gridCell.Value.ToString() : string.Empty);
			bool isEqual = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);
			// The result records the caller's original searchText, which may be null, while the
			// comparison used the empty string instead.
			return new GridCellTextComparerResult(gridCell, searchText, isEqual ? decimal.Zero : decimal.MaxValue);
		}
		#endregion
	}
}
