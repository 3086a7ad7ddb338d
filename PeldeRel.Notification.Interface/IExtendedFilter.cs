/*
 * A filter of the explorer that can be counted (as the executable filter it creates) and deleted.
 */
namespace PeldeRel.Notification.Interface
{
    public interface IExtendedFilter
    {
        object CreateExecutableFilter();

        void Delete();
    }
}
