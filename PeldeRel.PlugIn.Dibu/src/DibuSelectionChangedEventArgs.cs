/*
 * Event data for SelectionChanged carrying the selected record's index data, which may be null.
 */
using System;

namespace PeldeRel.PlugIn.Dibu
{
	public class DibuSelectionChangedEventArgs : EventArgs
	{
		public DibuSelectionChangedEventArgs(DibuIndexData data)
		{
			Data = data;
		}

		public DibuIndexData Data { get; private set; }

		/// <summary>
		/// Gives a short text such as "Id=4711", using "&lt;null&gt;" for a missing record or id.
		/// </summary>
		public override string ToString()
		{
			if (Data == null)
			{
				return "<null>";
			}

			return "Id=" + (Data.Id ?? "<null>");
		}
	}
}
