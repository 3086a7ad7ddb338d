/*
 * Holds this namespace's name as a static trace category string.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  internal sealed class Namespace
  {
    public static string TraceCategory = typeof (Namespace).Namespace;
  }
}
