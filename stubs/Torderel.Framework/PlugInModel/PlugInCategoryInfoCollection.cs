/*
 * Stand-in for the host framework's list of the plug-ins of a category (Torderel.Framework
 * .PlugInModel.PlugInCategoryInfoCollection), as a configuration section holds it:
 * <PlugIns><PlugIn plugInRef="..."/>...</PlugIns>.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Torderel.Framework.PlugInModel
{
    [XmlRoot("PlugIns")]
    public class PlugInCategoryInfoCollection : Collection<PlugInCategoryInfo>
    {
    }
}
