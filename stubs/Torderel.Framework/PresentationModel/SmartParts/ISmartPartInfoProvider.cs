/*
 * Stand-in for the host framework's source of a view's smart part description (Torderel.Framework
 * .PresentationModel.SmartParts.ISmartPartInfoProvider): a view that says itself how it is shown
 * (for example the window it wants), by its smart part info of a type, and an event when it changes.
 */
using System;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartInfoProvider
    {
        event EventHandler RefreshSmartPartInfo;

        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }
}
