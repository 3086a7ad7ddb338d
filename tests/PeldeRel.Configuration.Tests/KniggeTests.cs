/*
 * Tests of the subject rules page ("Verschlagwortungs-Knigge"): a new rule through its dialog, the
 * refusal of a rule without description, and the consistency check, which reports a rule whose
 * filing place is gone and edits the rules it reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.Windows.Controls;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    /// <summary>
    /// Rules are stored either through the page's dialog or directly through IDmsDataManger. Each
    /// test runs inside KonfigTool.Rows, so the rules it adds are rolled back afterwards.
    /// </summary>
    public class KniggeTests
    {
        /// <summary>
        /// The dialog's state object gets only a description, and the save action then runs in the
        /// dialog's modal loop. InDialog closes the dialog if saving leaves it open, as it does
        /// when the save is refused.
        /// </summary>
        private static void NewRule(string description)
        {
            KonfigTool.Open("Verschlagwortungs-Knigge");
            KonfigTool.Messages.Shown.Clear();
            KonfigTool.InDialog("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditAction", dialog =>
            {
                ((IBetreff)dialog.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"]).BetreffExt = description;
                KonfigTool.Execute("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditSaveAction");
            });
        }

        [Fact]
        public void NewRuleIsStored()
        {
            using (KonfigTool.Rows())
            {
                string description = "Mahnung " + Guid.NewGuid().ToString("N").Substring(0, 8);
                NewRule(description);

                Assert.True(KonfigTool.Service<IDmsDataManger>().ExistBeschreibung(description));
                Assert.Empty(KonfigTool.Messages.Shown);
            }
        }

        [Fact]
        public void RuleWithoutDescriptionIsRefused()
        {
            using (KonfigTool.Rows())
            {
                // The rule count is taken before the attempt, so the test can show that the
                // refused save added no rule.
                int before = KonfigTool.Service<IDmsDataManger>().GetBetreffList().Count;
                NewRule(string.Empty);

                // Single() also fails if the refusal raised more than one message, so exactly one
                // message, with key DMS90010, is expected.
                Assert.Equal("DMS90010", KonfigTool.Messages.Shown.Single().Key);
                Assert.Equal(before, KonfigTool.Service<IDmsDataManger>().GetBetreffList().Count);
            }
        }

        [Fact]
        public void CheckReportsARuleWhoseAreaIsGone()
        {
            using (KonfigTool.Rows())
            {
                var data = KonfigTool.Service<IDmsDataManger>();
                string description = "Vertrag " + Guid.NewGuid().ToString("N").Substring(0, 8);
                // The rule is stored directly, without the dialog's checks. It names area 999999
                // under a made-up name, which the test treats as an area that does not exist.
                data.AddBeschreibung(new Data.Business.Betreff { BetreffExt = description, ArpBereichId = 999999, ArpBereichBez = "Gibt es nicht" });

                // The check returns the rules it finds faulty, each with a text in Fehler. The
                // assertion expects that text to name the area by its id.
                List<IBetreff> faulty = data.RunCheckVerschlagwortungsknigge();

                Assert.Contains("Bereich 999999", faulty.Single(rule => rule.BetreffExt == description).Fehler);
            }
        }

        [Fact]
        public void CheckEditsSeveralRulesWithoutGivingOneTheOthersFormatRule()
        {
            using (KonfigTool.Rows())
            {
                var data = KonfigTool.Service<IDmsDataManger>();
                // Both rules share one suffix, so the grid selection below picks exactly these two
                // rows by EndsWith.
                string suffix = Guid.NewGuid().ToString("N").Substring(0, 8), withRule = "Mit " + suffix, withoutRule = "Ohne " + suffix;
                data.AddBeschreibung(new Data.Business.Betreff { BetreffExt = withRule, ArpBereichId = 999999, ArpBereichBez = "Gibt es nicht", Formatregel = "JJJJ-MM" });
                // Both rules point to the missing area, so both appear in the check's grid. Only
                // the first one has a format rule.
                data.AddBeschreibung(new Data.Business.Betreff { BetreffExt = withoutRule, ArpBereichId = 999999, ArpBereichBez = "Gibt es nicht" });
                KonfigTool.Open("Verschlagwortungs-Knigge");
                // The check runs after a backup into the data folder of the DMS client (K0005161).
                string components = Path.Combine(KonfigTool.Folder, "InstalledComponents.ini"), installed = File.ReadAllText(components);
                File.AppendAllText(components, "[K0005161]\nData=" + Path.Combine(KonfigTool.Folder, "Daten") + "\n");
                try
                {
                    // The check opens a dialog. Inside its modal loop, a second InDialog waits for
                    // the edit dialog, so the steps are nested.
                    KonfigTool.InDialog("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeRunCheck", check =>
                    {
                        // The grid is searched across all open forms, since the check dialog is a
                        // form of its own and not part of the shell window.
                        var grid = Application.OpenForms.Cast<Form>().SelectMany(form => form.Controls.Find("grdCheck", true)).OfType<ExtendedGrid>().Single();
                        grid.ClearSelection();
                        foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(row => ((IBetreff)row.DataBoundItem).BetreffExt.EndsWith(suffix)))
                            row.Selected = true;
                        // The edit dialog opens with both rows selected and is saved without any
                        // change. The test then shows that the edit keeps each rule's own format
                        // rule.
                        KonfigTool.InDialog("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditRowAction",
                            edit => KonfigTool.Execute("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditSaveAction"));
                    });
                }
                finally
                {
                    File.WriteAllText(components, installed);
                }

                var rules = data.GetBetreffList();
                Assert.Equal("JJJJ-MM", rules.Single(rule => rule.BetreffExt == withRule).Formatregel);
                Assert.Null(rules.Single(rule => rule.BetreffExt == withoutRule).Formatregel);
            }
        }
    }
}
