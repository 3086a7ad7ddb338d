/*
 * Stand-in for the host framework's designer component that holds a view's smart part
 * descriptions (Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider): it hands
 * out the first of its Items that is of the asked type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public class SmartPartInfoProvider : Component
    {
        public IList<ISmartPartInfo> Items { get; } = new List<ISmartPartInfo>();

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return Items.FirstOrDefault(smartPartInfoType.IsInstanceOfType);
        }
    }
}
