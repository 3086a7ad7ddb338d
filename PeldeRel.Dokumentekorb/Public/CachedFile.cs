/*
 * A tray document's file as a file of this machine (the tray caches documents of other places).
 */
namespace PeldeRel.Dokumentekorb.Public
{
    public sealed class CachedFile
    {
        public CachedFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }
}
