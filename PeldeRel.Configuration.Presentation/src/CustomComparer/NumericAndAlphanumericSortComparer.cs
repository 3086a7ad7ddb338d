/*
 * Sorts grid rows by their Value text. Integers come first in numeric order, and every other text
 * follows in ordinal order, ignoring case. The property is looked up once by reflection and
 * cached.
 */
namespace PeldeRel.Configuration.Presentation.CustomComparer
{
	using System;
	using System.Collections;
	using System.Reflection;
	/// <summary>
	/// Comparer zum Sortieren der Zeilen eines Grids.
	/// </summary>
	internal sealed class NumericAndAlphanumericSortComparer : IComparer
	{
		#region members

		/// <summary>
		/// Taken from the first object compared and reused for all later objects.
		/// </summary>
		private PropertyInfo cellValue;
		
		#endregion

		#region IComparer Members

		/// <summary>
		/// Compares two objects: numeric values come first in numeric order, all others follow ordinally ignoring case.
		/// </summary>
		/// <param name="x">An object.</param>
		/// <param name="y">A second object.</param>
		/// <returns>An integral value that indicates the relationship between two objects.</returns>
		public int Compare(object x, object y)
		{
			string xString = (string)GetCellValuePropertyInfo(x).GetValue(x, null);
			string yString = (string)GetCellValuePropertyInfo(y).GetValue(y, null);

			int xInt = 0;
			int yInt;
			// Null or non-integer text fails TryParse. So "9" sorts before "10", and both sort
			// before "abc".
			bool xIsInt = int.TryParse(xString, out xInt);
			bool yIsInt = int.TryParse(yString, out yInt);

			if (xIsInt && yIsInt) 
				return xInt.CompareTo(yInt);

			if (xIsInt) 
				return -1;
			if (yIsInt) 
				return 1; 
			
			// Both texts are non-numeric here; string.Compare puts null before any string.
			return string.Compare(xString, yString, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Gets the value in the object.
		/// </summary>
		/// <param name="cellObject">An object for which want to know about the value.</param>
		/// <returns>Value in the object.</returns>
		private PropertyInfo GetCellValuePropertyInfo(object cellObject)
		{
			return cellValue ?? (cellValue = cellObject.GetType().GetProperty("Value"));
		}

		#endregion
	}
}
