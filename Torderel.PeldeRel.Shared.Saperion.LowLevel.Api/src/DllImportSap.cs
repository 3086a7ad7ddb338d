/*
 * Declares one native entry point that takes three Unicode StringBuilder buffers and returns a
 * bool.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	using System.Runtime.InteropServices;
	using System.Text;

	internal static class DllImportSap
	{
		[DllImport("TORDEREL.DMS.UserHandler.dll",EntryPoint = "A",CharSet = CharSet.Unicode)]
		public static extern bool A( StringBuilder enginepwd, StringBuilder pwd, StringBuilder name );
	}
}
