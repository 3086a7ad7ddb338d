/*
 * A topic rule (Betreff-Knigge): a topic with the filing target it implies.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBetreffKnigge
    {
        string ID { get; }

        string Description { get; }
    }
}
