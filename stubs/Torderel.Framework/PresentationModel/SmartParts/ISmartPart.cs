/*
 * Stand-in for the host framework's smart part (Torderel.Framework.PresentationModel.SmartParts
 * .ISmartPart): the host's handle of a view, whose PlatformObject is the Windows Forms control.
 */
namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPart
    {
        string Key { get; }

        object PlatformObject { get; }
    }
}
