/*
 * The namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.Helper: the Word, Excel and PowerPoint
 * connection imports it, but names no type of it (the picture converter lies beside the
 * connection classes, where both find it).
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.Helper
{
    internal static class NamespaceDoc
    {
    }
}
