/*
 * Exposes the status check to the data-quality tool host through the IDQToolPlugIn contract and
 * hands its calls to one ValidationStrategy. The host must call Initialize with its work item
 * before the other calls, because the strategy resolves its services from it. Display texts and
 * the id come from the resources. The status drop-down and the proposed data of the manual
 * cleansing come from the strategy; the setters of the delegate properties discard what the host
 * assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status
{
    [DQToolPlugInAttribute("Torderel.PeldeRel.DQTool.PlugIn.Status")]
    public sealed class StatusEntryPoint : IDQToolPlugIn
    {
        private ValidationStrategy _strategy;

        private ValidationStrategy Strategy => _strategy ?? (_strategy = new ValidationStrategy());

        #region IDQToolPlugIn Members

        public string DisplayName => Resource.DisplayNameText;

        public string Description => Resource.DescriptionText;

        public string PlugInName => Resource.PlugInNameText;

        public int PlugInId => int.Parse(Resource.PlugInId);

        public bool IsAdminPlugIn => false;

        public DqToolPluginPriority Priority => DqToolPluginPriority.Normal;

        public IList<DQToolCustomField> CustomGridFields => Strategy.CustomGridFields;

        public Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider
        {
            get => Strategy.ProvideDmsData;
            set { }
        }

        public Func<string, string, IDictionary<string, string>, bool> IsDmsProviderDataToLarge
        {
            get => IsDataToLarge;
            set { }
        }

        public Func<string, IDictionary<string, string>, DataSet> OnBrowsingRequested
        {
            get => StartBrowsing;
            set { }
        }

        public Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData
        {
            get => GetPreallocationData;
            set { }
        }

        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider
        {
            get => Strategy.ProvideProposedData;
            set { }
        }

        public bool IsPreallocationValid(string propertyName, string value)
        {
            return true;
        }

        public void Initialize(WorkItem workItem)
        {
            Strategy.Initialize(workItem);
        }

        public DQToolPlugInStatus GetPlugInStatus()
        {
            return Strategy.GetStatus();
        }

        public DQToolPlugInStatus Execute()
        {
            return Strategy.Execute();
        }

        #endregion

        #region Methods

        private bool IsDataToLarge(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            return false;
        }

        private DataSet StartBrowsing(string property, IDictionary<string, string> filledControls)
        {
            return null;
        }

        private string GetPreallocationData(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            return null;
        }

        #endregion
    }
}
