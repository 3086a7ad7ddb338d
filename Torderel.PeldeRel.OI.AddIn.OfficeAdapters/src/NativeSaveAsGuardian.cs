/*
 * Holds one process-wide static flag that tells whether a native save-as is running.
 * NativeSaveAsGuard instances write it, and other code reads it through IsInNativeSaveAs.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	internal static class NativeSaveAsGuardian
	{
		private static bool _isInNativeSaveAs = false;

		/// <summary>
		/// Gets a Value indicating to be in the active native save as-execution!
		/// </summary>
		internal static bool IsInNativeSaveAs => _isInNativeSaveAs;

		/// <summary>
		/// Sets the in native as flag.
		/// </summary>
		/// <param name="inNativeSaveAs">if set to <c>true</c> [in native save as].</param>
		/// <returns></returns>
		internal static bool SetInNativeAsFlag(bool inNativeSaveAs)
		{
			// The assignment expression yields the value it stored, so the method always returns
			// its argument.
			return _isInNativeSaveAs = inNativeSaveAs;
		}

		/// <summary>
		/// Gets the native save as guard.
		/// </summary>
		/// <returns></returns>
		internal static NativeSaveAsGuard GetNativeSaveAsGuard()
		{
			// Constructing the guard sets the flag at once, so callers should dispose the result,
			// for example with a using block.
			return new NativeSaveAsGuard();
		}
	}
}
