/*
 * A row of the client picker: the client's GUID, number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseClient
    {
        string Guid { get; }

        string Number { get; }

        string Name { get; }
    }
}
