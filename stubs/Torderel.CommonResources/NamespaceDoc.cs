/*
 * The maker's namespace Torderel.CommonResources: a part imports it, but calls nothing of it, so
 * the stand-in holds no type of it that it could use.
 */
namespace Torderel.CommonResources
{
    internal static class NamespaceDoc
    {
    }
}
