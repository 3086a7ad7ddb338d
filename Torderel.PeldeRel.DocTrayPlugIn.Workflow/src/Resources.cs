/*
 * The texts of the plug-in's trace actions, read from the part's resources (Resources.resx).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    using System.Resources;

    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("Torderel.PeldeRel.DocTrayPlugIn.Workflow.Resources", typeof(Resources).Assembly);

        internal static string TraceActionDescription_ActionName_Company_ArchiveDocument => ResourceManager.GetString("TraceActionDescription_ActionName_Company_ArchiveDocument");
    }
}
