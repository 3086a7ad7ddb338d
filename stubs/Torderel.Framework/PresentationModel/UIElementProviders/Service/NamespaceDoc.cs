/*
 * The host framework's namespace Torderel.Framework.PresentationModel.UIElementProviders.Service: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.PresentationModel.UIElementProviders.Service
{
    internal static class NamespaceDoc
    {
    }
}
