/*
 * The outcome of the configuration's check of a profile: how it can be used, and why not.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileStatus
    {
        public OiProfileUseageState UsageState { get; set; }

        public string Message { get; set; }
    }
}
