/*
 * Gives the business layer client reads and writes by forwarding each call to either a generic
 * client data-model access object or a client data consistency manager. Any DmsDataAccessException
 * from those calls is rethrown as a DmsBusinessException whose message names the operation. Every
 * collaborator is pulled lazily from the work item's service collection. The configuration service
 * supplies the placeholder client that some reads exclude or fetch. The two refresh methods also
 * run inside a recorder scope tagged with their operation code, and no state is kept besides the
 * cached service references.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.Recording;
using Torderel.Framework.Diagnostics.Recording.Implementation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Business
{
	[Service(typeof(IClientPersistenceService))]
	public sealed class ClientPersistenceService : IClientPersistenceService
	{
		/// <summary>
		/// This is the only dependency set at construction; every other service below is looked up
		/// through its Services collection.
		/// </summary>
		private readonly WorkItem _workItem;

		/// <summary>
		/// Each of these starts null and is filled once by its matching property below.
		/// </summary>
		private IConfigurationService _configurationService;
		private IDmsDataModelAccessService _dataModelAccessService;
		private IDmsDataModelAccess<IClient> _clientDataModelAccess;
		private IClientDataConsistencyManager _clientDataConsistencyManager;

		public ClientPersistenceService([ServiceDependency] WorkItem workItem)
		{
			_workItem = workItem;
		}

		/// <summary>
		/// Each property resolves its service on first access and stores it, so later calls reuse
		/// the same instance.
		/// </summary>
		private IConfigurationService ConfigurationService => _configurationService ?? (_configurationService = _workItem.Services.Get<IConfigurationService>());
		private IDmsDataModelAccessService DataModelAccessService => _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>());
		private IClientDataConsistencyManager ClientDataConsistencyManager => _clientDataConsistencyManager ?? (_clientDataConsistencyManager = _workItem.Services.Get<IClientDataConsistencyManager>());
		/// <summary>
		/// This is built from the data model access service rather than from the work item, so
		/// resolving it also resolves DataModelAccessService.
		/// </summary>
		private IDmsDataModelAccess<IClient> ClientDataModelAccess => _clientDataModelAccess ?? (_clientDataModelAccess = DataModelAccessService.AsDataModelAccess<IClient>());

		
		public IEnumerable<IClient> GetClients()
		{
			try
			{	
				// Unlike the single-client lookups, no SysIndexState condition is applied here.
				return ClientDataModelAccess.Read(null);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while reading all clients.", exception);
			}
		}

		public IEnumerable<IClient> GetClientsForGuidIdAssignment()
		{
			try
			{
				// When the placeholder Identifier is null or empty there is nothing to exclude, so
				// the unfiltered read is used. For example, a placeholder Identifier of "X"
				// returns every client except the one whose Identifier is "X".
				var advocateDefaultClient = ConfigurationService.GetAdvocateDefaultClient();
				IEnumerable<IClient> clients;
				if (!string.IsNullOrEmpty(advocateDefaultClient.Identifier))
				{
					clients = ClientDataModelAccess.Read( c => c.Identifier != advocateDefaultClient.Identifier);
				}
				else
				{
					clients = ClientDataModelAccess.Read();
				}
				return clients;
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while reading clients for guid-id-assignment.", exception);
			}
		}
		/// <summary>
		/// Both overloads hand the mapping data, as an XML string or as mapping objects, together
		/// with the modifying user name straight to the consistency manager. Only the exception
		/// type changes on the way out.
		/// </summary>
		public void UpdateAllClientGuids(string xml, string sysModifyUserName)
		{
			try
			{
				ClientDataConsistencyManager.UpdateAllClientGuids(xml, sysModifyUserName);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while updating all client-guids with xml.", exception);
			}
		}

		public void UpdateAllClientGuids(IEnumerable<IGuidIdMapping> enumerable, string sysModifyUserName)
		{
			try
			{
				ClientDataConsistencyManager.UpdateAllClientGuids(enumerable, sysModifyUserName);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while updating all client-guids.", exception);
			}
		}

		public IClient GetClientByGuid(System.Guid guid)
		{
			IClient dmsClient;
			try
			{
				// Bug 167051: add index state filter
				var expressions = new Expression<Func<IClient, bool>>[] { c => c.Guid == guid.ToString() && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst };
				// The guid is compared in its default ToString form (lowercase with hyphens), so
				// stored Guid values must use that format to match. Rows with a SysIndexState of
				// 65000 or more are never returned.
				dmsClient = ClientDataModelAccess.ReadSingle(expressions);
			}
			catch (System.InvalidOperationException exception)
			{
				throw new DmsBusinessException("Error while reading client by guid : " + guid, exception);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while reading client by : " + guid, exception);
			}
			return dmsClient;
		}

		[SuppressMessage("Microsoft.Design", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Id is used for expression .")]
		public IClient GetClientById(string id)
		{
			// A null id is rejected before any data access, but an empty string still goes to the
			// query.
			Guard.ArgumentNotNull(id, "id");
			IClient dmsClient;
			try
			{
				// Bug 167051: add index state filter
				var expressions = new Expression<Func<IClient, bool>>[] { c => c.Identifier == id && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst };
				dmsClient = ClientDataModelAccess.ReadSingle(expressions);
			}
			catch (System.InvalidOperationException exception)
			{
				throw new DmsBusinessException("Error while reading client by id.", exception);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while reading client by id.", exception);
			}
			return dmsClient;
		}

		public IClient GetAdvocateDefault()
		{
			try
			{
				// This goes through GetClientById, so the same index-state filter applies. A
				// DmsBusinessException raised there passes through unchanged, since only
				// DmsDataAccessException is caught here.
				AdvocateDefaultClient advocateDefaultClient = ConfigurationService.GetAdvocateDefaultClient();
				return GetClientById(advocateDefaultClient.Identifier);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while reading the client for advocate default.", exception);
			}
		}

		public IClient InsertClient(IClient client)
		{
			try
			{
				ClientDataModelAccess.Insert(client);
				// This returns the same object it was given, after the insert; SaveClient likewise
				// returns its argument.
				return client;
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while inserting a client.", exception);
			}
		}

		public void UpdateClient(IClient client)
		{
			try
			{
				ClientDataModelAccess.Update(client);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while updating a client.", exception);
			}
		}

		public IClient SaveClient(IClient client)
		{
			try
			{
				ClientDataModelAccess.Save(client);
				return client;
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while saving a client.", exception);
			}
		}

		public void RefreshRedundantRelationCompanyAndStructures(ICompany company)
		{
			// The scope wraps the whole body, so the early return for a missing company also
			// happens inside it.
			using (var scope = DmsRecorder.RecordScope(Reasons.Technical, OpCodes.ClientPersistenceServiceModule.RefreshRedundantRelationCompanyAndStructures))
			{
				try
				{
					// A null company, or one whose Identifier is 0 or below, is skipped without
					// any error.
					if (company == null || company.Identifier <= 0)
						return;

					ClientDataConsistencyManager.RefreshRedundantRelationCompanyAndStructures(company.Identifier);
				}
				catch (DmsDataAccessException exception)
				{
					throw new DmsBusinessException("Error while refreshing redundant company data.", exception);
				}
			}
		}

		public void RefreshRedundantRelationCompaniesAndStructures()
		{
			// Works like the single-company refresh, but for all companies and with no input
			// check.
			using (var scope = DmsRecorder.RecordScope(Reasons.Technical, OpCodes.ClientPersistenceServiceModule.RefreshRedundantRelationCompaniesAndStructures))
			{
				try
				{
					ClientDataConsistencyManager.RefreshRedundantRelationCompaniesAndStructures();
				}
				catch (DmsDataAccessException exception)
				{
					throw new DmsBusinessException("Error while refreshing redundant company data.", exception);
				}
			}
		}

		public void SaveClients(string xml, string sysModifyUserName)
		{
			try
			{
				// Bulk saving from XML goes through the consistency manager, not through the data
				// model access object that SaveClient uses.
				ClientDataConsistencyManager.SaveClients(xml, sysModifyUserName);
			}
			catch (DmsDataAccessException exception)
			{
				throw new DmsBusinessException("Error while saving clients as xml.", exception);
			}
		}
	}
}
