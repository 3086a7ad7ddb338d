/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: when a
 * decoder reads its stream; the stand-in always reads at once.
 */
namespace System.Windows.Media.Imaging
{
  public enum BitmapCacheOption
  {
    Default = 0,
    OnDemand = 0,
    OnLoad = 1,
    None = 2
  }
}
