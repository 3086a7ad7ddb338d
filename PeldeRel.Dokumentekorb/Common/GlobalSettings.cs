/*
 * The document tray's settings for the whole enterprise: whether subjects are built the old way
 * (UseLegacyBetreff) and whether a subject may be edited (EnableEditBetreff). IsDirty is not
 * stored.
 */
using System;
using System.Xml.Serialization;
using Torderel.Framework.SettingsModel;

namespace PeldeRel.Dokumentekorb.Common
{
    [Serializable]
    public class GlobalSettings : ISettings
    {
        public bool UseLegacyBetreff { get; set; }

        public bool EnableEditBetreff { get; set; }

        [XmlIgnore]
        public bool IsDirty { get; set; }

        public void PrepareSaving()
        {
            IsDirty = false;
        }
    }
}
