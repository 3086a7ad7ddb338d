/*
 * Stand-in for the host framework's entry of a plug-in category (Torderel.Framework.PlugInModel
 * .IPlugInCategoryInfo): the reference (name) of a plug-in of the category.
 */
namespace Torderel.Framework.PlugInModel
{
    public interface IPlugInCategoryInfo
    {
        string PlugInRef { get; }
    }
}
