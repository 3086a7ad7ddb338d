/*
 * IDmsNoteDialogStateHandler of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Keeps the note dialog's state, holding the note text twice: OriginalNoteText as given and
    /// ResultingNoteText as the result, beside mode, subject, number and a modify stamp.
    /// </summary>
    public interface IDmsNoteDialogStateHandler
    {
        string OriginalNoteText { get; set; }
        string ModifyStamp { get; set; }
        NoteDialogMode Mode { get; set; }
        string Subject { get; set; }
        string Number { get; set; }
        string ResultingNoteText { get; set; }
        void Reset();
    }
}
