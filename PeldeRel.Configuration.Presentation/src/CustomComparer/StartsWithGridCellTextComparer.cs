/*
 * Decides whether a grid cell's text starts with a search text, ignoring case, with a numeric
 * shortcut for all-digit cell texts. The cell overload turns the cell's Value into a string,
 * passes it as both value and formatted value, and scores the result zero on a match and
 * decimal.MaxValue otherwise. The string overload works in stages: exact equality first, then a
 * numeric equality check when the value is all digits. After that, both sides go through
 * GotoStrategyHelper.SubstituteIgnoreCaseCharacters before an ordinal, case-insensitive prefix
 * test. A search text rewritten in the numeric stage keeps its new form for the prefix test.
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
	internal sealed class StartsWithGridCellTextComparer : AbstractGridCellTextComparer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="StartsWithGridCellTextComparer"/> class.
		/// </summary>
		/// <devdoc>
		/// <para>
		/// We need this behaviour as hide rows whose text doesn't match the display text.
		/// </para>
		/// </devdoc>
		public StartsWithGridCellTextComparer()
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
		/// We need this to find the correct register in the folder searcher.
		/// </para>
		/// </devdoc>
		public override bool Compare(string normalizedValue, string normalizedFormattedValue, string normalizedSearchText)
		{
			// Plain equality handles null against null and identical texts before anything is
			// changed.
			if (normalizedFormattedValue == normalizedSearchText)
				return true;

			// An all-digit value, and also an empty one, leaves nothing after TrimStart and enters
			// the numeric branch.
			char[] digits = "0123456789".ToCharArray();
			if (normalizedFormattedValue != null && string.IsNullOrEmpty(normalizedFormattedValue.TrimStart(digits)))
			{
				// Besteht der Text nur aus Ziffern, wird der Suchtext numerisch verglichen
				long n;
				// Wurde der normalizedSearchText zum long konvertiert, ist er von numerischer Art => numeric search
				if (long.TryParse(normalizedSearchText, out n))
				{
					// Führende Nullen im normalizedSearchText entfernen ("000220" wird zu "220")
					normalizedSearchText = n.ToString(System.Globalization.CultureInfo.CurrentCulture);
				}
				// This checks only equality with the rewritten search text; a mismatch falls
				// through to the prefix test with the rewritten text. Example: value "220" and
				// search "0022" become "22" here, fail equality, and then match as a prefix below.
				if (normalizedFormattedValue == normalizedSearchText)
					return true;
			}

			// Substitution is skipped for null and empty strings.
			if (!string.IsNullOrEmpty(normalizedFormattedValue))
				normalizedFormattedValue = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedFormattedValue);
			if (!string.IsNullOrEmpty(normalizedSearchText))
				normalizedSearchText = GotoStrategyHelper.SubstituteIgnoreCaseCharacters(normalizedSearchText);

			// A null on either side gives false. An empty search text is a prefix of every string,
			// so it matches any non-null value.
			return (normalizedFormattedValue != null && normalizedSearchText != null && normalizedFormattedValue.StartsWith(normalizedSearchText, StringComparison.OrdinalIgnoreCase));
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
			// A null cell value becomes the empty string, so a null or empty search text matches
			// such a cell through the first equality check; FormattedValue is not read.
			string gridCellValue = (gridCell.Value != null ? gridCell.Value.ToString() : string.Empty);
			bool isEqual = Compare(gridCellValue, gridCellValue, searchText ?? string.Empty);
			// The result keeps the caller's searchText, possibly null, although the comparison
			// used the empty string in its place.
			return new GridCellTextComparerResult(gridCell, searchText, isEqual ? decimal.Zero : decimal.MaxValue);
		}
		#endregion
	}
}
