/*
 * Exposes the unique-document-id check to the data-quality tool host. Most interface members are
 * fixed answers or empty delegates. Initialize and Execute pass the work is handed to a lazily
 * created ValidationStrategy. The host must call Initialize first, because the strategy takes the
 * work item stored there the first time it is created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId
{
    [DQToolPlugInAttribute("Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId")]
    public sealed class UidEntryPoint : IDQToolPlugIn
    {
        #region Private Properties

        private Torderel.Framework.WorkItemModel.WorkItem WorkItem { get; set; }

        private ValidationStrategy _strategy;
        /// <summary>
        /// The strategy is built on first access with whatever WorkItem holds at that moment and is
        /// then reused, so Initialize must set WorkItem before this getter runs.
        /// </summary>
        private ValidationStrategy Strategy => 
            _strategy ?? (_strategy = new ValidationStrategy(WorkItem));

        #endregion

        #region IDQToolPlugIn Members

        public string Description => Resource.DescriptionText;

        public string DisplayName => Resource.DisplayNameText;

        /// <summary>
        /// The empty setters make these delegate properties read-only in effect: the host may
        /// assign them, but the getter always returns this class's private method.
        /// </summary>
        public Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider
        {
            get => ProvideDmsData;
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

        /// <summary>
        /// The same number 3 is also written into the status object by
        /// ValidationStrategy.InitPlugInStatus.
        /// </summary>
        public int PlugInId => 3;

        public string PlugInName => Resource.PlugInNameText;

        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider
        {
            get => ProvideProposedData;
            set { }
        }

        public Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData
        {
            get => GetPreallocationData;
            set { }
        }

        public bool IsAdminPlugIn => true;

        public IList<DQToolCustomField> CustomGridFields => new List<DQToolCustomField>();

        /// <summary>
        /// The order matters: storing the work item first lets the lazy Strategy getter build the
        /// strategy with it, and Strategy.Initialize then prepares the status.
        /// </summary>
        public void Initialize(Torderel.Framework.WorkItemModel.WorkItem workItem)
        {
            WorkItem = workItem;

            Strategy.Initialize();
        }

        public string GetPreallocationData(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return null;
        }

        /// <summary>
        /// The strategy does all the scanning and issue registration and returns the shared status
        /// object.
        /// </summary>
        public DQToolPlugInStatus Execute()
        {
            return Strategy.Execute();
        }

        public DQToolPlugInStatus GetPlugInStatus()
        {
            return Strategy.GetStatus();
        }

        private bool IsDataToLarge(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return false;
        }
        #endregion


        public bool IsPreallocationValid(string propertyName, string value)
        {
            return true;
        }


        #region Methods

        public DqToolPluginPriority Priority => DqToolPluginPriority.Medium;

        private DataSet ProvideDmsData(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return new DataSet();
        }

        private DataSet StartBrowsing(string properties, IDictionary<string, string> filledControls)
        {
            return null;
        }

        private void ProvideProposedData(DQToolDocumentResult doc, IDictionary<string, string> dic)
        {
            
        }

        #endregion
    }
}
