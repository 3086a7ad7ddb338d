/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the bands of a grid; a grid bound to a table has
 * one.
 */
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
  public class BandsCollection : IEnumerable<UltraGridBand>
  {
    private readonly UltraGridBand _band;

    internal BandsCollection(UltraGridLayout layout)
    {
      _band = new UltraGridBand(layout);
    }

    public int Count => 1;
    public UltraGridBand this[int index] => index == 0 ? _band : throw new System.ArgumentOutOfRangeException(nameof(index));
    public IEnumerator<UltraGridBand> GetEnumerator() { yield return _band; }
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
