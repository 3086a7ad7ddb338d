/*
 * Exposes a top-level window's caption and handle, read-only, from a late-bound COM object.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	public class TopLevelWindows:LateBoundComObject,ITopLevelWindows
	{
		public TopLevelWindows( object o )
			: base( o )
		{
		}

		#region ITopLevelWindows Members

		public string Caption
		{
			get {
				return (string) this["Caption"];
			}
		}

		public long HWnd
		{
			get {
				// Reads the lowercase "hWnd" member; unboxing needs a boxed long, so a boxed int
				// throws.
				return (long) this["hWnd"];
			}
		}

		#endregion

		#region Dynamically create API object

		public static object CreateObject( object o )
		{
			if( o == null ) {
				return null;
			}
			return new TopLevelWindows( o );
		}

		#endregion
	}
}
