/*
 * How a profile can be used after the configuration's check: as it is, or not (no archive table or
 * mask, a field mapping naming no field or a field that the archive table lacks). The lists of the
 * configuration ask for the failed state under several names, which all stand for Invalid.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public enum OiProfileUseageState
    {
        Usable = 0,
        Invalid = 1,
        InvalidFieldMapping = Invalid,
        IsRisky = Invalid,
        UsableLimited = Invalid,
        UnUsed = Invalid
    }
}
