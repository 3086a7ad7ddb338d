/*
 * Serves company, branch, subject group, cost centre, client, order, unit and clerk records from
 * per-kind dictionaries, loading each miss from the matching persistence service and throwing when
 * that store has no such record. For companies, clients, orders and units a caller may ask for a
 * refresh: the key is first recorded in a separate Sdd dictionary, then a single-record transfer
 * runs through the matching transfer manager, and only a clean result with exactly one success
 * reloads and caches the record, so the getter runs at most one transfer per key until ClearCache.
 * TransferClients and TransferOrders run one transfer for every key not yet recorded and add their
 * outcome to the caller's DataTransferResult. Main dictionaries are emptied whole once they hold
 * 100 entries, while the Sdd markers and the clerk dictionary have no cap. Services, empty
 * placeholders and dictionaries are all created lazily on first access, and ClearCache drops every
 * one of them so the next call starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
  /// <summary>
  /// Each kind of record has a main dictionary holding loaded objects and, for most kinds, an Sdd
  /// dictionary that only marks keys already handed to a transfer; the two are filled and evicted
  /// independently.
  /// </summary>
  [Service(typeof(IMasterDataTransferCacheManager))]
  public sealed class MasterDataTransferCacheManager : IMasterDataTransferCacheManager
  {
    private const int MaxCacheCount = 100;
    /// <summary>
    /// The only source of collaborators: every service and manager below is resolved from this work
    /// item's services when first used, never in the constructor.
    /// </summary>
    private readonly WorkItem workItem;
    /// <summary>
    /// Lazily resolved collaborators; ClearCache sets them all back to null so the next access
    /// resolves them again from the work item.
    /// </summary>
    private IMasterDataTransferEnvironmentService _masterDataTransferEnvironmentService;
    private ICompanyAndStructureMasterDataTransferManager _companyAndStructureMasterDataTransferManager;
    private IClientMasterDataTransferManager _clientMasterDataTransferManager;
    private IOrderMasterDataTransferManager _orderMasterDataTransferManager;
    private IUnitMasterDataTransferManager _unitMasterDataTransferManager;
    private ILawyerDataProvider _lawyerDataProvider;
    private IBranchPersistenceService _branchPersistenceService;
    private ICompanyPersistenceService _companyPersistenceService;
    private ISubjectGroupPersistenceService _subjectGroupPersistenceService;
    private ICostCentrePersistenceService _costCentrePersistenceService;
    private IClientPersistenceService _clientPersistenceService;
    private IOrderPersistenceService _orderPersistenceService;
    private IUnitPersistenceService _unitPersistenceService;
    /// <summary>
    /// Shared placeholder objects returned for null or empty keys; every caller gets the same
    /// instance until ClearCache drops it.
    /// </summary>
    private ICompany _emptyCompany;
    private IBranch _emptyBranch;
    private ISubjectGroup _emptySubjectGroup;
    private ICostCentre _emptyCostCentre;
    private IClient _emptyClient;
    private IOrder _emptyOrder;
    private IUnit _emptyUnit;
    private IClerk _emptyClerk;
    /// <summary>
    /// Main company dictionary keyed by parsed Guid; emptied entirely by
    /// CompanyCacheDmsDbCheckMaxElementsCount when a new key arrives at 100 entries.
    /// </summary>
    private IDictionary<Guid, ICompany> _companyGuidCache;
    /// <summary>
    /// Marks company Guids already sent to a transfer; key and value are the same Guid, and nothing
    /// is ever evicted except by ClearCache.
    /// </summary>
    private IDictionary<Guid, Guid> _companySddGuidCache;
    private IDictionary<Guid, IBranch> _branchGuidCache;
    /// <summary>
    /// Marks branch Guids as upper-case strings, with the value equal to the key, so differently
    /// cased spellings of one Guid share a single marker.
    /// </summary>
    private IDictionary<string, string> _branchSddGuidCache;
    private IDictionary<Guid, ISubjectGroup> _subjectGroupGuidCache;
    private IDictionary<string, string> _subjectGroupSddGuidCache;
    private IDictionary<Guid, ICostCentre> _costCentreGuidCache;
    private IDictionary<string, string> _costCentreSddGuidCache;
    private IDictionary<Guid, IClient> _clientGuidCache;
    private IDictionary<Guid, Guid> _clientGuidSddCache;
    /// <summary>
    /// Orders are keyed by the raw year-number string, compared ordinally with the default string
    /// comparer, so no parsing or case folding happens.
    /// </summary>
    private IDictionary<string, IOrder> _orderCache;
    private IDictionary<string, string> _orderSddCache;
    /// <summary>
    /// Units are keyed by the parsed integer number, so text such as "007" and "7" ends up on the
    /// same entry.
    /// </summary>
    private IDictionary<int, IUnit> _unitNumberCache;
    private IDictionary<int, int> _unitNumberSddCache;
    /// <summary>
    /// Unlike the other Sdd dictionaries this one holds the clerk objects themselves and serves as
    /// the only clerk cache; it has no size check.
    /// </summary>
    private IDictionary<Guid, IClerk> _clerkSddCache;

    /// <summary>
    /// Only stores the work item; nothing is resolved here, so a missing service surfaces on the
    /// first call that needs it rather than at construction.
    /// </summary>
    public MasterDataTransferCacheManager([ServiceDependency] WorkItem workItem)
    {
      this.workItem = workItem;
    }

    /// <summary>
    /// Resolve-once pattern used by every service getter below: the field is filled from the work
    /// item on first access and reused until ClearCache nulls it.
    /// </summary>
    private IBranchPersistenceService BranchPersistenceService
    {
      get
      {
        return this._branchPersistenceService ?? (this._branchPersistenceService = this.workItem.Services.Get<IBranchPersistenceService>(true));
      }
    }

    private ICompanyPersistenceService CompanyPersistenceService
    {
      get
      {
        return this._companyPersistenceService ?? (this._companyPersistenceService = this.workItem.Services.Get<ICompanyPersistenceService>(true));
      }
    }

    private ISubjectGroupPersistenceService SubjectGroupPersistenceService
    {
      get
      {
        return this._subjectGroupPersistenceService ?? (this._subjectGroupPersistenceService = this.workItem.Services.Get<ISubjectGroupPersistenceService>(true));
      }
    }

    private ICostCentrePersistenceService CostCentrePersistenceService
    {
      get
      {
        return this._costCentrePersistenceService ?? (this._costCentrePersistenceService = this.workItem.Services.Get<ICostCentrePersistenceService>(true));
      }
    }

    private IClientPersistenceService ClientPersistenceService
    {
      get
      {
        return this._clientPersistenceService ?? (this._clientPersistenceService = this.workItem.Services.Get<IClientPersistenceService>(true));
      }
    }

    private IOrderPersistenceService OrderPersistenceService
    {
      get
      {
        return this._orderPersistenceService ?? (this._orderPersistenceService = this.workItem.Services.Get<IOrderPersistenceService>(true));
      }
    }

    private IUnitPersistenceService UnitPersistenceService
    {
      get
      {
        return this._unitPersistenceService ?? (this._unitPersistenceService = this.workItem.Services.Get<IUnitPersistenceService>(true));
      }
    }

    /// <summary>
    /// Transfer manager for companies and their structures; GetCompanyByGuid is its only caller
    /// here.
    /// </summary>
    private ICompanyAndStructureMasterDataTransferManager CompanyAndStructureMasterDataTransferManager
    {
      get
      {
        return this._companyAndStructureMasterDataTransferManager ?? (this._companyAndStructureMasterDataTransferManager = this.workItem.Services.Get<ICompanyAndStructureMasterDataTransferManager>(true));
      }
    }

    private IClientMasterDataTransferManager ClientMasterDataTransferManager
    {
      get
      {
        return this._clientMasterDataTransferManager ?? (this._clientMasterDataTransferManager = this.workItem.Services.Get<IClientMasterDataTransferManager>(true));
      }
    }

    private IOrderMasterDataTransferManager OrderMasterDataTransferManager
    {
      get
      {
        return this._orderMasterDataTransferManager ?? (this._orderMasterDataTransferManager = this.workItem.Services.Get<IOrderMasterDataTransferManager>(true));
      }
    }

    private IUnitMasterDataTransferManager UnitMasterDataTransferManager
    {
      get
      {
        return this._unitMasterDataTransferManager ?? (this._unitMasterDataTransferManager = this.workItem.Services.Get<IUnitMasterDataTransferManager>(true));
      }
    }

    /// <summary>
    /// Source of clerk data for InitAllClerksFromDataProvider and GetClerkByGuidFromDataProvider.
    /// </summary>
    private ILawyerDataProvider LawyerDataProvider
    {
      get
      {
        return this._lawyerDataProvider ?? (this._lawyerDataProvider = this.workItem.Services.Get<ILawyerDataProvider>(true));
      }
    }

    private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService
    {
      get
      {
        return this._masterDataTransferEnvironmentService ?? (this._masterDataTransferEnvironmentService = this.workItem.Services.Get<IMasterDataTransferEnvironmentService>(true));
      }
    }

    /// <summary>
    /// Builds the placeholder once through DmsServiceProvider.GetDto with a null argument and hands
    /// back that same object on later calls.
    /// </summary>
    private ICompany EmptyCompany
    {
      get
      {
        return this._emptyCompany ?? (this._emptyCompany = DmsServiceProvider.GetDto<ICompany>(null));
      }
    }

    private IBranch EmptyBranch
    {
      get
      {
        return this._emptyBranch ?? (this._emptyBranch = DmsServiceProvider.GetDto<IBranch>(null));
      }
    }

    private ISubjectGroup EmptySubjectGroup
    {
      get
      {
        return this._emptySubjectGroup ?? (this._emptySubjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>(null));
      }
    }

    private ICostCentre EmptyCostCentre
    {
      get
      {
        return this._emptyCostCentre ?? (this._emptyCostCentre = DmsServiceProvider.GetDto<ICostCentre>(null));
      }
    }

    private IClient EmptyClient
    {
      get
      {
        return this._emptyClient ?? (this._emptyClient = DmsServiceProvider.GetDto<IClient>(null));
      }
    }

    private IOrder EmptyOrder
    {
      get
      {
        return this._emptyOrder ?? (this._emptyOrder = DmsServiceProvider.GetDto<IOrder>(null));
      }
    }

    private IUnit EmptyUnit
    {
      get
      {
        return this._emptyUnit ?? (this._emptyUnit = DmsServiceProvider.GetDto<IUnit>(null));
      }
    }

    private IClerk EmptyClerk
    {
      get
      {
        return this._emptyClerk ?? (this._emptyClerk = DmsServiceProvider.GetDto<IClerk>(null));
      }
    }

    /// <summary>
    /// Dictionary getters create an empty dictionary on first access; after ClearCache nulls the
    /// field, the next access creates a fresh one.
    /// </summary>
    private IDictionary<Guid, ICompany> CompanyGuidCache
    {
      get
      {
        return this._companyGuidCache ?? (this._companyGuidCache = new Dictionary<Guid, ICompany>());
      }
    }

    private IDictionary<Guid, Guid> CompanyGuidSddCache
    {
      get
      {
        return this._companySddGuidCache ?? (this._companySddGuidCache = new Dictionary<Guid, Guid>());
      }
    }

    private IDictionary<Guid, IBranch> BranchGuidCache
    {
      get
      {
        return this._branchGuidCache ?? (this._branchGuidCache = new Dictionary<Guid, IBranch>());
      }
    }

    /// <summary>
    /// String-keyed Sdd markers for branches, subject groups and cost centres are filled only from
    /// AddCompanyToCacheAndSddCache with upper-cased Guids.
    /// </summary>
    private IDictionary<string, string> BranchGuidSddCache
    {
      get
      {
        return this._branchSddGuidCache ?? (this._branchSddGuidCache = new Dictionary<string, string>());
      }
    }

    private IDictionary<Guid, ISubjectGroup> SubjectGroupGuidCache
    {
      get
      {
        return this._subjectGroupGuidCache ?? (this._subjectGroupGuidCache = new Dictionary<Guid, ISubjectGroup>());
      }
    }

    private IDictionary<string, string> SubjectGroupGuidSddCache
    {
      get
      {
        return this._subjectGroupSddGuidCache ?? (this._subjectGroupSddGuidCache = new Dictionary<string, string>());
      }
    }

    private IDictionary<Guid, ICostCentre> CostCentreGuidCache
    {
      get
      {
        return this._costCentreGuidCache ?? (this._costCentreGuidCache = new Dictionary<Guid, ICostCentre>());
      }
    }

    private IDictionary<string, string> CostCentreSddGuidCache
    {
      get
      {
        return this._costCentreSddGuidCache ?? (this._costCentreSddGuidCache = new Dictionary<string, string>());
      }
    }

    private IDictionary<Guid, IClient> ClientGuidCache
    {
      get
      {
        return this._clientGuidCache ?? (this._clientGuidCache = new Dictionary<Guid, IClient>());
      }
    }

    private IDictionary<Guid, Guid> ClientGuidSddCache
    {
      get
      {
        return this._clientGuidSddCache ?? (this._clientGuidSddCache = new Dictionary<Guid, Guid>());
      }
    }

    private IDictionary<string, IOrder> OrderCache
    {
      get
      {
        return this._orderCache ?? (this._orderCache = new Dictionary<string, IOrder>());
      }
    }

    private IDictionary<string, string> OrderSddCache
    {
      get
      {
        return this._orderSddCache ?? (this._orderSddCache = new Dictionary<string, string>());
      }
    }

    private IDictionary<int, IUnit> UnitNumberCache
    {
      get
      {
        return this._unitNumberCache ?? (this._unitNumberCache = new Dictionary<int, IUnit>());
      }
    }

    private IDictionary<int, int> UnitNumberSddCache
    {
      get
      {
        return this._unitNumberSddCache ?? (this._unitNumberSddCache = new Dictionary<int, int>());
      }
    }

    private IDictionary<Guid, IClerk> ClerkSddCache
    {
      get
      {
        return this._clerkSddCache ?? (this._clerkSddCache = new Dictionary<Guid, IClerk>());
      }
    }

    /// <summary>
    /// Loads one company with its structures from the store, caches the company and each of its
    /// branches, subject groups and cost centres, and, when addToSddCache is true, also marks every
    /// child Guid in the child Sdd dictionaries.
    /// </summary>
    private ICompany AddCompanyToCacheAndSddCache(Guid companyGuid, bool addToSddCache)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddCompanyToCacheAndSddCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        ICompany companyByGuid = this.CompanyPersistenceService.GetCompanyByGuid(companyGuid);
        // A null result or one whose Guid fails the GuidEquals comparison with the requested Guid
        // means the store lacks the company, which is an error here rather than a cache miss.
        if (companyByGuid == null || !companyByGuid.Guid.GuidEquals(companyGuid.ToString()))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Company does not exist in DMS! Guid: {0}", companyGuid)));
        // Must run before the loops below, which read the Branches, SubjectGroups and CostCentres
        // collections that FillStructures populates on the company.
        this.CompanyPersistenceService.FillStructures(companyByGuid);
        this.AddCompanyToCache(companyByGuid);
        foreach (IBranch branch in companyByGuid.Branches)
        {
          // Children with a null or whitespace Guid are skipped entirely, neither marked nor
          // cached, since they could not be looked up by Guid later.
          if (!string.IsNullOrWhiteSpace(branch.Guid))
          {
            if (addToSddCache)
            {
              // Upper-casing gives one marker per Guid regardless of the casing the store returns;
              // the ContainsKey check keeps Add from throwing on a repeated Guid.
              string key = branch.Guid.ToUpperInvariant();
              if (!this.BranchGuidSddCache.ContainsKey(key))
                this.BranchGuidSddCache.Add(key, key);
            }
            this.AddBranchToCache(branch);
          }
        }
        foreach (ISubjectGroup subjectGroup in companyByGuid.SubjectGroups)
        {
          if (!string.IsNullOrWhiteSpace(subjectGroup.Guid))
          {
            if (addToSddCache)
            {
              string key = subjectGroup.Guid.ToUpperInvariant();
              if (!this.SubjectGroupGuidSddCache.ContainsKey(key))
                this.SubjectGroupGuidSddCache.Add(key, key);
            }
            this.AddSubjectGroupToCache(subjectGroup);
          }
        }
        foreach (ICostCentre costCentre in companyByGuid.CostCentres)
        {
          if (!string.IsNullOrWhiteSpace(costCentre.Guid))
          {
            if (addToSddCache)
            {
              string key = costCentre.Guid.ToUpperInvariant();
              if (!this.CostCentreSddGuidCache.ContainsKey(key))
                this.CostCentreSddGuidCache.Add(key, key);
            }
            this.AddCostCentreToCache(costCentre);
          }
        }
        // Returns the freshly loaded object, which is also the instance now held in
        // CompanyGuidCache.
        return companyByGuid;
      }
    }

    /// <summary>
    /// Adds or replaces one company in the main dictionary; a missing or unparseable Guid is only
    /// logged, never thrown, so the company just stays uncached.
    /// </summary>
    private void AddCompanyToCache(ICompany company)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddCompanyToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        string guidText = company.Guid;
        if (!string.IsNullOrEmpty(guidText))
        {
          Guid parsedGuid;
          if (Guid.TryParse(guidText, out parsedGuid))
          {
            // Replacing an existing key keeps the count unchanged, so it never triggers eviction.
            if (this.CompanyGuidCache.ContainsKey(parsedGuid))
            {
              this.CompanyGuidCache[parsedGuid] = company;
            }
            else
            {
              // Eviction is checked only for new keys: with 100 entries present, adding a 101st
              // Guid first empties the dictionary, leaving just the new company.
              this.CompanyCacheDmsDbCheckMaxElementsCount();
              this.CompanyGuidCache.Add(parsedGuid, company);
            }
          }
          else
            DmsRecorder.RecordError(Reasons.Cache, MasterDataTransferCacheManagerModule.AddCompanyToCache, Namespace.TraceCategory, "No valid guid for company: Id: {0}, Guid: {1}", new object[2]
            {
              company.Identifier,
              company.Guid
            });
        }
        else
          DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.AddCompanyToCache, Namespace.TraceCategory, "Empty guid for company: Id: {0}", new object[1]
          {
            company.Identifier
          });
      }
    }

    /// <summary>
    /// Reads the backing fields rather than the properties so clearing does not create dictionaries
    /// that were never used.
    /// </summary>
    private void ClearAllCompanyCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearAllCompanyCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._companyGuidCache != null)
          this._companyGuidCache.Clear();
        if (this._companySddGuidCache == null)
          return;
        this._companySddGuidCache.Clear();
      }
    }

    /// <summary>
    /// Same add-or-replace, evict-before-new-key and log-on-bad-Guid rules as AddCompanyToCache,
    /// applied to BranchGuidCache.
    /// </summary>
    private void AddBranchToCache(IBranch branch)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddBranchToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        string guidText = branch.Guid;
        if (!string.IsNullOrEmpty(guidText))
        {
          Guid parsedGuid;
          if (Guid.TryParse(guidText, out parsedGuid))
          {
            if (this.BranchGuidCache.ContainsKey(parsedGuid))
            {
              this.BranchGuidCache[parsedGuid] = branch;
            }
            else
            {
              this.BranchCacheDmsDbCheckMaxElementsCount();
              this.BranchGuidCache.Add(parsedGuid, branch);
            }
          }
          else
            DmsRecorder.RecordError(Reasons.Cache, MasterDataTransferCacheManagerModule.AddBranchToCache, Namespace.TraceCategory, "No valid guid for branch: Id: {0}, Guid: {1}", new object[2]
            {
              branch.Identifier,
              branch.Guid
            });
        }
        else
          DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.AddBranchToCache, Namespace.TraceCategory, "Empty guid for branch: Id: {0}", new object[1]
          {
            branch.Identifier
          });
      }
    }

    /// <summary>
    /// Empties both branch dictionaries through their backing fields, leaving null fields null.
    /// </summary>
    private void ClearBranchCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearBranchCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._branchGuidCache != null)
          this._branchGuidCache.Clear();
        if (this._branchSddGuidCache == null)
          return;
        this._branchSddGuidCache.Clear();
      }
    }

    /// <summary>
    /// Same add-or-replace rules as AddCompanyToCache, applied to SubjectGroupGuidCache.
    /// </summary>
    private void AddSubjectGroupToCache(ISubjectGroup subjectGroup)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddSubjectGroupToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        string guidText = subjectGroup.Guid;
        if (!string.IsNullOrEmpty(guidText))
        {
          Guid parsedGuid;
          if (Guid.TryParse(guidText, out parsedGuid))
          {
            if (this.SubjectGroupGuidCache.ContainsKey(parsedGuid))
            {
              this.SubjectGroupGuidCache[parsedGuid] = subjectGroup;
            }
            else
            {
              this.SubjectGroupCacheDmsDbCheckMaxElementsCount();
              this.SubjectGroupGuidCache.Add(parsedGuid, subjectGroup);
            }
          }
          else
            DmsRecorder.RecordError(Reasons.Cache, MasterDataTransferCacheManagerModule.AddSubjectGroupToCache, Namespace.TraceCategory, "No valid guid for subjectGroup: Id: {0}, Guid: {1}", new object[2]
            {
              subjectGroup.Identifier,
              subjectGroup.Guid
            });
        }
        else
          DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.AddSubjectGroupToCache, Namespace.TraceCategory, "Empty guid for subjectGroup: Id: {0}", new object[1]
          {
            subjectGroup.Identifier
          });
      }
    }

    private void ClearSubjectGroupCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearSubjectGroupCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._subjectGroupGuidCache != null)
          this._subjectGroupGuidCache.Clear();
        if (this._subjectGroupSddGuidCache == null)
          return;
        this._subjectGroupSddGuidCache.Clear();
      }
    }

    /// <summary>
    /// Same add-or-replace rules as AddCompanyToCache, applied to CostCentreGuidCache.
    /// </summary>
    private void AddCostCentreToCache(ICostCentre costCentre)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddCostCentreToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        string guidText = costCentre.Guid;
        if (!string.IsNullOrEmpty(guidText))
        {
          Guid parsedGuid;
          if (Guid.TryParse(guidText, out parsedGuid))
          {
            if (this.CostCentreGuidCache.ContainsKey(parsedGuid))
            {
              this.CostCentreGuidCache[parsedGuid] = costCentre;
            }
            else
            {
              this.CostCentreCacheDmsDbCheckMaxElementsCount();
              this.CostCentreGuidCache.Add(parsedGuid, costCentre);
            }
          }
          else
            DmsRecorder.RecordError(Reasons.Cache, MasterDataTransferCacheManagerModule.AddCostCentreToCache, Namespace.TraceCategory, "No valid guid for costCentre: Id: {0}, Guid: {1}", new object[2]
            {
              costCentre.Identifier,
              costCentre.Guid
            });
        }
        else
          DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.AddCostCentreToCache, Namespace.TraceCategory, "Empty guid for costCentre: Id: {0}", new object[1]
          {
            costCentre.Identifier
          });
      }
    }

    private void ClearCostCentreCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearCostCentreCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._costCentreGuidCache != null)
          this._costCentreGuidCache.Clear();
        if (this._costCentreSddGuidCache == null)
          return;
        this._costCentreSddGuidCache.Clear();
      }
    }

    /// <summary>
    /// Loads one client from the store by Guid and stores it in ClientGuidCache, returning the
    /// loaded object; unlike the structure adders it throws when the store has no matching client.
    /// </summary>
    private IClient AddClientToCache(Guid guid)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddClientToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        IClient clientByGuid = this.ClientPersistenceService.GetClientByGuid(guid);
        // Comparing the returned Guid with GuidEquals guards against the store handing back a
        // different record than the one requested.
        if (clientByGuid == null || !clientByGuid.Guid.GuidEquals(guid.ToString()))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Client does not exist in DMS! Guid: {0}", guid)));
        // An existing entry is overwritten with the newer object; only a new key goes through the
        // 100-entry eviction check.
        if (this.ClientGuidCache.ContainsKey(guid))
        {
          this.ClientGuidCache[guid] = clientByGuid;
        }
        else
        {
          this.ClientCacheDmsDbCheckMaxElementsCount();
          this.ClientGuidCache.Add(guid, clientByGuid);
        }
        return clientByGuid;
      }
    }

    /// <summary>
    /// Loads one unit by number from the store and caches it, throwing when nothing comes back or
    /// the returned Number differs from the requested one.
    /// </summary>
    private IUnit AddUnitToCache(int unitNumber)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddUnitToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        IUnit unitByNumber = this.UnitPersistenceService.GetUnitByNumber(unitNumber);
        if (unitByNumber == null || unitByNumber.Number != unitNumber)
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Unit does not exist in DMS! Number: {0}", unitNumber)));
        if (this.UnitNumberCache.ContainsKey(unitNumber))
        {
          this.UnitNumberCache[unitNumber] = unitByNumber;
        }
        else
        {
          this.UnitCacheDmsDbCheckMaxElementsCount();
          this.UnitNumberCache.Add(unitNumber, unitByNumber);
        }
        return unitByNumber;
      }
    }

    /// <summary>
    /// Empties the whole company dictionary once it holds 100 or more entries; with 99 entries it
    /// returns and the caller adds the 100th, and the next new key clears all 100 first.
    /// </summary>
    private void CompanyCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.CompanyCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.CompanyGuidCache.Count < MaxCacheCount)
          return;
        // Only the main dictionary is cleared; CompanyGuidSddCache keeps its markers, so a later
        // refresh request for an evicted company skips the transfer and just reloads it from the
        // store.
        this.CompanyGuidCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.CompanyCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearCompanyCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Same 100-entry clear-all rule for branches; BranchGuidSddCache is left as it is.
    /// </summary>
    private void BranchCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.BranchCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.BranchGuidCache.Count < MaxCacheCount)
          return;
        this.BranchGuidCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.BranchCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearBranchCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Same 100-entry clear-all rule for subject groups.
    /// </summary>
    private void SubjectGroupCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.SubjectGroupCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.SubjectGroupGuidCache.Count < MaxCacheCount)
          return;
        this.SubjectGroupGuidCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.SubjectGroupCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearSubjectGroupCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Same 100-entry clear-all rule for cost centres.
    /// </summary>
    private void CostCentreCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.CostCentreCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.CostCentreGuidCache.Count < MaxCacheCount)
          return;
        this.CostCentreGuidCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.CostCentreCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearCostCentreCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Same 100-entry clear-all rule for clients; ClientGuidSddCache markers survive, so
    /// SddCacheContainsClient still reports them.
    /// </summary>
    private void ClientCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClientCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.ClientGuidCache.Count < MaxCacheCount)
          return;
        this.ClientGuidCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.ClientCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearClientCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Same 100-entry clear-all rule for orders; OrderSddCache markers survive.
    /// </summary>
    private void OrderCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.OrderCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.OrderCache.Count < MaxCacheCount)
          return;
        this.OrderCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.OrderCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearOrderCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Same 100-entry clear-all rule for units; UnitNumberSddCache markers survive.
    /// </summary>
    private void UnitCacheDmsDbCheckMaxElementsCount()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.UnitCacheCheckMaxElementsCount, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this.UnitNumberCache.Count < MaxCacheCount)
          return;
        this.UnitNumberCache.Clear();
        DmsRecorder.RecordInformation(Reasons.Cache, MasterDataTransferCacheManagerModule.UnitCacheCheckMaxElementsCount, Namespace.TraceCategory, "ClearUnitCache executed.", new object[0]);
      }
    }

    /// <summary>
    /// Empties both client dictionaries through their backing fields, so nothing is created just to
    /// be cleared.
    /// </summary>
    private void ClearAllClientCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearClientCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._clientGuidCache != null)
          this._clientGuidCache.Clear();
        if (this._clientGuidSddCache == null)
          return;
        this._clientGuidSddCache.Clear();
      }
    }

    private void ClearAllOrderCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearOrderCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._orderCache != null)
          this._orderCache.Clear();
        if (this._orderSddCache == null)
          return;
        this._orderSddCache.Clear();
      }
    }

    private void ClearAllUnitCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearAllUnitCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._unitNumberCache != null)
          this._unitNumberCache.Clear();
        if (this._unitNumberSddCache == null)
          return;
        this._unitNumberSddCache.Clear();
      }
    }

    /// <summary>
    /// Clerks have a single dictionary, which is both cache and Sdd store;
    /// InitAllClerksFromDataProvider also calls this before reloading.
    /// </summary>
    private void ClearClerkCache()
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.ClearClerkCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (this._clerkSddCache == null)
          return;
        this._clerkSddCache.Clear();
      }
    }

    /// <summary>
    /// Full reset: empties every dictionary, then drops all dictionaries, placeholders and resolved
    /// services so each is rebuilt or re-resolved on next access.
    /// </summary>
    public void ClearCache()
    {
      this.ClearAllCompanyCache();
      this.ClearBranchCache();
      this.ClearSubjectGroupCache();
      this.ClearCostCentreCache();
      this.ClearAllClientCache();
      this.ClearAllOrderCache();
      this.ClearAllUnitCache();
      this.ClearClerkCache();
      // Nulling after clearing means the lazy getters hand out new dictionary instances on their
      // next access.
      this._companyGuidCache = null;
      this._companySddGuidCache = null;
      this._branchGuidCache = null;
      this._branchSddGuidCache = null;
      this._subjectGroupGuidCache = null;
      this._subjectGroupSddGuidCache = null;
      this._costCentreGuidCache = null;
      this._costCentreSddGuidCache = null;
      this._clientGuidCache = null;
      this._clientGuidSddCache = null;
      this._orderCache = null;
      this._orderSddCache = null;
      this._unitNumberCache = null;
      this._unitNumberSddCache = null;
      this._clerkSddCache = null;
      // Placeholders are recreated on next use, so an instance obtained before the reset is no
      // longer the shared one afterwards.
      this._emptyCompany = null;
      this._emptyBranch = null;
      this._emptySubjectGroup = null;
      this._emptyCostCentre = null;
      this._emptyClient = null;
      this._emptyOrder = null;
      this._emptyUnit = null;
      this._emptyClerk = null;
      // Services are resolved from the work item again on next use, picking up whatever it holds
      // at that time.
      this._masterDataTransferEnvironmentService = null;
      this._companyAndStructureMasterDataTransferManager = null;
      this._clientMasterDataTransferManager = null;
      this._orderMasterDataTransferManager = null;
      this._unitMasterDataTransferManager = null;
      this._lawyerDataProvider = null;
      this._branchPersistenceService = null;
      this._companyPersistenceService = null;
      this._subjectGroupPersistenceService = null;
      this._costCentrePersistenceService = null;
      this._clientPersistenceService = null;
      this._orderPersistenceService = null;
      this._unitPersistenceService = null;
    }

    /// <summary>
    /// Returns a company by Guid string; with refreshDataFromDataProvider it first runs a
    /// single-company transfer, once per Guid, then serves from the cache or loads from the store.
    /// </summary>
    public ICompany GetCompanyByGuid(string guid, bool refreshDataFromDataProvider)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetCompanyByGuid, null, Namespace.TraceCategory, this, new object[0]))
      {
        // A null or empty Guid yields the shared empty company instead of an error; any other
        // unparseable text throws below.
        if (string.IsNullOrEmpty(guid))
          return this.EmptyCompany;
        Guid parsedGuid;
        if (!Guid.TryParse(guid, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: CompanyGuid: {0}", guid)));
        // A Guid already marked skips the transfer even when a refresh is requested, so a second
        // refreshing call for the same Guid goes straight to the cache lookup.
        if (refreshDataFromDataProvider && !this.CompanyGuidSddCache.ContainsKey(parsedGuid))
        {
          // Marked before the transfer runs, so a transfer that fails or finds nothing is still
          // not retried until ClearCache.
          this.CompanyGuidSddCache.Add(parsedGuid, parsedGuid);
          // The options limit the transfer to this one company; the refresh flag is passed on to
          // the options as well.
          DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleCompanyOnly(parsedGuid, refreshDataFromDataProvider);
          TransferResult transferResult = this.CompanyAndStructureMasterDataTransferManager.ExecuteMasterDataTransfer(null, dataTransferOptions);
          // Success needs both a clean result code and a successful count of exactly one; a null
          // count, zero or two all take the warning path.
          if (transferResult.ResultCode == ResultCode.SuccessWithoutErrors && transferResult.CountSuccessful == 1)
            this.AddCompanyToCacheAndSddCache(parsedGuid, true);
          else
            DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.GetCompanyByGuid, Namespace.TraceCategory, "Company does not exist in SDD-Data! Guid: {0}", new object[1]
            {
              parsedGuid
            });
        }
        // Reached on every path: after a successful refresh the company is already here; after a
        // failed one or with no refresh, a cache miss falls through to the store load below.
        if (this.CompanyGuidCache.ContainsKey(parsedGuid))
        {
          ICompany gotFromCache = this.CompanyGuidCache[parsedGuid];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetCompanyByGuid, Namespace.TraceCategory, "Use Company from Cache Guid: {0}", new object[1]
          {
            parsedGuid
          });
          return gotFromCache;
        }
        // Loads from the store without marking children; this throws if the store lacks the
        // company, including after a transfer that found nothing.
        return this.AddCompanyToCacheAndSddCache(parsedGuid, false);
      }
    }

    /// <summary>
    /// Branches never trigger a transfer: the cache is tried first, then the store, and a found
    /// branch is cached.
    /// </summary>
    public IBranch GetBranchByGuid(string guid)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetBranchByGuid, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrEmpty(guid))
          return this.EmptyBranch;
        Guid parsedGuid;
        if (!Guid.TryParse(guid, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: BranchGuid: {0}", guid)));
        // Cached branches come from here or from a company load, which caches all of that
        // company's branches.
        if (this.BranchGuidCache.ContainsKey(parsedGuid))
        {
          IBranch gotFromCache = this.BranchGuidCache[parsedGuid];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetCompanyByGuid, Namespace.TraceCategory, "Use Branch from Cache Guid: {0}", new object[1]
          {
            parsedGuid
          });
          return gotFromCache;
        }
        IBranch branch = this.BranchPersistenceService.GetBranchByGuid(parsedGuid);
        // The returned Guid is compared with the caller's original string, not the parsed value; a
        // missing branch throws.
        if (branch == null || !branch.Guid.GuidEquals(guid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Branch does not exist in DMS! Guid: {0}", guid)));
        this.AddBranchToCache(branch);
        return branch;
      }
    }

    /// <summary>
    /// Same cache-then-store lookup as GetBranchByGuid, for subject groups.
    /// </summary>
    public ISubjectGroup GetSubjectGroupByGuid(string guid)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetSubjectGroupByGuid, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrEmpty(guid))
          return this.EmptySubjectGroup;
        Guid parsedGuid;
        if (!Guid.TryParse(guid, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: SubjectGroupGuid: {0}", guid)));
        if (this.SubjectGroupGuidCache.ContainsKey(parsedGuid))
        {
          ISubjectGroup gotFromCache = this.SubjectGroupGuidCache[parsedGuid];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetCompanyByGuid, Namespace.TraceCategory, "Use SubjectGroup from Cache Guid: {0}", new object[1]
          {
            parsedGuid
          });
          return gotFromCache;
        }
        ISubjectGroup subjectGroup = this.SubjectGroupPersistenceService.GetSubjectGroupByGuid(parsedGuid);
        if (subjectGroup == null || !subjectGroup.Guid.GuidEquals(guid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("SubjectGroup does not exist in DMS! Guid: {0}", guid)));
        this.AddSubjectGroupToCache(subjectGroup);
        return subjectGroup;
      }
    }

    /// <summary>
    /// Same cache-then-store lookup as GetBranchByGuid, for cost centres.
    /// </summary>
    public ICostCentre GetCostCentreByGuid(string guid)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetCostCentreByGuid, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrEmpty(guid))
          return this.EmptyCostCentre;
        Guid parsedGuid;
        if (!Guid.TryParse(guid, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: CostCentreGuid: {0}", guid)));
        if (this.CostCentreGuidCache.ContainsKey(parsedGuid))
        {
          ICostCentre gotFromCache = this.CostCentreGuidCache[parsedGuid];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetCompanyByGuid, Namespace.TraceCategory, "Use CostCentre from Cache Guid: {0}", new object[1]
          {
            parsedGuid
          });
          return gotFromCache;
        }
        ICostCentre costCentre = this.CostCentrePersistenceService.GetCostCentreByGuid(parsedGuid);
        if (costCentre == null || !costCentre.Guid.GuidEquals(guid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("CostCentre does not exist in DMS! Guid: {0}", guid)));
        this.AddCostCentreToCache(costCentre);
        return costCentre;
      }
    }

    /// <summary>
    /// Runs one client transfer for every listed Guid not yet marked in ClientGuidSddCache, records
    /// the outcome in dataTransferResult.ClientResult and logs a warning when not all clients were
    /// transferred cleanly.
    /// </summary>
    public void TransferClients(IWaitDialog waitingDialog, IList<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.TransferClients, null, Namespace.TraceCategory, this, new object[0]))
      {
        // A null or empty list does nothing, so dataTransferResult is not touched and may be null
        // in that case.
        if (clientGuidList == null || clientGuidList.Count == 0)
          return;
        // Already-marked Guids are removed from the caller's own list, which stays changed after
        // the call; List.Remove drops only the first occurrence, so a duplicated Guid remains
        // once.
        if (this.ClientGuidSddCache.Count > 0)
        {
          foreach (Guid key in this.ClientGuidSddCache.Keys)
          {
            if (clientGuidList.Contains(key))
              clientGuidList.Remove(key);
          }
        }
        // If every Guid was already marked, no transfer runs and no result is added.
        if (clientGuidList.Count == 0)
          return;
        DataTransferOptions dataTransferOptions;
        // Example: list [A, B, C] with B marked becomes [A, C], so the multiple-client options are
        // built; had only A remained, the single-client options would be used.
        if (clientGuidList.Count == 1)
          dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleClientOnlyForCache(clientGuidList[0], refreshReferencedDataFromDataProvider);
        else
          dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForMultipleClientsOnlyForCache(clientGuidList, refreshReferencedDataFromDataProvider);
        // The wait dialog is passed to the transfer manager; the result is added to ClientResult
        // whatever its outcome.
        TransferResult transferResult = this.ClientMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions);
        dataTransferResult.ClientResult.AddResult(transferResult);
        // Everything except a clean code with a successful count equal to the remaining list size
        // counts as incomplete; with [A, C] a count of 1 or null logs the warning.
        if (transferResult.ResultCode != ResultCode.SuccessWithoutErrors || transferResult.CountSuccessful != clientGuidList.Count)
        {
          DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.TransferClients, Namespace.TraceCategory, "Not all clients exists in SDD-Data or no Success: ResultCode : {0} CountSuccessful: {1} FilterGuidsCount: {2}", new object[3]
          {
            transferResult.ResultCode,
            transferResult.CountSuccessful,
            clientGuidList.Count
          });
          // Only the SuccessWithError outcome marks the Guids, and then every remaining Guid is
          // marked whether or not that client succeeded; a clean full success leaves them unmarked
          // in this method.
          if (transferResult.ResultCode == ResultCode.SuccessWithError)
          {
            foreach (Guid key in clientGuidList)
            {
              if (!this.ClientGuidSddCache.ContainsKey(key))
                this.ClientGuidSddCache.Add(key, key);
            }
          }
        }
      }
    }

    /// <summary>
    /// Same flow as GetCompanyByGuid for a client: optional one-time single-client transfer, then
    /// cache or store; on the refresh path dataTransferResult must be non-null because the result
    /// is added to it.
    /// </summary>
    public IClient GetClientByGuid(string guid, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetClientByGuid, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrEmpty(guid))
          return this.EmptyClient;
        Guid parsedGuid;
        if (!Guid.TryParse(guid, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: ClientGuid: {0}", guid)));
        // Guids marked earlier by TransferClients or AddClientToSddCache also skip the transfer
        // here.
        if (refreshDataFromDataProvider && !this.ClientGuidSddCache.ContainsKey(parsedGuid))
        {
          // Marked before the transfer, so a failed transfer is not repeated for this Guid until
          // ClearCache.
          this.ClientGuidSddCache.Add(parsedGuid, parsedGuid);
          DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleClientOnlyForCache(parsedGuid, refreshDataFromDataProvider);
          TransferResult transferResult = this.ClientMasterDataTransferManager.ExecuteMasterDataTransfer(null, dataTransferOptions);
          dataTransferResult.ClientResult.AddResult(transferResult);
          // Exactly one clean success caches the client from the store; otherwise only a warning
          // is logged and the lookup below decides.
          if (transferResult.ResultCode == ResultCode.SuccessWithoutErrors && transferResult.CountSuccessful == 1)
            this.AddClientToCache(parsedGuid);
          else
            DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.GetClientByGuid, Namespace.TraceCategory, "Client does not exist in SDD-Data! Guid: {0}", new object[1]
            {
              parsedGuid
            });
        }
        // After a successful refresh the client is found here; otherwise the store load below runs
        // and throws if the client is absent.
        if (this.ClientGuidCache.ContainsKey(parsedGuid))
        {
          IClient gotFromCache = this.ClientGuidCache[parsedGuid];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetClientByGuid, Namespace.TraceCategory, "Use Client from Cache Guid: {0}", new object[1]
          {
            parsedGuid
          });
          return gotFromCache;
        }
        return this.AddClientToCache(parsedGuid);
      }
    }

    /// <summary>
    /// Marks a client Guid as handled without running a transfer, so later refreshing calls and
    /// TransferClients skip it.
    /// </summary>
    public void AddClientToSddCache(IClient client)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddClientToSddCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        // A null client or a blank Guid is ignored silently, while a non-blank but unparseable
        // Guid throws below.
        if (client == null || string.IsNullOrWhiteSpace(client.Guid))
          return;
        string guidText = client.Guid;
        Guid parsedGuid;
        if (!Guid.TryParse(guidText, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: ClientGuid: {0}", guidText)));
        // Duplicates are ignored, making repeated calls harmless.
        if (this.ClientGuidSddCache.ContainsKey(parsedGuid))
          return;
        this.ClientGuidSddCache.Add(parsedGuid, parsedGuid);
      }
    }

    /// <summary>
    /// Reports whether a client Guid is marked; the marker survives main-cache eviction and is
    /// cleared only by ClearCache.
    /// </summary>
    public bool SddCacheContainsClient(Guid clientGuid)
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.SddCacheContainsClient, null, Namespace.TraceCategory, this, new object[0]))
      {
        // Guid.Empty is answered false without a lookup and without recording a scope return
        // value.
        if (clientGuid == Guid.Empty)
          return false;
        bool isMarked = this.ClientGuidSddCache.ContainsKey(clientGuid);
        // Records the answer on the recorder scope for tracing before returning it.
        scope.SetScopeReturnValue(isMarked);
        return isMarked;
      }
    }

    /// <summary>
    /// Same flow as GetClientByGuid but keyed by the unparsed year-number string; no validation
    /// happens beyond the null-or-empty check.
    /// </summary>
    public IOrder GetOrderByYearNumber(string yearNumber, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetOrderByYearNumber, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrEmpty(yearNumber))
          return this.EmptyOrder;
        // The key is used exactly as given, so text differing only in case or surrounding spaces
        // counts as a different order for both marking and caching.
        if (refreshDataFromDataProvider && !this.OrderSddCache.ContainsKey(yearNumber))
        {
          this.OrderSddCache.Add(yearNumber, yearNumber);
          DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleOrderOnlyForCache(yearNumber, refreshDataFromDataProvider);
          // The order transfer manager also receives dataTransferResult itself; its returned
          // result is added to OrderResult afterwards.
          TransferResult transferResult = this.OrderMasterDataTransferManager.ExecuteMasterDataTransfer(null, dataTransferOptions, dataTransferResult);
          dataTransferResult.OrderResult.AddResult(transferResult);
          // Same exactly-one-clean-success rule as for companies and clients before the order is
          // loaded and cached.
          if (transferResult.ResultCode == ResultCode.SuccessWithoutErrors && transferResult.CountSuccessful == 1)
            this.AddOrderToCache(yearNumber);
          else
            DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.GetOrderByYearNumber, Namespace.TraceCategory, "Order does not exist in SDD-Data! YearNumber: {0}", new object[1]
            {
              yearNumber
            });
        }
        // Cache hit after a successful refresh or an earlier load; otherwise the store load below
        // throws if the order is missing.
        if (this.OrderCache.ContainsKey(yearNumber))
        {
          IOrder gotFromCache = this.OrderCache[yearNumber];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetOrderByYearNumber, Namespace.TraceCategory, "Use Order from Cache YearNumber: {0}", new object[1]
          {
            yearNumber
          });
          return gotFromCache;
        }
        return this.AddOrderToCache(yearNumber);
      }
    }

    /// <summary>
    /// Marks an order's year number as handled without a transfer; null orders, blank year numbers
    /// and duplicates are ignored.
    /// </summary>
    public void AddOrderToSddCache(IOrder order)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddOrderToSddCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (order == null || string.IsNullOrWhiteSpace(order.YearNumber))
          return;
        // Stored unchanged, with no trimming or case folding, so it matches only the exact same
        // string later.
        string yearNumber = order.YearNumber;
        if (this.OrderSddCache.ContainsKey(yearNumber))
          return;
        this.OrderSddCache.Add(yearNumber, yearNumber);
      }
    }

    /// <summary>
    /// Blank input answers false without a lookup; otherwise the exact-string marker check is
    /// recorded on the scope and returned.
    /// </summary>
    public bool SddCacheContainsOrder(string yearNumber)
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.SddCacheContainsOrder, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrWhiteSpace(yearNumber))
          return false;
        bool isMarked = this.OrderSddCache.ContainsKey(yearNumber);
        scope.SetScopeReturnValue(isMarked);
        return isMarked;
      }
    }

    /// <summary>
    /// Batch counterpart of GetOrderByYearNumber, mirroring TransferClients: drops marked year
    /// numbers from the caller's list, runs one transfer for the rest, adds the result to
    /// OrderResult and warns when incomplete.
    /// </summary>
    public void TransferOrders(IWaitDialog waitingDialog, IList<string> orderYearNumberList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.TransferOrders, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (orderYearNumberList == null || orderYearNumberList.Count == 0)
          return;
        // Mutates the caller's list; as with clients, only the first occurrence of a duplicated
        // year number is removed.
        if (this.OrderSddCache.Count > 0)
        {
          foreach (string key in this.OrderSddCache.Keys)
          {
            if (orderYearNumberList.Contains(key))
              orderYearNumberList.Remove(key);
          }
        }
        if (orderYearNumberList.Count == 0)
          return;
        DataTransferOptions dataTransferOptions;
        // One remaining year number uses the single-order options, more than one the
        // multiple-order options built from the list itself.
        if (orderYearNumberList.Count == 1)
          dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleOrderOnlyForCache(orderYearNumberList[0], refreshReferencedDataFromDataProvider);
        else
          dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForMultipleOrdersOnlyForCache(orderYearNumberList, refreshReferencedDataFromDataProvider);
        // dataTransferResult is handed to the manager and also receives the returned result, so it
        // must be non-null whenever a transfer runs.
        TransferResult transferResult = this.OrderMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog, dataTransferOptions, dataTransferResult);
        dataTransferResult.OrderResult.AddResult(transferResult);
        // Incomplete means a result code other than SuccessWithoutErrors, or a successful count
        // that is null or differs from the remaining list size.
        if (transferResult.ResultCode != ResultCode.SuccessWithoutErrors || transferResult.CountSuccessful != orderYearNumberList.Count)
        {
          DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.TransferOrders, Namespace.TraceCategory, "Not all oders exists in KIS-Data or no Success: ResultCode : {0} CountSuccessful: {1} FilterYearNumbersCount: {2}", new object[3]
          {
            transferResult.ResultCode,
            transferResult.CountSuccessful,
            orderYearNumberList.Count
          });
          // On SuccessWithError every remaining year number is marked, including any that failed;
          // other failures leave them unmarked so a later call tries again.
          if (transferResult.ResultCode == ResultCode.SuccessWithError)
          {
            foreach (string key in orderYearNumberList)
            {
              if (!this.OrderSddCache.ContainsKey(key))
                this.OrderSddCache.Add(key, key);
            }
          }
        }
      }
    }

    /// <summary>
    /// Loads one order from the store by year number and caches it under that exact string,
    /// throwing when the store returns nothing or a record whose YearNumber fails the GuidEquals
    /// comparison.
    /// </summary>
    private IOrder AddOrderToCache(string yearNumber)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.AddOrderToCache, null, Namespace.TraceCategory, this, new object[0]))
      {
        IOrder order = this.OrderPersistenceService.GetOrderByYearNumber(yearNumber);
        if (order == null || !order.YearNumber.GuidEquals(yearNumber))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Order does not exist in DMS! YearNumber: {0}", yearNumber)));
        // Existing entries are replaced; a new key first goes through the 100-entry eviction
        // check.
        if (this.OrderCache.ContainsKey(yearNumber))
        {
          this.OrderCache[yearNumber] = order;
        }
        else
        {
          this.OrderCacheDmsDbCheckMaxElementsCount();
          this.OrderCache.Add(yearNumber, order);
        }
        return order;
      }
    }

    /// <summary>
    /// Same refresh-then-cache flow for units, keyed by the integer parsed from the number text.
    /// </summary>
    public IUnit GetUnitByNumber(string number, bool refreshFromDataProvider)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetUnitByNumber, null, Namespace.TraceCategory, this, new object[0]))
      {
        if (string.IsNullOrEmpty(number))
          return this.EmptyUnit;
        int parsedNumber;
        // int.TryParse accepts leading zeros and a sign, so "007" and "7" resolve to the same
        // unit; text that is not an integer throws.
        if (!int.TryParse(number, out parsedNumber))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: UnitNumber: {0}", number)));
        // The parsed integer is the marker key, so differently written forms of one number share
        // one transfer.
        if (refreshFromDataProvider && !this.UnitNumberSddCache.ContainsKey(parsedNumber))
        {
          this.UnitNumberSddCache.Add(parsedNumber, parsedNumber);
          DataTransferOptions dataTransferOptions = this.MasterDataTransferEnvironmentService.CreateOptionsForSingleUnitOnly(parsedNumber, refreshFromDataProvider);
          TransferResult transferResult = this.UnitMasterDataTransferManager.ExecuteMasterDataTransfer(null, dataTransferOptions);
          // Exactly one clean success loads and caches the unit; any other outcome only logs a
          // warning before the lookup below.
          if (transferResult.ResultCode == ResultCode.SuccessWithoutErrors && transferResult.CountSuccessful == 1)
            this.AddUnitToCache(parsedNumber);
          else
            DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.GetUnitByNumber, Namespace.TraceCategory, "Unit does not exist in SDD-Data! UnitNumber: {0}", new object[1]
            {
              parsedNumber
            });
        }
        if (this.UnitNumberCache.ContainsKey(parsedNumber))
        {
          IUnit gotFromCache = this.UnitNumberCache[parsedNumber];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetUnitByNumber, Namespace.TraceCategory, "Use Unit from Cache UnitNumber: {0}", new object[1]
          {
            parsedNumber
          });
          return gotFromCache;
        }
        // Throws when the store has no unit with this number, including after a transfer that
        // found nothing.
        return this.AddUnitToCache(parsedNumber);
      }
    }

    /// <summary>
    /// Replaces the clerk cache with every clerk the provider returns for the given format type;
    /// the fetch cannot be cancelled.
    /// </summary>
    public void InitAllClerksFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.InitAllClerksFromDataProvider, null, Namespace.TraceCategory, this, new object[0]))
      {
        // Fetched before clearing, so if the provider call throws, the previous clerk cache stays
        // intact.
        IEnumerable<IClerk> allClerks = this.LawyerDataProvider.GetAllClerks(formatTypeResponsibleEmployeeOrPartner, CancellationToken.None);
        // Existing entries are dropped so clerks no longer returned by the provider disappear from
        // the cache.
        this.ClearClerkCache();
        foreach (IClerk clerk in allClerks)
        {
          Guid parsedGuid;
          // One unparseable Guid aborts the loop with an exception, leaving only the clerks added
          // before it in the cache.
          if (!Guid.TryParse(clerk.Guid, out parsedGuid))
            throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid ClerkGuid: {0}", clerk.Guid)));
          // When the provider returns the same Guid twice, the first clerk is kept and later ones
          // are ignored.
          if (!this.ClerkSddCache.ContainsKey(parsedGuid))
            this.ClerkSddCache.Add(parsedGuid, clerk);
        }
      }
    }

    /// <summary>
    /// Returns a clerk by Guid from the clerk cache, asking the provider on a miss and caching the
    /// answer only when its Guid matches the request.
    /// </summary>
    public IClerk GetClerkByGuidFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string guid)
    {
      using (DmsRecorder.RecordScope(Reasons.Service, MasterDataTransferCacheManagerModule.GetClerkByGuidFromDataProvider, null, Namespace.TraceCategory, this, new object[0]))
      {
        // A null or empty Guid yields the shared empty clerk; other unparseable text throws.
        if (string.IsNullOrEmpty(guid))
          return this.EmptyClerk;
        Guid parsedGuid;
        if (!Guid.TryParse(guid, out parsedGuid))
          throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(string.Format("Invalid Value: ClerkGuid: {0}", guid)));
        IClerk clerk;
        if (!this.ClerkSddCache.ContainsKey(parsedGuid))
        {
          // A miss always queries the provider; nothing is marked beforehand, so a clerk the
          // provider cannot find is requested again on every call.
          clerk = this.LawyerDataProvider.GetClerkByGuid(formatTypeResponsibleEmployeeOrPartner, parsedGuid);
          // The Guid check compares with the caller's original string; a null or mismatching
          // answer is logged but not cached.
          if (clerk != null && clerk.Guid.GuidEquals(guid))
            this.ClerkSddCache.Add(parsedGuid, clerk);
          else
            DmsRecorder.RecordWarning(Reasons.Service, MasterDataTransferCacheManagerModule.GetClerkByGuidFromDataProvider, Namespace.TraceCategory, "Clerk does not exist in SDD-Data! ClerkGuid: {0}", new object[1]
            {
              parsedGuid
            });
        }
        else
        {
          // Entries filled by InitAllClerksFromDataProvider or by earlier single lookups are
          // served here without contacting the provider.
          clerk = this.ClerkSddCache[parsedGuid];
          DmsRecorder.RecordInformation(Reasons.Service, MasterDataTransferCacheManagerModule.GetClerkByGuidFromDataProvider, Namespace.TraceCategory, "Use Clerk from Cache ClerkGuid: {0}", new object[1]
          {
            parsedGuid
          });
        }
        // Returns the cached clerk or whatever the provider returned on a miss, which may be null
        // when the provider had no match.
        return clerk;
      }
    }
  }
}
