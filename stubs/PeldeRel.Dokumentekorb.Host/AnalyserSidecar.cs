/*
 * The analyser data the tray stand-in hands with a document: the tray's document analyser is not
 * rebuilt, so its result is read from the file beside the document, "<document>.korb.xml" (root
 * <Dokument>), whose element <Analyser> holds the items of the analyser data (AnalyserData):
 *   <Analyser>
 *     <Item key="IndexMask.YearOfAssessment">
 *       <Alternative value="2024" preassign="true"><Geometry page="0" left="310" top="96" width="40" height="12" /></Alternative>
 *       <Parameter name="..." value="..." />
 *     </Item>
 *   </Analyser>
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PeldeRel.Dokumentekorb.Host
{
    internal static class AnalyserSidecar
    {
        /// <summary>The analyser data of the document (serialized AnalyserData), or null when it has none.</summary>
        public static string Read(string document)
        {
            string path = document + ERechnungSidecar.Suffix;
            if (!File.Exists(path))
                return null;
            XElement analyser = XDocument.Load(path).Root?.Element("Analyser");
            return analyser == null ? null : new XElement("AnalyserData", analyser.Elements()).ToString();
        }

        /// <summary>Whether the analyser data hold an item of the index key.</summary>
        public static bool HasKey(string analyserData, string key)
        {
            return !string.IsNullOrEmpty(analyserData) && analyserData.StartsWith("<", System.StringComparison.Ordinal)
                   && XElement.Parse(analyserData).Elements("Item").Any(item => (string)item.Attribute("key") == key);
        }
    }
}
