/*
 * Stand-in for the host framework's extendable object (Torderel.Framework.Extenders.IExtendable):
 * an object that extenders can be added to and removed from.
 */
namespace Torderel.Framework.Extenders
{
    public interface IExtendable
    {
        void AddExtender(IExtender extender);

        void RemoveExtender(IExtender extender);
    }
}
