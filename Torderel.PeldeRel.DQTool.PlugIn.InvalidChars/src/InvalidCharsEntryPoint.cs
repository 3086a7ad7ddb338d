/*
 * Exposes the invalid-characters check to the document-quality tool host through the IDQToolPlugIn
 * contract. The host calls Initialize with a WorkItem and then Execute or GetPlugInStatus, and all
 * three hand off to one lazily built ValidationStrategy. The data-provider, browsing,
 * preallocation and proposed-data delegates point at private methods that return fixed empty or
 * null results. Their setters discard any value assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars
{
    [DQToolPlugIn("Torderel.PeldeRel.DQTool.PlugIn.InvalidChars")]
    public sealed class InvalidCharsEntryPoint : IDQToolPlugIn
    {      
        #region [ Properties ]

        private WorkItem WorkItem { get; set; }

        private ValidationStrategy _strategy;
        /// <summary>
        /// Built on first read with whatever WorkItem holds at that moment, then cached. If it is
        /// read before Initialize, it keeps a strategy whose WorkItem is null.
        /// </summary>
        private ValidationStrategy Strategy => _strategy ?? (_strategy = new ValidationStrategy(WorkItem));

        public string Description
        {
            get { return Resources.DescriptionText; }
        }

        public string DisplayName
        {
            get { return Resources.DisplayNameText; }
        }

        public Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider
        {
            get { return ProvideDmsData; }
            // The setter ignores the value, so the host cannot replace the delegate; the other
            // delegate properties below behave the same way.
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

        public int PlugInId
        {
            // Parsed on every read; Int32.Parse throws if the resource string is missing or is not
            // an integer.
            get { return Int32.Parse(Resources.PlugInId); }
        }

        public string PlugInName
        {
            get { return Resources.PlugInNameText; }
        }

        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider
        {
            get { return ProvideProposedData; }
            set { }
        }

        public Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData
        {
            get { return GetPreallocationData; }
            set { }
        }

        public bool IsAdminPlugIn
        {
            get { return true; }
        }

        public DqToolPluginPriority Priority
        {
            get { return DqToolPluginPriority.Normal; }
        }
        
        /// <summary>
        /// Returns a new empty list on each read, so this plug-in adds no extra grid columns.
        /// </summary>
        public IList<DQToolCustomField> CustomGridFields
        {         
           get
            {
                return new List<DQToolCustomField>();
            }     
        }
       
        #endregion [ Properties ]

        #region [ Public Methods ]

        public void Initialize(WorkItem workItem)
        {
            // Order matters: WorkItem must be set before Strategy is first touched, because
            // Strategy captures it when it is created.
            WorkItem = workItem;
            // Fills the shared status object with table setups; Execute and GetPlugInStatus later
            // return that same object.
            Strategy.Initialize();
        }

        public string GetPreallocationData(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return null;
        }

        public DQToolPlugInStatus Execute()
        {
            return Strategy.Execute();
        }

        public DQToolPlugInStatus GetPlugInStatus()
        {
            return Strategy.GetStatus();
        }        
        #endregion [ Public Methods ]

        #region [ Priavte Methods ]

        /// <summary>
        /// These members ignore their arguments and return constant results: false, true, an empty
        /// DataSet, null, or nothing.
        /// </summary>
        private bool IsDataToLarge(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            return false;
        }

        public bool IsPreallocationValid(string propertyName, string value)
        {
            return true;
        }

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
            return;
        }
        #endregion [ Priavte Methods ]
    }
}
