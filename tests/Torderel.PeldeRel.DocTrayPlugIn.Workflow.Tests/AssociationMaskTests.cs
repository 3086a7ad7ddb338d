/*
 * The index mask of the chambers and associations (AssociationMaskProvider with its presentation,
 * its extender of the received and sent dates and its view), as the tray uses it: the tray asks
 * for the plug-in's mask, shows it in its main window with its message list, shows the index data
 * of the selected tray document and files it. The lists come from rows of the DMS database that
 * the test writes (rolled back), the filed documents go to the archive client stand-in.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.Extender;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    public class AssociationMaskTests
    {
        /// <summary>
        /// This is the state key under which the provider's work item keeps its presentation;
        /// Presentation reads it back.
        /// </summary>
        private const string PresentationKey = "PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts its own tray workplace
        /// with a fresh mask workspace and message list.
        /// </summary>
        private readonly Workplace workplace = DocTray.Start();
        private readonly DeckWorkspace mask = new DeckWorkspace();
        private readonly MessageList messages = new MessageList();

        /// <summary>
        /// The workspace is shown in the shell before the provider is looked up. The provider is
        /// fetched from the work item manager by the full type name of AssociationMaskProvider. The
        /// mask is then shown with the test's message list, so Archive's messages can be checked
        /// later.
        /// </summary>
        private ISingleSelectIndexMaskProvider ShowMask(bool transferIndexData = false)
        {
            DocTray.Shell(workplace).Show(mask);
            var provider = (ISingleSelectIndexMaskProvider)workplace.RootWorkItem.Services.Get<IWorkItemManager>(true).GetWorkItem(workplace.RootWorkItem, typeof(AssociationMaskProvider).FullName);
            provider.ShowIndexMask(mask, messages, new IndexMaskBehaviorData { TransferIndexData = transferIndexData });
            return provider;
        }

        private static IAssociationMaskPresentation Presentation(ISingleSelectIndexMaskProvider provider)
        {
            // The provider is also a WorkItem, and the cast gives access to its State, where the
            // presentation is stored.
            return (IAssociationMaskPresentation)((WorkItem)provider).State[PresentationKey];
        }

        /// <summary>
        /// Only the number is returned. Tests set just that, and expect MANDANT_ID ("MD" plus the
        /// number) and the name 'Bäckerei Korn' to be filled in from this row.
        /// </summary>
        private static string AddClient(IConnectionHandler rows)
        {
            string number = DocTray.Unique(8);
            DocTray.Sql(rows, "INSERT INTO N_MANDANT (MANDANT_ID, MANDANT_NR, MANDANT_BEZ, SYSINDEXSTATE, SYSROWID) VALUES (@id, @number, 'Bäckerei Korn', 0, @row)",
                "@id", "MD" + number, "@number", number, "@row", "DOCTRAYTEST" + number);
            return number;
        }

        /// <summary>
        /// The archived row is found in I_KAMMER by UNIQUE_DOK_ID equal to the tray document's
        /// Guid. If no row matches, the method returns null. Otherwise it returns the listed fields
        /// as strings, and the using blocks dispose the cursor and the document.
        /// </summary>
        private static IDictionary<string, string> Archived(ITrayDocument document)
        {
            using (ICursor cursor = DmsServiceProvider.GetService<ISaperionApplication>().SelectQuery("I_KAMMER", "UNIQUE_DOK_ID = '" + document.Guid + "'"))
            {
                if (!cursor.First())
                    return null;
                using (IDocument archived = cursor.Document)
                {
                    return new[] { "MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ", "BETREFF", "AKTENZEICHEN", "AZ_JAHR", "PE_DATUM", "PE_CHECK", "ERSTELLER_BEZ", "DOKU_STATUS", "BEMERKUNG_VIEW", "EREIGNIS_KÜRZEL" }
                        .ToDictionary(field => field, field => archived.GetProperty(field));
                }
            }
        }

        [Fact]
        public void Archive_FilesTheSelectedDocumentIntoTheChamberTableWithTheMasksIndexData()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string client = AddClient(rows);
                // The reference-number row carries year 2024, and AZ_JAHR is expected as 2024
                // after filing, although the presentation is given only the reference number.
                DocTray.Sql(rows, "INSERT INTO [dbo].[N_AKTENZEICHEN] ([AKTENZEICHEN], [AZ_BEZEICHNUNG], [AZ_JAHR], [SYSINDEXSTATE], [SYSROWID]) VALUES (@number, 'Mitgliedsbeitrag', '2024', 0, @row)",
                    "@number", "MB-" + client, "@row", "DOCTRAYTEST" + client);
                var provider = ShowMask();
                var document = new TrayDocument(DocTray.NewFile("Beitragsbescheid.pdf"));
                provider.ShowIndex(document);
                IAssociationMaskPresentation presentation = Presentation(provider);
                // Values are set directly on the presentation, bypassing the view; the view path
                // is covered by the last test.
                presentation.SelectedClientNumber = client;
                presentation.Topic = "Beitragsbescheid 2024";
                presentation.SelectedReferenceNumber = "MB-" + client;
                presentation.Note = "bitte prüfen";
                // Single requires exactly one extender of this type among the presentation's
                // extenders.
                var extender = presentation.Extenders.OfType<InboundOutboundDataExtender>().Single();
                extender.DateOfInboundCommunication = new DateTime(2024, 2, 3);

                // Archive returns the documents it filed; here that must be the same instance that
                // was passed in.
                IList<ITrayDocument> archived = provider.Archive(new List<ITrayDocument> { document });

                Assert.Same(document, archived.Single());
                IDictionary<string, string> values = Archived(document);
                Assert.Equal("MD" + client, values["MANDANT_ID"]);
                Assert.Equal(client, values["MANDANT_NR"]);
                Assert.Equal("Bäckerei Korn", values["MANDANT_BEZ"]);
                Assert.Equal("Beitragsbescheid 2024", values["BETREFF"]);
                Assert.Equal("MB-" + client, values["AKTENZEICHEN"]);
                Assert.Equal("2024", values["AZ_JAHR"]);
                // GetProperty yields strings, so the date is compared in the current culture's
                // short date format.
                Assert.Equal(new DateTime(2024, 2, 3).ToShortDateString(), values["PE_DATUM"]);
                Assert.Equal("0", values["PE_CHECK"]);
                Assert.Equal("Kim Korb", values["ERSTELLER_BEZ"]);
                Assert.Equal("bitte prüfen", values["BEMERKUNG_VIEW"]);
                // An empty message list shows that filing reported nothing to the user.
                Assert.Empty(messages.Messages);
            }
        }
    
        [Fact]
        public void Archive_FilesTheShortNameOfTheChosenOccasion()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string client = AddClient(rows);
                // Prefixing "9" keeps the random digits in a number that int.Parse accepts.
                int occasion = int.Parse("9" + DocTray.Unique(5));
                DocTray.Sql(rows, "INSERT INTO N_EREIGNIS (EREIGNIS_ID, EREIGNIS_KUERZEL, EREIGNIS_BEZ, SYSINDEXSTATE, SYSROWID) VALUES (@id, 'VV24', 'Vollversammlung 2024', 0, @row)",
                    "@id", occasion, "@row", "DOCTRAYTEST" + occasion);
                var provider = ShowMask();
                var document = new TrayDocument(DocTray.NewFile("Protokoll.pdf"));
                provider.ShowIndex(document);
                IAssociationMaskPresentation presentation = Presentation(provider);
                presentation.SelectedClientNumber = client;
                presentation.Topic = "Protokoll";
                // The occasion is chosen by its id as a string. The archive must receive the row's
                // short name 'VV24', not the id.
                presentation.SelectedOccasion = occasion.ToString();

                Assert.Same(document, provider.Archive(new List<ITrayDocument> { document }).Single());
                Assert.Equal("VV24", Archived(document)["EREIGNIS_KÜRZEL"]);
            }
        }

        [Fact]
        public void DocumentDate_IsKeptOverASwitchOfDocuments_WhenTheUserInterfaceHasAnotherCulture()
        {
            // The current culture formats dates (en-US) and the UI culture is German. If a date
            // were written with one and read back with the other, 15 March could not survive,
            // because 15 is no valid month.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                var provider = ShowMask();
                var document = new TrayDocument(DocTray.NewFile("Brief.pdf"));
                provider.ShowIndex(document);
                Presentation(provider).DocumentDate = new DateTime(2024, 3, 15);

                // Showing another document and then the first one again makes the presentation
                // reload that document's index data.
                provider.ShowIndex(new TrayDocument(DocTray.NewFile("Anlage.pdf")));
                provider.ShowIndex(document);

                Assert.Equal(new DateTime(2024, 3, 15), Presentation(provider).DocumentDate);
            }
            finally
            {
                // The cultures are restored in finally, so later tests on this thread do not
                // inherit en-US and de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void View_OffersTheListsOfTheDmsDatabaseAndWritesTheUsersChoiceIntoTheMask()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string client = AddClient(rows);
                var provider = ShowMask();
                ((Form)workplace.RootWorkItem.Workspaces.Get("ShellWorkspace")).Show();
                var document = new TrayDocument(DocTray.NewFile("Einladung.pdf"));
                provider.ShowIndex(document);
                // The deck workspace's active smart part is the view that ShowIndexMask placed in
                // it.
                var view = (Control)mask.ActiveSmartPart;
                // Find with true searches nested controls, and Single requires exactly one control
                // with each name.
                var clients = (ComboBox)view.Controls.Find("SelectedClientNumber", true).Single();
                var topic = (TextBox)view.Controls.Find("Topic", true).Single();
                var received = (TextBox)view.Controls.Find("DateOfInboundCommunication", true).Single();

                // The combo box's value is the client number, while its Text shows the client's
                // name from the inserted row.
                clients.SelectedValue = client;
                topic.Text = "Einladung";
                // WriteValue pushes the text into the bound presentation property at once, without
                // waiting for the control to lose focus.
                topic.DataBindings[0].WriteValue();
                // The date is typed in the current culture's short format, as a user would enter
                // it.
                received.Text = new DateTime(2024, 5, 6).ToShortDateString();
                received.DataBindings[0].WriteValue();

                IAssociationMaskPresentation presentation = Presentation(provider);
                Assert.Equal("Bäckerei Korn", clients.Text);
                Assert.Equal(client, presentation.SelectedClientNumber);
                Assert.Equal("Einladung", presentation.Topic);
                Assert.Equal(new DateTime(2024, 5, 6), presentation.Extenders.OfType<InboundOutboundDataExtender>().Single().DateOfInboundCommunication);
            }
        }
    }
}
