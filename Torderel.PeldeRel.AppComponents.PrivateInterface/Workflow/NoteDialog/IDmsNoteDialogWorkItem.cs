/*
 * IDmsNoteDialogWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog
{
    /// <summary>
    /// Mirrors IDmsNoteDialogService with English names: SetSubject, SetNumber and SetNoteText
    /// match SetBetreff, SetDokNr and SetNotizText, and GetNoteText replaces the NoteText property.
    /// </summary>
    public interface IDmsNoteDialogWorkItem : IDmsMicropartWorkItem
    {
        /// <summary>
        /// Unlike Init on the note dialog service, this one returns nothing.
        /// </summary>
        void Init(string bemerkung, string modifyStamp, NoteDialogMode mode);
        void SetTitle(string title);
        void SetSubject(string subject);
        void SetNumber(string number);
        void SetNoteText(string noteText);
        NoteDialogResult ShowNoteDialog(bool visible);
        string GetNoteText();
    }
}
