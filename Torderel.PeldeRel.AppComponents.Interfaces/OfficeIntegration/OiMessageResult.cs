/*
 * The answer a user gave to a message or dialog of the office integration.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OiMessageResult
    {
        None = 0,
        Ok = 1,
        OK = Ok,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
