/*
 * Fixes the component to Dibu and numbers the modules within it, the last level of the chain.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.DmsBase.OpCodes
{
  public abstract class DibuComponent : DmsBase
  {
    protected const DmsBase.Component COMPONENT = DmsBase.Component.Dibu;

    protected enum Module
    {
      None = OPModule.None,

      /// <summary>
      /// These modules use plain literal numbers from 1 to 8, so a new module takes the next unused
      /// number.
      /// </summary>
      DibuIndexDataConverter = 1,
      DibuPlugInLoader = 2,
      DibuAnzeigenWorkItem = 3,
      DibuBuchenWorkItem = 4,
      DibuImportWorkItem = 5,
      DibuWorkItem = 6,
      BelegDetailView = 7,
      BelegUebersichtView = 8,
    }
  }
}
