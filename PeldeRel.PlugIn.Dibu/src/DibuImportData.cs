/*
 * One import item: a single index record plus any number of files, handed to ImportDocuments.
 */
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;

namespace PeldeRel.PlugIn.Dibu
{
	public sealed class DibuImportData
	{
		#region Attributes

		/// <summary>
		/// The record is created with the item and never replaced, so callers fill its properties
		/// in place.
		/// </summary>
		public DibuIndexData IndexData
		{
			get
			{
				return indexData;
			}
		}

		public IEnumerable<DibuFileInfo> Files
		{
			get
			{
				return files;
			}
		}

		#endregion

		/// <summary>
		/// Files are kept in insertion order, and the same instance can be added twice.
		/// </summary>
		public void AddFile(DibuFileInfo dibuFileInfo)
		{
			Guard.ArgumentNotNull(dibuFileInfo, "dibuFileInfo");

			files.Add(dibuFileInfo);
		}

		#region Member Attributes

		private readonly IList<DibuFileInfo> files = new List<DibuFileInfo>();
		private readonly DibuIndexData indexData = new DibuIndexData();
		#endregion
	}
}
