/*
 * Stand-in for the host framework's smart part (Torderel.Framework.PresentationModel.SmartParts
 * .ISmartPart): the host's handle of a view, whose PlatformObject is the Windows Forms control;
 * IsAdapter tells a handle from a view that is a smart part itself.
 */
namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPart
    {
        string Key { get; }

        object PlatformObject { get; }

        bool IsAdapter { get; }
    }
}
