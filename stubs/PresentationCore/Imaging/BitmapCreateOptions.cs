/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: how a decoder
 * makes its frames; the stand-in keeps each frame as decoded.
 */
namespace System.Windows.Media.Imaging
{
  [Flags]
  public enum BitmapCreateOptions
  {
    None = 0,
    PreservePixelFormat = 1
  }
}
