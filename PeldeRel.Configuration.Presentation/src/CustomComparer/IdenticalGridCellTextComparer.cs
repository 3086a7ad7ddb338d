/*
 * Decides whether a grid cell's text equals a search text as a whole, ignoring letter case. The
 * cell overload converts the cell's Value to a string and calls the string overload with it as
 * both value and formatted value. It then builds a GridCellTextComparerResult scored zero on a
 * match and decimal.MaxValue otherwise. The string overload first tries plain equality. It then
 * passes both non-empty sides through GotoStrategyHelper.SubstituteIgnoreCaseCharacters,
 * upper-cases them with the current culture and compares them whole, so a partial overlap never
 * counts.
 */
namespace PeldeRel.Configuration.Presentation.CustomComparer
{
	using System;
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
	internal sealed class IdenticalGridCellTextComparer : AbstractGridCellTextComparer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="IdenticalGridCellTextComparer"/> class.
		/// </summary>
		/// <devdoc>
		/// <para>
		/// We need this behaviour as hide rows whose text doesn't match the display text.
		/// </para>
		/// </devdoc>
		public IdenticalGridCellTextComparer()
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
			// Plain equality covers null against null and identical texts before any
			// transformation.
			if (normalizedFormattedValue == normalizedSearchText)
				return true;

			// Substitution is skipped for null and empty strings, which keep their original value.
			if (!string.IsNullOrEmpty(normalizedFormattedValue))
				normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);
			if (!string.IsNullOrEmpty(normalizedSearchText))
				normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

			// Either side being null gives false. Otherwise both substituted texts are upper-cased
			// with the current culture, so texts that differ only in letter case after
			// substitution compare equal.
			return (normalizedFormattedValue != null && normalizedSearchText != null 
							&& normalizedFormattedValue.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Equals(normalizedSearchText.ToUpper(System.Globalization.CultureInfo.CurrentCulture)));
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
			// A null cell value becomes the empty string; the cell's FormattedValue is not read.
			string gridCellValue = (gridCell.Value != null ? gridCell.Value.ToString() : string.Empty);
			bool isEqual = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);
			// The original searchText, possibly null, goes into the result, although the
			// comparison used the empty string for null.
			return new GridCellTextComparerResult(gridCell, searchText, isEqual ? decimal.Zero : decimal.MaxValue);
		}
		#endregion
	}
}
