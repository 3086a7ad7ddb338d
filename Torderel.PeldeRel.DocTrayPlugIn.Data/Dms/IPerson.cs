/*
 * A person of the chambers and associations (member, trainee ...).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IPerson
    {
        string ID { get; }

        string ShortID { get; }

        string Description { get; }
    }
}
