/*
 * A subject (Betreff) the masks propose, with the place of the filing plan it stands for.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBetreff
    {
        string ID { get; }

        string Description { get; }
    }
}
