/*
 * Names of startup setting keys; each constant's value equals its own name, for example
 * "SendMode".
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public static class OiStartupValues {
        public const string Language = "Language";
        public const string ShowArchiveButton = "ShowArchiveButton";
        public const string ShowArchiveAddButton = "ShowArchiveAddButton";
        public const string ShowArchiveNewButton = "ShowArchiveNewButton";
        public const string ShowQueryButton = "ShowQueryButton";
        public const string ShowInsertButton = "ShowInsertButton";
        public const string SendMode = "SendMode";
    }
}
