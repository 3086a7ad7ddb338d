/*
 * The host framework's namespace Torderel.Framework.Services.Interfaces: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.Services.Interfaces
{
    internal static class NamespaceDoc
    {
    }
}
