/*
 * Holds one document row as plain get and set properties with no checks or logic, so every int
 * starts at 0 and every string at null until it is set.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Helper
{
	public class ARPQueryResult
	{
		public int XXSysId { get; set; }
		public string XHDoc { get; set; }
		public string DdcName { get; set; }
		public string UniqueDocId { get; set; }
		public int DokuNr { get; set; }
		public string BereichBez { get; set; }
		public int BereichId { get; set; }
		public string OrdnerBez { get; set; }
		public int OrdnerId { get; set; }
		public string RegisterBez { get; set; }
		public int RegisterId { get; set; }
		public string MandantBez { get; set; }
		public int MandantNr { get; set; }
	}
}
