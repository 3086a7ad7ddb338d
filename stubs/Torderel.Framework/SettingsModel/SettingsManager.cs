/*
 * Stand-in implementation of the host's settings manager (see ISettingsManager), a service of the
 * root work item: each settings object is an XML file (XmlSerializer) <context>/<key>.xml in the
 * folder that TORDEREL_SETTINGS names, else ~/.config/TORDEREL/Settings. The stand-in reads the
 * file on every call, so the reload flag changes nothing; its one settings context in use is
 * "Default".
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.SettingsModel
{
    [Service(typeof(ISettingsManager))]
    public sealed class SettingsManager : ISettingsManager
    {
        public string ActiveSettingsContextKey => "Default";

        public static string Folder =>
            System.Environment.GetEnvironmentVariable("TORDEREL_SETTINGS") is string folder && folder.Length > 0
                ? folder
                : Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TORDEREL", "Settings");

        public T ReadSettings<T>(string context, string key, bool reload, NotPresentBehavior notPresentBehavior) where T : class, ISettings, new()
        {
            string file = File(context, key);
            if (!System.IO.File.Exists(file))
                return notPresentBehavior == NotPresentBehavior.CreateNew ? new T() : null;
            using (var stream = System.IO.File.OpenRead(file))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public void WriteSettings(string context, ISettings settings, string key)
        {
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
            settings.PrepareSaving();
            string file = File(context, key);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var stream = System.IO.File.Create(file))
                new XmlSerializer(settings.GetType()).Serialize(stream, settings);
        }

        private static string File(string context, string key)
        {
            return Path.Combine(Folder, context, key + ".xml");
        }
    }
}
