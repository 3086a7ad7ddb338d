/*
 * Stand-in for the data of an entry of the item explorer (Torderel.Framework.Collections
 * .IItemExplorerStandardData): its name and custom data, and whether it is to be deleted (when it
 * is disposed).
 */
using System;
using System.Collections.Generic;

namespace Torderel.Framework.Collections
{
    public interface IItemExplorerStandardData : IDisposable
    {
        string Name { get; set; }

        Dictionary<string, object> CustomDataDictionary { get; }

        bool MarkedDeleted { get; set; }
    }
}
