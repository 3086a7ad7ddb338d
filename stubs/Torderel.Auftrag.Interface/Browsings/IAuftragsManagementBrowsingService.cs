/*
 * Stand-in for the order management's browsing service (Torderel.Auftrag.Browsings
 * .IAuftragsManagementBrowsingService): ShowAuftragsBrowsing opens the order selection in the given
 * mode with the configuration and filter entries by name, and hands back the chosen orders as the
 * table "Torderel_EO_Browsings_Return" (columns auftragsnummer as int, anlagejahr as short), or
 * null when nothing was chosen.
 */
using System.Collections.Generic;
using System.Data;

namespace Torderel.Auftrag.Browsings
{
    public interface IAuftragsManagementBrowsingService
    {
        DataSet ShowAuftragsBrowsing(object owner, string browsingMode, bool multiSelect, int maxSelection,
            IDictionary<string, object> browsingConfiguration, IDictionary<string, object> additionalFilter);
    }
}
