/*
 * Wraps a lazily resolved subject group data access object in a persistence service, so callers
 * can read, insert and save subject groups without using the data layer directly. Every method
 * goes through the SubjectGroupDataModelAccess property. On first use, that property gets the DMS
 * data model access service from the work item, turns it into a typed accessor and caches both.
 * Read methods turn both InvalidOperationException and DmsDataAccessException into
 * DmsBusinessException and keep the original as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
	[Service(typeof(ISubjectGroupPersistenceService))]
	public sealed class SubjectGroupPersistenceService : ISubjectGroupPersistenceService
	{
		#region constructor

		public SubjectGroupPersistenceService([ServiceDependency] WorkItem workItem)
		{
			// The work item is only stored here and services are looked up later, on first access,
			// so construction does not need the data service to be registered yet.
			_workItem = workItem;
		}

		#endregion

		#region services

		private readonly WorkItem _workItem;

		#endregion

		#region services

		private IDmsDataModelAccessService _dataModelAccessService;

		private IDmsDataModelAccessService DataModelAccessService
		{
			// Resolved once and then cached, so later calls reuse the same service instance.
			get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
		}

		private IDmsDataModelAccess<ISubjectGroup> _subjectGroupDataModelAccess;

		private IDmsDataModelAccess<ISubjectGroup> SubjectGroupDataModelAccess
		{
			// Depends on DataModelAccessService, so the first read or write runs both lookups in
			// turn.
			get { return _subjectGroupDataModelAccess ?? (_subjectGroupDataModelAccess = DataModelAccessService.AsDataModelAccess<ISubjectGroup>()); }
		}

		#endregion

		#region ISubjectGroupPersistenceService Members

		public IEnumerable<ISubjectGroup> GetSubjectGroups()
		{
			try
			{
				return SubjectGroupDataModelAccess.Read();
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading all subjectgroups.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading all subjectgroups.", ex);
			}
		}

		public IEnumerable<ISubjectGroup> GetSubjectGroups(ICompany company)
		{
			try
			{
				// Matches on the company's Identifier value rather than on object reference, so a
				// company instance loaded separately still finds its groups.
				var result = SubjectGroupDataModelAccess.ReadMultiple().Where(subjectGroup => subjectGroup.Company.Identifier == company.Identifier);
				return result.ResultSet;
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading subjectgroups for the company.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading subjectgroups for the company.", ex);
			}
		}

		public IEnumerable<ISubjectGroup> GetSubjectGroupsNonExistentGuids(ICompany company)
		{
			try
			{
				// Both null and the empty string are tested, so a group whose Guid is "" is
				// returned as well as one whose Guid is null.
				return SubjectGroupDataModelAccess.Read(subjectGroup => subjectGroup.Company.Identifier == company.Identifier && (subjectGroup.Guid == null || subjectGroup.Guid == string.Empty));
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading all subjectgroups whith non existing Guids.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading all subjectgroups whith non existing Guids.", ex);
			}
		}

		public ISubjectGroup GetSubjectGroup(System.Linq.Expressions.Expression<Func<ISubjectGroup, bool>> filterExpression)
		{
			try
			{
				// The second expression keeps only records whose SysIndexState is below 65000, so
				// a record at 65000 or above is not returned even when the caller's filter matches
				// it.
				return SubjectGroupDataModelAccess.ReadSingle(filterExpression, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading single subject group.", ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading single subject group.", ex);
			}
		}

		public ISubjectGroup GetSubjectGroupById(string identifier)
		{
			try
			{
				// Uses the same SysIndexState bound as GetSubjectGroup, but here it is folded into
				// the one filter.
				return SubjectGroupDataModelAccess.ReadSingle(c => c.Identifier == identifier && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading subjectGroup by identifier : " + identifier, ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading subjectGroup by identifier : " + identifier, ex);
			}
		}

		public ISubjectGroup GetSubjectGroupByGuid(Guid guid)
		{
			try
			{
				// Compares stored strings with guid.ToString(), the hyphenated 36-character form
				// such as "0f8fad5b-d9e7-4e3a-8a5a-1f2b3c4d5e6f".
				return SubjectGroupDataModelAccess.ReadSingle(c => c.Guid == guid.ToString() && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
			}
			catch (InvalidOperationException ex)
			{
				throw new DmsBusinessException("Error while reading subjectGroup by guid : " + guid, ex);
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while reading subjectGroup by guid : " + guid, ex);
			}
		}

		public ISubjectGroup InsertSubjectGroup(ISubjectGroup subjectGroup)
		{
			try
			{
				// Unlike the read methods, this one does not catch InvalidOperationException, so
				// that exception reaches the caller unwrapped.
				SubjectGroupDataModelAccess.Insert(subjectGroup);
				// Returns the same instance that was passed in, so any change Insert makes to that
				// object is visible to the caller.
				return subjectGroup;
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while inserting a subjectGroup.", ex);
			}
		}

		public ISubjectGroup SaveSubjectGroup(ISubjectGroup subjectGroup)
		{
			try
			{
				// Uses the same single exception mapping as InsertSubjectGroup, and the argument
				// object is returned unchanged.
				SubjectGroupDataModelAccess.Save(subjectGroup);
				return subjectGroup;
			}
			catch (DmsDataAccessException ex)
			{
				throw new DmsBusinessException("Error while saving a subjectGroup.", ex);
			}
		}

		#endregion
	}
}
