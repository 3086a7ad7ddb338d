/*
 * Finds and runs the IDmsDataMapper that turns an input of one type into a DTO of another.
 * MapToDto builds the key "<DTO type name>_<input type name>". GetDataMapper tries each creation
 * strategy in order, cache lookup first and then the service provider, and takes the first
 * non-null mapper. A mapper found as a service is stored in the per-instance cache, so later calls
 * with the same type pair skip the provider. The DTO comes from DmsServiceProvider.GetDto and is
 * filled in place by the mapper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Services
{
    [DmsService(typeof(IDmsDataMappingService))]
    public sealed class DmsDataMappingService : IDmsDataMappingService
    {
        #region Map-methods as required by the IMPLEMENTED INTERFACE 'IDmsDataMappingService'

        #region IMPLEMENTATION of 'IDmsDataMappingService' interface

        public TDto MapToDto<TDto, TInputType>(TInputType input)
            where TDto : class, IDmsBaseDto
        {
            // Boxing lets one comparison cover both kinds of type argument: a null reference
            // fails, and so does a value type's default, e.g. MapToDto<X, int>(0) throws
            // ArgumentNullException.
            object checkInput = input;
            if (Equals(checkInput, default(TInputType)))
            {
                throw new ArgumentNullException("input", "input-data is mandatory!");
            }

            TDto outputDto = null;

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Information, DataMappingServiceModule.MapToDto))
            {
                // Short type names, not full names, form the key: MapToDto<IClient, SqlDataReader>
                // looks up "IClient_SqlDataReader". Two types with the same short name in
                // different namespaces therefore share a key.
                IDmsDataMapper dataMapper = GetDataMapper(typeof(TDto).Name, typeof(TInputType).Name);

                if (dataMapper != null)
                {
                    recorderScope.RecordInformation(dataMapper.GetType().Name);
                    // The DTO is created only once a mapper exists, then passed to Map to be
                    // filled; the method returns that same instance.
                    outputDto = CreateOutputDto<TDto>();
                    dataMapper.Map(outputDto, input);
                    recorderScope.SetScopeReturnValue(outputDto != null ? outputDto.GetType().Name : "<null>");
                }
                else
                {
                    // A missing mapper is both recorded and thrown as DmsDataAccessException
                    // naming the two type names, so this method never returns null for a missing
                    // mapper.
                    DmsRecorder.RecordError(DataMappingServiceModule.MapToDto, "NO data-mapper (<null>)");
                    throw new DmsDataAccessException(string.Format(CultureInfo.CurrentCulture, "NO data-mapper found 'DTO: {0}' and 'input: {1}'!",
                                                                            typeof(TDto).Name, typeof(TInputType).Name));
                }
            }
           
            return outputDto;
        }

        #endregion IMPLEMENTATION of 'IDmsDataMappingService' interface

        #endregion Map-methods as required by the IMPLEMENTED INTERFACE 'IDmsDataMappingService'

        /// <summary>
        /// Order matters: the cache is asked first, and only a miss falls through to the service
        /// provider. The array is built once per service instance, on first use.
        /// </summary>
        private IEnumerable<Func<string, string, IDmsDataMapper>> DataMapperCreationStrategies
        {
            get
            {
                if (_dataMapperCreationStrategies == null)
                {
                    _dataMapperCreationStrategies = new Func<string, string, IDmsDataMapper>[]
                    {
                        GetDataMapperFromCache,
                        GetDataMapperAsService
                    };
                }

                return _dataMapperCreationStrategies;
            }
        }

        /// <summary>
        /// Keyed by MakeKey results. Entries are added only by GetDataMapperAsService and never
        /// removed, so a mapper lives as long as this service instance.
        /// </summary>
        private IDictionary<string, IDmsDataMapper> DataMapperCache
        {
            get
            {
                if (_dataMapperCache == null)
                {
                    _dataMapperCache = new Dictionary<string, IDmsDataMapper>();
                }

                return _dataMapperCache;
            }
        }

        #region Auxilliaries

        /// <summary>
        /// Returns null when every strategy returns null; MapToDto turns that into an exception.
        /// </summary>
        private IDmsDataMapper GetDataMapper(string key, string argument)
        {
            IDmsDataMapper dataMapper = null;
            GuardKeyArgumentPair(key, argument);

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug, DataMappingServiceModule.GetDataMapper, MakeKey(key, argument)))
            {
                foreach (Func<string, string, IDmsDataMapper> factory in DataMapperCreationStrategies)
                {
                    // Null entries in the strategy list are skipped rather than invoked.
                    if (factory != null)
                    {
                        dataMapper = factory(key, argument);

                        if (dataMapper != null)
                        {
                            break;
                        }
                    }
                }

                recorderScope.SetScopeReturnValue(dataMapper != null ? dataMapper.GetType().Name : "<null>");
            }
            
            return dataMapper;
        }

        private TDto CreateOutputDto<TDto>()
                        where TDto : class, IDmsBaseDto
        {
            return DmsServiceProvider.GetDto<TDto>();
        }

        /// <summary>
        /// Returns null on a miss, which makes GetDataMapper move on to the next strategy.
        /// </summary>
        private IDmsDataMapper GetDataMapperFromCache(string key, string argument)
        {
            IDmsDataMapper dataMapper = null;
            GuardKeyArgumentPair(key, argument);
            string lookupKey = MakeKey(key, argument);

            if (DataMapperCache.ContainsKey(lookupKey))
            {
                dataMapper = DataMapperCache[lookupKey];
                DmsRecorder.Record(Reasons.Debug, DataMappingServiceModule.GetDataMapperFromCache, "taken from CACHE");
            }

            return dataMapper;
        }

        private IDmsDataMapper GetDataMapperAsService(string key, string argument)
        {
            GuardKeyArgumentPair(key, argument);
            IDmsDataMapper dataMapper;
            string composedKey = MakeKey(key, argument);

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                                                               DataMappingServiceModule.GetDataMapperAsService, composedKey))
            {
                // The composed key is passed as the service argument, e.g. "IOrder_SqlDataReader".
                dataMapper = DmsServiceProvider.GetService<IDmsDataMapper>(composedKey);

                if (dataMapper != null)
                {
                    recorderScope.RecordInformation("service acquired");

                    // Dictionary.Add throws ArgumentException on an existing key. In the
                    // GetDataMapper flow this line is reached only after the cache strategy missed
                    // for the same key.
                    DataMapperCache.Add(composedKey, dataMapper);
                    recorderScope.RecordInformation("ADDED to cache");
                }
            }

            return dataMapper;
        }

        private string MakeKey(string key, string argument)
        {
            GuardKeyArgumentPair(key, argument);
            // Key "IOrder" and argument "SqlDataReader" give "IOrder_SqlDataReader"; the culture
            // has no effect on plain string arguments.
            return string.Format(CultureInfo.CurrentCulture, "{0}_{1}", key, argument);
        }

        private void GuardKeyArgumentPair(string key, string argument)
        {
            // Empty strings are rejected like null, both with ArgumentNullException. Every key
            // helper calls this, so a bad pair fails before any lookup.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "key not given (DTO-type)");
            }

            if (string.IsNullOrEmpty(argument))
            {
                throw new ArgumentNullException("argument", "argument is null (input-type)");
            }
        }

        #endregion Auxilliaries

        #region Attributes

        private Func<string, string, IDmsDataMapper>[] _dataMapperCreationStrategies;
        private IDictionary<string, IDmsDataMapper> _dataMapperCache;

        #endregion Attributes
    }
} // <-- NameSpace
