/*
 * Exposes the filing-structure (ARP) check to the data-quality tool host through the
 * IDQToolPlugIn contract and hands its calls to one ValidationStrategy. The host must call
 * Initialize with its work item before the other calls, because the strategy resolves its services
 * from it. Display texts and the id come from the resources. The drop-downs, preallocations and
 * proposed data of the manual cleansing come from the strategy's data providers; the setters of the
 * delegate properties discard what the host assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP
{
    [DQToolPlugInAttribute("Torderel.PeldeRel.DQTool.PlugIn.ARP")]
    public sealed class ARPEntryPoint : IDQToolPlugIn
    {
        private ValidationStrategy _strategy;

        private ValidationStrategy Strategy => _strategy ?? (_strategy = new ValidationStrategy());

        #region IDQToolPlugIn Members

        public string DisplayName => Resources.DisplayNameText;

        public string Description => Resources.DescriptionText;

        public string PlugInName => Resources.PlugInNameText;

        public int PlugInId => int.Parse(Resources.PlugInId);

        public bool IsAdminPlugIn => false;

        public DqToolPluginPriority Priority => DqToolPluginPriority.Normal;

        public IList<DQToolCustomField> CustomGridFields => Strategy.CustomGridFields;

        public Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider
        {
            get => Strategy.DataProvider.ProvideDmsData;
            set { }
        }

        public Func<string, string, IDictionary<string, string>, bool> IsDmsProviderDataToLarge
        {
            get => Strategy.DataProvider.IsDmsProviderDataToLarge;
            set { }
        }

        public Func<string, IDictionary<string, string>, DataSet> OnBrowsingRequested
        {
            get => Strategy.DataProvider.OnBrowsingRequested;
            set { }
        }

        public Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData
        {
            get => Strategy.DataProvider.GetPreallocationData;
            set { }
        }

        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider
        {
            get => Strategy.ProposedDataProvider.ProvideProposedData;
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
    }
}
