/*
 * An object of the data layer that takes the unit of its environment, such as the work item whose
 * services it uses.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public interface IEnvironmentInfoExtensible
    {
        void SetEnvironmentInfoUnit<TInfoUnit>(TInfoUnit infoUnit);
    }
}
