/*
 * Stand-in implementation of the host's configuration manager (see IConfigurationManager). The
 * configuration is a folder: $TORDEREL_CONFIGURATION, else Configuration beside this assembly. A
 * context is its subfolder of the context's name; a settings class T is read from <T's name>.xml in
 * the context's folder, a section from <section>.xml in the configuration folder. A class marked
 * [ConfigurationSerializable(typeof(D))] is read as the XML of D and built with its constructor
 * taking a D; any other class is read as its own XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.ConfigurationModel
{
    [Service(typeof(IConfigurationManager))]
    public sealed class ConfigurationManager : IConfigurationManager
    {
        private readonly Dictionary<string, IConfigurationContext> contexts = new Dictionary<string, IConfigurationContext>();

        public static string ConfigurationFolder =>
            System.Environment.GetEnvironmentVariable("TORDEREL_CONFIGURATION") ??
            Path.Combine(Path.GetDirectoryName(typeof(ConfigurationManager).Assembly.Location) ?? ".", "Configuration");

        public IConfigurationContext GetConfigurationContext(string name)
        {
            IConfigurationContext context;
            if (!contexts.TryGetValue(name, out context))
                contexts[name] = context = new ConfigurationContext(name);
            return context;
        }

        public IConfigurationContext FindConfigurationContext(Predicate<IConfigurationContext> match)
        {
            IEnumerable<string> names = Directory.Exists(ConfigurationFolder)
                ? Directory.GetDirectories(ConfigurationFolder).Select(Path.GetFileName)
                : Enumerable.Empty<string>();
            return names.Concat(contexts.Keys).Distinct().Select(GetConfigurationContext).FirstOrDefault(context => match(context));
        }

        public bool TryRead<T>(out T value, IConfigurationContext context)
        {
            value = default(T);
            return context != null && TryReadFile(Path.Combine(ConfigurationFolder, context.Name, typeof(T).Name + ".xml"), ref value);
        }

        public bool TryRead<T>(out T value, string sectionName)
        {
            value = default(T);
            return TryReadFile(Path.Combine(ConfigurationFolder, sectionName + ".xml"), ref value);
        }

        private static bool TryReadFile<T>(string file, ref T value)
        {
            if (!File.Exists(file))
                return false;
            var mark = (ConfigurationSerializableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ConfigurationSerializableAttribute));
            Type dataType = mark?.DataType ?? typeof(T);
            object data;
            using (var stream = File.OpenRead(file))
                data = new XmlSerializer(dataType, new XmlAttributeOverrides()).Deserialize(stream);
            value = dataType == typeof(T) ? (T)data : (T)Activator.CreateInstance(typeof(T), data);
            return true;
        }

        private sealed class ConfigurationContext : IConfigurationContext
        {
            public ConfigurationContext(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public string Key => Name;
        }
    }
}
