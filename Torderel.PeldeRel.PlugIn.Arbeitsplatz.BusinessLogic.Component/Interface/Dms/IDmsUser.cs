/*
 * The logged-in user of the DMS, by name.
 */
namespace Torderel.PeldeRel.Interface.Dms
{
    public interface IDmsUser
    {
        string Name { get; }
    }
}
