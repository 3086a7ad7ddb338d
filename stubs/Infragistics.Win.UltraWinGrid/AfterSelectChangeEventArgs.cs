/*
 * Stand-in for Infragistics.Win.UltraWinGrid: the event after the selection of a grid changed.
 */
using System;

namespace Infragistics.Win.UltraWinGrid
{
  public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

  public class AfterSelectChangeEventArgs : EventArgs
  {
  }
}
