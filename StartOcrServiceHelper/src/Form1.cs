/*
 * Ends every running process whose name matches one of eleven fixed names, in a fixed order, all
 * from a static Main. Each name is looked up with Process.GetProcessesByName, and each match is
 * killed. Each Kill is guarded on its own, so a failed kill is traced and the remaining steps
 * still run. Form1 holds only the standard container and disposal plumbing for a 300 by 300 form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace StartOcrServiceHelper
{
    public class Form1 : Form
    {
        /// <summary>
        /// Holds designer-created components; it is created in InitializeComponent and released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.Container components;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when disposing is
            // false, as in a finalizer call.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Size = new System.Drawing.Size(300, 300);
            this.Text = "Form1";
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Each Kill is guarded on its own, so a process that exits first or denies access is
            // traced and every later name in the list is still handled.
            try
            {
                // GetProcessesByName takes the name without the .exe extension and returns an
                // empty array, not null, when nothing matches.
                Process[] processArchie32 = Process.GetProcessesByName("archie32");
                // With an empty array the foreach would do nothing anyway, so this check only
                // skips the loop.
                if (processArchie32.Length > 0)
                {
                    foreach (Process p in processArchie32)
                    {
                        KillProcess(p);
                    }
                }               

                Process[] processAcc32 = Process.GetProcessesByName("saoi32");
                if (processAcc32.Length > 0)
                {
                    foreach (Process p in processAcc32)
                    {
                        KillProcess(p);
                    }
                }

                Process[] processMmc = Process.GetProcessesByName("mmc");
                if (processMmc.Length > 0)
                {
                    foreach (Process p in processMmc)
                    {
                        KillProcess(p);
                    }
                }

                Process[] processOutlook = Process.GetProcessesByName("OUTLOOK");
                if (processOutlook.Length > 0)
                {
                    foreach (Process p in processOutlook)
                    {
                        KillProcess(p);
                    }
                }
                Process[] processExcel = Process.GetProcessesByName("EXCEL");
                if (processExcel.Length > 0)
                {
                    foreach (Process p in processExcel)
                    {
                        KillProcess(p);
                    }
                }
                Process[] processPwrPnt = Process.GetProcessesByName("POWERPNT");
                if (processPwrPnt.Length > 0)
                {
                    foreach (Process p in processPwrPnt)
                    {
                        KillProcess(p);
                    }
                }
                Process[] processWinWord = Process.GetProcessesByName("WINWORD");
                if (processWinWord.Length > 0)
                {
                    foreach (Process p in processWinWord)
                    {
                        KillProcess(p);
                    }
                }
                Process[] processRegSvr32 = Process.GetProcessesByName("regsvr32");
                if (processRegSvr32.Length > 0)
                {
                    foreach (Process p in processRegSvr32)
                    {
                        KillProcess(p);
                    }
                }               

                // The OCR processes are ended last, after the office, console and registration
                // processes above.
                Process[] processOcrService = Process.GetProcessesByName("OcrService");
                if (processOcrService.Length > 0)
                {
                    foreach (Process p in processOcrService)
                    {
                        KillProcess(p);
                    }
                }

                Process[] processOcrProcess = Process.GetProcessesByName("OcrProcess");
                if (processOcrProcess.Length > 0)
                {
                    foreach (Process p in processOcrProcess)
                    {
                        KillProcess(p);
                    }
                }

                Process[] processOcrIndexerService = Process.GetProcessesByName("OcrInvoiceIndexerService");
                if (processOcrIndexerService.Length > 0)
                {
                    foreach (Process p in processOcrIndexerService)
                    {
                        // Kill does not wait for the process to exit, so a process may still be
                        // shutting down when Main returns.
                        KillProcess(p);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void KillProcess(Process p)
        {
            try
            {
                p.Kill();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Could not end process: " + ex.Message);
            }
        }
    }
}
