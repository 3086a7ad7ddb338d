/*
 * One archive (index table such as I_ARCHIV) that a plug-in checks, and whether the data-quality
 * tool has finished it.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolArchivSetup
    {
        public DQToolArchivSetup(string archive)
        {
            Archive = archive;
        }

        public string Archive { get; }

        public bool IsFinished { get; set; }
    }
}
