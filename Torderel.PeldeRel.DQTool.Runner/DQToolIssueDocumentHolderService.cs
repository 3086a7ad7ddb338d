/*
 * The runner's store of issue documents (IDQToolIssueDocumentHolderService). It keeps the
 * documents of each plug-in id in the order they came, one per key of table and sys id: a document
 * added again under its key takes the place of the earlier one. CreateIssueGroups builds the
 * groups of a plug-in anew from all its documents: documents with the same issue keys, in any
 * order, and the same values in the incorrect data that is marked for the group key share a group.
 * Groups and their documents keep the order in which the documents came.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.Runner
{
    public sealed class DQToolIssueDocumentHolderService : IDQToolIssueDocumentHolderService
    {
        private readonly Dictionary<int, List<DQToolDocumentResult>> documents = new Dictionary<int, List<DQToolDocumentResult>>();
        private readonly Dictionary<int, IList<DQToolFailureGroup>> groups = new Dictionary<int, IList<DQToolFailureGroup>>();

        public string CreateDocumentKey(string XXSysId, string TableName)
        {
            return TableName + "|" + XXSysId;
        }

        public bool ExistsDocument(int PlugInId, string strDocKey)
        {
            return GetDocumentResult(PlugInId, strDocKey) != null;
        }

        public void AddIssueDocument(int PlugInId, DQToolDocumentResult IssueDocument)
        {
            var list = Documents(PlugInId);
            string key = KeyOf(IssueDocument);
            int index = list.FindIndex(document => KeyOf(document) == key);
            if (index < 0)
                list.Add(IssueDocument);
            else
                list[index] = IssueDocument;
        }

        public DQToolDocumentResult GetDocumentResult(int PlugInId, string strDocKey)
        {
            return Documents(PlugInId).FirstOrDefault(document => KeyOf(document) == strDocKey);
        }

        public void CreateIssueGroups(int PlugInId)
        {
            groups[PlugInId] = Documents(PlugInId)
                .GroupBy(GroupKey)
                .Select(documentsOfGroup =>
                {
                    var group = new DQToolFailureGroup(documentsOfGroup.First().IssueKeys);
                    foreach (var document in documentsOfGroup)
                        group.Documents.Add(document);
                    return group;
                })
                .ToList();
        }

        public IList<DQToolFailureGroup> GetIssueGroups(int PlugInId)
        {
            IList<DQToolFailureGroup> result;
            return groups.TryGetValue(PlugInId, out result) ? result : new List<DQToolFailureGroup>();
        }

        /// <summary>All documents of the plug-in id, in the order they came.</summary>
        public IList<DQToolDocumentResult> GetIssueDocuments(int PlugInId)
        {
            return Documents(PlugInId).AsReadOnly();
        }

        private List<DQToolDocumentResult> Documents(int plugInId)
        {
            List<DQToolDocumentResult> list;
            if (!documents.TryGetValue(plugInId, out list))
                documents[plugInId] = list = new List<DQToolDocumentResult>();
            return list;
        }

        private string KeyOf(DQToolDocumentResult document)
        {
            return CreateDocumentKey(document.XXSysId.ToString(), document.DDCName);
        }

        private static string GroupKey(DQToolDocumentResult document)
        {
            var issueKeys = document.IssueKeys.OrderBy(key => key, StringComparer.Ordinal);
            var values = document.Validation == null
                ? Enumerable.Empty<string>()
                : document.Validation.IncorrectData.Where(item => item.Value.IsUsedForGroupKey)
                          .OrderBy(item => item.Key, StringComparer.Ordinal)
                          .Select(item => item.Key + "=" + item.Value.Value);
            return string.Join("\u0001", issueKeys) + "\u0002" + string.Join("\u0001", values);
        }
    }
}
