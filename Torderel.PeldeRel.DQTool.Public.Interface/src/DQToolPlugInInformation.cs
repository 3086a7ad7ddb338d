/*
 * Plain settable record with no validation, so null names or negative counts pass unchecked.
 */
namespace Torderel.PeldeRel.DQTool.Public.Interface
{
    public class DQToolPlugInInformation
    {
        public string PlugInName { get; set; }
        public int IssueDocuments { get; set; }
        public bool IsCompleted { get; set; }
    }
}
