/*
 * Sets up trace operation codes for the DmsBase domain as a chain of abstract classes. Each level
 * narrows the code by one step: domain, then application, then component, then module. Each class
 * exposes a protected constant and a protected enum that its subclasses combine.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.DmsBase.OpCodes
{
  /// <summary>
  /// Implements IOPCodeDefinition without adding any members, so the interface has no members to
  /// implement and serves only to mark the type. Being abstract, this class exists only to pass the
  /// domain constant and the Application enum down to subclasses.
  /// </summary>
  public abstract class DmsBaseDomain : IOPCodeDefinition
  {
    protected const OPDomain DOMAIN = OPDomain.DmsBase;

    /// <summary>
    /// Each member takes its value from an OPApplication member, so casting between the two enums
    /// keeps the same tracing application. Because the enum is protected, only derived definitions
    /// can name it.
    /// </summary>
    protected enum Application
    {
      Dap = OPApplication.Dap,                   // 1
      Sdd = OPApplication.Sdd,                   // 2
      Tasks = OPApplication.Tasks,               // 3
      Pfb = OPApplication.Pfb,                   // 4
      Muv = OPApplication.Muv,                   // 5
      Trm = OPApplication.Trm,                   // 6
      Ai = OPApplication.AutoIndex,              // 7
      Kan = OPApplication.Kan,                   // 8
      Dms = OPApplication.Dms,                   // 9
      Dok = OPApplication.Dok,                   // 10
      Tom = OPApplication.Tom,                   // 11
      Phantasy = OPApplication.Phantasy,         // 12
      Rsp = OPApplication.SharePoint,            // 13
      IV = OPApplication.IV,                     // 14
      Synchronization = OPApplication.Sync,      // 15
      Bop = OPApplication.Bop,                   // 16 
      Comfort = OPApplication.Comfort,           // 17
      IndTab = OPApplication.IndTab,             // 18
      Mid = OPApplication.Mid,                   // 19
      StdPosD = OPApplication.StdPosD,           // 20
      Zkm = OPApplication.Zkm,                   // 21
      LUEClient = OPApplication.LUEClient,       // 22
      Vgs = OPApplication.Vgs,                   // 23
      LaunchStep = OPApplication.LaunchStep,     // 24
      Cs = OPApplication.ClearingStation,        // 25
      Mobility = OPApplication.Mobility,         // 26
      SteB = OPApplication.SteB,                 // 27
      Crm = OPApplication.Crm,                   // 28
      Kuv = OPApplication.Kuv,                   // 29

      /// <summary>
      /// DmsBase is the member that the next level of the chain picks as its application.
      /// </summary>
      DmsBase = OPApplication.Dms_Base,          // 36
    }
  }
}
