/*
 * Names under which values are stored on item property objects.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Constant holder of property names of item property objects
    /// </summary>
    internal static class OiProperties
    {
        internal const string SaperionOiIsArchived = "SaperionOiIsArchived";
        internal const string EmaId = "DOCID";
    }
}
