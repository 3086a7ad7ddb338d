/*
 * The op codes of the report dialog and the report list export, numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog
{
    /// <summary>
    /// Holds the op codes as static readonly fields, each created once from MODULE and a number
    /// when the class is first used.
    /// </summary>
    public sealed class ReportDialogModule : AppComponentsComponent
    {
        /// <summary>
        /// Every op code here shares this module, so only the number tells two of them apart.
        /// </summary>
        private const Module MODULE = Module.ReportDialog;

        /// <summary>
        /// Numbers run from 1 to 23 with no gap and no repeat, so a new op code would take 24; two
        /// fields given the same number would be created from identical arguments.
        /// </summary>
        public static readonly OPCode ServiceInit = Create(MODULE, 1);
        public static readonly OPCode ServiceShowReport = Create(MODULE, 2);
        public static readonly OPCode ServiceCloseReport = Create(MODULE, 3);
        public static readonly OPCode ServiceSetColHeaderText = Create(MODULE, 4);
        public static readonly OPCode ServiceSetRemarkText = Create(MODULE, 5);
        public static readonly OPCode ServiceSetResolveHint = Create(MODULE, 6);
        public static readonly OPCode ExportReportList = Create(MODULE, 7);
        public static readonly OPCode ExportReportListToHtml = Create(MODULE, 8);
        public static readonly OPCode ExportReportListToCsv = Create(MODULE, 9);
        public static readonly OPCode OpenExportedHtml = Create(MODULE, 10);
        /// <summary>
        /// Numbers 11 to 18 belong to the dialog itself, including the set-up of its smart parts
        /// and workspaces.
        /// </summary>
        public static readonly OPCode DialogInitialize = Create(MODULE, 11);
        public static readonly OPCode DialogShowReport = Create(MODULE, 12);
        public static readonly OPCode DialogCloseReport = Create(MODULE, 13);
        public static readonly OPCode DialogSaveReport = Create(MODULE, 14);
        public static readonly OPCode InitializeSmartParts = Create(MODULE, 15);
        public static readonly OPCode InitializeWorkspaces = Create(MODULE, 16);
        public static readonly OPCode DialogOnRunStarted = Create(MODULE, 17);
        public static readonly OPCode DialogOnTerminating = Create(MODULE, 18);
        /// <summary>
        /// Numbers 19 to 23 belong to the list inside the report.
        /// </summary>
        public static readonly OPCode ListInitialize = Create(MODULE, 19);
        public static readonly OPCode ListSetColumnHeaderText = Create(MODULE, 20);
        public static readonly OPCode ListAddColumnData = Create(MODULE, 21);
        public static readonly OPCode ListOnTerminated = Create(MODULE, 22);
        public static readonly OPCode ListResetState = Create(MODULE, 23);
    }
}
