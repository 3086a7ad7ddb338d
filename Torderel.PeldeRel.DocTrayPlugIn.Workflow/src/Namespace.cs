/*
 * Holds this namespace's name as a static trace category string, the names of the user interface
 * steps it traces and the State keys under which it hands on its presentations.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  internal sealed class Namespace
  {
    public static string TraceCategory = typeof (Namespace).Namespace;

    internal static class UserInterface
    {
      public const string BuildIndexMask = "Indexmaske aufbauen";
    }

    internal static class Presentation
    {
      internal static class StateKey
      {
        public const string CompanyMaskPresentation = "PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation";
      }
    }
  }
}
