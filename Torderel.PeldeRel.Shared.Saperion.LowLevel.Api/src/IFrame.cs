/*
 * Read-only contract for a frame's integer Type and its Text.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	public interface IFrame
	{
		int Type
		{
			get;
		}

		string Text
		{
			get;
		}
	}
}
