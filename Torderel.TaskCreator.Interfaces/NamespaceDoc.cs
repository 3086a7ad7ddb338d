/*
 * The namespace Torderel.Taskcreator.Interfaces (spelt so): the trigger service imports it, but
 * calls nothing of it, so it holds no type that the parts could use.
 */
namespace Torderel.Taskcreator.Interfaces
{
    internal static class NamespaceDoc
    {
    }
}
