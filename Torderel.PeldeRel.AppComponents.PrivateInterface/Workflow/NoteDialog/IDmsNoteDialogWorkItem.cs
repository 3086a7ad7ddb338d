/*
 * IDmsNoteDialogWorkItem of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Resources;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.NoteDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog
{
    public interface IDmsNoteDialogWorkItem : IDmsMicropartWorkItem
    {
        void Init(string bemerkung, string modifyStamp, NoteDialogMode mode);
        void SetTitle(string title);
        void SetSubject(string subject);
        void SetNumber(string number);
        void SetNoteText(string noteText);
        NoteDialogResult ShowNoteDialog(bool visible);
        string GetNoteText();
    }
}
