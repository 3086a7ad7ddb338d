/*
 * Stand-in for the host framework's plug-in category entry (Torderel.Framework.PlugInModel
 * .PlugInCategoryInfo), as the configuration holds it: <PlugIn plugInRef="..."/>.
 */
using System.Xml.Serialization;

namespace Torderel.Framework.PlugInModel
{
    [XmlType("PlugIn")]
    public class PlugInCategoryInfo : IPlugInCategoryInfo
    {
        public PlugInCategoryInfo()
        {
        }

        public PlugInCategoryInfo(string plugInRef)
        {
            PlugInRef = plugInRef;
        }

        [XmlAttribute("plugInRef")]
        public string PlugInRef { get; set; }
    }
}
