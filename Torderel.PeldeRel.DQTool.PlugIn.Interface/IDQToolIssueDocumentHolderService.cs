/*
 * The data-quality tool's store of issue documents, a service of the work item that the plug-ins
 * receive. Documents are kept per plug-in id under a key made of their table and sys id; issue
 * groups are built from the documents of a plug-in on request.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    public interface IDQToolIssueDocumentHolderService
    {
        string CreateDocumentKey(string XXSysId, string TableName);

        bool ExistsDocument(int PlugInId, string strDocKey);

        void AddIssueDocument(int PlugInId, DQToolDocumentResult IssueDocument);

        DQToolDocumentResult GetDocumentResult(int PlugInId, string strDocKey);

        /// <summary>Builds the issue groups of the plug-in's documents anew.</summary>
        void CreateIssueGroups(int PlugInId);

        IList<DQToolFailureGroup> GetIssueGroups(int PlugInId);
    }
}
