/*
 * Stand-in for the host framework's trace domains (Torderel.Framework.Diagnostics.RealTimeTracing
 * .OPDomain): the first part of an op code. It holds the domains the parts name; PlugIn and Plugin
 * are one domain under two spellings.
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public enum OPDomain : byte
    {
        None = 0,
        Application = 1,
        AppComponents = 2,
        Client = 3,
        COMPONENT = 4,
        DabcTools = 5,
        Database = 6,
        DMS = 7,
        DmsApplication = 8,
        DmsBase = 9,
        DMSFw = 10,
        Module = 11,
        OfficeIntegration = 12,
        OnPremise = 13,
        OutlookAdapters = 14,
        PlugIn = 15,
        Plugin = PlugIn,
        RealTimeTrace = 16,
        SharedComponents = 17,
        Torderel = 18,
        Workplace = 19
    }
}
