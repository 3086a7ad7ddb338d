/*
 * Exposes the plugin to the host through the IDQToolPlugIn contract and hands nearly every call to
 * a single ValidationStrategy that is created on first use. The host must call Initialize with its
 * work item before Execute, GetPlugInStatus, the grid fields or the data delegates, because the
 * strategy resolves services and fills its status from that work item. Display texts come from the
 * resource class, while the id, priority and admin flag are fixed values. The delegate properties
 * discard whatever the host assigns and always return the strategy's methods; OnBrowsingRequested
 * is the exception and is a plain settable property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData
{
    #region PlugIn Attribute
    /// <summary>
    /// PlugIn Attribute
    /// </summary>
    [DQToolPlugInAttribute("Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData")]
    #endregion
    public sealed class DeletedMandantDataEntryPoint : IDQToolPlugIn
    {
        #region private members
        /// <summary>
        /// Holds the one strategy instance, so status, grid fields and the data provider it builds
        /// persist across all host calls.
        /// </summary>
        private ValidationStrategy _strategy;
        #endregion

        #region private properties
        /// <summary>
        /// The null-coalescing assignment has no locking, so two threads reaching it at the same
        /// moment could each build a separate strategy.
        /// </summary>
        private ValidationStrategy Strategy =>
            _strategy ?? (_strategy = new ValidationStrategy());
        #endregion
        #region IDQToolPlugIn implementation
        /// <summary>
        /// The name which is displayed in the executable plugIn list
        /// </summary>
        public string DisplayName
        {
            get
            {
                return Resources.DispayNameText;
            }
        }

        /// <summary>
        /// The description for the plugIn
        /// </summary>
        public string Description
        {
            get
            {
                return Resources.DescriptionText;
            }

        }

        /// <summary>
        /// The name of the plugIn
        /// </summary>
        public string PlugInName
        {
            get
            {
                return Resources.PlugInNameText;
            }
        }
        /// <summary>
        /// Specifies the unique plugIn ID.
        /// </summary>
        public int PlugInId
        {
            get
            {
                // Must stay equal to the PlugInId that ValidationStrategy writes into the status,
                // which is also 11.
                return 11;
            }
        }

        /// <summary>
        /// Initializes the plugIn with the given work item.
        /// </summary>
        /// <param name="workItem"></param>
        public void Initialize(Framework.WorkItemModel.WorkItem workItem)
        {
            // Stores the work item and fills the archive setup; every lazily built member of the
            // strategy depends on this having run first.
            Strategy.Initialize(workItem);
        }

        /// <summary>
        /// Starts the execution of the DqToolPlugIn
        /// </summary>
        /// <returns></returns>
        public DQToolPlugInStatus Execute()
        {
            return Strategy.Execute();
        }

        /// <summary>
        /// Returns the status of the DqToolPlugIn.
        /// </summary>
        /// <returns></returns>
        public DQToolPlugInStatus GetPlugInStatus()
        {
            return Strategy.GetPlugInStatus();
        }

        /// <summary>
        /// Method will be triggered if library or storage search is started in admin gui
        /// </summary>
        public Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider
        {
            get
            {
                return Strategy.DmsDataProvider;
            }
            // The empty setter discards any assigned delegate, so the getter always returns the
            // strategy's provider; the same holds for the setters of the other delegate properties
            // below.
            set
            {
            }
        }

        public Func<string, string, IDictionary<string, string>, bool> IsDmsProviderDataToLarge
        {
            get
            {
                // The strategy's check returns false for every argument, so the host is never told
                // that a result is too large.
                return Strategy.IsDmsProviderDataToLarge;
            }
            set
            {
            }
        }

        /// <summary>
        /// Method will be triggered if the view or sql query is requested
        /// </summary>
        public Func<string, IDictionary<string, string>, DataSet> OnBrowsingRequested { get; set; }

        /// <summary>
        /// Implement if you need support for Preallocations(export only)
        /// </summary>
        public Func<string, string, IDictionary<string, string>, string> TryGetPreallocationData
        {
            get
            {
                // Returns this class's own method rather than a strategy member.
                return GetPreallocationData;
            }
            set
            {
            }
        }

        /// <summary>
        /// will be triggered before a search in the grid search will be executed in order to enable the application 
        /// of data proposals within the given filter-criterias
        /// </summary>
        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider
        {
            get
            {
                return Strategy.ProposedDataProvider;
            }
            set
            {
            }
        }

        public bool IsPreallocationValid(string propertyName, string value)
        {
            // Every preallocation value is rejected, whatever the property or value.
            return false;
        }

        /// <summary>
        /// Returns wether the plugIn is a administrator plugIn or not. If the plugIn is administrator plugIn it is only
        /// presented in the exibing plugIn-List if the application is started as administrator. 
        /// </summary>
        public bool IsAdminPlugIn
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the priority of the plugIn. The plugIn with the higher priority is preferred.
        /// </summary>
        public DqToolPluginPriority Priority
        {
            get
            {
                return DqToolPluginPriority.Normal;
            }
        }

        /// <summary>
        /// Gets the custom grid fields for the plugin.
        /// </summary>
        public IList<DQToolCustomField> CustomGridFields
        {
            get
            {
                return Strategy.CustomGridFields;
            }
        }

        #endregion
        /// <summary>
        /// Echoes back the value the user already entered for the named property, and
        /// changedProperty is not read. Example: properties "MANDANT_NR" with filledControls
        /// {"MANDANT_NR": "1042"} returns "1042"; if the key is absent the result is null, and a
        /// null dictionary throws on ContainsKey.
        /// </summary>
        public string GetPreallocationData(string properties, string changedProperty, IDictionary<string, string> filledControls)
        {
            string value = null;
            // Checking the key first avoids the KeyNotFoundException the indexer would raise.
            if (filledControls.ContainsKey(properties))
                value = filledControls[properties];

            return value;
        }

    }
}
