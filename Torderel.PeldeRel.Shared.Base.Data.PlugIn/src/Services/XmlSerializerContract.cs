/*
 * The serializer of the mapping metadata inside this assembly, as the XmlSerializerAssembly mark of
 * DmsDataMappingMetadata asks for: XmlSerializer takes the contract of this name from the type's
 * own assembly and reads a MappingMetadata document through its reader. The reader fills a
 * DmsDataMappingMetadata with one FieldMapping per Field element of FieldMappings, each from its
 * MasterTable, MasterColumn, RelatedTable, RelatedColumn and RelatedPropertyName elements.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Base.Data.Services;

namespace Microsoft.Xml.Serialization.GeneratedAssembly
{
    public sealed class XmlSerializerContract : XmlSerializerImplementation
    {
        private const string ReadMethod = nameof(MappingMetadataReader.ReadMappingMetadata);

        public override XmlSerializationReader Reader => new MappingMetadataReader();

        /// <summary>The one read method, whatever key the serializer gives the mapping.</summary>
        public override Hashtable ReadMethods => new ReadMethodTable();

        public override bool CanSerialize(Type type)
        {
            return type == typeof(DmsDataMappingMetadata);
        }

        private sealed class ReadMethodTable : Hashtable
        {
            public override object this[object key]
            {
                get { return ReadMethod; }
                set { }
            }
        }
    }

    public sealed class MappingMetadataReader : XmlSerializationReader
    {
        public object ReadMappingMetadata()
        {
            var metadata = new DmsDataMappingMetadata();
            Reader.MoveToContent();
            var root = (XElement)XNode.ReadFrom(Reader);
            foreach (var field in root.Elements("FieldMappings").Elements("Field"))
                metadata.FieldMappings.Add(new FieldMapping
                {
                    MasterTable = (string)field.Element("MasterTable"),
                    MasterColumn = (string)field.Element("MasterColumn"),
                    RelatedTable = (string)field.Element("RelatedTable"),
                    RelatedColumn = (string)field.Element("RelatedColumn"),
                    RelatedPropertyName = (string)field.Element("RelatedPropertyName")
                });
            return metadata;
        }

        protected override void InitIDs()
        {
        }

        protected override void InitCallbacks()
        {
        }
    }
}
