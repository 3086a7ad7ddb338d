/*
 * Stand-in for the master-data system's browsing request (Torderel.Sdd.UI.ClientInterfaces
 * .BrowsingInfo): what to browse (a browsing type URI), whether several rows may be chosen,
 * further parameters by key, and the ids of the chosen rows after the dialog.
 */
using System.Collections.Generic;

namespace Torderel.Sdd.UI.ClientInterfaces
{
    public class BrowsingInfo
    {
        public string BrowsingType { get; set; }

        public bool Multiselect { get; set; }

        public IDictionary<string, object> CustomParameters { get; } = new Dictionary<string, object>();

        public object[] Ids { get; set; }
    }
}
