/*
 * Decides whether a grid cell's text contains a search text, ignoring letter case, and accepts any
 * kind of search text. The cell overload turns the cell's Value into a string and hands it to the
 * string overload as both value and formatted value. It then wraps the outcome in a
 * GridCellTextComparerResult scored zero for a match and decimal.MaxValue otherwise. The string
 * overload first checks for plain equality. It then runs both sides through
 * GotoStrategyHelper.SubstituteIgnoreCaseCharacters and current-culture upper-casing before the
 * substring test. Unlike ContainsGridCellTextComparer, a search text made only of digits is not
 * rejected.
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
	internal sealed class ContainsAlphanumericGridCellTextComparer : AbstractGridCellTextComparer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ContainsAlphanumericGridCellTextComparer"/> class.
		/// </summary>
		/// <devdoc>
		/// <para>
		/// We need this behaviour as hide rows whose text doesn't match the display text.
		/// </para>
		/// </devdoc>
		public ContainsAlphanumericGridCellTextComparer()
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
			// Plain equality runs before any transformation, so two nulls, two empty strings or
			// two identical texts match at once.
			if (normalizedFormattedValue == normalizedSearchText)
			{
				return true;
			}

			// The substitution helper is called only for non-empty text; null and empty strings
			// pass through unchanged.
			if (!string.IsNullOrEmpty(normalizedFormattedValue))
				normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);
			if (!string.IsNullOrEmpty(normalizedSearchText))
				normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

			// A null on either side gives false. An empty search text is contained in every
			// string, so it matches any non-null cell value.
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
			// A null cell value becomes the empty string, so the string overload never receives
			// null from this path; the cell's FormattedValue is not read here.
			string gridCellValue = (gridCell.Value != null ? gridCell.Value.ToString() : string.Empty);
			bool isEqual = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);
			// The result keeps the caller's searchText, possibly null, although the comparison
			// used the empty string in its place.
			return new GridCellTextComparerResult(gridCell, searchText, isEqual ? decimal.Zero : decimal.MaxValue);
		}
		#endregion
	}
}
