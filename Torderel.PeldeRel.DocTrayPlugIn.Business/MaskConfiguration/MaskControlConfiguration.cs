/*
 * The configuration of one control of a mask (see IMaskControlConfiguration), as the default
 * configuration and the stored settings hold it.
 */
using System;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Serializable]
    public class MaskControlConfiguration : IMaskControlConfiguration, IMaskControlConfigurationSerializable
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string AssociatedControl { get; set; }

        [XmlAttribute]
        public string Parent { get; set; }

        [XmlAttribute]
        public bool Mandatory { get; set; }

        [XmlAttribute]
        public bool Visible { get; set; }

        [XmlAttribute]
        public bool Sticky { get; set; }

        [XmlAttribute]
        public int Position { get; set; }

        public IMaskControlConfiguration SerializeCopy()
        {
            return (MaskControlConfiguration)MemberwiseClone();
        }
    }
}
