/*
 * Tests of the filing structure page: a new area through its dialog, the refusal of an area name
 * that is there, and the deletion of an empty area after its confirmation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Presentation.Allgemein;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    /// <summary>
    /// Each test works inside KonfigTool.Rows, so the areas it stores are rolled back when the
    /// handle is disposed. Names get a random eight-character suffix, so they cannot match an area
    /// already in the database or one left by another test.
    /// </summary>
    public class ArpTests
    {
        /// <summary>
        /// Reading this opens the filing structure page through the navigation tree every time, so
        /// the page is brought up again before each use.
        /// </summary>
        private static WorkItem Page => KonfigTool.Open("Ablagestruktur");

        private static void NewBereich(string name)
        {
            // The page is opened only so that the new-area action acts on it; its work item is not
            // used.
            WorkItem page = Page;
            // Messages are cleared first, so a test sees only those raised by this one save.
            KonfigTool.Messages.Shown.Clear();
            KonfigTool.InDialog("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichAction", dialog =>
            {
                ((IArpBereich)dialog.State["PeldeRel.Configuration.Ablagestruktur.Bereich"]).NameDms = name;
                KonfigTool.Execute("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichSaveChangesAction");
            });
        }

        /// <summary>
        /// SingleOrDefault gives null when no area has the name and throws if two do. The
        /// comparison is exact, so the upper-cased name of the refusal test does not match here.
        /// </summary>
        private static IArpBereich Stored(string name) => KonfigTool.Service<IArpManager>().GetBereichCollection().SingleOrDefault(bereich => bereich.NameDms == name);

        [Fact]
        public void NewAreaIsStored()
        {
            using (KonfigTool.Rows())
            {
                string name = "Bereich " + Guid.NewGuid().ToString("N").Substring(0, 8);
                NewBereich(name);

                Assert.NotNull(Stored(name));
                Assert.Empty(KonfigTool.Messages.Shown);
            }
        }

        [Fact]
        public void AreaNameThatIsThereIsRefused()
        {
            using (KonfigTool.Rows())
            {
                string name = "Bereich " + Guid.NewGuid().ToString("N").Substring(0, 8);
                NewBereich(name);
                // A name that differs only in case must be refused. Stored(name) still finds the
                // first area, and key DMS90004 is shown once, with the refused name as its only
                // argument.
                NewBereich(name.ToUpperInvariant());

                Assert.Equal(new object[] { name.ToUpperInvariant() }, KonfigTool.Messages.Shown.Single(message => message.Key == "DMS90004").Value);
                Assert.NotNull(Stored(name));
            }
        }

        [Fact]
        public void EmptyAreaIsDeletedAfterItsConfirmation()
        {
            using (KonfigTool.Rows())
            {
                // The page never deletes the area of id 1, the first one of an empty structure.
                NewBereich("Bereich " + Guid.NewGuid().ToString("N").Substring(0, 8));
                string name = "Bereich " + Guid.NewGuid().ToString("N").Substring(0, 8);
                NewBereich(name);
                WorkItem page = Page;
                // The area grid is found by its control name in the shell window. Exactly one row
                // is selected: the one bound to the new area, so the delete action acts on that
                // area alone.
                var grid = KonfigTool.Shell.Controls.Find("extendedGridArp", true).OfType<ExtendedGrid>().Single();
                KonfigTool.Messages.Shown.Clear();
                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().Single(row => ((IArpBereich)row.DataBoundItem).NameDms == name).Selected = true;

                // The message manager answers Yes without a box, because KonfigTool.Start sets it
                // that way, so the confirmation lets the deletion go on.
                Assert.True(KonfigTool.Execute("PeldeRel.Configuration.Presentation.AblagestrukturDeleteEntryAction"));

                Assert.Null(Stored(name));
                Assert.Equal(new object[] { name }, KonfigTool.Messages.Shown.Single(message => message.Key == "DMS90001").Value);
            }
        }
    }
}
