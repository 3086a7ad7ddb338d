/*
 * Stand-in for the host framework's smart part (Torderel.Framework.PresentationModel.SmartParts
 * .ISmartPart): the host's handle of a view, known by its key, whose PlatformObject is the Windows
 * Forms control; IsAdapter tells a handle from a view that is a smart part itself.
 */
using Torderel.Framework.Collections;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPart : IKeyedObject
    {
        object PlatformObject { get; }

        bool IsAdapter { get; }
    }
}
