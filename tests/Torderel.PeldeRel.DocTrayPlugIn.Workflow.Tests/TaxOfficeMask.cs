/*
 * The index mask of the tax offices as the tray shows it, once for all tests of the collection
 * "TaxOfficeMask": the mask keeps one presentation per process (IndexMaskFactory), so one workplace
 * shows it, on a thread of its own that is the workplace's user-interface thread and on which each
 * test runs (Run). On that thread the DMS database gets the rows of the tests (an employee, the
 * archive user with his number, an area and a state) in a transaction of the data layer that is
 * rolled back at the end. The tray's automation is on, as the tray stand-in has it with State
 * "Automatik=true", and its viewer records the areas it is asked to highlight; its message list shows
 * below the mask and is an item of the workplace, as in the tray stand-in. The window shows,
 * so that the view's controls work as the user's.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    [CollectionDefinition("TaxOfficeMask")]
    public class TaxOfficeMaskCollection : ICollectionFixture<TaxOfficeMask>
    {
    }

    public sealed class TaxOfficeMask : IDisposable
    {
        private readonly BlockingCollection<Action> calls = new BlockingCollection<Action>();
        private readonly Thread thread;
        private IConnectionHandler rows;

        public TaxOfficeMask()
        {
            thread = new Thread(() =>
            {
                Action call;
                while (!calls.IsCompleted)
                {
                    if (calls.TryTake(out call, 50))
                        call();
                    Application.DoEvents();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Run(Show);
        }

        public Workplace Workplace { get; private set; }

        public ISingleSelectIndexMaskProvider Provider { get; private set; }

        public IndexMaskPresentation Presentation => (IndexMaskPresentation)((WorkItem)Provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];

        public DeckWorkspace Mask { get; } = new DeckWorkspace();

        public MessageList Messages { get; } = new MessageList { Dock = DockStyle.Bottom };

        public RecordingViewer Viewer { get; } = new RecordingViewer();

        /// <summary>The number of the employee (and archive user), the area and the state of the rows.</summary>
        public string Number { get; } = "9" + DocTray.Unique(5);

        /// <summary>Runs the test's steps on the mask's thread.</summary>
        public void Run(Action test)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                calls.Add(() =>
                {
                    try
                    {
                        test();
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                throw new AggregateException(failure);
        }

        /// <summary>The control of the mask's view with that name.</summary>
        public T Control<T>(string name) where T : Control
        {
            return (T)Mask.Controls.Find(name, true).Single();
        }

        public void Dispose()
        {
            Run(() => rows.Dispose());
            calls.CompleteAdding();
            thread.Join();
        }

        private void Show()
        {
            Workplace = DocTray.Start();
            WorkItem root = Workplace.RootWorkItem;
            root.Services.Remove(typeof(IDocTrayViewerManager));
            root.Services.Add<IDocTrayViewerManager>(Viewer);
            ((DocTrayAutomationManager)root.Services.Get<IDocTrayAutomationManager>(true)).IsAutomationEnabled = true;
            rows = DocTray.Rows(Workplace);
            DocTray.Sql(rows, "INSERT INTO N_PERSONAL (PERSONAL_NR, PERSONAL_NAME, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'Schulz, Petra', 0, @row)",
                "@number", int.Parse(Number), "@row", "DOCTRAYTEST" + Number);
            DocTray.Sql(rows, "INSERT INTO XSUSR_Schema (ID, ANMELDENAME, LANGNAME, PNR, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'schulz', 'Schulz, Petra (StB)', @pnr, 0, @row)",
                "@number", int.Parse(Number), "@pnr", Number, "@row", "DOCTRAYTEST" + Number);
            DocTray.Sql(rows, "INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'Steuern', 'Steuern', 0, @row)",
                "@number", int.Parse(Number), "@row", "DOCTRAYTEST" + Number);
            DocTray.Sql(rows, "INSERT INTO N_DOKU_STATUS (DOKU_STATUS_ID, DOKU_STATUS_BEZ, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'offen', 0, @row)",
                "@number", int.Parse(Number), "@row", "DOCTRAYTEST" + Number);
            var shell = DocTray.Shell(Workplace);
            shell.Show(Mask);
            shell.Controls.Add(Messages);
            shell.Show();
            Provider = (ISingleSelectIndexMaskProvider)root.Services.Get<IWorkItemManager>(true).GetWorkItem(root, typeof(IndexMaskProvider).FullName);
            root.Items.Add(Messages);
            Provider.ShowIndexMask(Mask, Messages, new IndexMaskBehaviorData());
        }

        /// <summary>The tray's viewer: records each list of areas it is asked to highlight.</summary>
        public sealed class RecordingViewer : IDocTrayViewerManager
        {
            public IList<IList<string>> Highlighted { get; } = new List<IList<string>>();

            public void SetTabHeader(string header)
            {
            }

            public void HideStatusBar()
            {
            }

            public void HidePanels()
            {
            }

            public void HighlightAreas(IList<string> areas)
            {
                Highlighted.Add(areas.ToList());
            }

            public void ResetHighlighting()
            {
            }
        }
    }
}
