/*
 * Outcome of the index and settings dialogs; None is the default value zero, Ok is returned when
 * changes are taken over, and Cancel when they are not.
 */
namespace PeldeRel.PlugIn.Dibu
{
	public enum DibuDialogResult
	{
		None,
		Ok,
		Cancel
	}
}
