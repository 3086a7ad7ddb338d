/*
 * Stand-in for a view that describes how it is shown (Torderel.Framework.PresentationModel
 * .SmartParts.ISmartPartInfoProvider): its smart part info of a type, and an event when it changes.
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
