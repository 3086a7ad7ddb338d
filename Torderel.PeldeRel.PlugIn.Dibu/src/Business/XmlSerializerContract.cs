/*
 * The serializer of the receipt-booking settings inside this assembly, as the XmlSerializerAssembly
 * mark of DibuSettings asks for: XmlSerializer takes the contract of this name from the type's own
 * assembly and reads and writes a DibuSettings document through its reader and writer. The
 * document is the element DibuSettings with one element per setting (IsDirty and Individual are
 * not stored); an element that is missing leaves its setting at its default.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torderel.PeldeRel.PlugIn.Dibu.Business;

namespace Microsoft.Xml.Serialization.GeneratedAssembly
{
    public sealed class XmlSerializerContract : XmlSerializerImplementation
    {
        public override XmlSerializationReader Reader => new DibuSettingsReader();

        public override XmlSerializationWriter Writer => new DibuSettingsWriter();

        /// <summary>The one read method, whatever key the serializer gives the mapping.</summary>
        public override Hashtable ReadMethods => new MethodTable(nameof(DibuSettingsReader.ReadDibuSettings));

        /// <summary>The one write method, whatever key the serializer gives the mapping.</summary>
        public override Hashtable WriteMethods => new MethodTable(nameof(DibuSettingsWriter.WriteDibuSettings));

        public override bool CanSerialize(Type type)
        {
            return type == typeof(DibuSettings);
        }

        private sealed class MethodTable : Hashtable
        {
            private readonly string method;

            public MethodTable(string method)
            {
                this.method = method;
            }

            public override object this[object key]
            {
                get { return method; }
                set { }
            }
        }
    }

    public sealed class DibuSettingsReader : XmlSerializationReader
    {
        public object ReadDibuSettings()
        {
            Reader.MoveToContent();
            var root = (XElement)XNode.ReadFrom(Reader);
            return new DibuSettings
            {
                DocumentStatusToSet = (string)root.Element("DocumentStatusToSet"),
                DocumentFilterIdAtStart = (string)root.Element("DocumentFilterIdAtStart"),
                DocumentVisible = (bool?)root.Element("DocumentVisible") ?? false,
                BelegStatusToSet = (string)root.Element("BelegStatusToSet"),
                BelegFilterIdAtStart = (string)root.Element("BelegFilterIdAtStart"),
                BelegVisible = (bool?)root.Element("BelegVisible") ?? false,
                StartingQuickInfo = (string)root.Element("StartingQuickInfo"),
                InstalledSzenario = (int?)root.Element("InstalledSzenario") ?? 0,
                DocumentMandantenwechsel = (bool?)root.Element("DocumentMandantenwechsel") ?? false,
                BelegMandantenwechsel = (bool?)root.Element("BelegMandantenwechsel") ?? false
            };
        }

        protected override void InitIDs()
        {
        }

        protected override void InitCallbacks()
        {
        }
    }

    public sealed class DibuSettingsWriter : XmlSerializationWriter
    {
        public void WriteDibuSettings(object value)
        {
            var settings = (DibuSettings)value;
            Writer.WriteStartDocument();
            Writer.WriteStartElement("DibuSettings");
            Write("DocumentStatusToSet", settings.DocumentStatusToSet);
            Write("DocumentFilterIdAtStart", settings.DocumentFilterIdAtStart);
            Write("DocumentVisible", XmlConvert.ToString(settings.DocumentVisible));
            Write("BelegStatusToSet", settings.BelegStatusToSet);
            Write("BelegFilterIdAtStart", settings.BelegFilterIdAtStart);
            Write("BelegVisible", XmlConvert.ToString(settings.BelegVisible));
            Write("StartingQuickInfo", settings.StartingQuickInfo);
            Write("InstalledSzenario", settings.InstalledSzenario.ToString(CultureInfo.InvariantCulture));
            Write("DocumentMandantenwechsel", XmlConvert.ToString(settings.DocumentMandantenwechsel));
            Write("BelegMandantenwechsel", XmlConvert.ToString(settings.BelegMandantenwechsel));
            Writer.WriteEndElement();
        }

        protected override void InitCallbacks()
        {
        }

        private void Write(string name, string value)
        {
            if (value != null)
                Writer.WriteElementString(name, value);
        }
    }
}
