/*
 * Answers, for each kind of master-data synchronisation, two questions: whether it may be offered
 * for selection and whether it can run. The answers depend on installed components, the configured
 * master-data system and the scheme in the system settings. These answers are then turned into
 * DataTransferOptions for targeted runs. Dependencies are resolved lazily from the WorkItem on
 * first use and cached in fields, so one instance reuses them across calls. Each Is… check runs
 * inside a recorder scope for tracing. The Create… methods call the Possible checks to decide
 * which areas and filters to enable, and return options with no area enabled when their primary
 * area cannot run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using IMasterDataTransferEnvironmentService = Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer.IMasterDataTransferEnvironmentService;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Services
{
	/// <summary>
	/// The registered contract is the interface from the private business namespace, which the
	/// using alias at the top of the file pins down.
	/// </summary>
	[Service(typeof (IMasterDataTransferEnvironmentService))]
	public class MasterDataTransferEnvironmentService : IMasterDataTransferEnvironmentService
	{
		#region WorkItem

		/// <summary>
		/// Set once by the constructor; every lazy service lookup below goes through its Services
		/// collection, so it must not be null when any check runs.
		/// </summary>
		private WorkItem Workitem { get; set; }

		#endregion

		#region Autowired Services

		private IEnvironmentService _environmentService;

		/// <summary>
		/// Resolved on first access and then kept in the backing field, so later calls on this
		/// instance skip the lookup.
		/// </summary>
		private IEnvironmentService EnvironmentService
			=> _environmentService ?? (_environmentService = Workitem.Services.Get<IEnvironmentService>(true));

		private IConfigurationService _configurationService;

		/// <summary>
		/// Same lazy pattern as EnvironmentService; it also supplies the system settings object and
		/// the master-data-system check used by the client-group and order rules.
		/// </summary>
		private IConfigurationService ConfigurationService
		{
			get
			{
				return _configurationService ??
				       (_configurationService = Workitem.Services.Get<IConfigurationService>(true));
			}
		}

		private ISysTorderel _sysTorderel;

		/// <summary>
		/// The system settings are fetched once per instance and reused, so Scheme and
		/// CaseFileSyncDate reflect the state at first access; later changes are not seen by this
		/// instance.
		/// </summary>
		private ISysTorderel SysTorderel => _sysTorderel ?? (_sysTorderel = ConfigurationService.GetSysTorderel());

		private IOrderDataProvider _orderDataProvider;

		/// <summary>
		/// Only reached from IsOrderTransferDateAvailable, and only after the master-data-system
		/// check has passed, so instances that never take that path never resolve this provider.
		/// </summary>
		private IOrderDataProvider OrderDataProvider
			=> _orderDataProvider ?? (_orderDataProvider = Workitem.Services.Get<IOrderDataProvider>(true));

		#endregion

		#region .ctor

		/// <summary>
		/// Only stores the WorkItem; no service is resolved here, so construction does not require
		/// the dependencies to be registered yet.
		/// </summary>
		public MasterDataTransferEnvironmentService([ServiceDependency] WorkItem workItem)
		{
			Workitem = workItem;
		}

		#endregion

		/// <summary>
		///     Gibt zurück, ob die Vorraussetzungen für den Datenaustausch vom Typ Unternehmen wählbar bzw. ausführbar ist.
		/// </summary>
		/// <returns>true, wenn der Datenaustausch wählbar ist, ansonsten false.</returns>
		public bool IsCompaniesAndStructuresTransferSelectable()
		{
			// The using block disposes the recorder scope when the method returns; the result is
			// attached to the scope before returning so the trace shows it.
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsCompaniesAndStructuresTransferSelectable, null,
				Namespace.TraceCategory, this))
			{
				var result = EnvironmentService.IsUnternehmensstrukturenInstalled();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		/// <summary>
		///     Gibt zurück, ob der Datenaustausch vom Typ Unternehmen möglich ist.
		/// </summary>
		/// <returns>true, wenn der Datenaustausch ausgeführt werden kann, ansonsten false</returns>
		public bool IsCompaniesAndStructuresTransferPossible()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsCompaniesAndStructuresTransferPossible, null,
				Namespace.TraceCategory, this))
			{
				// Uses the same installation check as the Selectable variant, so for companies
				// both answers always agree.
				var result = EnvironmentService.IsUnternehmensstrukturenInstalled();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsClientTransferSelectable()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsClientTransferSelectable, null,
				Namespace.TraceCategory, this))
			{
				// Ordinal, case-sensitive comparison: only a scheme exactly equal to "02_RA"
				// yields false; any other value, including null, yields true.
				var result = SysTorderel.Scheme != "02_RA";
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsClientTransferPossible()
		{
			using (DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsClientTransferPossible, null, Namespace.TraceCategory,
				this))
			{
				// Always true, so every Create… method guarded by this check never takes its early
				// return.
				return true;
			}
		}

		public bool IsClientGroupTransferSelectable()
		{
			using (DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsClientGroupTransferSelectable, null,
				Namespace.TraceCategory, this))
			{
				// Always false, so client groups are never offered for selection, regardless of
				// the Possible answer.
				return false;
			}
		}

		public bool IsClientGroupTransferPossible()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsClientGroupTransferPossible, null,
				Namespace.TraceCategory, this))
			{
				// Client-group transfer can run only when the configured master-data system passes
				// this configuration check.
				var result = ConfigurationService.IsMasterDataSystemEoComfort();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsPfbTransferSelectable()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsPfbTransferSelectable, null,
				Namespace.TraceCategory, this))
			{
				// Deadline transfer uses the same installation check for Selectable and Possible,
				// so both answers always agree.
				var result = EnvironmentService.IsPostFristenUndBescheideInstalled();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsPfbTransferPossible()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsPfbTransferPossible, null, Namespace.TraceCategory,
				this))
			{
				var result = EnvironmentService.IsPostFristenUndBescheideInstalled();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsAddressorRecipientsIndividualSelectable()
		{
			using (DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsAddressorRecipientsIndividualSelectable, null,
				Namespace.TraceCategory, this))
			{
				// Always false; the Possible variant below can still return true, so this area may
				// run without being offered for selection.
				return false;
			}
		}

		public bool IsAddressorRecipientsIndividualTransferPossible()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsAddressorRecipientsIndividualTransferPossible, null,
				Namespace.TraceCategory, this))
			{
				var result = EnvironmentService.IsZmsdMainKomponentInstalled();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		/// <summary>
		/// Selectable needs both conditions; both are evaluated and traced before being combined.
		/// Example: the master-data check is true and the scheme is "02_RA", so the result is true
		/// &amp;&amp; false = false.
		/// </summary>
		public bool IsOrderTransferSelectable()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsOrderTransferSelectable, null,
				Namespace.TraceCategory, this))
			{
				var masterDataSystemEoComfort = ConfigurationService.IsMasterDataSystemEoComfort();
				recorderScope.RecordInformation("Is master data system EO-comfort?: {0}", masterDataSystemEoComfort);
				var schemeIsNotLawyer = SysTorderel.Scheme != "02_RA";
				recorderScope.RecordInformation("Scheme is not lawyer?: {0}", schemeIsNotLawyer);
				var result = masterDataSystemEoComfort && schemeIsNotLawyer;
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsOrderTransferPossible()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsOrderTransferPossible, null, Namespace.TraceCategory,
				this))
			{
				// Unlike the Selectable variant, the scheme is not considered, so orders can be
				// transferable in builds where they are not selectable. Every Create… method that
				// enables orders depends on this check.
				var masterDataSystemEoComfort = ConfigurationService.IsMasterDataSystemEoComfort();
				recorderScope.RecordInformation("Is master data system EO-comfort?: {0}", masterDataSystemEoComfort);
				return masterDataSystemEoComfort;
			}
		}

		public bool IsOrderTransferDateAvailable()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsOrderTransferDateAvailable, null,
				Namespace.TraceCategory, this))
			{
				var result = false;
				// The provider is consulted only when the master-data check passes; otherwise the
				// result stays false without touching the provider.
				if (ConfigurationService.IsMasterDataSystemEoComfort())
				{
					result = OrderDataProvider.ExistsLastDateTimeForMasterDataTransferOfChangedOrders();
				}
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsCaseFileTransferSelectable()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsCaseFileTransferSelectable, null,
				Namespace.TraceCategory, this))
			{
				// Both the scheme test and the installation check are evaluated and traced before
				// being combined. A scheme exactly equal to "01_STB" makes the result false even
				// when the base component is installed.
				var notTaxConsultant = SysTorderel.Scheme != "01_STB";
				recorderScope.RecordInformation("Scheme is not tax consultant?: {0}", notTaxConsultant);
				var anwaltBase = EnvironmentService.IsAnwaltDatenBasisInstalled();
				recorderScope.RecordInformation("Is TORDEREL Anwalt base installed?: {0}", anwaltBase);
				var result = notTaxConsultant && anwaltBase;
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsCaseFileTransferPossible()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsCaseFileTransferPossible, null,
				Namespace.TraceCategory, this))
			{
				// Ignores the scheme, so case files can be transferable where they are not
				// selectable; all case-file and unit Create… methods depend on this check.
				var result = EnvironmentService.IsAnwaltDatenBasisInstalled();
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool IsCaseFileTransferDateAvailable()
		{
			using (var recorderScope = DmsRecorder.RecordScope(Reasons.Bugfinding,
				OpCodes.MasterDataTransferEnvironmentServiceModule.IsCaseFileTransferDateAvailable, null,
				Namespace.TraceCategory, this))
			{
				// True only when the cached system settings hold a case-file sync date; the date
				// itself is not returned.
				var result = SysTorderel.CaseFileSyncDate.HasValue;
				recorderScope.SetScopeReturnValue(result);
				return result;
			}
		}

		public DataTransferOptions CreateOptionsForSingleCompanyOnly(Guid companyGuid, bool refreshReferencedDataFromDataProvider)
		{
			// Each call builds a new options object, so callers can change it without affecting
			// other calls.
			var options = new DataTransferOptions();
			// Set before the possibility check, so even the returned options with no area enabled
			// are marked as a single transfer.
			options.SingleMasterDataTransfer = true;
			if (!IsCompaniesAndStructuresTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.CompaniesAndStructures = true;
			// The company filter is narrowed to the given Guid. The refresh flag comes from the
			// caller.
			options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(companyGuid);
			options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
			return options;
		}

		/// <summary>
		///     Erstellt nur Daten für Mandanten (in Verbindung mit dem TORDEREL-Kontenrahmen).
		/// </summary>
		/// <param name="clientGuid">Guid des Mandanten.</param>
		/// <param name="refreshReferencedDataFromDataProvider">
		///     Angabe, ob die Daten für den abhängigen Stammdatenbereich
		///     (Kontenrahmen) immer neu aus dem Ursprungssystem abgeglichen werden muss.
		///     Wenn false, wird der Kontenrahmen nur durch den Provider des Stammdatenabgleichs zur Verfügung gestellt, wenn der
		///     Kontenrahmen nicht bereits vorhanden ist.
		/// </param>
		public DataTransferOptions CreateOptionsForSingleClientOnlyForCache(Guid clientGuid,
			bool refreshReferencedDataFromDataProvider)
		{
			// SingleMasterDataTransfer is not set here, unlike the non-cache variant
			// CreateOptionsForSingleClientOnly. The refresh flag comes from the caller instead of
			// being forced to true.
			var options = new DataTransferOptions();
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;
			options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
			options.FilterClients.SetFilterSpecificClientGuid(clientGuid);
			return options;
		}

		/// <summary>
		///     Erstellt nur Daten für die übergebene Mandantenliste (in Verbindung mit dem TORDEREL-Kontenrahmen).
		/// </summary>
		/// <param name="clientGuidList">Mandantenliste.</param>
		/// <param name="refreshReferencedDataFromDataProvider">
		///     Angabe, ob die Daten für den abhängigen Stammdatenbereich
		///     (Kontenrahmen) immer neu aus dem Ursprungssystem abgeglichen werden muss.
		///     Wenn false, wird der Kontenrahmen nur durch den Provider des Stammdatenabgleichs zur Verfügung gestellt, wenn der
		///     Kontenrahmen nicht bereits vorhanden ist.
		/// </param>
		public DataTransferOptions CreateOptionsForMultipleClientsOnlyForCache(IEnumerable<Guid> clientGuidList,
			bool refreshReferencedDataFromDataProvider)
		{
			var options = new DataTransferOptions();
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;
			options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
			// Passes the whole sequence to the filter; no copy is made here, so the filter
			// receives the caller's enumerable as is.
			options.FilterClients.SetFilterSpecificClientGuid(clientGuidList);
			return options;
		}

		/// <summary>
		///     Erstellt nur einen Stammdatenabgleich für die übergebene Mandantenliste inklusive die zugehörigen Aufträge.
		/// </summary>
		/// <param name="clientGuidList">Mandantenliste.</param>
		public DataTransferOptions CreateOptionsForMultipleClientsWithOrders(IEnumerable<Guid> clientGuidList)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;

			// Turns the sequence into a list once, because it feeds both the client filter and the
			// order filter. An IList is reused without copying. A null argument makes ToList throw
			// ArgumentNullException, since the client check never returns early.
			IEnumerable<Guid> clientGuids = clientGuidList as IList<Guid> ?? clientGuidList.ToList();
			options.FilterClients.SetFilterSpecificClientGuid(clientGuids);

			// Companies are added with a Guid.Empty filter instead of a specific company,
			// alongside the selected clients.
			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Orders are restricted to those referencing the same client list; they are added only
			// when order transfer is possible.
			if (IsOrderTransferPossible())
			{
				options.Orders = true;
				options.FilterOrders.SetFilterReferencingClient(clientGuids);
			}

			// Forced to true; this method takes no refresh parameter.
			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		/// <summary>
		///     Gibt die Optionen für das Ausführen des Stammdatenabgleichs vom Typ Mandant für die übergebene Mandanten-Guid
		///     zurück.
		/// </summary>
		/// <param name="clientGuid">Mandanten-Guid</param>
		/// <returns>Optionen für das Ausführen des Stammdatenabgleichs vom Typ Mandant für die übergebene Mandanten-Guid</returns>
		public DataTransferOptions CreateOptionsForSingleClientOnly(Guid clientGuid)
		{
			var options = new DataTransferOptions();
			// Same single-client filter as CreateOptionsForSingleClientOnlyForCache, but marked as
			// a single transfer and always refreshing referenced data.
			options.SingleMasterDataTransfer = true;
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;
			options.RefreshReferencedDataFromDataProvider = true;
			options.FilterClients.SetFilterSpecificClientGuid(clientGuid);
			return options;
		}

		public DataTransferOptions CreateOptionsForSingleClientByGuidWithOrders(Guid guid)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;
			// The client Guid is used for both the client filter and, further down, the order
			// filter.
			options.FilterClients.SetFilterSpecificClientGuid(guid);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			if (IsOrderTransferPossible())
			{
				options.Orders = true;
				// Orders are restricted to the one client Guid, so only that client's orders come
				// along.
				options.FilterOrders.SetFilterReferencingClient(guid);
			}

			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		public DataTransferOptions CreateOptionsForSingleClientByNumberWithOrders(string clientNumber)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;
			// Here the client is identified by number, not by Guid.
			options.FilterClients.SetFilterSpecificClientNumber(clientNumber);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			if (IsOrderTransferPossible())
			{
				options.Orders = true;
				// Only the client number is known here, so the order filter receives Guid.Empty
				// rather than a client Guid, unlike the by-Guid variant.
				options.FilterOrders.SetFilterReferencingClient(Guid.Empty);
			}

			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		public DataTransferOptions CreateOptionsForSingleClientByGuidWithOrder(Guid guid, string yearNumber)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsClientTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Clients = true;
			options.FilterClients.SetFilterSpecificClientGuid(guid);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Orders are added only when a year number is given. Null or "" leaves Orders off even
			// when order transfer is possible. Example: yearNumber "" gives clients and possibly
			// companies, but no orders.
			if (!string.IsNullOrEmpty(yearNumber) && IsOrderTransferPossible())
			{
				options.Orders = true;
				// Filters to one order by year number instead of to all orders of the client.
				options.FilterOrders.SetFilterSpecificYearNumber(yearNumber);
			}

			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		/// <summary>
		///     Gibt die Optionen für das Ausführen des Stammdatenabgleichs vom Typ Auftrag für die übergebene AuftragJahrNummer
		///     zurück.
		/// </summary>
		/// <param name="yearNumber">AuftragJahrNummer des zu synchronisierenden Auftrags.</param>
		/// <param name="refreshReferencedDataFromDataProvider">
		///     Angabe, ob die Daten für den abhängigen Stammdatenbereich
		///     (Kontenrahmen) immer neu aus dem Ursprungssystem abgeglichen werden muss.
		///     Wenn false, wird der Kontenrahmen nur durch den Provider des Stammdatenabgleichs zur Verfügung gestellt, wenn der
		///     Kontenrahmen nicht bereits vorhanden ist.
		/// </param>
		/// <returns>
		///     Optionen für das Ausführen des Stammdatenabgleichs vom Typ Auftrag für die übergebene AuftragJahrNummer zurück.
		/// </returns>
		public DataTransferOptions CreateOptionsForSingleOrderOnlyForCache(string yearNumber,
			bool refreshReferencedDataFromDataProvider)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			// The primary area is orders, so only the order check guards the early return; clients
			// and companies are not enabled here.
			if (!IsOrderTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Orders = true;
			options.FilterOrders.SetFilterSpecificYearNumber(yearNumber);
			options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
			return options;
		}

		/// <summary>
		///     Erstellt nur einen Stammdatenabgleich für die Aufträge der übergebenen Liste von AuftragJahrNummern.
		/// </summary>
		/// <param name="orderYearNumberList">Liste der AuftragJahrNummern.</param>
		/// <param name="refreshReferencedDataFromDataProvider">
		///     Angabe, ob die Daten für den abhängigen Stammdatenbereich Mandant
		///     soll immer neu aus dem Ursprungssystem abgeglichen werden muss.
		///     Wenn false, wird der Mandant nur durch den Provider des Stammdatenabgleichs zur Verfügung gestellt, wenn der
		///     Mandant nicht bereits vorhanden ist.
		/// </param>
		public DataTransferOptions CreateOptionsForMultipleOrdersOnlyForCache(IList<string> orderYearNumberList,
			bool refreshReferencedDataFromDataProvider)
		{
			// SingleMasterDataTransfer is not set in this variant, unlike the single-order cache
			// method above.
			var options = new DataTransferOptions();
			if (!IsOrderTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Orders = true;
			// The cast makes the call bind to the overload taking IEnumerable<string>, the same
			// one used by CreateOptionsForMultipleOrdersWithClient.
			options.FilterOrders.SetFilterSpecificYearNumber(orderYearNumberList);
			options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
			return options;
		}

		public DataTransferOptions CreateOptionsForSingleOrderByYearNumberWithClient(string yearNumber)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsOrderTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Orders = true;
			// The order is the primary filter; companies may be added below. Clients are
			// explicitly disabled later in this method, whatever the order check returns.
			options.FilterOrders.SetFilterSpecificYearNumber(yearNumber);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Mandanten über alle Aufträge aktualisieren
			options.Clients = false;
			// Forced to true whether or not companies were added.
			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		public DataTransferOptions CreateOptionsForMultipleOrdersWithClient(IEnumerable<string> orderYearNumberList)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsOrderTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.Orders = true;
			// The sequence is passed through unchanged; unlike
			// CreateOptionsForMultipleClientsWithOrders, it is not turned into a list here.
			options.FilterOrders.SetFilterSpecificYearNumber(orderYearNumberList);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Mandanten über alle Aufträge aktualisieren
			options.Clients = false;
			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		public DataTransferOptions CreateOptionsForSingleCaseFileByGuidWithClientAndOrder(Guid guid)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsCaseFileTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.CaseFiles = true;
			// Only the case-file Guid is filtered here. The unit filter is set to the same fixed
			// value in every case-file method that selects specific case files.
			options.FilterCaseFiles.SetFilterSpecificGuid(guid);
			// Es wird kein ABGLEICH verwendet, soll ein Stammdatenabgleich einer Handakte im Falle der Aktenverwaltung.net durchgeführt werden, muss nicht nach der Akteneinheit gefiltert werden. (UIWB-1695)
			// die Akteneinheit von der Handakte wird immer neu abgeholt
			options.FilterUnits.SetFilterSpecificUnitNumber(-1);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Mandanten und Aufträge über alle Handakten aktualisieren
			options.Clients = false;
			// Both referenced areas are switched off explicitly, so a single case-file run carries
			// at most case files, units and companies.
			options.Orders = false;
			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		public DataTransferOptions CreateOptionsForSingleCaseFileByRegisterNumberWithClientAndOrder(string registerNumber)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsCaseFileTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.CaseFiles = true;
			// Same flow as the by-Guid variant; only the case-file filter key differs (register
			// number instead of Guid).
			options.FilterCaseFiles.SetFilterSpecificRegisterNumber(registerNumber);
			// Es wird kein ABGLEICH verwendet, soll ein Stammdatenabgleich einer Handakte im Falle der Aktenverwaltung.net durchgeführt werden, muss nicht nach der Akteneinheit gefiltert werden. (UIWB-1695)
			// die Akteneinheit von der Handakte wird immer neu abgeholt
			options.FilterUnits.SetFilterSpecificUnitNumber(-1);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Mandanten und Aufträge über alle Handakten aktualisieren
			options.Clients = false;
			options.Orders = false;
			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		public DataTransferOptions CreateOptionsForMultipleCaseFilesWithClientAndOrder(
			IEnumerable<Guid> casefileGuidList)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;
			if (!IsCaseFileTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.CaseFiles = true;
			// The Guid list goes to the case-file filter without being turned into a list first.
			options.FilterCaseFiles.SetFilterSpecificGuid(casefileGuidList);
			// Es wird kein ABGLEICH verwendet, soll ein Stammdatenabgleich einer Handakte im Falle der Aktenverwaltung.net durchgeführt werden, muss nicht nach der Akteneinheit gefiltert werden. (UIWB-1695)
			// die Akteneinheit von der Handakte wird immer neu abgeholt
			options.FilterUnits.SetFilterSpecificUnitNumber(-1);

			if (IsCompaniesAndStructuresTransferPossible())
			{
				options.CompaniesAndStructures = true;
				// Zusätzlich ein CompaniesAndStructures holen, da bei EO Comfort Mandanten notwendig sind
				options.FilterCompaniesAndStructures.SetFilterSpecificCompanyGuid(Guid.Empty);
			}

			// Unlike the single case-file methods, clients are enabled here, restricted to those
			// referencing the selected case files. Because the client check is always true, this
			// branch always runs.
			if (IsClientTransferPossible())
			{
				options.Clients = true;
				options.FilterClients.ReferencingSelectedCaseFile = true;
			}

			if (IsOrderTransferPossible())
			{
				options.Orders = true;
				// Orders are likewise limited to those referencing the selected case files, and
				// only when order transfer is possible.
				options.FilterOrders.ReferencingSelectedCaseFile = true;
			}

			options.RefreshReferencedDataFromDataProvider = true;
			return options;
		}

		/// <summary>
		///     Erstellt einen Stammdatenabgleich für die übergebene Akteneinheit.
		/// </summary>
		/// <param name="unitNumber">Die Akteneinheit.</param>
		/// <param name="refreshReferencedDataFromDataProvider">
		///     Angabe, ob die Daten für den abhängigen Stammdatenbereich Mandant
		///     soll immer neu aus dem Ursprungssystem abgeglichen werden muss.
		///     Wenn false, wird der Mandant nur durch den Provider des Stammdatenabgleichs zur Verfügung gestellt, wenn der
		///     Mandant nicht bereits vorhanden ist.
		/// </param>
		public DataTransferOptions CreateOptionsForSingleUnitOnly(int unitNumber, bool refreshReferencedDataFromDataProvider)
		{
			var options = new DataTransferOptions();
			options.SingleMasterDataTransfer = true;

			if (!IsCaseFileTransferPossible())
			{
				// Ausführen geht nicht: Optionen entsprechend zurückgeben, wie wenn kein Stammdatenabgleich möglich ist
				return options;
			}

			options.CaseFiles = true;
			// Case files are not narrowed to a Guid; Guid.Empty is passed and the unit number
			// carries the selection. The refresh flag comes from the caller.
			options.FilterCaseFiles.SetFilterSpecificGuid(Guid.Empty);
			options.FilterUnits.SetFilterSpecificUnitNumber(unitNumber);
			options.RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
			return options;
		}
	}
}
