/*
 * The archive access of 033 on the archive client stand-in, as the program calls it: login against
 * the user list, documents whose index values are stored, loaded and changed, queries in the
 * archive's dialect, the index form of a document and the search of a query mask, locks, the
 * administration of users and access rights, the client's INI settings, and the wrappers of the
 * objects that the client hands out. The tests share the one session of the process, so they run
 * one after the other in this class.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Xunit;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Tests
{
    public class ArchiveTests
    {
        [Fact]
        public void Login_ChecksTheUserList_AndGivesTheUserAndTenantOfTheSession()
        {
            var application = Archive.Application;

            // The wrappers reach the client object by reflection, so an exception the client
            // throws arrives wrapped in TargetInvocationException; the test checks the inner one.
            var refused = Assert.Throws<TargetInvocationException>(() => application.Login("MUELLER", "falsch"));
            Assert.IsType<UnauthorizedAccessException>(refused.InnerException);

            // A successful login replaces the session's user; after it the session reports tenant
            // 26, as given in the last argument, together with that tenant's suffix.
            application.Login("MUELLER", "mueller", 20, false, "26");
            Assert.Equal("MUELLER", application.UserName);
            Assert.Equal("Anna Müller", application.UserFullName);
            Assert.Equal("Anna Müller", application.CurrentUser.Fullname);
            Assert.Equal("11;100;101", application.EffectiveUserIDs);
            Assert.Equal(26, application.SysClient);
            Assert.Equal("_1a", application.SysClientSuffix);

            // Logging out leaves the shared session without a user, so CreateDoc is refused. The
            // next test still works because Archive.Application logs in as OCR again whenever the
            // user name differs.
            application.Logout();
            Assert.Equal(string.Empty, application.UserName);
            Assert.IsType<InvalidOperationException>(Assert.Throws<TargetInvocationException>(() => application.CreateDoc()).InnerException);
        }

        [Fact]
        public void Document_IsStoredWithItsIndexValues_LoadedByItsUid_AndChangedAsANewRevision()
        {
            var file = Path.Combine(Archive.Folder, "Scan.pdf");
            // The file holds only a short text so that the copy written by SaveAs can be compared
            // with it byte for byte.
            File.WriteAllText(file, "%PDF-1.4");
            var client = Archive.Unique();
            var stored = Archive.Application.CreateDoc();
            stored.Dbname = "I_ARCHIV";
            stored.SetProperty("MANDANT_NR", client);
            stored.SetProperty("BETREFF", "Rechnung Mai");
            // AddProperty attaches a value that is not an index field of I_ARCHIV; the loaded
            // document gives null for it, while an index field that was never set gives an empty
            // string.
            stored.AddProperty("DvApplicationContext", false, "<ContextContainer />");
            stored.InsertFile(file);
            Assert.True(stored.Store());
            // Kept so that the revision made by SaveChanges through a second document object can
            // be told apart from the first one.
            var firstRevision = stored.RevisionUid;

            using (var loaded = SaperionComApi.NewDocument())
            {
                loaded.Load(stored.HexUid);
                Assert.Equal("I_ARCHIV", loaded.Dbname);
                Assert.Equal(client, loaded.GetProperty("MANDANT_NR"));
                Assert.Equal("Rechnung Mai", loaded.GetProperty("BETREFF"));
                Assert.Equal(string.Empty, loaded.GetProperty("AUFTRAG_BEZ"));
                Assert.Null(loaded.GetProperty("DvApplicationContext"));
                Assert.Equal(1, loaded.NumElems);
                loaded.SaveAs(0, Path.Combine(Archive.Folder, "Kopie.pdf"));
                Assert.Equal("%PDF-1.4", File.ReadAllText(Path.Combine(Archive.Folder, "Kopie.pdf")));

                loaded.SetProperty("BETREFF", "Rechnung Juni");
                Assert.True(loaded.SaveChanges());
                Assert.NotEqual(firstRevision, loaded.RevisionUid);
            }

            // Load without a uid rereads the first object, so it sees the change saved through the
            // other object.
            stored.Load();
            Assert.Equal("Rechnung Juni", stored.GetProperty("BETREFF"));
            // A document that was never stored has nothing to change, so SaveChanges reports false
            // instead of throwing.
            Assert.False(Archive.Application.CreateDoc().SaveChanges());
        }

        [Fact]
        public void Root_OfAStoredDocument_IsThatDocument()
        {
            // Archive.Store throws if Store fails, so the document here has a uid.
            var document = Archive.Store("BETREFF", "Wurzel");

            Assert.Equal(document.HexUid, document.Root.HexUid);
        }

        [Fact]
        public void SelectSql_RunsTheArchiveDialect_OnTheStoredDocuments()
        {
            // A fresh client number keeps documents that other tests of the session stored from
            // matching the queries below.
            var client = Archive.Unique();
            var first = Archive.Store("MANDANT_NR", client, "DOKU_NR", "9", "BETREFF", "Rechnung 1");
            var second = Archive.Store("MANDANT_NR", client, "DOKU_NR", "10", "BETREFF", "Mahnung");
            Archive.Store("MANDANT_NR", client, "DOKU_NR", "11", "BETREFF", "Rechnung 2");

            using (var cursor = Archive.Application.SelectSql("I_ARCHIV",
                "@SELECT BETREFF, DOKU_NR FROM I_ARCHIV WHERE MANDANT_NR = '" + client + "' AND BETREFF LIKE 'Rech%' ORDER BY DOKU_NR DESC"))
            {
                // Of the three documents, the LIKE condition drops "Mahnung", leaving 2. DOKU_NR
                // is ordered as a number: 11 comes before 9, where a text order would put "9"
                // first.
                Assert.Equal(2, cursor.Count);
                Assert.True(cursor.First());
                // GetIndexLine joins the selected fields in SELECT order with the given separator.
                Assert.Equal("Rechnung 2|11", cursor.GetIndexLine('|'));
                Assert.True(cursor.Next());
                Assert.Equal("Rechnung 1|9", cursor.GetIndexLine('|'));
                Assert.Equal(first.HexUid, cursor.Document.HexUid);
                // Next past the last row returns false, and Prev afterwards still finds the row
                // before it.
                Assert.False(cursor.Next());
                Assert.True(cursor.Prev());
            }

            // The subquery picks the row whose revision entry points at the second document's
            // revision uid, so exactly that document matches.
            var revised = "@SELECT[*] FROM I_ARCHIV WHERE SYSINDEXSTATE <= 65000 AND SYSROWID IN(SELECT DOCROWID FROM XREVISE WHERE XDEST = '" + second.RevisionUid + "')";
            using (var cursor = Archive.Application.SelectSql("I_ARCHIV", revised))
            {
                Assert.Equal(1, cursor.Count);
                Assert.True(cursor.Last());
                Assert.Equal(second.HexUid, cursor.Document.HexUid);
            }

            // SelectQuery takes only the condition. Tracing the three documents: DOKU_NR 10 is
            // "Mahnung" and 11 is greater than 10, so only number 9 is counted.
            using (var cursor = Archive.Application.SelectQuery("I_ARCHIV", "MANDANT_NR IN ('" + client + "', 'X') AND NOT (BETREFF = 'Mahnung' OR DOKU_NR > 10)"))
                Assert.Equal(1, cursor.Count);

            // Without FROM the statement cannot be parsed; the FormatException arrives wrapped
            // like every error of the client.
            var error = Assert.Throws<TargetInvocationException>(() => Archive.Application.SelectSql("I_ARCHIV", "@SELECT[*] I_ARCHIV"));
            Assert.IsType<FormatException>(error.InnerException);
        }

        [Fact]
        public void IndexForm_ShowsTheDocumentsValues_AndItsOkArchivesTheInputFieldsOfTheTable()
        {
            var document = Archive.Application.CreateDoc();
            document.SetProperty("BETREFF", "Vertrag");
            // Index opens the mask as the current index form; IndexMask names it until Ok closes
            // it.
            Assert.True(document.Index("Archiv"));

            var form = Archive.Application.FindMaskByName("Archiv");
            Assert.Equal("Archiv", Archive.Application.IndexMask);
            Assert.Equal("I_ARCHIV", form.DbName);
            Assert.Equal("Vertrag", form.Field("BETREFF"));
            var client = Archive.Unique();
            form.SetField("MANDANT_NR", client);
            // TMP_MANDANT_ID is set on the form only; after Ok the loaded document has no value
            // for it, while MANDANT_NR is archived.
            form.SetField("TMP_MANDANT_ID", "X");
            var control = form.Controls.Cast<IControl>().Single(c => c.Name == "MANDANT_NR");
            // A control found by name carries the same id that FieldId gives for its field.
            Assert.Equal(form.FieldId("MANDANT_NR"), control.IdNr);
            Assert.Equal(ControlFieldTypes.ControlfieldEntry, control.Type);
            Assert.Equal(client, control.Value);
            form.Ok();

            Assert.Equal(string.Empty, Archive.Application.IndexMask);
            // Ok also writes the form's values into the document object that opened it, not only
            // into the archive.
            Assert.Equal(client, document.GetProperty("MANDANT_NR"));
            using (var loaded = SaperionComApi.NewDocument())
            {
                loaded.Load(document.HexUid);
                Assert.Equal("Vertrag", loaded.GetProperty("BETREFF"));
                Assert.Null(loaded.GetProperty("TMP_MANDANT_ID"));
            }

            // The query mask searches with the values set on it as criteria; Cancel closes it so
            // no open query is left for later tests.
            var query = Archive.Application.OpenQuery("I_ARCHIV", "Archiv");
            query.SetField("MANDANT_NR", client);
            using (var found = query.SearchCursor())
            {
                Assert.Equal(1, found.Count);
                Assert.True(found.First());
                Assert.Equal(document.HexUid, found.Document.HexUid);
            }
            query.Cancel();
        }

        [Fact]
        public void Lock_KeepsOtherUsersFromChangingTheDocument_UntilUnlocked()
        {
            var document = Archive.Store("BETREFF", "Gesperrt");
            // The lock is taken as OCR, the user of the shared session.
            Assert.True(document.Lock());

            Archive.Application.Login("MUELLER", "mueller");
            using (var other = SaperionComApi.NewDocument())
            {
                other.Load(document.HexUid);
                // TryLock by another user fails and gives the name of the user who holds the lock.
                Assert.Equal("OCR", other.TryLock());
                other.SetProperty("BETREFF", "Geändert");
                Assert.False(other.SaveChanges());
                // The failed save leaves a message naming the lock holder.
                Assert.Contains("OCR", other.LastErrorMsg);
            }

            // Only the holder can unlock, so the session logs back in as OCR first.
            Archive.Application.Login("OCR", "geheim");
            document.Unlock();
            // With the lock gone, TryLock succeeds and gives null; the last Unlock releases the
            // lock it took, leaving the document unlocked.
            Assert.Null(document.TryLock());
            document.Unlock();
        }

        [Fact]
        public void Administration_ChangesTheUsersAndGroupsOfTheSettings_AndAclsGrantTheirRights()
        {
            var application = Archive.Application;
            var name = "U" + Archive.Unique();
            var user = application.Users.Add(name);
            user.Fullname = "Neue Kollegin";
            user.Password = "neu";
            // Save writes the new user into the copied settings, where the group and the later
            // login find it.
            user.Save();
            application.SearchGroup("SEKRETARIAT").AddUser(name);
            Assert.Contains(name, application.SearchGroup("SEKRETARIAT").Users);
            // Adding a name that already exists is refused.
            Assert.Throws<TargetInvocationException>(() => application.AddUser(name));

            var document = Archive.Store("BETREFF", "Personalakte");
            // The ACL grants rights to the group, so OCR, who is not in it, gets no write access.
            document.Acl = "SEKRETARIAT";
            Assert.False(document.CheckAccess("W"));

            application.Login(name, "neu");
            Assert.Equal("Neue Kollegin", application.UserFullName);
            // The new user gets read and write access through membership of the group named in the
            // ACL.
            Assert.True(document.CheckAccess("RW"));

            application.Login("OCR", "geheim");
            // Removing the user keeps names from piling up in the settings that the session
            // shares.
            application.DeleteUser(name);
            Assert.Null(application.SearchUser(name));
        }

        [Fact]
        public void OutlinerLevelsAndResultFields_ReadTheObjectsTheyWrap()
        {
            // The wrappers read members of the wrapped object by name, so a plain object with
            // matching members is enough here.
            var level = (IOutlinerLevel)OutlinerLevel.CreateObject(new HostObject());
            var field = (IResultField)ResultField.CreateObject(new HostObject());

            Assert.Equal("Akte", level.DefName);
            Assert.Equal("RA_AKTEN_NR", level.TargetField);
            Assert.Equal("Akte", field.Name);
            Assert.Equal(2, field.Sort);
        }

        [Fact]
        public void LoadLink_LoadsTheLink()
        {
            var host = new HostObject();
            var document = new Document(host);

            // Each overload of LoadLink reaches the host's method with the same arguments, which
            // the host records in Called.
            document.LoadLink();
            Assert.Equal("LoadLink", host.Called);
            document.LoadLink("0A1B");
            Assert.Equal("LoadLink 0A1B", host.Called);
        }

        /// <summary>
        /// Plain object shaped like the client's objects: its properties give fixed values to read
        /// back, and Called records the last method invoked with its argument.
        /// </summary>
        public class HostObject
        {
            public string DefName => "Akte";
            public string TargetField => "RA_AKTEN_NR";
            public string Name => "Akte";
            public int Sort => 2;
            public string Called;
            public void Load() => Called = "Load";
            public void Load(string uid) => Called = "Load " + uid;
            public void LoadLink() => Called = "LoadLink";
            public void LoadLink(string uid) => Called = "LoadLink " + uid;
        }

        [Fact]
        public void ReadString_FindsWhatWriteStringWrote_InTheUsersIniBeforeTheMachines()
        {
            var application = Archive.Application;
            // Written with IniType.Local and read back while no other value for the key exists.
            application.WriteString("TORDEREL Test", "Wert", "lokal", IniType.Local);
            Assert.Equal("lokal", application.ReadString("TORDEREL Test", "Wert", "keiner"));

            // Writing without an IniType goes to the INI that ReadString checks first, so its
            // value hides the one written with IniType.Local.
            application.WriteString("TORDEREL Test", "Wert", "eigen");
            Assert.Equal("eigen", application.ReadString("TORDEREL Test", "Wert", "keiner"));
            // A key found in neither INI gives the default passed in.
            Assert.Equal("keiner", application.ReadString("TORDEREL Test", "Fehlt", "keiner"));
        }
    }
}
