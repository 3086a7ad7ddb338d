/*
 * A register of a folder of the filing plan.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IRegister
    {
        string ID { get; }

        string Description { get; }
    }
}
