/*
 * Stand-in for the host framework's source of a view's smart part description (Torderel.Framework
 * .PresentationModel.SmartParts.ISmartPartInfoProvider): a view that says itself how it is shown
 * (for example the window it wants).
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
