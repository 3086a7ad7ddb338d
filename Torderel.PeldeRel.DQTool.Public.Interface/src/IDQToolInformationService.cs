/*
 * Declares two queries only, leaving null or unknown archive handling to each implementation.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.Public.Interface
{
    public interface IDQToolInformationService
    {
        IList<DQToolPlugInInformation> GetPlugInInformation();
        int GetDocumentCountByArchive(string archive);
    }
}
