/*
 * Holds one matching document row as the status scans fill it: source table, identifiers, document
 * number, client, current state and plug-in id.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Status.Data
{
    public class StatusQueryResult
    {
        public int XXSysId { get; set; }
        public string DDCName { get; set; }
        public string UniqueDocId { get; set; }
        public int DocumentNumber { get; set; }
        public string ClientDescription { get; set;}
        public int ClientNumber { get; set; }
        public string State { get; set; }
        public string XHDoc { get; set; }
        public int PlugInId { get; set; }
    }
}
