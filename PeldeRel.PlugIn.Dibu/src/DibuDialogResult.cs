/*
 * Outcome of the index and settings dialogs; None is the default value zero, Ok is returned when
 * changes are taken over, Cancel when they are not, and Abort when no dialog could be shown.
 */
namespace PeldeRel.PlugIn.Dibu
{
	public enum DibuDialogResult
	{
		None,
		Ok,
		Cancel,
		Abort
	}
}
