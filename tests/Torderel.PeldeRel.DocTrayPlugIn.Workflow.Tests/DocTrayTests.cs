/*
 * The document tray plug-in's (032) start, import folders, live recognition, login and global
 * settings, as the workplace joins the plug-in (see DocTray); the tray's calls are made through the
 * plug-in's interfaces and keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    /// <summary>
    /// The assembly turns off parallel runs, so tests here run one at a time. DocTray's settings,
    /// the thread culture and the static EnvironmentSupport.WorkItem are process-wide, so
    /// overlapping tests could interfere.
    /// </summary>
    public class DocTrayTests
    {
        private readonly Workplace workplace = DocTray.Start();

        /// <summary>
        /// The archive access controller is resolved again on each use from the root work item's
        /// services.
        /// </summary>
        private ISaperionAccessController Archive => workplace.RootWorkItem.Services.Get<ISaperionAccessController>(true);

        [Fact]
        public void Connect_GivesTheProgramTheHostsWorkItem()
        {
            // Starting the workplace connects the plug-in, which leaves the root work item in a
            // static that the plug-in's code reads.
            Assert.Same(workplace.RootWorkItem, EnvironmentSupport.WorkItem);
        }

        [Fact]
        public void GetPlugInImportFolders_ReadsTheDocumentAndImageImportFoldersOfTheArchiveSettings()
        {
            // The two sections of the program settings, one for documents and one for images,
            // become the plug-in's two import folders.
            Archive.WriteString("TORDEREL A_DocuImport", "Dir", "/srv/import/dokumente", SaperionWriteStringTarget.PROGRAM_INI);
            Archive.WriteString("TORDEREL A_DocuImport", "Loeschen", "TRUE", SaperionWriteStringTarget.PROGRAM_INI);
            Archive.WriteString("TORDEREL A_DocuImport", "FileMaskImage", "*.PDF;*.Tif", SaperionWriteStringTarget.PROGRAM_INI);
            Archive.WriteString("TORDEREL A_DocuImport", "Backup", "true", SaperionWriteStringTarget.PROGRAM_INI);
            Archive.WriteString("TORDEREL A_DocuImport", "BackupPath", "/srv/sicherung", SaperionWriteStringTarget.PROGRAM_INI);
            Archive.WriteString("TORDEREL A_ImageImport", "Dir", "/srv/import/bilder", SaperionWriteStringTarget.PROGRAM_INI);
            Archive.WriteString("TORDEREL A_ImageImport", "BackupPath", "/srv/nie", SaperionWriteStringTarget.PROGRAM_INI);
            // The import extension is created by the root work item, so it reads the settings just
            // written.
            var extension = (IDocTrayImportExtension)workplace.RootWorkItem.Items.AddNew(typeof(DocTrayImportExtension));

            var folders = extension.GetPlugInImportFolders();

            Assert.Equal(new[] { "/srv/import/dokumente", "/srv/import/bilder" }, folders.Select(folder => folder.Path));
            // Loeschen=TRUE makes the document folder move its files. The image folder has no
            // Loeschen entry and copies.
            Assert.Equal(new[] { ImportBehavior.Move, ImportBehavior.Copy }, folders.Select(folder => folder.ImportBehavior).ToArray());
            // The masks are split at ";" and lowercased, so "*.PDF;*.Tif" becomes "*.pdf" and
            // "*.tif".
            Assert.Equal(new[] { "*.pdf", "*.tif" }, folders[0].FileMasks);
            // The image folder has a BackupPath but no Backup=true, so its backup path is null.
            Assert.Equal(new[] { "/srv/sicherung", null }, folders.Select(folder => folder.BackupPath));
            Assert.Equal(new[] { "Dateien löschen", "Dateien nicht löschen" }, folders.Select(folder => folder.UserHintImportBehavior));
        }

        [Fact]
        public void ProcessLiveOcrResult_PublishesTheTextOfItsOwnTargetAsANote()
        {
            var notes = new List<string>();
            // The listener is added to the root work item so its event subscription receives the
            // tray's note topic.
            var listener = new NoteListener(notes);
            workplace.RootWorkItem.Items.Add(listener);
            var extension = workplace.RootWorkItem.Services.Get<IWorkItemManager>(true).GetWorkItem<IDocTrayViewerExtension>(workplace.RootWorkItem);

            var targets = extension.GetLiveOcrTargets();
            // "fremd" is not one of the extension's targets, so its text must not become a note.
            extension.ProcessLiveOcrResult("fremd", "Rechnung 1");
            extension.ProcessLiveOcrResult(targets.Keys.Single(), "Rechnung 2");

            Assert.Equal("Torderel.PeldeRel.DocTrayPlugIn.ViewerExtension", targets.Keys.Single());
            Assert.Equal(new[] { "Rechnung 2" }, notes);
        }

        [Fact]
        public void GetLiveOcrTargets_GivesTheTargetAgainWhenTheViewerAsksOnceMore()
        {
            var extension = workplace.RootWorkItem.Services.Get<IWorkItemManager>(true).GetWorkItem<IDocTrayViewerExtension>(workplace.RootWorkItem);

            // The first call is made and its result ignored; the assertion checks that a second
            // call still gives the same single target.
            extension.GetLiveOcrTargets();

            Assert.Equal("Torderel.PeldeRel.DocTrayPlugIn.ViewerExtension", extension.GetLiveOcrTargets().Keys.Single());
        }

        [Fact]
        public void LogInAsync_LogsTheUserInToTheArchiveAndEndsTheAnnouncedLogin()
        {
            var logIn = workplace.RootWorkItem.WorkItems.AddNew<LogInAsyncWorkItem>();

            // Run starts the login in the background. AsyncRun is the task that ends when the
            // login finishes, and the test waits at most ten seconds for it.
            logIn.Run();

            Assert.True(logIn.AsyncRun.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(Archive.IsUserLogged);
            // The long name comes from the full name that DocTray gives the machine's user in the
            // archive settings.
            Assert.Equal("Kim Korb", Archive.GetCurrentUserLangname());
        }

        [Fact]
        public void GlobalSettings_ShowsTheSettingsAndSavesThemThroughTheSaveAction()
        {
            // The settings page is looked up by the full type name of its work item, and Run
            // creates its view.
            WorkItem page = workplace.RootWorkItem.Services.Get<IWorkItemManager>(true)
                                     .GetWorkItem(workplace.RootWorkItem, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.GlobalSettingsWorkItem");
            page.Run();
            var view = (Control)page.SmartParts.Single();
            // The view is put into a shown form so its controls are created and their data
            // bindings take effect.
            var window = new Form();
            window.Controls.Add(view);
            window.Show();

            var box = view.Controls.OfType<CheckBox>().Single(check => check.Name == "EnableEditBetreff");
            box.Checked = true;
            // The save action is run through the action manager under its key, as the tray's
            // button would run it. It returns true once it has run.
            Assert.True(workplace.RootWorkItem.Services.Get<IActionManager>(true).Execute("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings"));
            window.Dispose();

            // The enterprise settings are read back with a new SettingsManager, showing that the
            // values reached storage and not only the page.
            var saved = new SettingsManager().ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings", false, NotPresentBehavior.NullValue);
            Assert.True(saved.EnableEditBetreff);
            // Only EnableEditBetreff was changed, so UseLegacyBetreff must keep its default of
            // false.
            Assert.False(saved.UseLegacyBetreff);
        }

        /// <summary>A subscriber of the tray's note topic, as the index masks subscribe to it.</summary>
        public sealed class NoteListener
        {
            private readonly IList<string> notes;

            public NoteListener(IList<string> notes)
            {
                this.notes = notes;
            }

            /// <summary>
            /// The subscription is keyed to the tray's note topic. Each published note arrives as
            /// the event's data.
            /// </summary>
            [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.NewOcrNoteAvailable")]
            public void OnNewOcrNoteAvailable(object sender, DataEventArgs<string> e)
            {
                // Notes are collected in order, so the test can check both that the note came and
                // that no other note was published.
                notes.Add(e.Data);
            }
        }
    }
}
