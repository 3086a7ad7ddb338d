/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: a transform
 * of an image; the stand-in knows scaling.
 */
namespace System.Windows.Media
{
  public abstract class Transform
  {
    internal abstract void Scale(ref double scaleX, ref double scaleY);
  }
}
