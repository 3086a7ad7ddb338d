/*
 * Holds one lazily created MemoryCache per service instance for objects shared across the Office
 * integration.
 */
using System.Runtime.Caching;
using System.Threading;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     Service to store client-instances without any states
    /// </summary>
    [DmsService(typeof(IOiObjectCacheService))]
    public sealed class OiObjectCacheService : IOiObjectCacheService
    {
        /// <summary>
        ///     the cache to create and use
        /// </summary>
        private MemoryCache _inMemoryCache;

        /// <summary>
        ///     GETS the underlying in-memory cache
        /// </summary>
        public MemoryCache Cache
        {
            get
            {
                // EnsureInitialized creates the cache on first access. If threads race, the
                // factory may run more than once, but only one instance is stored and returned to
                // all of them. The name only labels the cache; entries are not shared with any
                // other MemoryCache instance.
                return (LazyInitializer.EnsureInitialized(ref _inMemoryCache, () => new MemoryCache("DMS_Classic_OI")));
            }
        }
    }
}
