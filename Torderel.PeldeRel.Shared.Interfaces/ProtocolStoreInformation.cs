/*
 * Where a protocol of DmsProtocol is written: the folder (Location) and the file name (Name).
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public sealed class ProtocolStoreInformation
    {
        public string Location { get; set; }

        public string Name { get; set; }
    }
}
