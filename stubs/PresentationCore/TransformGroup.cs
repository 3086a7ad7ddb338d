/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: transforms
 * applied one after another.
 */
using System.Collections.Generic;

namespace System.Windows.Media
{
  public sealed class TransformGroup : Transform
  {
    public List<Transform> Children { get; } = new List<Transform>();

    internal override void Scale(ref double scaleX, ref double scaleY)
    {
      foreach (Transform child in Children)
      {
        child.Scale(ref scaleX, ref scaleY);
      }
    }
  }
}
