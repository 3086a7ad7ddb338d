/*
 * The namespace Torderel.PeldeRel.AppComponents.MicrokernelApi: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.MicrokernelApi
{
    internal static class NamespaceDoc
    {
    }
}
