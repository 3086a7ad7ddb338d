/*
 * The op codes of the note dialog, numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.NoteDialog
{
    /// <summary>
    /// Codes of the note dialog: (AppComponents, 9, 13, module 5, n), no tags, with n running from
    /// 1 to 12 without gaps.
    /// </summary>
    public sealed class NoteDialogModule : AppComponentsComponent
    {
        private const Module MODULE = Module.NoteDialog;

        /// <summary>
        /// 1 to 6 are the service's steps, from ServiceInit to ServiceShowNotiz; 7 and 8 are the
        /// work item's.
        /// </summary>
        public static readonly OPCode ServiceInit = Create(MODULE, 1);
        public static readonly OPCode ServiceSetTitle = Create(MODULE, 2);
        public static readonly OPCode ServiceSetBetreff = Create(MODULE, 3);
        public static readonly OPCode ServiceSetDokNr = Create(MODULE, 4);
        public static readonly OPCode ServiceSetNotizText = Create(MODULE, 5);
        public static readonly OPCode ServiceShowNotiz = Create(MODULE, 6);
        public static readonly OPCode WorkItemInit = Create(MODULE, 7);
        public static readonly OPCode WorkItemShowNoteDialog = Create(MODULE, 8);
        /// <summary>
        /// 9 and 10 share their names with codes of the multi-index dialog but not their values,
        /// since module 5 differs from 1; InitializeSmartParts here is (AppComponents, 9, 13, 5,
        /// 9).
        /// </summary>
        public static readonly OPCode InitializeSmartParts = Create(MODULE, 9);
        public static readonly OPCode InitializeWorkspaces = Create(MODULE, 10);
        public static readonly OPCode OnTerminating = Create(MODULE, 11);
        public static readonly OPCode SetDialogResultFromState = Create(MODULE, 12);
    }
}
