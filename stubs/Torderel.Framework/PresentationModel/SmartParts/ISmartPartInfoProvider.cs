/*
 * Stand-in for the host framework's view that describes how it wants to be shown
 * (Torderel.Framework.PresentationModel.SmartParts.ISmartPartInfoProvider): the smart part info of
 * the asked type (such as a WindowSmartPartInfo), or null.
 */
using System;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }
}
