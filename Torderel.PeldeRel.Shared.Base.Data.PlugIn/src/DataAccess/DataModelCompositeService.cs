/*
 * Generic data-access front for one record type. Each read, write or delete opens a recorder scope
 * and resolves the data manager registered for TDto under the argument "<TypeName>_DataManager".
 * It then hands that manager the current WorkItem and forwards the call, so the manager is looked
 * up afresh on every call. WorkItem must be set through SetEnvironmentInfoUnit before the lazily
 * created connection manager and access service are first read, because both come from its
 * Services. AreaDataModelCompositeService changes Delete for areas: inside a transaction it reads
 * the matching areas and checks that none holds folders. Only then does it delete and commit;
 * otherwise it rolls back and throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;    // neither remove nor format this line !
using System.Linq.Expressions;
using System.Threading;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
    // under heavy construction: currently there's no CompositeService-Factory available, we need some for
    // implementing dependent decoration for some services...
    // for Area-Composite-Service, see AreaDataModelCompositeService class.

    // since, there's no Factory yet, the ctor is public !

    public class DmsDataModelCompositeService<TDto> : IDmsDataModelAccess<TDto>, IEnvironmentInfoExtensible
       where TDto : class, IDmsBaseDto
    {
       #region members
       /// <summary>
       /// Cached on first access through DataModelConnectionManager and kept afterwards, even if
       /// WorkItem later changes.
       /// </summary>
       private IDmsDataModelConnectionManager _dataModelConnectionManager;
       /// <summary>
       /// Cached the same way through DataModelAccessService.
       /// </summary>
       private IDmsDataModelAccessService _dataModelAccessService;
       #endregion

       #region IDmsDataModelAccess<TDto> implementation

        /// <summary>
        /// Reads all matching records corresponding to filter expressions using inline hql if possible.
        /// </summary>
        /// <param name="filterExpressions">linq filter expression</param>
        /// <returns>Entity dtos collection</returns>
        public virtual IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filterExpressions)
        {
           // Stays null when no data manager is registered, so callers get null instead of an
           // empty sequence.
           IEnumerable<TDto> dtos = null;

           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.Read,
              typeof(TDto).Name))
           {

              // get data-model-manager for get-store collection:
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              if (dataModelManager != null)
              {
                 // The filters reach the manager unchanged; their translation is left to the
                 // manager.
                 dtos = dataModelManager.Read(filterExpressions);
              }
           }
           return dtos;
        }

        /// <summary>
        /// Reads single record corresponding to filter expressions using inline hql if possible.
        /// </summary>
        /// <remarks>
        /// No side effects. No file io.
        /// </remarks>
        /// <param name="filterExpressions">linq filter expression</param>
        /// <returns>Dossier Entity</returns>
        public virtual TDto ReadSingle(params Expression<Func<TDto, bool>>[] filterExpressions)
        {
           TDto dtoSingle;
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.ReadSingle,
              typeof(TDto).Name))
           {
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              if (dataModelManager != null)
              {
                 // read if available per data model manager...
                 dtoSingle = dataModelManager.ReadSingle(filterExpressions);
              }
              else
              {
                 // or if not available throw exception...
                 string execptionDesc = string.Format(CultureInfo.CurrentCulture, "NO data-model-manager for '{0}'!", typeof(TDto).Name);
                 // Unlike Read, a missing manager is an error here. It is recorded and then raised
                 // as DmsDataAccessException, so dtoSingle is always assigned when the method
                 // returns.
                 DmsRecorder.RecordError(OpCodes.DataModelCompositeServiceModule.ReadSingle,
                                         execptionDesc);
                 throw new DmsDataAccessException(execptionDesc);
              }
           }
           return dtoSingle;
        }

        /// <summary>
        /// Updates the specified dto.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public virtual void Update(TDto dto)
        {
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.Update,
              typeof(TDto).Name))
           {
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              // Without a manager Update does nothing and raises no error; Insert and Save behave
              // the same way.
              if (dataModelManager != null)
              {
                 dataModelManager.Update(dto);
              }
           }
        }

        /// <summary>
        /// Inserts the specified dto.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public virtual void Insert(TDto dto)
        {
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.Insert,
              typeof(TDto).Name))
           {
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              if (dataModelManager != null)
              {
                 dataModelManager.Insert(dto);
              }
           }
        }

        /// <summary>
        /// Saves TDto; if leading ID not exists save (insert) new db record else update:
        /// </summary>
        /// <param name="dto">The new/changed TDto</param>
        public virtual void Save(TDto dto)
        {
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.Save,
              typeof(TDto).Name))
           {
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              if (dataModelManager != null)
              {
                 // The choice between insert and update is left to the manager.
                 dataModelManager.Save(dto);
              }
           }

            // no logevent here because of a) a stupid default behaviour (Update/Insert is also an option) :()
            // and we dont have the right context here ;)
        }

        /// <summary>
        /// Deletes entity collection corresponding to given filter.
        /// </summary>
        /// <param name="filterExpression">Filter expression</param>
        /// <returns>Count of deleted objects</returns>
        public virtual int Delete(Expression<Func<TDto, bool>> filterExpression)
        {
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.Delete,
              typeof(TDto).Name))
           {
              // Zero is also the result when no manager is registered.
              int deleteCount = 0;
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              if (dataModelManager != null)
              {
                 deleteCount = dataModelManager.Delete(filterExpression);
              }

              // The count is stored on the scope before returning, so it appears in the recorded
              // scope.
              recorderScope.SetScopeReturnValue(deleteCount);

              return deleteCount;
           }
        }

        /// <summary>
        /// Read all DTOs from store.
        /// </summary>
        /// <returns>IDmsDataModelAccessResult</returns>
        public virtual IDmsDataModelAccessResult<TDto> ReadMultiple()
        {
           IDmsDataModelAccessResult<TDto> dataAccessResult = null;
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.PrivateAPI,
              OpCodes.DataModelCompositeServiceModule.ReadMultiple,
              "{0} - NO params", typeof(TDto).Name))
           {

              // get data-model-manager for get-store collection:
              IDmsDataModelAccess<TDto> dataModelManager = GetDataModelManager();
              if (dataModelManager != null)
              {
                 dataAccessResult = dataModelManager.ReadMultiple();
              }
              else
              {
                 // A missing manager is recorded only as information, and null is returned.
                 recorderScope.RecordInformation("NO data-manager!");
              }
           }
           return dataAccessResult;
        }

        /// <summary>
        /// Sets the workitem.
        /// </summary>
        /// <typeparam name="TInfoUnit">The type of the info unit.</typeparam>
        /// <param name="infoUnit">The info unit.</param>
        public void SetEnvironmentInfoUnit<TInfoUnit>(TInfoUnit infoUnit)
        {
           // Only WorkItem instances are kept. Any other info unit is ignored and leaves the
           // previous WorkItem in place.
           if (infoUnit is WorkItem)
           {
              WorkItem = infoUnit as WorkItem;
           }
        }
        #endregion

        #region Extensibility protected stuff

        /// <summary>
        /// Gets (corresponding) data manager for TDto, or (internally injected) substituted data base access component (in test context).
        /// </summary>
        /// <returns>store service</returns>
        protected IDmsDataModelAccess<TDto> GetDataModelManager()
        {
           IDmsDataModelAccess<TDto> dataModelManager;
           using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Internal,
              OpCodes.DataModelCompositeServiceModule.GetDataModelManager,
              typeof(TDto).Name))
           {
              // get store service (regular or test version):
              dataModelManager = DmsServiceProvider.GetService(typeof(TDto), MakeArgument(typeof(TDto))) as IDmsDataModelAccess<TDto>;
              // The lookup is keyed by TDto and the argument from MakeArgument. A registered
              // service that does not implement IDmsDataModelAccess<TDto> turns into null through
              // the as cast.
              if (dataModelManager != null)
              {
                  // The WorkItem is pushed into the manager on every lookup, so a WorkItem set
                  // later reaches managers resolved afterwards. A null WorkItem is passed on as
                  // is.
                  dataModelManager.AsEnvironmentInfoExtensible().SetEnvironmentInfoUnit(WorkItem);
              }

              // The scope records the manager's type name, or "<null>" when none was found.
              recorderScope.SetScopeReturnValue(dataModelManager != null ? dataModelManager.GetType().Name : "<null>");
           }
           return dataModelManager;
        }

        /// <summary>
        /// Gets the work item.
        /// </summary>
        /// <value>The work item.</value>
        protected WorkItem WorkItem
        {
           get;
           set;
        }

        /// <summary>
        /// Gets the data model connection manager.
        /// </summary>
        /// <value>The data model connection manager.</value>
        protected IDmsDataModelConnectionManager DataModelConnectionManager
        {
           get
           {
              // The null test avoids opening a recorder scope once the value is cached.
              if (_dataModelConnectionManager == null)
              {
                 using (DmsRecorder.RecordScope(Reasons.PrivateAPI, 
                    OpCodes.DataModelManagerModule.DataModelConnectionManager, null))
                 {
                    // LazyInitializer.EnsureInitialized runs the factory only while the field is
                    // null and throws InvalidOperationException if the factory returns null. The
                    // factory reads WorkItem.Services, so a null WorkItem fails here.
                    _dataModelConnectionManager = LazyInitializer.EnsureInitialized(ref _dataModelConnectionManager,
                                                           () => WorkItem.Services.Get<IDmsDataModelConnectionManager>());
                 }
              }

              return _dataModelConnectionManager;
           }
        }

        /// <summary>
        /// Gets the data model access service.
        /// </summary>
        /// <value>The data model access service.</value>
        protected IDmsDataModelAccessService DataModelAccessService
        {
           get
           {
              if (_dataModelAccessService == null )
              {
                  using (DmsRecorder.RecordScope(Reasons.PrivateAPI,
                     OpCodes.DataModelManagerModule.DataModelAccessService, null))
                  {
                     // Same lazy pattern for the access service that IsAreaEmpty uses to read
                     // folders.
                     _dataModelAccessService = LazyInitializer.EnsureInitialized(ref _dataModelAccessService,
                                                     () => WorkItem.Services.Get<IDmsDataModelAccessService>());
                  }
              }

              return _dataModelAccessService;
           }
        }

        #endregion

        #region Private utilities static

        /// <summary>
        /// Makes the argument.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">serviceType;serviceType is &lt;null&gt;</exception>
        private string MakeArgument(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType", "serviceType is <null>");
            }

            // E.g. typeof(IArea) gives "IArea_DataManager", which differs from the
            // "IArea_CompositeService" argument in the DmsService attribute of the area class
            // below.
            string argument = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}",
                                                 serviceType.Name,
                                                 "_",
                                                 "DataManager");
            return argument;
        }
        #endregion
    }

    ////////////////////////////////////////////////////// composite services:

    /// <summary>
    /// area (composite-service) data-access
    /// </summary>
    /// <remarks>
    /// There's no factory available by now (2012-03-21), so ctor is public...
    /// </remarks>

    [DmsService(typeof(IArea), Argument = "IArea_CompositeService")]
    public sealed class AreaDataModelCompositeService : DmsDataModelCompositeService<IArea>
    {
        #region Overrides

        /// <summary>
        /// Deletes dto corresponding to filter.
        /// </summary>
        /// <remarks>
        /// only composite service (delete cascade) if empty
        /// </remarks>
        /// <param name="filterExpression">Filter expression</param>
        public override int Delete(Expression<Func<IArea, bool>> filterExpression)
        {
            int deleteCount;

           // The connection handler comes from the WorkItem's connection manager, so WorkItem must
           // be set before Delete. The using block disposes the handler on every path.
           using(var transaction = DataModelConnectionManager.GetConnectionHandler())
              {
               // The guard read and the delete run inside the same transaction.
               transaction.BeginTransaction();

               if (GuardAreaChildren(filterExpression))
               {
                  // base.Delete resolves the data manager and deletes with the same filter the
                  // guard checked; the commit follows only after it returns.
                  deleteCount = base.Delete(filterExpression);
                   transaction.CommitTransaction();
               }
               else
               {
                  // On refusal the transaction is rolled back before the error is recorded and
                  // thrown.
                  transaction.RollbackTransaction();

                  DmsRecorder.RecordError(OpCodes.ArpDataModelCompositeServicesModule.AreaDelete, "cannot delete area(s) with filter because NOT EMPTY!");

                   throw new DmsDataAccessException("cannot delete area(s) with filter because NOT EMPTY!");
               }
           }
           return deleteCount;
        }
        #endregion

        #region Internal utilities

        /// <summary>
        /// Guards the area children. 
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns></returns>
        private bool GuardAreaChildren(Expression<Func<IArea, bool>> filterExpression)
        {
            // Starts true, so a filter that matches no area at all, whether as a null or an empty
            // sequence, counts as empty and Delete deletes nothing.
            bool isAreaEmpty = true;
            if (filterExpression == null)
            {
                // Raised after Delete has begun its transaction; the using block there still
                // disposes the handler.
                throw new ArgumentNullException("filterExpression", "NO filter-expression given!");
            }

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Internal,
               OpCodes.ArpDataModelCompositeServicesModule.GuardAreaChildren, null))
            {

               try
               {
                   // read area according to filter and check these:
                   IEnumerable<IArea> areas = GetDataModelManager().Read(filterExpression);
                  // The areas are read with exactly the filter Delete is about to apply.
                  if (areas != null)
                  {
                     // search for area-child(s):
                     foreach (IArea area in areas)
                     {
                        // Each area overwrites the flag, and the loop stops at the first area with
                        // folders. The result is therefore true only if every matched area is
                        // empty, e.g. area A empty then B with one folder gives true, then false,
                        // and stops.
                        isAreaEmpty = IsAreaEmpty(area);
                        if (!isAreaEmpty)
                        {
                           break;
                        }
                     }
                  }
                  else
                  {
                        //sorry, there's no log-marker yet at the time ....
                        recorderScope.RecordInformation("NO areas according to filter!");
                  }
               }
               catch (Exception ex)
               {
                  // Failures are recorded and rethrown with their original stack, and the scope
                  // return value is then not set.
                  DmsRecorder.RecordError(OpCodes.ArpDataModelCompositeServicesModule.GuardAreaChildren, ex);
                  throw;
               }
                recorderScope.SetScopeReturnValue(isAreaEmpty);
            }

            return isAreaEmpty;
        }

        /// <summary>
        /// Determines whether the specified area is empty.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <returns>
        ///   <c>true</c> if the specified area is empty; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">area;area is &lt;null&gt;!</exception>
        private bool IsAreaEmpty(IArea area)
        {
            if (area == null)
            {
                throw new ArgumentNullException("area", "area is <null>!");
            }

            bool areaIsEmpty;

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Internal,
               OpCodes.ArpDataModelCompositeServicesModule.IsAreaEmpty, area.Name))
            {
                // Folders are read through the access service, not through a per-type manager
                // lookup, so this also needs WorkItem.
                var folderStore = DataModelAccessService.AsDataModelAccess<IFolder>();

#pragma warning disable 184
                // Reads only folders whose Area.Identifier equals this area's Identifier; area is
                // captured, so its identifier is taken from the closure when the filter is
                // evaluated.
                IEnumerable<IFolder> dtos = folderStore.Read(folder => folder.Area.Identifier == area.Identifier);
                // Any() stops at the first folder, so a single folder already makes areaIsEmpty
                // false.
                if (dtos != null)
                {
                   // just check, if the first folder satisfies the Any() method.
                    areaIsEmpty = !dtos.Any();
                }
                else
                {
                   // no folders (<null>) --> area-is-empty == <true>
                   recorderScope.RecordInformation("NO folders-sequence (<null>)");
                    // A null sequence from the folder store is treated as having no folders.
                    areaIsEmpty = true;
                }
#pragma warning restore 184
                recorderScope.SetScopeReturnValue(areaIsEmpty);
            }

            return areaIsEmpty;
        }
       #endregion
    }
}
