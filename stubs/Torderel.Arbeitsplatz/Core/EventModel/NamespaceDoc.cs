/*
 * The workplace's namespace Torderel.Arbeitsplatz.Core.EventModel: parts import it, but call
 * nothing of it, so the stand-in holds no type of it that they could use.
 */
namespace Torderel.Arbeitsplatz.Core.EventModel
{
    internal static class NamespaceDoc
    {
    }
}
