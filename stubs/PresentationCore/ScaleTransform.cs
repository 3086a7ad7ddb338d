/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: scaling by a
 * horizontal and a vertical factor.
 */
namespace System.Windows.Media
{
  public sealed class ScaleTransform : Transform
  {
    public ScaleTransform(double scaleX, double scaleY)
    {
      ScaleX = scaleX;
      ScaleY = scaleY;
    }

    public double ScaleX { get; }
    public double ScaleY { get; }

    internal override void Scale(ref double scaleX, ref double scaleY)
    {
      scaleX *= ScaleX;
      scaleY *= ScaleY;
    }
  }
}
