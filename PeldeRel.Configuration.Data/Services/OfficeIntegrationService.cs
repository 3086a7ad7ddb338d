/*
 * The office integration's profiles as the configuration tool keeps them (see
 * IOfficeIntegrationService): the file OiProfiles.xml in the configuration folder of the office
 * integration component (K0000180), which the add-in reads (see OiProfileService). Each child of
 * the root is one profile: its element name is the profile kind, its attributes its settings, its
 * FieldMapping children its field mappings, a child named after a property the profile it builds
 * on. The configuration keeps a profile's key as "<kind>.<name>", and the Outlook send mode as the
 * root's attribute SendMode. Writing the profiles of a kind replaces those of that kind for the
 * applications in the list. A profile is invalid without archive table or mask, or with a field
 * mapping naming no mask field or a field that the archive table lacks. Resetting writes the
 * standard profiles (one of each kind per application, on the archive table I_ARCHIV and its
 * first mask).
 */
namespace PeldeRel.Configuration.Data.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Torderel.PeldeRel.Shared.Interfaces;

    /// <summary>
    /// Registered as the IOfficeIntegrationService. Every read and write goes directly to the
    /// profiles file; nothing is cached between calls.
    /// </summary>
    [Service(typeof(IOfficeIntegrationService))]
    public class OfficeIntegrationService : IOfficeIntegrationService
    {
        /// <summary>
        /// Properties that ToElement does not write as attributes. Mappings are written as
        /// FieldMapping children, and Application is written separately. Status is set during
        /// validation and SectionKey is rebuilt on reading.
        /// </summary>
        private static readonly string[] Skipped = { "Mappings", "Status", "Image", "SectionKey", "Application" };

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Recomputed on each access. The file lives in the configuration folder of the Oi3
        /// component.
        /// </summary>
        public static string ProfilesFile => Path.Combine(DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString()), OiProfileService.ProfilesFileName);

        /// <summary>
        /// Each kind reads the elements named after its class, keeping only those for the given
        /// application.
        /// </summary>
        public IList<OiProfileArchive> GetOiProfilesArchive(OiApplication oiApplication) => Read<OiProfileArchive>(oiApplication);

        public IList<OiProfileArchiveMail> GetOiProfilesArchiveMail(OiApplication oiApplication) => Read<OiProfileArchiveMail>(oiApplication);

        public IList<OiProfileAdd> GetOiProfilesAdd(OiApplication oiApplication) => Read<OiProfileAdd>(oiApplication);

        public IList<OiProfileQuery> GetOiProfilesQuery(OiApplication oiApplication) => Read<OiProfileQuery>(oiApplication);

        public IList<OiProfileInsert> GetOiProfilesInsert(OiApplication oiApplication) => Read<OiProfileInsert>(oiApplication);

        /// <summary>
        /// Names are compared ignoring case, among the profiles of one kind for one application.
        /// </summary>
        public bool ExistProfileName<TProfile>(OiApplication application, string profileName) where TProfile : OiProfileBase
        {
            return Read<TProfile>(application).Any(profile => string.Equals(profile.Name, profileName, StringComparison.OrdinalIgnoreCase));
        }

        public OfficeComponent GetSettingsOfComponent(OiApplication application)
        {
            OutlookSendMode mode;
            // An empty or unknown send mode fails to parse and leaves the default enum value.
            Enum.TryParse(ReadOutlookSendMode(), out mode);
            return new OfficeComponent { Application = application, Installed = DmsConfigDb.IsComponentInstalled(DmsComponentId.Oi3), SendMode = mode };
        }

        /// <summary>
        /// Each kind replaces its profiles for the applications present in the list. An empty list
        /// removes nothing, adds nothing, and only rewrites the file.
        /// </summary>
        public bool WriteOiArchiveProfiles(List<OiProfileArchive> profileList) => Write(profileList);

        public bool WriteOiArchiveMailProfiles(List<OiProfileArchiveMail> profileList) => Write(profileList);

        public bool WriteOiAddProfiles(List<OiProfileAdd> profileList) => Write(profileList);

        public bool WriteOiInsertProfiles(List<OiProfileInsert> profileList) => Write(profileList);

        public bool WriteOiQueryProfiles(List<OiProfileQuery> profileList) => Write(profileList);

        /// <summary>
        /// A missing file or missing attribute gives an empty string.
        /// </summary>
        public string ReadOutlookSendMode() => (string)Load().Root.Attribute("SendMode") ?? string.Empty;

        public bool WriteOutlookSendMode(string sendMode)
        {
            // Loads, changes and saves the whole document, so the profiles are kept. A null send
            // mode removes the attribute.
            XDocument document = Load();
            document.Root.SetAttributeValue("SendMode", sendMode);
            Save(document);
            return true;
        }

        /// <summary>The profiles that cannot be used, under their keys, each with its state set; the usable ones get theirs too.</summary>
        public Dictionary<string, OiProfileBase> ValidateProfiles(List<OiProfileBase> profileList)
        {
            // A null list is treated as empty.
            var invalid = new Dictionary<string, OiProfileBase>();
            foreach (OiProfileBase profile in profileList ?? new List<OiProfileBase>())
            {
                string fault = Fault(profile);
                // Every profile gets a status. Usable ones get a null message.
                profile.Status = new OiProfileStatus { UsageState = fault == null ? OiProfileUseageState.Usable : OiProfileUseageState.Invalid, Message = fault };
                if (fault != null)
                    invalid[profile.SectionKey ?? profile.GetType().Name + "." + profile.Name] = profile;
            }
            return invalid;
        }

        public bool ResetSettings()
        {
            // Without the archive service or any mask of I_ARCHIV the mask stays empty, and
            // validation will then report "Keine Maske".
            var access = WorkItem.Services.Get<ISaperionAccessController>();
            string mask = access?.GetMaskNames("I_ARCHIV").FirstOrDefault() ?? string.Empty;
            // Starts from an empty root, so all earlier profiles and the SendMode attribute are
            // dropped.
            var document = new XDocument(new XElement("OiProfiles"));
            // Word, Excel and Outlook get four profiles each and PowerPoint three, with no insert
            // profile, for 15 in all. Outlook's archive profile is the mail kind.
            foreach (OiApplication application in new[] { OiApplication.Word, OiApplication.Excel, OiApplication.PowerPoint, OiApplication.Outlook })
            {
                var kinds = new List<OiProfileBase> { new OiProfileQuery(application), application == OiApplication.Outlook ? new OiProfileArchiveMail(application) : (OiProfileBase)new OiProfileArchive(application), new OiProfileAdd(application) };
                if (application != OiApplication.PowerPoint)
                    kinds.Add(new OiProfileInsert(application));
                foreach (OiProfileBase profile in kinds)
                {
                    profile.Name = "Standard";
                    profile.Ddc = "I_ARCHIV";
                    profile.Mask = mask;
                    document.Root.Add(ToElement(profile));
                }
            }
            Save(document);
            return true;
        }

        /// <summary>
        /// Returns the first fault found, in this order: archive table, mask, then each mapping.
        /// Null means the profile is usable.
        /// </summary>
        private string Fault(OiProfileBase profile)
        {
            if (string.IsNullOrEmpty(profile.Ddc))
                return "Keine Archivtabelle";
            if (string.IsNullOrEmpty(profile.Mask))
                return "Keine Maske";
            var fields = WorkItem.Services.Get<ISaperionAccessController>()?.GetDdcFields(profile.Ddc).ToList() ?? new List<string>();
            foreach (FieldMapping mapping in profile.Mappings ?? new List<FieldMapping>())
            {
                if (string.IsNullOrEmpty(mapping.MaskField))
                    return "Feldzuordnung ohne Maskenfeld";
                // Field names are only checked when a field list was obtained. With no service or
                // no fields, every named mask field passes. Matching ignores case.
                if (fields.Count > 0 && !fields.Contains(mapping.MaskField, StringComparer.OrdinalIgnoreCase))
                    return "Feld " + mapping.MaskField + " fehlt in " + profile.Ddc;
            }
            return null;
        }

        /// <summary>
        /// Reads the file anew on every call. An attribute value that cannot be converted to its
        /// property type makes the whole read throw.
        /// </summary>
        private static IList<TProfile> Read<TProfile>(OiApplication application) where TProfile : OiProfileBase
        {
            return Load().Root.Elements(typeof(TProfile).Name).Select(element => (TProfile)FromElement(element, typeof(TProfile)))
                         .Where(profile => profile.Application == application).ToList();
        }

        /// <summary>
        /// Removes the elements of this kind for every application in the list, then appends the
        /// list. Example: a list holding only Word query profiles replaces Word's query profiles
        /// and keeps Excel's. The matches are copied with ToList before removal, so the document is
        /// not changed while it is being enumerated.
        /// </summary>
        private static bool Write<TProfile>(List<TProfile> profiles) where TProfile : OiProfileBase
        {
            XDocument document = Load();
            var applications = new HashSet<OiApplication>(profiles.Select(profile => profile.Application));
            foreach (XElement old in document.Root.Elements(typeof(TProfile).Name).Where(element => applications.Contains((OiApplication)Convert(ApplicationOf(element), typeof(OiApplication)))).ToList())
                old.Remove();
            foreach (TProfile profile in profiles)
                document.Root.Add(ToElement(profile));
            Save(document);
            return true;
        }

        /// <summary>
        /// An element without an Application attribute is treated as "Undefined".
        /// </summary>
        private static string ApplicationOf(XElement element) => (string)element.Attribute("Application") ?? "Undefined";

        private static XDocument Load()
        {
            // Without a file, an empty root is returned. Nothing is written until Save is called.
            return File.Exists(ProfilesFile) ? XDocument.Load(ProfilesFile) : new XDocument(new XElement("OiProfiles"));
        }

        private static void Save(XDocument document)
        {
            // Creates the folder first so that saving works where the configuration folder does
            // not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(ProfilesFile));
            document.Save(ProfilesFile);
        }

        private static XElement ToElement(OiProfileBase profile)
        {
            // Application comes first as an attribute, written as the enum's name.
            var element = new XElement(profile.GetType().Name, new XAttribute("Application", profile.Application));
            // Public read-write properties that are not skipped are written. A nested profile
            // becomes a child named after its property, holding that profile's attributes and
            // children. Strings and value types become invariant-text attributes. Null values and
            // other reference types are left out.
            foreach (var property in profile.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && !Skipped.Contains(p.Name)))
            {
                object value = property.GetValue(profile, null);
                if (value is OiProfileBase)
                    element.Add(new XElement(property.Name, ToElement((OiProfileBase)value).Attributes(), ToElement((OiProfileBase)value).Elements()));
                else if (value != null && (property.PropertyType == typeof(string) || property.PropertyType.IsValueType))
                    element.SetAttributeValue(property.Name, System.Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            // Each mapping becomes a FieldMapping child. A null source or mask field is written as
            // an empty attribute.
            foreach (FieldMapping mapping in profile.Mappings ?? new List<FieldMapping>())
                element.Add(new XElement("FieldMapping", new XAttribute("SourceType", mapping.SourceType), new XAttribute("SourceField", mapping.SourceField ?? string.Empty), new XAttribute("MaskField", mapping.MaskField ?? string.Empty)));
            return element;
        }

        private static OiProfileBase FromElement(XElement element, Type type)
        {
            // The profile type must have a public parameterless constructor.
            var profile = (OiProfileBase)Activator.CreateInstance(type);
            // Each attribute sets the writable property of the same name, including Application.
            // Attributes without such a property are ignored.
            foreach (XAttribute attribute in element.Attributes())
            {
                var property = type.GetProperty(attribute.Name.LocalName);
                if (property != null && property.CanWrite)
                    property.SetValue(profile, Convert(attribute.Value, property.PropertyType), null);
            }
            // A mapping without SourceType is read as Const.
            profile.Mappings = element.Elements("FieldMapping").Select(mapping => new FieldMapping
            {
                SourceType = (SourceType)Convert((string)mapping.Attribute("SourceType") ?? "Const", typeof(SourceType)),
                SourceField = (string)mapping.Attribute("SourceField"),
                MaskField = (string)mapping.Attribute("MaskField")
            }).ToList();
            // Any other child whose name is a writable property of a profile type is read
            // recursively as that property's type.
            foreach (XElement nested in element.Elements().Where(child => child.Name.LocalName != "FieldMapping"))
            {
                var property = type.GetProperty(nested.Name.LocalName);
                if (property != null && property.CanWrite && typeof(OiProfileBase).IsAssignableFrom(property.PropertyType))
                    property.SetValue(profile, FromElement(nested, property.PropertyType), null);
            }
            // The key is rebuilt from kind and name, for example "OiProfileArchive.Standard". It
            // matches the key form that ValidateProfiles falls back to.
            profile.SectionKey = type.Name + "." + profile.Name;
            return profile;
        }

        private static object Convert(string value, Type type)
        {
            // Enums are parsed by name, ignoring case. Other types use invariant conversion, so
            // "True" becomes a bool and "12" an int.
            return type.IsEnum ? Enum.Parse(type, value, true) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
