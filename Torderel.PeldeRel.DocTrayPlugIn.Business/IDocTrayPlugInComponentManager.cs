/*
 * The components installed beside the document tray plug-in that the masks ask for: the booking
 * assistant.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IDocTrayPlugInComponentManager
    {
        bool IsBuchungsassistentInstalled { get; }
    }
}
