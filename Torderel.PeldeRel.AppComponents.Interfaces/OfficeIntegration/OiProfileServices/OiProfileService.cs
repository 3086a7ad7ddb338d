/*
 * Reads the office integration's profiles from OiProfiles.xml in the configuration folder of the
 * office integration component (K0000180) that DmsConfigDb names. Each child of the root is one
 * profile: its element name is the profile type (OiProfileArchive, OiProfileArchiveMail,
 * OiProfileAdd, OiProfileInsert), its attributes are the profile's properties, its FieldMapping
 * children (SourceType, SourceField, MaskField) its field mappings, and a child named after a
 * property that holds a profile (ArchiveMailProfile) that nested profile. Without the file there
 * are no profiles. The file is read afresh on each request, as the configuration may change it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices
{
    [DmsService(typeof(IOiProfileService))]
    public class OiProfileService : IOiProfileService
    {
        public const string ProfilesFileName = "OiProfiles.xml";

        public IEnumerable<OiProfileBase> GetApplicationProfiles(OiApplication application, Type oiProfileType, string userName)
        {
            if (oiProfileType == null)
                throw new ArgumentNullException(nameof(oiProfileType));
            var file = Path.Combine(DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString()), ProfilesFileName);
            if (!File.Exists(file))
                return Enumerable.Empty<OiProfileBase>();
            return XDocument.Load(file).Root.Elements()
                .Select(element => ReadProfile(element, typeof(OiProfileBase).Assembly.GetType(typeof(OiProfileBase).Namespace + "." + element.Name.LocalName)))
                .Where(profile => profile != null && profile.Application == application && oiProfileType.IsInstanceOfType(profile) && IsForUser(profile, userName))
                .ToList();
        }

        private static bool IsForUser(OiProfileBase profile, string userName)
        {
            return string.IsNullOrWhiteSpace(profile.UserList)
                || profile.UserList.Split(';').Any(user => string.Equals(user.Trim(), userName, StringComparison.OrdinalIgnoreCase));
        }

        private static OiProfileBase ReadProfile(XElement element, Type profileType)
        {
            if (profileType == null || !typeof(OiProfileBase).IsAssignableFrom(profileType))
                return null;
            var profile = (OiProfileBase)Activator.CreateInstance(profileType);
            foreach (var attribute in element.Attributes())
            {
                var property = profileType.GetProperty(attribute.Name.LocalName);
                if (property != null && property.CanWrite)
                    property.SetValue(profile, ConvertValue(attribute.Value, property.PropertyType));
            }
            profile.Mappings = element.Elements("FieldMapping").Select(mapping => new FieldMapping
            {
                SourceType = (SourceType)ConvertValue((string)mapping.Attribute("SourceType") ?? "Const", typeof(SourceType)),
                SourceField = (string)mapping.Attribute("SourceField"),
                MaskField = (string)mapping.Attribute("MaskField")
            }).ToList();
            foreach (var nested in element.Elements().Where(e => e.Name.LocalName != "FieldMapping"))
            {
                var property = profileType.GetProperty(nested.Name.LocalName);
                if (property != null && property.CanWrite && typeof(OiProfileBase).IsAssignableFrom(property.PropertyType))
                {
                    var nestedProfile = ReadProfile(nested, property.PropertyType);
                    nestedProfile.Application = profile.Application;
                    property.SetValue(profile, nestedProfile);
                }
            }
            return profile;
        }

        private static object ConvertValue(string value, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
