/*
 * A state of a contract (N_VERTRAGS_STATUS) that the contracts extender of the company mask offers.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IVertragStatus
    {
        string ID { get; }

        string Description { get; }
    }
}
