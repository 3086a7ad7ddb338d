/*
 * IDmsNoteDialogService of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts
{
    /// <summary>
    /// Init takes bemerkung, a time stamp and a NoteDialogMode, and returns a bool. The setters
    /// fill in the texts, and ShowNotiz returns Cancel, DoNothing or Save.
    /// </summary>
    public interface IDmsNoteDialogService
    {
        string NoteText { get; }
        NoteDialogResult DialogResult { get; }
        bool Init(string bemerkung, string dateTimeStamp, NoteDialogMode mode);
        void SetTitle(string title);
        void SetBetreff(string subject);
        void SetDokNr(string documentNumber);
        void SetNotizText(string noteText);
        NoteDialogResult ShowNotiz(bool show);
        void CloseNotiz();
    }
}
