/*
 * How the office integration runs: when the Office application is closed, the waits (in
 * milliseconds) for windows, focus and file removal, and how many days its log files are kept.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiInfrastructureSettings
    {
        public bool CloseApplicationWithLastDocument { get; set; }

        public int ApplicationQuitDelay { get; set; }

        public int DelayForWindowActivation { get; set; }

        public int DelayForControlFocusing { get; set; }

        public int DelayForFileDelete { get; set; }

        public int RepeatCountForFileDelete { get; set; }

        /// <summary>
        /// Log and user configuration files older than this many days are removed; zero keeps
        /// them all.
        /// </summary>
        public int DaysToRetainLogfiles { get; set; }
    }
}
