/*
 * The configuration tool's namespace PeldeRel.Configuration.Interface.Base: files of the tool import it,
 * but name no type of it.
 */
namespace PeldeRel.Configuration.Interface.Base
{
    internal static class NamespaceDoc
    {
    }
}
