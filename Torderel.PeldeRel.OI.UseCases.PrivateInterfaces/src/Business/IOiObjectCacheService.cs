/*
 * Exposes a single System.Runtime.Caching MemoryCache for shared object caching.
 */
using System.Runtime.Caching;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiObjectCacheService {
        MemoryCache Cache { get; }
    }
}
