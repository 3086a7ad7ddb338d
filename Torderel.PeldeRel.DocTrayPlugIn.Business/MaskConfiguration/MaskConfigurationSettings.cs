/*
 * The mask configurations the administrator saved, as settings of the enterprise: each replaces the
 * default configuration of the same id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Torderel.Framework.SettingsModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Serializable]
    public class MaskConfigurationSettings : ISettings
    {
        [XmlElement("Configuration")]
        public List<AvailableMaskConfiguration> Configurations { get; set; } = new List<AvailableMaskConfiguration>();

        [XmlIgnore]
        public bool IsDirty { get; set; }

        public void PrepareSaving()
        {
            IsDirty = false;
        }
    }
}
