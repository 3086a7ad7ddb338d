/*
 * Stand-in: a document as the export engine writes it (see Document).
 */
using System.Collections.Generic;

namespace TORDEREL.DMS.Exchange
{
    public interface IDocument
    {
        string GUID { get; set; }

        string Description { get; set; }

        IList<string> Files { get; set; }

        IDictionary<string, string> IndexData { get; }

        CustomProperties CustomProperties { get; }
    }
}
