/*
 * The basket a document is forwarded or copied to, as the client numbers it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum BasketType
    {
    }
}
