/*
 * The archive type that a custom grid field belongs to: documents (I_ARCHIV, I_KAMMER), folders of
 * receipts (I_BELEG) or images.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public enum DQToolArchiveType
    {
        Document = 0,
        Folder,
        Image
    }
}
