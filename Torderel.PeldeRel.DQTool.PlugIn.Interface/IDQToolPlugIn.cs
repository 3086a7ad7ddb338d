/*
 * A check plug-in of the data-quality tool. The tool lists the plug-ins by their names, id,
 * priority and admin flag, hands each its work item with Initialize, reads the status, and runs
 * Execute (once, or package by package when the status asks for it). The checks file the
 * documents they find with the issue-document holder of the work item. For the manual cleansing
 * of those documents the tool asks the plug-in for drop-down rows (DmsDataProvider), preallocated
 * values and proposed data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    public interface IDQToolPlugIn
    {
        string DisplayName { get; }

        string Description { get; }

        string PlugInName { get; }

        int PlugInId { get; }

        /// <summary>An admin plug-in is listed only when the tool runs as administrator.</summary>
        bool IsAdminPlugIn { get; }

        /// <summary>The plug-in with the higher priority is preferred.</summary>
        DqToolPluginPriority Priority { get; }

        /// <summary>Further grid columns of the plug-in's documents.</summary>
        IList<DQToolCustomField> CustomGridFields { get; }

        /// <summary>Rows of the drop-down of a property (a table "Result") after a property changed.</summary>
        Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider { get; set; }

        Func<string, string, IDictionary<string, string>, bool> IsDmsProviderDataToLarge { get; set; }

        Func<string, IDictionary<string, string>, DataSet> OnBrowsingRequested { get; set; }

        /// <summary>The value preallocated in a property after another property changed.</summary>
        Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData { get; set; }

        /// <summary>Fills the proposed data of a document from the values chosen in the cleansing.</summary>
        Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider { get; set; }

        bool IsPreallocationValid(string propertyName, string value);

        void Initialize(WorkItem workItem);

        DQToolPlugInStatus GetPlugInStatus();

        DQToolPlugInStatus Execute();
    }
}
