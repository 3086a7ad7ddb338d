/*
 * Stand-in for the workplace host's object provider (Torderel.Arbeitsplatz.Core.Interface.Services
 * .Business.IObjectProviderManager): it runs the work item registered under a key with arguments.
 */
using System.Collections.Generic;

namespace Torderel.Arbeitsplatz.Core.Interface.Services.Business
{
    public interface IObjectProviderManager
    {
        /// <param name="objectKey">The key the work item is registered under.</param>
        /// <param name="instanceKey">The key of the instance to run, or null for a new one.</param>
        /// <param name="arguments">Put into the work item's State before it runs.</param>
        /// <param name="caller">The object that asks; a work item becomes the parent.</param>
        void RunObject(string objectKey, string instanceKey, IDictionary<string, object> arguments, object caller);
    }
}
