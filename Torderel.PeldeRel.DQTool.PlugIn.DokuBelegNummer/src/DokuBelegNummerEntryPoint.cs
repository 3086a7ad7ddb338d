/*
 * Gives the quality-check host a plug-in whose checking work is all handed to one
 * ValidationStrategy. Initialize stores the WorkItem first and only then touches Strategy, because
 * the strategy is created lazily and keeps the WorkItem it received at creation. Execute and
 * GetPlugInStatus simply pass the strategy's status object through. The data-provider delegates
 * point to private stubs that return empty or neutral results, and their setters throw away
 * whatever is assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer
{
    [DQToolPlugInAttribute(plugInAssemblyName: "Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer")]
    public sealed class DokuBelegNummerEntryPoint : IDQToolPlugIn
    {
        private WorkItem WorkItem { get; set; }

        #region Properties

        private ValidationStrategy _strategy;

        /// <summary>
        /// The strategy is built on first read and cached, so reading it before Initialize would
        /// tie it to a null WorkItem for the life of this object.
        /// </summary>
        private ValidationStrategy Strategy
        {
            get { return _strategy ?? (_strategy = new ValidationStrategy(WorkItem)); }
        }

        public string Description
        {
            get { return Resource.DescriptionText; }
        }

        public string DisplayName
        {
            get { return Resource.DisplayNameText; }
        }

        /// <summary>
        /// The getter hands out a delegate bound to a private stub, and the empty setter drops any
        /// assigned delegate, so callers always get the same stub back.
        /// </summary>
        public Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider
        {
            get { return ProvideDmsData; }
            set { }
        }

        public Func<string, string, IDictionary<string, string>, bool> IsDmsProviderDataToLarge
        {
            get { return IsDataToLarge; }
            set { }
        }

        public Func<string, IDictionary<string, string>, DataSet> OnBrowsingRequested
        {
            get { return StartBrowsing; }
            set { }
        }

        /// <summary>
        /// The issue holder in ValidationStrategy is keyed by the id parsed from Resource.PlugInId,
        /// not by this constant.
        /// </summary>
        public int PlugInId
        {
            get { return 4; }
        }

        public string PlugInName
        {
            get { return Resource.PlugInNameText; }
        }

        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider
        {
            get { return ProvideProposedData; }
            set { }
        }

        public bool IsAdminPlugIn
        {
            get { return true; }
        }

        public DqToolPluginPriority Priority
        {
            get { return DqToolPluginPriority.Second; }
        }

        public Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData
        {
            get { return GetPreallocationData; }
            set { }
        }

        #endregion Properties

        #region Interface implementation

        public void Initialize(WorkItem workItem)
        {
            WorkItem = workItem;
            // Strategy.Initialize only resets the status id and package flag, so running it here
            // has no database access.
            Strategy.Initialize();
        }

        public DQToolPlugInStatus Execute()
        {
            return Strategy.Execute();
        }

        public DQToolPlugInStatus GetPlugInStatus()
        {
            return Strategy.GetStatus();
        }

        /// <summary>
        /// Every property name and value is accepted.
        /// </summary>
        public bool IsPreallocationValid(string propertyName, string value)
        {
            return true;
        }

        #endregion Interface implementation

        #region Data provider implementation
		
        /// <summary>
        /// ProvideDmsData returns an empty DataSet while StartBrowsing returns null, so callers
        /// must handle both shapes.
        /// </summary>
        private DataSet ProvideDmsData(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return new DataSet();
        }

        private bool IsDataToLarge(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return false;
        }

        private DataSet StartBrowsing(string properties, IDictionary<string, string> filledControls)
        {
            return null;
        }

        private void ProvideProposedData(DQToolDocumentResult doc, IDictionary<string, String> dic)
        {
        }
        
        #endregion Data provider implementation

        public string GetPreallocationData(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return null;
        }
		
		/// <summary>
		/// Each read builds a new empty list, so anything a caller adds to it is lost.
		/// </summary>
		public IList<DQToolCustomField> CustomGridFields
        {
            get 
            {
                return new List<DQToolCustomField>();
            }
        }
	}
}
