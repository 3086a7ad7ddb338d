/*
 * The database table a data transfer object is stored in.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public interface IMappingInfoProvider
    {
        string TableName { get; }
    }
}
