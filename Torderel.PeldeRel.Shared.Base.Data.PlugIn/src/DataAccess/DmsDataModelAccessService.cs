/*
 * Hands out one data model access object per DTO type and set of context infos, and caches each
 * one in a thread-safe dictionary so later calls reuse it. AsDataModelAccess first looks in the
 * cache, using a key built from the DTO type's full name and the context infos. On a miss it asks
 * DmsServiceProvider for an explicitly registered service, found by an argument string built from
 * the short type name and the same infos. If there is none, it builds a generic
 * DmsDataModelCompositeService over the DTO type. Either way the new object gets the work item
 * before it is cached and returned, so cached objects always carry it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Threading;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// Provides the ability to create <see cref="IDmsDataModelAccess{TDto}"/> objects for specific DTO types.
    /// </summary>
    [Service(typeof(IDmsDataModelAccessService))]
    public sealed class DmsDataModelAccessService : IDmsDataModelAccessService
    {
        /// <summary>
        /// Backing field for DataModelCompositeServices; it stays null until that property first
        /// runs, so the cache must only be read through the property.
        /// </summary>
        private ConcurrentDictionary<string, object> _allDataModelCompositeServices;

        /// <summary>Initializes a new instance of the <see cref="DmsDataModelAccessService" /> class.</summary>
        /// <param name="workItem">The work item to use</param>
        public DmsDataModelAccessService([ServiceDependency] WorkItem workItem)
        {
            // Kept for the lifetime of this service and handed to every access object it creates,
            // through SetEnvironmentInfoUnit.
            this.WorkItem = workItem;
        }

        /// <summary>Creates a data model access object for a specified DTO type that contains different informations.</summary>
        /// <typeparam name="TDto">Type of DTO the data model access object is created for, has to be derived from <see cref="IDmsBaseDto" />.</typeparam>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>FullName</c> for principals)</param>
        /// <returns>
        /// data model access object for the specified DTO type.
        /// </returns>
        /// <exception cref="DmsDataAccessException">thrown to indicate data access problems (such as infrastructure/backend service is unavailable)</exception>
        public IDmsDataModelAccess<TDto> AsDataModelAccess<TDto>(IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            // On a cache hit the method returns here without opening a recorder scope or creating
            // anything.
            IDmsDataModelAccess<TDto> dataAccess = this.GetDataModelCompositeServiceFromCache<TDto>(contextInfos);

            //// Lookup cache, otherwise instantiate and add
            if (dataAccess == null)
            {
                using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Verbose, DataModelAccessServiceModule.AsDataModelAccess, typeof(TDto).Name))
                {
                    // Gives null only if both the explicit lookup and the generic fallback yield
                    // nothing; any object returned already has the work item set.
                    dataAccess = this.InstantiateDataModelCompositeService<TDto>(contextInfos);
                    if (dataAccess != null)
                    {
                        // Only non-null results are cached, so a null result is tried again on the
                        // next call for the same type and infos.
                        this.AddDataModelCompositeServiceToCache(dataAccess, contextInfos);
                        recorderScope.RecordInformation("composite-service ADDED to cache");
                    }

                    // The scope records the created type name, or <null> when nothing could be
                    // created; the null is still returned to the caller.
                    recorderScope.SetScopeReturnValue(dataAccess != null ? dataAccess.GetType().Name : "<null>");
                }
            }

            return dataAccess;
        }

        /// <summary>
        /// Gets the <see cref="WorkItem"/> interface of the Framework MicroKernel.
        /// </summary>
        private WorkItem WorkItem { get; set; }

        /// <summary>
        /// Cache of the data model composite services, keyed by DTO type and context infos.
        /// </summary>
        private ConcurrentDictionary<string, object> DataModelCompositeServices
        {
            get
            {
                if (this._allDataModelCompositeServices == null)
                {
                    // Without a factory, EnsureInitialized creates the dictionary through its
                    // parameterless constructor. If threads race, only the first dictionary stored
                    // is kept, so all callers share one cache.
                    this._allDataModelCompositeServices = LazyInitializer.EnsureInitialized(ref this._allDataModelCompositeServices);
                }

                return this._allDataModelCompositeServices;
            }
        }

        /// <summary>
        /// Gets given data model access from from cache.
        /// </summary>
        /// <typeparam name="TDto">given model</typeparam>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>ExtSystemCompositeId</c>)</param>
        /// <returns>a reference to the specific data access instance</returns>
        private IDmsDataModelAccess<TDto> GetDataModelCompositeServiceFromCache<TDto>(IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            IDmsDataModelAccess<TDto> dataAccess = null;

            // The key must be built exactly as in AddDataModelCompositeServiceToCache, or entries
            // written there are never found here.
            string compositeKey = this.MakeCompositeServiceKey(typeof(TDto), contextInfos);

            if (this.DataModelCompositeServices.ContainsKey(compositeKey))
            {
                // The stored object is cast back to the requested interface; the type's full name
                // at the start of the key keeps entries of different DTO types apart.
                dataAccess = this.DataModelCompositeServices[compositeKey] as IDmsDataModelAccess<TDto>;
            }

            return dataAccess;
        }

        /// <summary>
        /// Makes a composite key for the data access cache
        /// </summary>
        /// <param name="type">given type</param>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>FullName</c> for principals)</param>
        /// <returns>Key for the given type with environment info (cache specific)</returns>
        private string MakeCompositeServiceKey(Type type, IDictionary<string, string> contextInfos)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type", "NO type for DTO given!");
            }

            string key;
            // A null dictionary and an empty one both give the bare full name, so they share one
            // cache entry.
            if (contextInfos != null && contextInfos.Count > 0)
            {
                // For a DTO type whose full name is N.IRegister, with infos {FullName: abc}, the
                // key is N.IRegister_FullName_abc.
                key = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", type.FullName, "_", ConvertContextInfosToString(contextInfos));
            }
            else
            {
                key = type.FullName;
            }

            return key;
        }

        /// <summary>
        /// Adds the given composite service to the internal cache
        /// </summary>
        /// <typeparam name="TDto">Type of DTO</typeparam>
        /// <param name="compositeService">given data model access (composite service) to add</param>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>FullName</c> for principals)</param>
        private void AddDataModelCompositeServiceToCache<TDto>(IDmsDataModelAccess<TDto> compositeService, IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            string compositeKey = this.MakeCompositeServiceKey(typeof(TDto), contextInfos);

            // If another thread stores the same key between this check and TryAdd, TryAdd returns
            // false and keeps the entry already there; the caller of AsDataModelAccess still
            // receives the instance it just built.
            if (!this.DataModelCompositeServices.ContainsKey(compositeKey))
            {
                this.DataModelCompositeServices.TryAdd(compositeKey, compositeService);
            }
        }

        /// <summary>Instantiates the data model composite service.</summary>
        /// <typeparam name="TDto">Type of DTO the data model access object is created for, has to be derived from <see cref="IDmsBaseDto" />.</typeparam>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>ExtSystemCompositeId</c>)</param>
        /// <returns>
        /// instance of data model composite service
        /// </returns>
        /// <remarks>
        /// tries to instantiate explicit DMS composite services before try to instantiate basic composite service
        /// </remarks>
        private IDmsDataModelAccess<TDto> InstantiateDataModelCompositeService<TDto>(IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            IDmsDataModelAccess<TDto> dataAccess;
            // An explicit registration always wins; the generic service is built only when the
            // provider returns nothing that implements IDmsDataModelAccess<TDto>.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Verbose, DataModelAccessServiceModule.InstantiateDataModelCompositeService, typeof(TDto).Name))
            {
                //// specific implementation loaded?
                dataAccess = this.InstantiateExplicitDataModelCompositeService<TDto>(contextInfos);

                //// create a default composite service for the given dto type
                if (dataAccess == null)
                {
                    // The generic fallback takes no context infos, so it gives the same kind of
                    // object whatever infos were passed; only its cache key differs.
                    dataAccess = this.InstantiateBasicDataModelCompositeHandler<TDto>();
                }

                recorderScope.SetScopeReturnValue(dataAccess != null ? dataAccess.GetType().Name : "<null>");
            }

            return dataAccess;
        }

        /// <summary>
        /// Instantiate explicit DMS composite service
        /// </summary>
        /// <typeparam name="TDto">DTO to instantiate service for</typeparam>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>ExtSystemCompositeId</c>)</param>
        /// <returns>new instance of the composite service</returns>
        private IDmsDataModelAccess<TDto> InstantiateExplicitDataModelCompositeService<TDto>(IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            // The provider is asked by DTO type and the argument from MakeArgument. With no infos
            // for IRegister this argument is IRegister_CompositeService, the one on
            // RegisterDataModelCompositeService's DmsService attribute. A result that does not
            // implement IDmsDataModelAccess<TDto> turns into null here and leads to the generic
            // fallback.
            IDmsDataModelAccess<TDto> dataAccess = DmsServiceProvider.GetService(typeof(TDto), this.MakeArgument(typeof(TDto), contextInfos)) as
                                                       IDmsDataModelAccess<TDto>;
            if (dataAccess != null)
            {
                // The work item is set before the object is returned, so neither the caller nor
                // the cache ever sees an instance without it.
                dataAccess.AsEnvironmentInfoExtensible().SetEnvironmentInfoUnit(this.WorkItem);
            }

            return dataAccess;
        }

        /// <summary>
        /// Instantiate basic DMS composite service
        /// </summary>
        /// <typeparam name="TDto">type of DTO</typeparam>
        /// <returns> instance of composite service</returns>
        private IDmsDataModelAccess<TDto> InstantiateBasicDataModelCompositeHandler<TDto>() where TDto : class, IDmsBaseDto
        {
            IDmsDataModelAccess<TDto> dataAccess;
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Verbose, DataModelAccessServiceModule.InstantiateBasicDataModelCompositeHandler, typeof(TDto).Name))
            {
                //// create a default composite service for the given dto type
                Type dataModelCompositeServiceType = typeof(DmsDataModelCompositeService<>);
                // For TDto IRegister this yields the closed type
                // DmsDataModelCompositeService<IRegister>.
                Type compositeServiceType = dataModelCompositeServiceType.MakeGenericType(new[] { typeof(TDto) });
                // Activator.CreateInstance needs a public parameterless constructor on the closed
                // type and throws if there is none; the result is then cast to the access
                // interface.
                dataAccess = Activator.CreateInstance(compositeServiceType) as IDmsDataModelAccess<TDto>;
                if (dataAccess != null)
                {
                    dataAccess.AsEnvironmentInfoExtensible().SetEnvironmentInfoUnit(this.WorkItem);
                }

                // Records the created type name, or <null> if the cast gave nothing.
                recorderScope.RecordInformation(dataAccess != null ? dataAccess.GetType().Name : "<null>");
            }

            return dataAccess;
        }

        /// <summary>
        /// Creates a service argument based on a given service type and some environment context infos for composite access service;
        /// DMS service instantiate argument builder (composite service key)
        /// </summary>
        /// <param name="serviceType">given service type</param>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>ExtSystemCompositeId</c>)</param>
        /// <returns>service argument</returns>
        /// <exception cref="ArgumentNullException">serviceType is null</exception>
        private string MakeArgument(Type serviceType, IDictionary<string, string> contextInfos = null)
        {
            string argument;
            string infosAsString = null;
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType", "serviceType is <null>");
            }

            if (contextInfos != null)
            {
                infosAsString = this.ConvertContextInfosToString(contextInfos);
            }

            // A null dictionary and an empty one both end up here, so the argument then carries no
            // infos part.
            if (string.IsNullOrEmpty(infosAsString))
            {
                // Uses the short type name, not the full name used in the cache key; for IRegister
                // the result is IRegister_CompositeService.
                argument = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", serviceType.Name, "_", "CompositeService");
            }
            else
            {
                // With infos {A: 1, B: 2} the argument for IRegister is
                // IRegister_CompositeService_A_1B_2.
                argument = string.Format(
                    CultureInfo.CurrentCulture, 
                    "{0}{1}{2}{3}{4}", 
                    serviceType.Name, 
                    "_", 
                    "CompositeService", 
                    "_", 
                    infosAsString);
            }

            return argument;
        }

        /// <summary>
        /// Converts given context infos to string, in the way to return a service argument;
        /// </summary>
        /// <param name="contextInfos">Dictionary consisting of key-value-like TDto representation (e.g. <c>ExtSystemCompositeId</c>)</param>
        /// <returns>string of context infos to a service argument placeable expression</returns>
        private string ConvertContextInfosToString(IDictionary<string, string> contextInfos)
        {
            string contextInfoString = null;
            if (contextInfos != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Each pair is written as key, underscore, value, in the dictionary's enumeration
                // order, with no separator between pairs. For {A: 1, B: 2} the result is A_1B_2,
                // and an empty dictionary gives an empty string.
                foreach (KeyValuePair<string, string> contextInfo in contextInfos)
                {
                    stringBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", contextInfo.Key, "_", contextInfo.Value));
                }

                contextInfoString = stringBuilder.ToString();
            }

            return contextInfoString;
        }
    }
}
