/*
 * Marks a span of code as a native save-as: construction sets the shared flag in
 * NativeSaveAsGuardian and Dispose clears it, so a using block bounds the span.
 */
using System;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	internal sealed class NativeSaveAsGuard : IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NativeSaveAsGuard"/> class.
		/// </summary>
		internal NativeSaveAsGuard()
		{
			NativeSaveAsGuardian.SetInNativeAsFlag(true);
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Writes false rather than the earlier value, so the flag reads false after any guard
			// is disposed, even while another guard is still alive.
			NativeSaveAsGuardian.SetInNativeAsFlag(false);
		}
	}
}
