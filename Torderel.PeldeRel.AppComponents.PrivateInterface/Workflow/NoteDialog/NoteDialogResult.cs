/*
 * The answer of the note dialog: the note was cancelled, or nothing is to be done with it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog
{
    public enum NoteDialogResult
    {
        Cancel,
        DoNothing,
        Save
    }
}
