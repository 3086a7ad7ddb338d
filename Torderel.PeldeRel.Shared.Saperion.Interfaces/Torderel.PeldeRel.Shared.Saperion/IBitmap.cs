/*
 * The image of an archive document page, as far as its compression is read.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IBitmap
    {
        int Compression { get; }
    }
}
