/*
 * Names the installed components that the programs ask the configuration database about. Each
 * stands for its component id, which ToString returns, so the same text serves the calls that
 * take the id as a string: the office integration is component K0000180. The DMS client and the
 * DMS core server are listed under their own names.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public sealed class DmsComponentId
    {
        public static readonly DmsComponentId Oi3 = new DmsComponentId("K0000180");
        public static readonly DmsComponentId DmsClient = new DmsComponentId("DmsClient");
        public static readonly DmsComponentId DmsCore = new DmsComponentId("DmsCore");

        private readonly string _id;

        private DmsComponentId(string id)
        {
            _id = id;
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
