/*
 * A configuration of a mask part (see IAvailableMaskConfiguration), as the default configuration
 * and the stored settings hold it: its id, name and controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Serializable]
    public class AvailableMaskConfiguration : IAvailableMaskConfiguration
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Control")]
        public List<MaskControlConfiguration> Controls { get; set; } = new List<MaskControlConfiguration>();

        [XmlIgnore]
        public IDictionary<string, IMaskControlConfiguration> ControlConfiguration =>
            controls ?? (controls = Controls.ToDictionary(control => control.AssociatedControl, control => (IMaskControlConfiguration)control));

        private IDictionary<string, IMaskControlConfiguration> controls;
    }
}
