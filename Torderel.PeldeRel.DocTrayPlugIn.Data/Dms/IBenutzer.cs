/*
 * A user of the archive as the index masks list it: the id and the long name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBenutzer
    {
        string ID { get; }

        string Longname { get; }

        /// <summary>The user's personnel number.</summary>
        string Number { get; }
    }
}
