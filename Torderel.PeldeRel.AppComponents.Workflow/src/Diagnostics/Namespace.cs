/*
 * Gives diagnostics records a category string equal to this namespace's name.
 */
namespace Torderel.PeldeRel.AppComponents.Workflow.Diagnostics
{
    internal sealed class Namespace
    {
        public static string TraceCategory = typeof(Namespace).Namespace;
    }
}
