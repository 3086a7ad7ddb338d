/*
 * A wrapper of an object of the archive client that hands out the wrapped object itself, so it can
 * be passed back into the client's calls, and can replace it by a new one of the same class.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure
{
    public interface INativeObjectSupplier
    {
        object NativeObject { get; }

        void ResetNativeObject();
    }
}
