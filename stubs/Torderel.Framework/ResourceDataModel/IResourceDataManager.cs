/*
 * Stand-in for the host framework's resource manager (Torderel.Framework.ResourceDataModel
 * .IResourceDataManager): a text, image or other value of a plug-in's resource set, by key.
 */
namespace Torderel.Framework.ResourceDataModel
{
    public interface IResourceDataManager
    {
        T Get<T>(string key, string resourceSet);
    }
}
