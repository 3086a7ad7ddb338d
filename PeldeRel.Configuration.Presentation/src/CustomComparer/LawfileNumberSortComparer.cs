/*
 * Sorts grid rows by a file number of the form six digits, dash, four digits, slash, three digits,
 * colon, two digits, found anywhere in the row's Value text. Compare reads each object's Value
 * property through a PropertyInfo cached on first use. It sorts empty and non-matching texts
 * first. Matching numbers are ordered part by part through CompareNumericParts, in the order
 * third, fourth, second, first.
 */
namespace PeldeRel.Configuration.Presentation.CustomComparer
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Text.RegularExpressions;
	/// <summary>
	/// Comparer zum Sortieren der Zeilen eines Grids.
	/// </summary>
	internal sealed class LawfileNumberSortComparer : IComparer
	{
		#region members

		/// <summary>
		/// Filled from the first object passed in and reused for every later object, including the
		/// other argument, so all compared objects must expose this same property.
		/// </summary>
		private PropertyInfo cellValue;
		/// <summary>
		/// Groups 1 to 4 capture the 6-, 4-, 3- and 2-digit parts in the order they appear in the
		/// text.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex RegularExpression = new System.Text.RegularExpressions.Regex(@"([0-9]{6})-([0-9]{4})/([0-9]{3}):([0-9]{2})", RegexOptions.IgnoreCase);

		#endregion

		#region IComparer Members

		/// <summary>
		/// Vergleicht zwei Objekte anhand der Nummernanteile ihrer Aktennummern.
		/// 1. Vergleich des dritten Nummernanteils
		/// 2. Vergleich des vierten Nummernanteils
		/// 3. Vergleich des zweiten Nummernanteils
		/// 4. Vergleich des ersten Nummernanteils
		/// </summary>
		/// <param name="x">Objekt 1</param>
		/// <param name="y">Objekt 2</param>
		/// <returns></returns>
		public int Compare(object x, object y)
		{
			// Value must yield a string or null; any other type makes this cast throw.
			string xString = (string)GetCellValuePropertyInfo(x).GetValue(x, null);
			string yString = (string)GetCellValuePropertyInfo(y).GetValue(y, null);

			// Null or empty texts sort before all others, and two of them are equal.
			if (string.IsNullOrEmpty(xString) && string.IsNullOrEmpty(yString))
				return 0;

			if (string.IsNullOrEmpty(xString))
				return -1;
			if (string.IsNullOrEmpty(yString))
				return 1;

			// Only the first match in each text is used; Matches is run twice per text.
			Match xMatch = RegularExpression.Matches(xString).Count > 0 ? RegularExpression.Matches(xString)[0] : null;
			Match yMatch = RegularExpression.Matches(yString).Count > 0 ? RegularExpression.Matches(yString)[0] : null;

			if (xMatch == null && yMatch == null)
				return 0;

			// A text without a file number sorts before one with a number, and two such texts are
			// equal.
			if (xMatch == null)
				return -1;

			if (yMatch == null)
				return 1;

			int result;

			// Each part is parsed as an integer, so leading zeros carry no weight. Example:
			// "000123-0042/007:03" against "000099-0042/007:01" ties on part 3 (7 = 7) and then
			// returns 1 on part 4 (3 > 1), before parts 2 and 1 are looked at.
			result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[3].Value), Convert.ToInt32(yMatch.Groups[3].Value));
			if (result != 0)
			{
				return result;
			}

			result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[4].Value), Convert.ToInt32(yMatch.Groups[4].Value));
			if (result != 0)
			{
				return result;
			}

			result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[2].Value), Convert.ToInt32(yMatch.Groups[2].Value));
			if (result != 0)
			{
				return result;
			}

			result = CompareNumericParts(Convert.ToInt32(xMatch.Groups[1].Value), Convert.ToInt32(yMatch.Groups[1].Value));
			if (result != 0)
			{
				return result;
			}	

			return result;
		}

		/// <summary>
		/// Gets the value in the object.
		/// </summary>
		/// <param name="cellObject">An object for which want to know about the value.</param>
		/// <returns>Value in the object.</returns>
		private PropertyInfo GetCellValuePropertyInfo(object cellObject)
		{
			// Looks up the property named "Value" once, on the type of the first object seen, and
			// returns the cached PropertyInfo afterwards.
			return cellValue ?? (cellValue = cellObject.GetType().GetProperty("Value"));
		}

		/// <summary>
		/// Vergleicht Nummernanteile aus Aktennummern
		/// </summary>
		/// <param name="xValue">Nummernanteil 1</param>
		/// <param name="yValue">Nummernanteil 2</param>
		/// <returns></returns>
		private int CompareNumericParts(int xValue, int yValue)
		{
			// Returns only -1, 0 or 1, never a difference of the two values.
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
