/*
 * The configuration tool's namespace PeldeRel.Configuration.Presentation.Dao: files of the tool import it,
 * but name no type of it.
 */
namespace PeldeRel.Configuration.Presentation.Dao
{
    internal static class NamespaceDoc
    {
    }
}
