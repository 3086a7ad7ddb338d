/*
 * Receives the workbook events of an Excel application for the Excel adapter: SetupConnection
 * hooks the application's events of opening, closing and saving a workbook and raises them again
 * as ExcelApp_WorkbookOpen, ExcelApp_WorkbookBeforeClose and ExcelApp_WorkbookBeforeSave;
 * RemoveConnection unhooks them. With DisableEventsIfEmbedded a workbook shown in place in another
 * document raises nothing.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    internal sealed class xlEvents : IDisposable
    {
        public delegate void DWorkbookOpen(_Workbook workbook);

        /// <summary>
        /// cancel is passed by reference, so a subscriber that sets it to true has that value
        /// handed back to Excel.
        /// </summary>
        public delegate void DWorkbookBeforeClose(_Workbook workbook, ref bool cancel);

        public delegate void DWorkbookBeforeSave(_Workbook workbook, bool saveAsUi, ref bool cancel);

        public event DWorkbookOpen ExcelApp_WorkbookOpen;

        public event DWorkbookBeforeClose ExcelApp_WorkbookBeforeClose;

        public event DWorkbookBeforeSave ExcelApp_WorkbookBeforeSave;

        /// <summary>
        /// Read at every event, so changing it after SetupConnection affects the next event.
        /// </summary>
        public bool DisableEventsIfEmbedded { get; set; }

        private Application ExcelApplication { get; set; }

        public void SetupConnection(Application application)
        {
            // Unhooks any earlier application first, so a second call neither leaves handlers on
            // the old one nor subscribes twice; a null argument throws after that removal has
            // already happened.
            RemoveConnection();
            ExcelApplication = application ?? throw new ArgumentNullException(nameof(application));
            ExcelApplication.WorkbookOpen += OnWorkbookOpen;
            ExcelApplication.WorkbookBeforeClose += OnWorkbookBeforeClose;
            ExcelApplication.WorkbookBeforeSave += OnWorkbookBeforeSave;
        }

        /// <summary>
        /// Once ExcelApplication is null, further calls do nothing, which is what lets Dispose
        /// follow an explicit RemoveConnection.
        /// </summary>
        public void RemoveConnection()
        {
            if (ExcelApplication != null)
            {
                ExcelApplication.WorkbookOpen -= OnWorkbookOpen;
                ExcelApplication.WorkbookBeforeClose -= OnWorkbookBeforeClose;
                ExcelApplication.WorkbookBeforeSave -= OnWorkbookBeforeSave;
                ExcelApplication = null;
            }
        }

        public void Dispose()
        {
            RemoveConnection();
        }

        private bool IsSuppressed(_Workbook workbook)
        {
            // Suppression needs all three conditions; a null workbook is never suppressed and is
            // passed on to subscribers.
            return DisableEventsIfEmbedded && workbook != null && workbook.IsInplace;
        }

        private void OnWorkbookOpen(Workbook workbook)
        {
            if (!IsSuppressed(workbook))
                ExcelApp_WorkbookOpen?.Invoke(workbook);
        }

        private void OnWorkbookBeforeClose(Workbook workbook, ref bool cancel)
        {
            // When suppressed, cancel keeps the value Excel passed in, because no subscriber sees
            // it.
            if (!IsSuppressed(workbook))
                ExcelApp_WorkbookBeforeClose?.Invoke(workbook, ref cancel);
        }

        private void OnWorkbookBeforeSave(Workbook workbook, bool saveAsUi, ref bool cancel)
        {
            if (!IsSuppressed(workbook))
                ExcelApp_WorkbookBeforeSave?.Invoke(workbook, saveAsUi, ref cancel);
        }
    }
}
