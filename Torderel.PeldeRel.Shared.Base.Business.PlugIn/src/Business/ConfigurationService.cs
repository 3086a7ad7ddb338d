/*
 * Serves the stored system settings read through the persistence service and derives cached values
 * from them. The master data system flags are worked out once, on first request. The placeholder
 * client and order objects are built once from the settings and reused for the lifetime of this
 * instance, so these methods never see later changes to the stored settings. GetSysTorderel and
 * the format type lookup read the settings afresh on each call.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Business
{
	[Service(typeof(IConfigurationService))]
	public sealed class ConfigurationService : IConfigurationService
	{
		private readonly WorkItem workItem;

		private ISysTorderelPersistenceService sysTorderelPersistenceService;
		private ISysTorderelBusinessService sysTorderelBusinessService;

		/// <summary>
		/// Set by InitMasterDataSystem; the two flags below hold meaningful values only once this
		/// is true.
		/// </summary>
		private bool initMasterDataSystem = false;
		private bool isMasterDataSystemEoClassic;
		private bool isMasterDataSystemEoComfort;
		private AdvocateDefaultClient advocateDefaultClient;
		private AdvocateDefaultOrder advocateDefaultOrder;

		public ConfigurationService([ServiceDependency] WorkItem workItem)
		{
			this.workItem = workItem;
		}

		private ISysTorderelPersistenceService SysTorderelPersistenceService => sysTorderelPersistenceService ?? (sysTorderelPersistenceService = workItem.Services.Get<ISysTorderelPersistenceService>(true));
		private ISysTorderelBusinessService SysTorderelBusinessService => sysTorderelBusinessService ?? (sysTorderelBusinessService = workItem.Services.Get<ISysTorderelBusinessService>(true));

		public ISysTorderel GetSysTorderel()
		{
			// Not cached: every call goes back to the persistence service.
			return SysTorderelPersistenceService.GetSysTorderel();
		}

		public bool IsMasterDataSystemEoComfort()
		{
			if (!initMasterDataSystem) { InitMasterDataSystem(); }
			return isMasterDataSystemEoComfort;
		}

		public bool IsMasterDataSystemEoClassic()
		{
			if (!initMasterDataSystem) { InitMasterDataSystem(); }
			return isMasterDataSystemEoClassic;
		} 

		public FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner()
		{
			ISysTorderel sysTorderel = SysTorderelPersistenceService.GetSysTorderel();
			return SysTorderelBusinessService.GetFormatTypeResponsibleEmployeeOrPartner(sysTorderel);
		}

		public AdvocateDefaultClient GetAdvocateDefaultClient()
		{
			// The first call copies the placeholder client's identifier, name and number. Later
			// calls return that same object, so a caller that changes it affects every later
			// caller.
			if (advocateDefaultClient == null)
			{
				advocateDefaultClient = new AdvocateDefaultClient();

				ISysTorderel sysTorderel = GetSysTorderel();

				advocateDefaultClient.Identifier = sysTorderel.PlaceholderClientIdentifier;
				advocateDefaultClient.Name = sysTorderel.PlaceholderClientName;
				advocateDefaultClient.Number = sysTorderel.PlaceholderClientNumber;
			}

			return advocateDefaultClient;
		}

		public AdvocateDefaultOrder GetAdvocateDefaultOrder()
		{
			// Built once from the placeholder order's year number and name, with the same sharing
			// as the default client.
			if (advocateDefaultOrder == null)
			{
				advocateDefaultOrder = new AdvocateDefaultOrder();

				ISysTorderel sysTorderel = GetSysTorderel();

				advocateDefaultOrder.YearNumber = sysTorderel.PlaceholderOrderYearNumber;
				advocateDefaultOrder.Name = sysTorderel.PlaceholderOrderName;
			}

			return advocateDefaultOrder;
		}

		//--- private implementation part

		private void InitMasterDataSystem()
		{
			if (initMasterDataSystem) return;

			ISysTorderel sysTorderel = SysTorderelPersistenceService.GetSysTorderel();
			var mds = sysTorderel.MasterDataSystem;
			// The flag is set before the checks, so every branch, including the fall-through,
			// counts as initialized. For example, EoComfort gives Classic false and Comfort true,
			// while any other value leaves both false.
			initMasterDataSystem = true;

			if (mds == MasterDataSystems.EoClassic)
			{
				isMasterDataSystemEoClassic = true;
				isMasterDataSystemEoComfort = false;
				return;
			}

			if(mds == MasterDataSystems.EoComfort)
			{
				isMasterDataSystemEoClassic = false;
				isMasterDataSystemEoComfort = true;
				return;
			}

			isMasterDataSystemEoComfort = false;
			isMasterDataSystemEoClassic = false;
		}
	}
}
