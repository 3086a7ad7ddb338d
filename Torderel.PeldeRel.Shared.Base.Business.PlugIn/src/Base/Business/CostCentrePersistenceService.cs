/*
 * Gives callers reads and writes of cost centres through a generic ICostCentre data-model access,
 * which is resolved from the work item's services on first use and then cached. Each public method
 * builds a filter expression or passes the entity straight through, then calls Read, ReadMultiple,
 * ReadSingle, Insert or Save. Data-layer failures are rethrown as DmsBusinessException, with the
 * original exception kept as the inner exception. Single lookups also require SysIndexState below
 * 65000.
 */
namespace Torderel.PeldeRel.Shared.Base.Business
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using Torderel.PeldeRel.Shared.Interfaces;
	using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
	using Torderel.PeldeRel.Shared.Interfaces.Services;
	using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
	using Torderel.Framework.PlugInModel;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.WorkItemModel;

	/// <summary>
	/// Implementation of ICostCentrePersistenceService
	/// </summary>
	[Service(typeof(ICostCentrePersistenceService))]
	public sealed class CostCentrePersistenceService : ICostCentrePersistenceService
	{
		/// <summary>
		/// The work item's service collection supplies the data-model access service; this is the
		/// only state set at construction.
		/// </summary>
		private readonly WorkItem _workItem;

		private IDmsDataModelAccessService _dataModelAccessService;
		/// <summary>
		/// Typed ICostCentre access that every public method goes through; stays null until first
		/// needed.
		/// </summary>
		private IDmsDataModelAccess<ICostCentre> _costCentreDataModelAccess;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="workItem">IWorkItem service will be injected via dependency injection mechanism.</param>
		public CostCentrePersistenceService([ServiceDependency] WorkItem workItem)
		{
			// The constructor never touches the work item's services, so service lookup waits
			// until the first data call.
			_workItem = workItem;
		}

		//----------------------------------------------
		// Properties
		//----------------------------------------------
		#region Properties

		private IDmsDataModelAccessService DataModelAccessService
		{
			get
			{
				// The null-coalescing assignment fetches the service once and returns the cached
				// instance on later calls.
				return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>());
			}
		}

		private IDmsDataModelAccess<ICostCentre> CostCentreDataModelAccess
		{
			get
			{
				// First access forces DataModelAccessService to resolve, then builds the typed
				// access with a null argument and keeps it for all later calls.
				return _costCentreDataModelAccess ?? (_costCentreDataModelAccess = DataModelAccessService.AsDataModelAccess<ICostCentre>(null));
			}
		}

		#endregion Properties

		#region ICostCentrePersistenceService

		/// <summary>
		/// Method, which will get costCentres for all company
		/// </summary>
		/// <returns>IEnumerable`1(ICostCentre)</returns>
		public IEnumerable<ICostCentre> GetCostCentres()
		{
			try
			{
				// Passes null instead of a predicate, unlike the company overloads, which add a
				// company condition.
				return CostCentreDataModelAccess.Read(null);
			}
			catch (InvalidOperationException ex)
			{
				// Both caught exception types get the same message, so callers need only catch
				// DmsBusinessException.
				throw new DmsBusinessException("Error while reading all cost centres.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading all cost centres.", ex);
			}
		}

		/// <summary>
		/// Method, which will get all costCentres in a company
		/// </summary>
		/// <param name="company">the company to search in</param>
		/// <returns>IEnumerable`1(ICostCentre)</returns>
		public IEnumerable<ICostCentre> GetCostCentres(ICompany company)
		{
			try
			{
				// Matches on Company.Identifier rather than object identity, so any ICompany
				// instance with the same identifier selects the same cost centres.
				var resultSet = CostCentreDataModelAccess.ReadMultiple().Where(costEentre => costEentre.Company.Identifier == company.Identifier);
				return resultSet.ResultSet;
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading cost centres for the company.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading cost centres for the company.", ex);
			}
		}

		/// <summary>
		/// Method, which will get all costCentres with non existing guids from the DMS database
		/// </summary>
		/// <param name="company">the company to look up the costcentre for</param>
		/// <returns>IEnumerable`1(ICostCentre)</returns>
		public IEnumerable<ICostCentre> GetCostCentresNonExistentGuids(ICompany company)
		{
			try
			{
			    // An entry qualifies only when its string Guid is null or String.Empty; one
			    // holding any other text, even whitespace, is excluded.
			    return CostCentreDataModelAccess.Read(
			        c => c.Company.Identifier == company.Identifier && (c.Guid == null || c.Guid == String.Empty));
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading all cost centres whith non existing Guids.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading all cost centres whith non existing Guids.", ex);
			}
		}

		/// <summary>
		/// Method, which will get single costCentre
		/// </summary>
		/// <param name="filterExpression">filter expression matched to interface</param>
		/// <returns>ICostCentre</returns>
		public ICostCentre GetCostCentre(Expression<Func<ICostCentre, bool>> filterExpression)
		{
			try
			{
				// Passes a second expression requiring SysIndexState below 65000 alongside the
				// caller's filter, whereas the ById and ByGuid lookups fold that condition into
				// one expression.
				return CostCentreDataModelAccess.ReadSingle(filterExpression, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading single cost centre.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading single cost centre.", ex);
			}
		}

		/// <summary>
		/// Method, which will get single costCentre by identifier
		/// </summary>
		/// <param name="identifier">identifier to filter for</param>
		/// <returns>ICostCentre</returns>
		public ICostCentre GetCostCentreById(string identifier)
		{
			try
			{
				// Both conditions must hold: for example, SysIndexState 64999 qualifies and 65000
				// does not.
				return CostCentreDataModelAccess.ReadSingle(c => c.Identifier == identifier && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading costCentre by identifier : " + identifier, ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading costCentre by identifier : " + identifier, ex);
			}
		}

		/// <summary>
		/// Method, which will get single costCentre by guid
		/// </summary>
		/// <param name="guid">guid to filter for</param>
		/// <returns>ICostCentre</returns>
		public ICostCentre GetCostCentreByGuid(Guid guid)
		{
			try
			{
				// guid.ToString() yields the lowercase hyphenated 36-character form, so the stored
				// Guid text is compared against exactly that string.
				return CostCentreDataModelAccess.ReadSingle(c => c.Guid == guid.ToString() && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading costCentre by guid : " + guid, ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading costCentre by guid : " + guid, ex);
			}
		}

		/// <summary>
		/// Method, which will insert a costCentre
		/// </summary>
		/// <param name="costCentre">DmsCostCentres to insert</param>
		/// <returns>DmsCostCentres: costCentre</returns>
		public ICostCentre InsertCostCentre(ICostCentre costCentre)
		{
			try
			{
				// Only DmsDataAccessException is wrapped here, so an InvalidOperationException
				// from Insert propagates unchanged, unlike in the read methods.
				CostCentreDataModelAccess.Insert(costCentre);

				// Returns the same reference the caller passed, carrying whatever state it has
				// after Insert.
				return costCentre;
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while inserting a costCentre.", ex);
			}
		}

		/// <summary>
		/// Method, which will save a costCentre
		/// </summary>
		/// <param name="costCentre">DmsCostCentres to save</param>
		/// <returns>DmsCostCentres: costCentres</returns>
		public ICostCentre SaveCostCentre(ICostCentre costCentre)
		{
			try
			{
				CostCentreDataModelAccess.Save(costCentre);

				// Like the insert, this returns the argument itself rather than a freshly read
				// copy.
				return costCentre;
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while saving a costCentre.", ex);
			}
		}

		#endregion ICostCentrePersistenceService
	}
}
