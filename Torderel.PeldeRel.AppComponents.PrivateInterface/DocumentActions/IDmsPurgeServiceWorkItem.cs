/*
 * IDmsPurgeServiceWorkItem of the app components.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions
{
    public interface IDmsPurgeServiceWorkItem
    {
    }
}
