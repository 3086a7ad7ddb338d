namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Context ContextLevel Keys
    /// </summary>
    public static class ContextLevelKeys
    {
        /// <summary>
        /// AppLevel
        /// </summary>
        public const string Application = "Application";
        /// <summary>
        /// WorkItemLevel
        /// </summary>
        public const string WorkItem = "WorkItem";
    }
}
