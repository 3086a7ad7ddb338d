/*
 * The texts of the plug-in's trace actions.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    internal static class Resources
    {
        internal const string TraceActionDescription_ActionName_Company_ArchiveDocument = "Unternehmensdokument ablegen";
    }
}
