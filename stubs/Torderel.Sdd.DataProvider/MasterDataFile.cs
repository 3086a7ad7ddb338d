/*
 * Stand-in for the master-data system's database: its records, read from the XML file that
 * $TORDEREL_MASTERDATA names (else MasterData.xml beside this assembly) on every request. Each
 * element is one record (Company with Branch, SubjectGroup and CostCentre children, Client,
 * ClientGroup, Order, CaseFile, Unit, Clerk, InboundType, OutboundType, InboundDocumentType,
 * OutboundDocumentType, AddressorRecipient, GuidIdMapping); its attributes set the properties of
 * the DMS record of the same names, a child element named like a property sets that referenced
 * record. Other attributes are what the master-data system knows beyond the DMS record (such as
 * Type, Active, Modified). The time of the last transfer of changed orders is kept in the file
 * <data file>.orders beside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.Sdd.DataProvider
{
    internal static class MasterDataFile
    {
        public const string FileVariable = "TORDEREL_MASTERDATA";

        public static string Path =>
            Environment.GetEnvironmentVariable(FileVariable) is string file && file.Length > 0
                ? file
                : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(MasterDataFile).Assembly.Location) ?? ".", "MasterData.xml");

        public static string LastOrderTransferPath => Path + ".orders";

        /// <summary>The records of the kind (element name), in file order.</summary>
        public static IEnumerable<XElement> Records(string kind)
        {
            if (!File.Exists(Path))
                return Enumerable.Empty<XElement>();
            return XDocument.Load(Path).Root.Elements(kind).ToList();
        }

        public static string Attribute(XElement record, string name)
        {
            return (string)record.Attribute(name);
        }

        public static bool Flag(XElement record, string name)
        {
            return string.Equals((string)record.Attribute(name), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static DateTime? Time(XElement record, string name)
        {
            var text = (string)record.Attribute(name);
            return text == null ? (DateTime?)null : DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>A DMS record of type T made from the element, with its referenced records.</summary>
        public static T ToDto<T>(XElement record) where T : class
        {
            return (T)ToDto(typeof(T), record);
        }

        private static object ToDto(Type type, XElement record)
        {
            object dto = DmsServiceProvider.GetDto(type);
            if (dto == null)
                throw new InvalidOperationException("No DMS record of type " + type.FullName + " is registered.");
            foreach (PropertyInfo property in AllProperties(type))
            {
                XAttribute attribute = record.Attribute(property.Name);
                if (attribute != null && property.CanWrite)
                {
                    property.SetValue(dto, Convert(attribute.Value, property.PropertyType), null);
                    continue;
                }
                XElement child = record.Element(property.Name);
                if (child == null)
                    continue;
                Type itemType = ItemType(property.PropertyType);
                if (itemType != null)
                {
                    IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                    foreach (XElement item in child.Elements())
                        items.Add(ToDto(itemType, item));
                    if (property.CanWrite)
                        property.SetValue(dto, items, null);
                }
                else if (property.PropertyType.IsInterface)
                {
                    object referenced = ToDto(property.PropertyType, child);
                    if (property.CanWrite)
                        property.SetValue(dto, referenced, null);
                    else
                        CopyInto(property.GetValue(dto, null), referenced, property.PropertyType);
                }
            }
            return dto;
        }

        private static IEnumerable<PropertyInfo> AllProperties(Type type)
        {
            return new[] { type }.Concat(type.GetInterfaces()).SelectMany(candidate => candidate.GetProperties());
        }

        private static void CopyInto(object target, object source, Type type)
        {
            if (target == null)
                return;
            foreach (PropertyInfo property in AllProperties(type).Where(property => property.CanWrite && property.CanRead))
                property.SetValue(target, property.GetValue(source, null), null);
        }

        private static Type ItemType(Type type)
        {
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(IEnumerable<>))
                return null;
            Type item = type.GetGenericArguments()[0];
            return item.IsInterface ? item : null;
        }

        private static object Convert(string text, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string))
                return text;
            if (target == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (target.IsEnum)
                return Enum.Parse(target, text);
            return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }
    }
}
