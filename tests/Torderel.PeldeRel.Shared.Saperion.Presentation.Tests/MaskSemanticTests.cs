/*
 * The mask services of 013 on an index form of the archive client stand-in, with master data that
 * each test writes through the shared layer's services (rolled back afterwards): the semantics of
 * client, order, case file and company structure, the filing plan and the lookups of a mask that
 * opens with values from outside, the preset of a client, order or case file, the field-change
 * handling through the state of the mask's window, the start for the outbox only, the presets of
 * the mask definition, and the number formatter. The tests share the one archive session and the
 * open forms of the process, so they run one after the other in this class.
 */
using System;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Xunit;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Tests
{
    /// <summary>
    /// Each test opens an IndexForm in a using block, creates master data through the form's
    /// helpers (Company, Client, Order, CaseFile, Employee, Register) and writes input fields by
    /// name through the form's indexer. It then resolves a service from IndexForm.Service by
    /// interface, and for the semantics by a string key, and runs it on form.Mask or form.Raw. The
    /// asserts read back the fields that run filled or emptied. Within a test the order of steps
    /// matters: fields set before Execute are its input, and a later Execute after one field
    /// changed checks how the earlier result is dropped.
    /// </summary>
    public class MaskSemanticTests
    {
        [Fact]
        public void ClientSemantic_FillsTheClientWithItsStructure_AndClearsItWhenTheNumberDoesNotFit()
        {
            using (var form = new IndexForm())
            {
                // The client is created under a fresh company, so the company, branch and subject
                // group identifiers asserted below come from that company's structure.
                var client = form.Client(form.Company());
                form["MANDANT_ID"] = client.Identifier;
                // The semantic is chosen by its key and given the name of the field that changed,
                // which tells it which input to resolve from.
                IndexForm.Service<IMaskSemanticBase>("Client_MaskSemantic").Execute("MANDANT_ID", form.Mask);

                Assert.Equal(client.Number, form["MANDANT_NR"]);
                Assert.Equal(client.Name, form["MANDANT_BEZ"]);
                Assert.Equal("Gewerbe", form["MANDANT_GRUPPE"]);
                Assert.Equal("Schulz, Petra", form["MANDANT_VERANTW"]);
                // The TMP_ field holds a copy of the resolved identifier; it is emptied together
                // with the client below.
                Assert.Equal(client.Identifier, form["TMP_MANDANT_ID"]);
                // The company identifier is compared through ToString, so the mask holds it as
                // text, while the branch and subject group identifiers are compared as they are.
                Assert.Equal(client.Company.Identifier.ToString(), form["KZL_UNT_ID"]);
                Assert.Equal(client.Branch.Identifier, form["KZL_NL_ID"]);
                Assert.Equal(client.SubjectGroup.Identifier, form["KZL_SG_ID"]);

                // A number of "0" that matches no client here, run as a change of MANDANT_NR,
                // empties the name, the id and its TMP_ copy instead of keeping the earlier
                // client.
                form["MANDANT_NR"] = "0";
                IndexForm.Service<IMaskSemanticBase>("Client_MaskSemantic").Execute("MANDANT_NR", form.Mask);
                Assert.Equal(string.Empty, form["MANDANT_BEZ"]);
                Assert.Equal(string.Empty, form["MANDANT_ID"]);
                Assert.Equal(string.Empty, form["TMP_MANDANT_ID"]);
            }
        }

        [Fact]
        public void OrderSemantic_FormatsTheTypedNumber_FillsTheOrderWithItsClient_AndClearsItWhenEmptied()
        {
            using (var form = new IndexForm())
            {
                var order = form.Order(form.Client(form.Company()));
                // The typed short form is "24-" plus YearNumber from its eighth character on; for
                // a number shaped like the formatter's "2006 - 000005" that part is "000005", and
                // the asserts expect the full year number back.
                var typed = "24-" + order.YearNumber.Substring(7);
                form["AUFTRAG_AJ_NR"] = typed;
                IndexForm.Service<IMaskSemanticBase>("Order_MaskSemantic").Execute("AUFTRAG_AJ_NR", form.Mask);

                // Both the visible number and its TMP_ copy get the expanded form.
                Assert.Equal(order.YearNumber, form["AUFTRAG_AJ_NR"]);
                Assert.Equal(order.YearNumber, form["TMP_AUFTRAG_AJ_NR"]);
                Assert.Equal(order.Name, form["AUFTRAG_BEZ"]);
                Assert.Equal("Berger, Hans", form["AUFTRAG_VERANTW"]);
                Assert.Equal(order.Client.Identifier, form["MANDANT_ID"]);
                Assert.Equal(order.Company.Identifier.ToString(), form["KZL_UNT_ID"]);

                // Changing only the order name empties the number and the responsible person, so
                // the hand-typed name no longer stands beside another order's data.
                form["AUFTRAG_BEZ"] = "Anderer Auftrag";
                IndexForm.Service<IMaskSemanticBase>("Order_MaskSemantic").Execute("AUFTRAG_BEZ", form.Mask);
                Assert.Equal(string.Empty, form["AUFTRAG_AJ_NR"]);
                Assert.Equal(string.Empty, form["AUFTRAG_VERANTW"]);

                // Emptying the number also empties the name, so the clearing works in both
                // directions.
                form["AUFTRAG_AJ_NR"] = string.Empty;
                IndexForm.Service<IMaskSemanticBase>("Order_MaskSemantic").Execute("AUFTRAG_AJ_NR", form.Mask);
                Assert.Equal(string.Empty, form["AUFTRAG_BEZ"]);
            }
        }

        [Fact]
        public void CaseFileSemantic_FindsTheCaseFileByTheTypedNumber_WithClerkPartnerClientAndOrder()
        {
            using (var form = new IndexForm())
            {
                var clerk = form.Employee("Schulz, Petra");
                var partner = form.Employee("Berger, Dr. Hans");
                var caseFile = form.CaseFile(form.Order(form.Client(form.Company())), clerk, partner);
                var number = caseFile.CaseFileReference.Number;
                // Only the first six characters of the stored number are typed, followed by "-24";
                // the semantic has to expand this back to the complete stored number.
                form["RA_AKTEN_NR"] = number.Substring(0, 6) + "-24";
                IndexForm.Service<IMaskSemanticBase>("Lawfile_MaskSemantic").Execute("RA_AKTEN_NR", form.Mask);

                Assert.Equal(number, form["RA_AKTEN_NR"]);
                Assert.Equal(number, form["TMP_RA_AKTEN_NR"]);
                Assert.Equal(caseFile.CaseFileReference.Rubrum, form["RA_RUBRUM"]);
                // The clerk and the partner are filled by their display names, the same strings
                // passed to Employee above.
                Assert.Equal("Schulz, Petra", form["RA_SB"]);
                Assert.Equal("Berger, Dr. Hans", form["RA_PARTNER"]);
                Assert.Equal(caseFile.Client.Identifier, form["MANDANT_ID"]);
                // Looking up the case file also fills its client and its order's year number, so
                // one typed number drives three parts of the mask.
                Assert.Equal(caseFile.Order.YearNumber, form["AUFTRAG_AJ_NR"]);
            }
        }

        [Fact]
        public void CaseFileSemantic_KeepsANewlyTypedRubrum_AndClearsTheCaseFileNumber()
        {
            using (var form = new IndexForm())
            {
                var caseFile = form.CaseFile(form.Order(form.Client(form.Company())), form.Employee("Schulz, Petra"), form.Employee("Berger, Dr. Hans"));
                // The full number is resolved first so that the mask holds a found case file
                // before the rubrum is changed.
                form["RA_AKTEN_NR"] = caseFile.CaseFileReference.Number;
                IndexForm.Service<IMaskSemanticBase>("Lawfile_MaskSemantic").Execute("RA_AKTEN_NR", form.Mask);

                form["RA_RUBRUM"] = "Neue Sache";
                // After the rubrum changes, the typed text stays while the case file number and
                // the clerk are emptied.
                IndexForm.Service<IMaskSemanticBase>("Lawfile_MaskSemantic").Execute("RA_RUBRUM", form.Mask);

                Assert.Equal("Neue Sache", form["RA_RUBRUM"]);
                Assert.Equal(string.Empty, form["RA_AKTEN_NR"]);
                Assert.Equal(string.Empty, form["RA_SB"]);
            }
        }

        [Fact]
        public void CompanyStructureSemantic_NamesTheCompanyBranchAndSubjectGroupOfTheirIds()
        {
            using (var form = new IndexForm())
            {
                var company = form.Company();
                form["KZL_UNT_ID"] = company.Identifier.ToString();
                // Single throws unless the fresh company has exactly one branch and one subject
                // group; all three ids are set before a single Execute.
                form["KZL_NL_ID"] = company.Branches.Single().Identifier;
                form["KZL_SG_ID"] = company.SubjectGroups.Single().Identifier;
                IndexForm.Service<IMaskSemanticBase>("CompanyStructure_MaskSemantic").Execute("KZL_UNT_ID", form.Mask);

                Assert.Equal(company.Name, form["KZL_UNTERNEHMEN_BEZ"]);
                Assert.Equal(company.Number, form["KZL_UNT_NR"]);
                Assert.Equal(company.Branches.Single().Name, form["KZL_NL_BEZ"]);
                Assert.Equal("11", form["KZL_NL_NR"]);
                Assert.Equal(company.SubjectGroups.Single().Name, form["KZL_SACHGEBIET_BEZ"]);

                // Run with an empty field name, the semantic empties the ids as well as the names.
                IndexForm.Service<IMaskSemanticBase>("CompanyStructure_MaskSemantic").Execute(string.Empty, form.Mask);
                Assert.Equal(string.Empty, form["KZL_UNT_ID"]);
                Assert.Equal(string.Empty, form["KZL_NL_BEZ"]);
            }
        }

        [Fact]
        public void MaskInitialization_LooksUpTheClientByNumber_AndFillsTheFilingPlanFromTheRegister()
        {
            using (var form = new IndexForm())
            {
                var client = form.Client(form.Company());
                // The register is created inside a folder inside an area, with one name for each
                // level, read back below.
                var register = form.Register("Steuern", "Einkommensteuer", "Bescheide");
                form["MANDANT_NR"] = client.Number;
                form["ARP_REGISTER_ID"] = register.Identifier.ToString();
                // The initialization control takes form.Raw and no changed-field name, resolving
                // every prefilled field at once: the client from its number and the filing plan
                // from the register id up through folder and area.
                IndexForm.Service<IMaskInitializationControl>().Execute(form.Raw);

                Assert.Equal(client.Identifier, form["MANDANT_ID"]);
                Assert.Equal(client.Name, form["MANDANT_BEZ"]);
                Assert.Equal("Bescheide", form["ARP_REGISTER_BEZ"]);
                Assert.Equal(register.Folder.Identifier.ToString(), form["ARP_ORDNER_ID"]);
                Assert.Equal("Einkommensteuer", form["ARP_ORDNER_BEZ"]);
                Assert.Equal(register.Folder.Area.Identifier.ToString(), form["ARP_BEREICH_ID"]);
                Assert.Equal("Steuern", form["ARP_BEREICH_BEZ"]);
            }
        }

        [Fact]
        public void MaskDataPreset_FillsTheMaskFromACaseFile_AndReadsItsClientBack()
        {
            using (var form = new IndexForm())
            {
                var caseFile = form.CaseFile(form.Order(form.Client(form.Company())), form.Employee("Schulz, Petra"), form.Employee("Berger, Dr. Hans"));
                var preset = IndexForm.Service<IMaskDataPresetService>();
                // SetCurrentMask has to come first, because the preset writes into the mask given
                // to it.
                preset.SetCurrentMask(form.Raw);
                preset.SetCaseFileData(caseFile);

                Assert.Equal(caseFile.CaseFileReference.Rubrum, form["RA_RUBRUM"]);
                Assert.Equal(caseFile.Order.Name, form["AUFTRAG_BEZ"]);
                Assert.Equal(caseFile.Client.Name, form["MANDANT_BEZ"]);
                Assert.Equal(caseFile.Order.Company.Name, form["KZL_UNTERNEHMEN_BEZ"]);
                // GetClientData reads the client back from the mask that was just filled.
                Assert.Equal(caseFile.Client.Identifier, preset.GetClientData().Identifier);

                // Ok on the mask carries the field values into the document, whose property is
                // read on the next line.
                form.Mask.Ok();
                Assert.Equal(caseFile.CaseFileReference.Rubrum, form.Document.GetProperty("RA_RUBRUM"));
            }
        }

        [Fact]
        public void MaskControl_AfterAFieldChanged_RunsTheSemanticsOfWhatChangedSinceTheMaskStateWasTaken()
        {
            using (var form = new IndexForm())
            {
                var client = form.Client(form.Company());
                var control = form.Control("MANDANT_ID");
                // GetViaChildControl goes from the control's handle to the window of the mask; the
                // asserts require a non-zero handle that differs from the control's own.
                var window = IndexForm.Service<IDmsMaskHandler>().GetViaChildControl(control.HWnd);
                Assert.NotEqual(IntPtr.Zero, window);
                Assert.NotEqual(new IntPtr(control.HWnd), window);
                // The state object records the mask's values for that window; MaskControl.Execute
                // compares against it, so this step has to run first.
                IndexForm.Service<IDmsMaskInitializerService>().InitializeMaskStateObject(form.Raw, window);

                // Nothing has changed since the state was taken, so no semantic fills the client
                // name.
                IndexForm.Service<IMaskControl>().Execute(form.Raw, control.IdNr);
                Assert.Equal(string.Empty, form["MANDANT_BEZ"]);

                form["MANDANT_ID"] = client.Identifier;
                // MANDANT_ID now differs from the recorded state, so the client semantic runs and
                // fills the client and its company.
                IndexForm.Service<IMaskControl>().Execute(form.Raw, control.IdNr);
                Assert.Equal(client.Name, form["MANDANT_BEZ"]);
                Assert.Equal(client.Company.Name, form["KZL_UNTERNEHMEN_BEZ"]);
            }
        }

        [Fact]
        public void MaskStart_InitializesTheMaskForTheOutbox_ButNotForFiling()
        {
            // Both workflows run in one test, each on its own form whose context XML names the
            // workflow.
            foreach (var workflow in new[] { "DmsOutbox", "Filing" })
            {
                using (var form = new IndexForm("<ContextContainer><Workflow>" + workflow + "</Workflow></ContextContainer>"))
                {
                    var client = form.Client(form.Company());
                    form["MANDANT_NR"] = client.Number;
                    // The strategy is chosen by the key "ExternalInformation" and given the handle
                    // of the MANDANT_NR control.
                    IndexForm.Service<IDmsMaskInitializationStrategy>("ExternalInformation").Execute(form.Raw, form.Control("MANDANT_NR").HWnd);

                    // Only the outbox workflow gets the client name; for filing the field stays
                    // empty.
                    Assert.Equal(workflow == "DmsOutbox" ? client.Name : string.Empty, form["MANDANT_BEZ"]);
                }
            }
        }

        [Fact]
        public void ResponsibleEmployeePreset_IsTheFixedPresetOfTheMaskDefinition_ButNotTheStandardOne()
        {
            var definition = File.ReadAllText(Path.Combine(IndexForm.MaskFolder, "Archiv.QBE"));
            // The definition is copied with the text between the first UFeldDefault tags replaced
            // by "Sekretariat"; start + 14 skips the 14 characters of the opening tag, and the
            // part from end onward keeps the closing tag.
            var start = definition.IndexOf("<UFeldDefault>", StringComparison.Ordinal);
            var end = definition.IndexOf("</UFeldDefault>", StringComparison.Ordinal);
            File.WriteAllText(Path.Combine(IndexForm.MaskFolder, "Vorbelegt.QBE"), definition.Substring(0, start + 14) + "Sekretariat" + definition.Substring(end));
            // The meta service is resolved once and used for both masks.
            var meta = IndexForm.Service<IResponsibleEmployeeFieldMetaInformation>();

            using (var form = new IndexForm(mask: "Vorbelegt"))
            {
                Assert.True(meta.ResponsibleEmployeeHasPreset(form.Mask));
                Assert.Equal("Sekretariat", meta.ResponsibleEmployeePreset(form.Mask));
            }

            // A form opened without a mask name reports no preset for the responsible employee.
            using (var form = new IndexForm())
                Assert.False(meta.ResponsibleEmployeeHasPreset(form.Mask));
        }

        [Fact]
        public void InputFormatter_ExpandsOrderCaseFileAndRegisterNumbers()
        {
            var formatter = IndexForm.Service<IDmsInputFormatterService>();
            // "06-5" becomes the four-digit year 2006 and the number padded to six digits, joined
            // by " - ".
            Assert.Equal("2006 - 000005", formatter.FormatValueByField("AUFTRAG_AJ_NR", "06-5"));
            // "13 - 97" becomes the number padded to six digits and the year 1997, with "/001:00"
            // appended.
            Assert.Equal("000013-1997/001:00", formatter.FormatValueByField("RA_AKTEN_NR", "13 - 97"));
            // Here the number is padded to five digits and the two-digit year is kept.
            Assert.Equal("00001-08", formatter.FormatValueByField("RA_REGISTER_NR", "1-08"));
            // A field without its own format returns the value unchanged.
            Assert.Equal("06-5", formatter.FormatValueByField("BETREFF", "06-5"));
        }
    }
}
