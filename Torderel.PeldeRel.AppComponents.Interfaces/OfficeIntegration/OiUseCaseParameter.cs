/*
 * How the office integration saves documents: the file format and extension rules and the retry
 * waits (in milliseconds) of a save.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiUseCaseParameter
    {
        public bool UseSaveAsWithFileFormat { get; set; }

        public bool UseExistingFileExtension { get; set; }

        public int SaveDelayBeforeRetry { get; set; }

        public int MaxSaveDelayDuration { get; set; }
    }
}
