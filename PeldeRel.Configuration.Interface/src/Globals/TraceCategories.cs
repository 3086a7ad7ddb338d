/*
 * Both category strings are const, so callers compile the value in and must be rebuilt if it
 * changes. The two share the PeldeRel.Configuration prefix and differ only in the last
 * segment.
 */
namespace PeldeRel.Configuration.Globals
{
    public static class TraceCategories
    {
        /// <summary>
        /// TraceCategory used for all Presentation Modules.
        /// </summary>
        public const string Presentation = "PeldeRel.Configuration.Presentation";

        /// <summary>
        /// TraceCategory used for some specific Workflow implementations.
        /// </summary>
        public const string Workflow = "PeldeRel.Configuration.Workflow";
    }
}
