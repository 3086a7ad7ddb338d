/*
 * The default configuration of the index masks, shipped with the business layer
 * (DefaultMaskConfiguration.xml): the mask parts with their configurations and controls.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Serializable]
    [XmlRoot("MaskConfiguration")]
    public class DefaultMaskConfiguration
    {
        [XmlElement("MaskPart")]
        public List<ConfigurableMaskPart> MaskParts { get; set; } = new List<ConfigurableMaskPart>();

        public static DefaultMaskConfiguration Load()
        {
            using (var stream = typeof(DefaultMaskConfiguration).Assembly.GetManifestResourceStream("Torderel.PeldeRel.DocTrayPlugIn.Business.MaskConfiguration.DefaultMaskConfiguration.xml"))
                return (DefaultMaskConfiguration)new XmlSerializer(typeof(DefaultMaskConfiguration)).Deserialize(stream);
        }
    }
}
