/*
 * The trace categories of the app components: the category their microparts (note, report and
 * multi-index dialogs with their services) record under.
 */
namespace Torderel.PeldeRel.AppComponents
{
    public static class TraceCategory
    {
        public const string Microparts = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";
    }
}
