/*
 * Offers an IDisposable whose Dispose does nothing, for callers that must hand out something
 * disposable when no resource is held.
 */
using System;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	/// <summary>
	/// Simple default <see cref="IDisposable" />-implementation.
	/// </summary>
	internal sealed class PlaceboDisposable : IDisposable
	{
		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// Nothing TO DO (managed and unmanaged resources ARE NOT used/needed here)!
		}
	}
}
