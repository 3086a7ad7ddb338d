/*
 * Stand-in for the host framework's resource data manager (Torderel.Framework.ResourceDataModel
 * .IResourceDataManager): the text, image or icon stored under a key in a named resource set, or
 * in any resource set of the loaded plug-ins; with a fallback, the named set first, then any.
 */
namespace Torderel.Framework.ResourceDataModel
{
    public interface IResourceDataManager
    {
        /// <summary>The resource of the key in the set, or default when the set holds none.</summary>
        T Get<T>(string key, string resourceSet);

        T Get<T>(string key);

        T GetUsingFallback<T>(string key, string resourceSet);
    }
}
