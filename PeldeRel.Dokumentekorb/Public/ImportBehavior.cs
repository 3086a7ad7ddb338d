/*
 * What the document tray does with a file it imports from an import folder: copy it, or move it
 * (the file leaves the folder).
 */
namespace PeldeRel.Dokumentekorb.Public
{
    public enum ImportBehavior
    {
        Copy,
        Move
    }
}
