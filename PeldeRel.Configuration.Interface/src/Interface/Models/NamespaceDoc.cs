/*
 * The configuration tool's namespace PeldeRel.Configuration.Interface.Models: files of the tool import it,
 * but name no type of it.
 */
namespace PeldeRel.Configuration.Interface.Models
{
    internal static class NamespaceDoc
    {
    }
}
