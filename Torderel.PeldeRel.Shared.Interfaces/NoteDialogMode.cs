/*
 * How the note dialog of the app components opens a note: None until a caller sets a mode, then
 * ModifyExisting to edit the note handed in.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum NoteDialogMode
    {
        None = 0,
        ModifyExisting = 1
    }
}
