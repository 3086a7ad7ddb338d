/*
 * Stand-in for the host framework's trace applications (Torderel.Framework.Diagnostics
 * .RealTimeTracing.OPApplication), numbered as the DmsBase op-code chain of part 022 lists them.
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public enum OPApplication
    {
        Dap = 1,
        Sdd = 2,
        Tasks = 3,
        Pfb = 4,
        Muv = 5,
        Trm = 6,
        AutoIndex = 7,
        Kan = 8,
        Dms = 9,
        Dok = 10,
        Tom = 11,
        Phantasy = 12,
        SharePoint = 13,
        IV = 14,
        Sync = 15,
        Bop = 16,
        Comfort = 17,
        IndTab = 18,
        Mid = 19,
        StdPosD = 20,
        Zkm = 21,
        LUEClient = 22,
        Vgs = 23,
        LaunchStep = 24,
        ClearingStation = 25,
        Mobility = 26,
        SteB = 27,
        Crm = 28,
        Kuv = 29,
        Dms_Base = 36
    }
}
