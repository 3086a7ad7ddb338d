/*
 * The host framework's namespace Torderel.Framework.WindowsManagementModel.Messages: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.WindowsManagementModel.Messages
{
    internal static class NamespaceDoc
    {
    }
}
