/*
 * Cleans up control characters in document field values and files the affected documents as issues
 * with the shared issue-document service. CleanUpInvalidChars works on each result's incorrect
 * data entries. It builds a proposal with the control characters removed, rewrites the shown value
 * so each character appears as a hex code, stores the proposal, and then registers the document
 * under this plugin's id. HandleIssueGroups later asks the same service to group those issues by
 * plugin id. The column-name helpers map a table name to the subject, remark and WI_BEZ columns
 * the checks read.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.Business
{
    /// <summary>
    /// Holds the WorkItem it was built with and reaches the issue-document service through it
    /// lazily, so the service only has to be registered by the time a cleanup or grouping method
    /// first runs.
    /// </summary>
    class InvalidCharsManager
    {
        #region Fields

        /// <summary>
        /// Cache for the service resolved from WorkItem.Services; it stays null until
        /// IssueDocumentService is first read.
        /// </summary>
        private IDQToolIssueDocumentHolderService _issueDocumentService;

        #endregion

        #region Properties

        WorkItem WorkItem { get; }

        /// <summary>
        /// Resolves the service on first access and reuses it afterwards. If the lookup returns
        /// null, nothing is cached, and the next access looks it up again.
        /// </summary>
        internal IDQToolIssueDocumentHolderService IssueDocumentService
        {
            get {
                if (_issueDocumentService is null)
                    _issueDocumentService = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>();
                return _issueDocumentService;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The WorkItem must already carry the services container, because IssueDocumentService
        /// reads WorkItem.Services without checking it.
        /// </summary>
        internal InvalidCharsManager(WorkItem workItem)
        {
            WorkItem = workItem;
        }

        #endregion

        #region Methods

        /// <summary>
        /// I_BELEG keeps its subject text in BUCHUNGSTEXT, and every other table name, null
        /// included, falls to BETREFF. For example, "I_BELEG" gives "BUCHUNGSTEXT" and "X" gives
        /// "BETREFF". The recorder scope is a using declaration, so it is disposed when the method
        /// returns.
        /// </summary>
        internal string GetBetreffColumnNameByTable(string tableName)
        {
            using var record = DmsRecorder.RecordScope(Reasons.MethodEntered, OpCodes.InvalidCharsManagerModule.GetBetreffColumnNameByTable, "", "Torderel.PeldeRel.DQTool.PlugIn", this);
            switch (tableName)
            {
                case "I_BELEG":
                    return "BUCHUNGSTEXT";
                default:
                    return "BETREFF";
            }
        }

        /// <summary>
        /// The table name is not consulted; every table gives BEMERKUNG.
        /// </summary>
        internal string GetBemerkungColumnNameByTable(string tableName)
        {
            using var record = DmsRecorder.RecordScope(Reasons.MethodEntered, OpCodes.InvalidCharsManagerModule.GetBemerkungColumnNameByTable, "", "Torderel.PeldeRel.DQTool.PlugIn", this);
            return "BEMERKUNG";
        }

        /// <summary>
        /// Returns null for I_BELEG, so callers must treat null as meaning the table has no such
        /// column rather than use it as a name.
        /// </summary>
        internal string GetWiBezColumnNameByTable(string tableName)
        {
            using var record = DmsRecorder.RecordScope(Reasons.MethodEntered, OpCodes.InvalidCharsManagerModule.GetWiBezColumnNameByTable, "", "Torderel.PeldeRel.DQTool.PlugIn", this);
            switch (tableName)
            {
                case "I_BELEG":
                    return null;
                default:
                    return "WI_BEZ";
            }
        }

        /// <summary>
        /// Each incorrect value goes through two independent passes over the same character set:
        /// 0x01–0x08, 0x0B, 0x0C and 0x0E–0x1F. Codes 0x00, 0x09, 0x0A and 0x0D are in neither list
        /// and stay unchanged in both the proposal and the shown value. The documents are passed to
        /// AddIssueDocument one by one, in list order, after their entries are processed.
        /// </summary>
        internal void CleanUpInvalidChars(IList<DQToolDocumentResult> invalidCharsResults)
        {
            using var record = DmsRecorder.RecordScope(Reasons.MethodEntered, OpCodes.InvalidCharsManagerModule.CleanUpInvalidChars, "", "Torderel.PeldeRel.DQTool.PlugIn", this);
            foreach (var documentResult in invalidCharsResults)
            {
                foreach (var validationProperty in documentResult.Validation.IncorrectData)
                {
                    // The original string is captured before the value is rewritten below. Strings
                    // are immutable, so the proposal is always built from the unmarked text.
                    // Values must be non-null, since Replace is called on them.
                    var originalValue = validationProperty.Value.Value;
                    var textToProposal = originalValue.Replace(((char)0x0001).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0002).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0003).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0004).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0005).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0006).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0007).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0008).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x000B).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x000C).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x000E).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x000F).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0010).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0011).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0012).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0013).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0014).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0015).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0016).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0017).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0018).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x0019).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x001A).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x001B).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x001C).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x001D).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x001E).ToString(), string.Empty);
                    textToProposal = textToProposal.Replace(((char)0x001F).ToString(), string.Empty);

                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0001).ToString(), "0x01");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0002).ToString(), "0x02");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0003).ToString(), "0x03");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0004).ToString(), "0x04");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0005).ToString(), "0x05");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0006).ToString(), "0x06");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0007).ToString(), "0x07");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0008).ToString(), "0x08");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x000B).ToString(), "0x0B");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x000C).ToString(), "0x0C");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x000E).ToString(), "0x0E");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x000F).ToString(), "0x0F");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0010).ToString(), "0x10");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0011).ToString(), "0x11");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0012).ToString(), "0x12");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0013).ToString(), "0x13");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0014).ToString(), "0x14");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0015).ToString(), "0x15");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0016).ToString(), "0x16");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0017).ToString(), "0x17");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0018).ToString(), "0x18");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x0019).ToString(), "0x19");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x001A).ToString(), "0x1A");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x001B).ToString(), "0x1B");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x001C).ToString(), "0x1C");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x001D).ToString(), "0x1D");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x001E).ToString(), "0x1E");
                    validationProperty.Value.Value = validationProperty.Value.Value.Replace(((char)0x001F).ToString(), "0x1F");

                    // The proposal is filed under the same key as the incorrect entry, which pairs
                    // the marked value with its cleaned text.
                    documentResult.Validation.ProposedData.Add(validationProperty.Key, textToProposal);
                }

                // The plugin id is parsed from the resource string on every call, so a non-numeric
                // id throws a FormatException after earlier documents have already been added.
                IssueDocumentService.AddIssueDocument(int.Parse(Resources.PlugInId), documentResult);
            }
        }

        /// <summary>
        /// Delegates grouping of the issues filed under this plugin's id to the service. It is
        /// meant to run after CleanUpInvalidChars has added the documents.
        /// </summary>
        internal void HandleIssueGroups()
        {
            using var record = DmsRecorder.RecordScope(Reasons.MethodEntered, OpCodes.InvalidCharsManagerModule.HandleIssueGroups, "", "Torderel.PeldeRel.DQTool.PlugIn", this);
            IssueDocumentService.CreateIssueGroups(int.Parse(Resources.PlugInId));
        }

        #endregion
    }
}
