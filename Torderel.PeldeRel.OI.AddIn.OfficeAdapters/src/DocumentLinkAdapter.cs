/*
 * Wraps a late-bound Excel hyperlink object, held as dynamic, for the document-link interface. The
 * constructor rejects null. DisplayName, Address, ToolTipText, Modified and WorkSheetName are
 * plain stored values that nothing here reads from or writes to the native hyperlink, so callers
 * fill them in and interpret them. Dispose releases the COM wrapper of the hyperlink once.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

using System;
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	/// <summary>
	/// https://msdn.microsoft.com/en-us/library/bb242340.aspx
	/// </summary>
	internal sealed class DocumentLinkAdapter : AdapterBase, IOfficeDocumentLinkAdapter, IDisposable
	{
		internal DocumentLinkAdapter(dynamic hyperLink)
		{
			// The comparison is bound at run time because hyperLink is dynamic.
			if (hyperLink == null)
			{
				throw new ArgumentNullException("hyperLink", "NO native hyperlink given!");
			}

			// Native document-link from excel-sheet!
			this.NativeHyperLink = hyperLink;
		}

		/// <summary>
		/// <see cref="IOfficeDocumentLinkAdapter"/>
		/// </summary>
		public string DisplayName
		{
			get;
			set;
		}

		/// <summary>
		/// <see cref="IOfficeDocumentLinkAdapter"/>
		/// </summary>
		public string Address
		{
			get;
			set;
		}

		/// <summary>
		/// <see cref="IOfficeDocumentLinkAdapter"/>
		/// </summary>
		public string ToolTipText
		{
			get;
			set;
		}

		/// <summary>
		/// <see cref="IOfficeDocumentLinkAdapter"/>
		/// </summary>
		public bool Modified
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the work sheet!
		/// </summary>
		/// <remarks>
		/// QUERY WHY NOT USE <see cref="AdapterBase.Worksheet"/>!!!
		/// BECAUSE BASE-IMPLEMENT IS HANDLE TO <see cref="WorkSheetAdapter"/>! BUT THIS PROPERTY IS USED TO STORE THE IMPORTANT WORKSHEET-NAME OF THE HYPERLINK!
		/// </remarks>
		public string WorkSheetName
		{
			get;
			set;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		internal dynamic NativeHyperLink
		{
			get;
			private set;
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only a COM object is released and cleared. Setting it to null afterwards makes a
				// second Dispose skip the release.
				if (this.NativeHyperLink != null && Marshal.IsComObject(this.NativeHyperLink))
				{
					Marshal.ReleaseComObject(this.NativeHyperLink);

					this.NativeHyperLink = null;
				}
			}
		}
	}
}
