/*
 * An import folder of the document tray: the folder, the file masks it takes, copy or move, the
 * backup folder, whether the user's own settings apply, and the hints the tray shows for it.
 */
namespace PeldeRel.Dokumentekorb.Public
{
    public class ImportFolderDefinition
    {
        public string Path { get; set; }

        public ImportBehavior ImportBehavior { get; set; }

        public string[] FileMasks { get; set; }

        public string BackupPath { get; set; }

        public bool SetPropertiesToUserSpecificImportFolder { get; set; }

        public bool SetUserSpecificImportFolder { get; set; }

        public string UserHintImportFolder { get; set; }

        public string UserHintImportBehavior { get; set; }
    }
}
