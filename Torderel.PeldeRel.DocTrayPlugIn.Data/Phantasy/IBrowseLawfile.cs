/*
 * A law file (Akte) of the law-office system as the index mask lists it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public interface IBrowseLawfile
    {
        string ID { get; }

        string Number { get; }

        string Name { get; }
    }
}
