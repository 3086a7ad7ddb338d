/*
 * Stand-in for the host framework's choice of what reading settings gives when none are stored
 * (Torderel.Framework.SettingsModel.NotPresentBehavior).
 */
namespace Torderel.Framework.SettingsModel
{
    public enum NotPresentBehavior
    {
        NullValue,
        CreateNew
    }
}
