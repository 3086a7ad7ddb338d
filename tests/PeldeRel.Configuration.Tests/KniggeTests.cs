/*
 * Tests of the subject rules page ("Verschlagwortungs-Knigge"): a new rule through its dialog, the
 * refusal of a rule without description, and the consistency check, which reports a rule whose
 * filing place is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    public class KniggeTests
    {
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
                int before = KonfigTool.Service<IDmsDataManger>().GetBetreffList().Count;
                NewRule(string.Empty);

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
                data.AddBeschreibung(new Data.Business.Betreff { BetreffExt = description, ArpBereichId = 999999, ArpBereichBez = "Gibt es nicht" });

                List<IBetreff> faulty = data.RunCheckVerschlagwortungsknigge();

                Assert.Contains("Bereich 999999", faulty.Single(rule => rule.BetreffExt == description).Fehler);
            }
        }
    }
}
