/*
 * Reads the office integration's settings from OiSettings.xml in the configuration folder of the
 * office integration component (K0000180) that DmsConfigDb names, in the XML form of OiSettings.
 * Without that file every setting keeps its default: zero, false or empty, which the callers read
 * as "use the built-in value" or "off".
 */
using System.IO;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    [DmsService(typeof(IOiSettingsService))]
    public class OiSettingsService : IOiSettingsService
    {
        public const string SettingsFileName = "OiSettings.xml";

        private OiSettings _oiSettings;

        public OiSettings OiSettings => _oiSettings ?? (_oiSettings = ReadOiSettings());

        public OiSettings ReadOiSettings()
        {
            var file = Path.Combine(DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString()), SettingsFileName);
            if (!File.Exists(file))
                return new OiSettings();
            using (var stream = File.OpenRead(file))
            {
                return (OiSettings)new XmlSerializer(typeof(OiSettings)).Deserialize(stream);
            }
        }
    }
}
