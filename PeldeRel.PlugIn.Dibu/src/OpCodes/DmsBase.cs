/*
 * Fixes the application to DmsBase and lists the components, None and Dibu, that subclasses may
 * pick.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.DmsBase.OpCodes
{
  public abstract class DmsBase : DmsBaseDomain
  {
    protected const Application APPLICATION = Application.DmsBase;

    protected enum Component
    {
      None = OPComponent.None,
      Dibu = OPComponent.Dibu,
    }
  }
}
