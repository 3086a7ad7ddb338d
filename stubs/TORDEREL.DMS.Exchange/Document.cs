/*
 * Stand-in for a document of the export engine: its unique id, its description, its files, its
 * index fields in their order and its custom properties.
 */
using System;
using System.Collections.Generic;

namespace TORDEREL.DMS.Exchange
{
    public class Document : IDocument
    {
        public string GUID { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public IList<string> Files { get; set; } = new List<string>();

        public IDictionary<string, string> IndexData { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CustomProperties CustomProperties { get; } = new CustomProperties();
    }
}
