/*
 * Stand-in for the host framework's resource data manager (Torderel.Framework.ResourceDataModel
 * .IResourceDataManager): the text, image or icon stored under a key in a named resource set, or
 * in any resource set of the loaded plug-ins.
 */
namespace Torderel.Framework.ResourceDataModel
{
    public interface IResourceDataManager
    {
        T Get<T>(string key, string resourceSet);

        T Get<T>(string key);
    }
}
