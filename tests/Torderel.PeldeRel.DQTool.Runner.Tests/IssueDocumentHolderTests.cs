/*
 * The grouping rules of the runner's issue-document holder: documents share a group when they have
 * the same issue keys, in any order, and the same values in the incorrect data marked for the
 * group key; a document filed again under its table and sys id takes the earlier one's place.
 */
using System.Linq;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Xunit;

namespace Torderel.PeldeRel.DQTool.Runner.Tests
{
    public class IssueDocumentHolderTests
    {
        /// <summary>
        /// Every document built here is filed under table I_ARCHIV. MANDANT_NR carries the client
        /// and is the only property marked as group key. MANDANT_BEZ differs for every sys id, so
        /// only the issue keys and the client can join two documents. The first issue key goes to
        /// the factory and the rest are appended, so at least one key is needed, since issueKeys[0]
        /// throws on an empty array.
        /// </summary>
        private static DQToolDocumentResult Document(int sysId, string client, params string[] issueKeys)
        {
            var validation = DQToolValidationItem.CreateNewDQToolValidationItem("", DQToolValidationType.Verify);
            validation.IncorrectData.Add("MANDANT_NR", DQToolPropertyItem.CreatePropertyItem("Mandant", client, true, isUsedForGroupKey: true));
            validation.IncorrectData.Add("MANDANT_BEZ", DQToolPropertyItem.CreatePropertyItem("MANDANT_BEZ", "Name " + sysId, false));
            var document = DQToolDocumentResult.CreateNewDocumentResult(sysId, "XH" + sysId, "I_ARCHIV", "", false, validation, 9, issueKeys[0]);
            // Skip(1) leaves out the key already passed to CreateNewDocumentResult, so no key is
            // added twice.
            foreach (var key in issueKeys.Skip(1))
                document.IssueKeys.Add(key);
            return document;
        }

        [Fact]
        public void Groups_JoinTheSameIssueKeysInAnyOrderAndGroupKeyValues_AndSplitOtherwise()
        {
            var holder = new DQToolIssueDocumentHolderService();
            // Documents 1 and 2 have keys A,B and B,A with client 100, so they must join. Document
            // 3 has the same keys but client 200. Document 4 has only A. Document 5 is filed under
            // 8, not 9.
            holder.AddIssueDocument(9, Document(1, "100", "A", "B"));
            holder.AddIssueDocument(9, Document(2, "100", "B", "A"));
            holder.AddIssueDocument(9, Document(3, "200", "A", "B"));
            holder.AddIssueDocument(9, Document(4, "100", "A"));
            holder.AddIssueDocument(8, Document(5, "100", "A"));

            // Groups are built only for 9, the number the documents were filed under.
            holder.CreateIssueGroups(9);

            var groups = holder.GetIssueGroups(9);
            // Expected result: documents 1 and 2 share a group, while 3 and 4 each stand alone, in
            // that order.
            Assert.Equal(new[] { "1,2", "3", "4" }, groups.Select(g => string.Join(",", g.Documents.Select(d => d.XXSysId))));
            Assert.Equal(new[] { "A", "B" }, groups[0].IssueKeys);
            // Document 5 was filed under 8, but no groups were created for 8, so its group list is
            // empty.
            Assert.Empty(holder.GetIssueGroups(8));
        }

        [Fact]
        public void Documents_AreKeptByTableAndSysId_AndReplacedWhenFiledAgain()
        {
            var holder = new DQToolIssueDocumentHolderService();
            // Both documents have sys id 1 and table I_ARCHIV, so they get the same document key;
            // client and issue key differ.
            var first = Document(1, "100", "A");
            var again = Document(1, "200", "B");
            holder.AddIssueDocument(9, first);
            // The key is built from the sys id as a string and the table name. Another table or
            // another filing number finds nothing.
            Assert.True(holder.ExistsDocument(9, holder.CreateDocumentKey("1", "I_ARCHIV")));
            Assert.False(holder.ExistsDocument(9, holder.CreateDocumentKey("1", "I_BELEG")));
            Assert.False(holder.ExistsDocument(8, holder.CreateDocumentKey("1", "I_ARCHIV")));

            holder.AddIssueDocument(9, again);
            holder.CreateIssueGroups(9);

            // The second filing replaced the first instance rather than sitting beside it.
            Assert.Same(again, holder.GetDocumentResult(9, holder.CreateDocumentKey("1", "I_ARCHIV")));
            // Only one group remains, and it has key B, so the replaced document's key A plays no
            // part in grouping.
            Assert.Equal(new[] { "B" }, holder.GetIssueGroups(9).Single().IssueKeys);
        }
    }
}
