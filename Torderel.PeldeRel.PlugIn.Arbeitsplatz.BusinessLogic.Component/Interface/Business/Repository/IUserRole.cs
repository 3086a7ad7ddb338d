/*
 * A user role of the workplace, which the DMS contexts belong to.
 */
namespace Torderel.PeldeRel.Interface.Business.Repository
{
    public interface IUserRole
    {
        int ID { get; }
    }
}
