/*
 * The host framework's namespace Torderel.Framework.Windows.Controls.PanelDesigner: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.Windows.Controls.PanelDesigner
{
    internal static class NamespaceDoc
    {
    }
}
