/*
 * A configurable part of the index masks (see IConfigurableMaskPart) as the default configuration
 * holds it; it is its own presentation for the configuration page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Serializable]
    public class ConfigurableMaskPart : IConfigurableMaskPart, IMaskPresentation
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Configuration")]
        public List<AvailableMaskConfiguration> ConfigurationList { get; set; } = new List<AvailableMaskConfiguration>();

        [XmlIgnore]
        public IList<IAvailableMaskConfiguration> Configurations => ConfigurationList.Cast<IAvailableMaskConfiguration>().ToList();

        [XmlIgnore]
        public IConfigurableMaskPart MaskPart => this;
    }
}
