/*
 * Loads table-relation mapping rules from an XML resource embedded in this assembly and answers
 * lookups on them. The class is both the XmlSerializer root (MappingMetadata holding
 * FieldMappings/Field elements, each one a FieldMapping) and a static cache. The first lookup
 * deserializes the resource once, and that pass fills two dictionaries: one keyed
 * master-to-related and one keyed related-to-master. The three Get methods take a key built with
 * MakeKeyForDestinationColumn and return null when the key is absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.Services
{
    [XmlSerializerAssembly]
    [XmlRoot("MappingMetadata")]
    public sealed class DmsDataMappingMetadata
    {
        #region Intressting resource information

        /// <summary>
        /// Must match the resource's manifest name exactly; otherwise GetManifestResourceStream
        /// returns null and nothing is loaded.
        /// </summary>
        private const string MetadataResourceName = "Torderel.PeldeRel.Shared.Base.Data.PlugIn.Mapping.MappingMetadata.DmsDataMappingMetadata.xml";

        #endregion Intressting resource information

        #region internal mechanism to reflect relations

        /// <summary>
        /// Joins the three names with underscores, e.g. ("A", "Id", "B") gives "A_Id_B". Callers
        /// must pass the parts in the order the target dictionary was filled in.
        /// </summary>
        internal static string MakeKeyForDestinationColumn(string masterTable, string masterColumn, string relatedTable)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}_{1}_{2}", masterTable, masterColumn, relatedTable);
        }

        /// <summary>
        /// Expects a master-table, master-column, related-table key and returns the RelatedColumn
        /// stored for it, or null if no FieldMapping produced that key.
        /// </summary>
        internal static string GetRelatedColumnName(string key)
        {
            string result = null;

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "key is <null>!");
            }

            // Runs the one-time deserialization if needed, because that pass is what fills
            // TargetRelatedInfos; without it the dictionary stays empty.
            EnsureValidMetadata();

            if (TargetRelatedInfos.ContainsKey(key))
            {
                result = TargetRelatedInfos[key].Item1;
            }

            return result;
        }

        /// <summary>
        /// Same key and dictionary as GetRelatedColumnName, but returns the RelatedPropertyName
        /// half of the pair.
        /// </summary>
        internal static string GetRelatedPropertyName(string key)
        {
            string result = null;

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "key is <null>!");
            }

            EnsureValidMetadata();

            if (TargetRelatedInfos.ContainsKey(key))
            {
                result = TargetRelatedInfos[key].Item2;
            }

            return result;
        }

        /// <summary>
        /// Works in the reverse direction: the key is related table, related column, master table,
        /// and the result is the MasterColumn. For a mapping A.Id to B.AId, the key "B_AId_A" gives
        /// "Id".
        /// </summary>
        internal static string GetMasterColumnName(string key)
        {
            string result = null;

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            EnsureValidMetadata();

            if (TargetMasterColumns.ContainsKey(key))
            {
                result = TargetMasterColumns[key];
            }
            
            return result;
        }

        #endregion internal mechanism to reflect relations

        [XmlArray("FieldMappings")]
        [XmlArrayItem(typeof(FieldMapping), ElementName="Field")]
        public List<FieldMapping> FieldMappings
        {
            get
            {
                // Never returns null: an empty list is created on first read, also after null was
                // set, so the serializer and the conversion loops always get a list.
                return _fieldMappings ?? (_fieldMappings = new List<FieldMapping>());
            }

            set
            {
                _fieldMappings = value;
            }
        }

        #region Mapping metadata helper

        private static DmsDataMappingMetadata MappingMetadata
        {
            get
            {
                if (_mappingMetadata == null)
                {
                    // Same one-time load as EnsureValidMetadata, returning the loaded object.
                    _mappingMetadata = LazyInitializer.EnsureInitialized(ref _mappingMetadata, ()=>
                        {
                            return _mappingMetadata = DeserializeMappingMetadata();
                        });
                }

                return _mappingMetadata;
            }
        }

        private static IDictionary<string, Tuple<string, string>> TargetRelatedInfos
        {
            get
            {
                if (_targetRelatedInfos == null)
                {
                    // Created empty on first access and filled only by the conversion methods
                    // during deserialization. Add on this ConcurrentDictionary, through
                    // IDictionary, throws on a duplicate key.
                    _targetRelatedInfos = LazyInitializer.EnsureInitialized(ref _targetRelatedInfos, () =>
                        {
                            var result = new ConcurrentDictionary<string, Tuple<string, string>>();
                            _targetRelatedInfos = result;
                            return result;
                        });
                }

                return _targetRelatedInfos;
            }
        }

        private static IDictionary<string, string> TargetMasterColumns
        {
            get
            {
                if (_targetMasterColumns == null)
                {
                    // Holds MasterColumn values under related-first keys; filled the same way as
                    // TargetRelatedInfos.
                    _targetMasterColumns = LazyInitializer.EnsureInitialized(ref _targetMasterColumns, () =>
                        {
                            var result = new ConcurrentDictionary<string, string>();
                            _targetMasterColumns = result;
                            return result;
                        });
                }

                return _targetMasterColumns;
            }
        }

        private static DmsDataMappingMetadata DeserializeMappingMetadata()
        {
            DmsDataMappingMetadata result = null;

            // Returns null when the resource is missing or reading throws; exceptions are recorded
            // here, not propagated.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Information,
                                                            DataModelMappingModule.DeserializeMappingMetadata, "Deserialize"))
            {
                try
                {
                    var thisAssembly = Assembly.GetExecutingAssembly();
                    Stream resourceStream = thisAssembly.GetManifestResourceStream(MetadataResourceName);

                    if (resourceStream != null)
                    {
                        var serializer = new XmlSerializer(typeof(DmsDataMappingMetadata));

                        using (var mappingMetadataReader = new XmlTextReader(resourceStream))
                        {
                            // A null resolver keeps the reader from loading external DTDs or
                            // entities the document might reference.
                            mappingMetadataReader.XmlResolver = null;
                            result = serializer.Deserialize(mappingMetadataReader) as DmsDataMappingMetadata;
                            recorderScope.RecordInformation("mappingMetadata = {0}", new object[] {result != null ? "OK" : "<null>"});
                        }

                        // Related infos are filled before master columns. A duplicate key in the
                        // first loop throws, skips the second loop and lands in the catch, while
                        // result stays the deserialized object with only some entries added.
                        ConvertToDictionaryForRelatedInfos(result);
                        ConvertToDictionaryForMasterColumn(result);
                    }
                }
                catch (Exception xcp)
                {
                    DmsRecorder.RecordError(DataModelMappingModule.DeserializeMappingMetadata, xcp);
                }
            }

            return result;
        }

        private static void ConvertToDictionaryForMasterColumn(DmsDataMappingMetadata mappingMetadata)
        {
            if (mappingMetadata == null)
            {
                throw new ArgumentNullException("mappingMetadata");
            }

            if (mappingMetadata.FieldMappings != null)
            {
                string key;
                foreach (var mapping in mappingMetadata.FieldMappings)
                {
                    // Related-first key: MasterTable "A", MasterColumn "Id", RelatedTable "B",
                    // RelatedColumn "AId" give "B_AId_A" mapped to "Id".
                    key = MakeKeyForDestinationColumn(mapping.RelatedTable, mapping.RelatedColumn, mapping.MasterTable);
                    TargetMasterColumns.Add(key, mapping.MasterColumn);
                }
            }
        }

        private static void ConvertToDictionaryForRelatedInfos(DmsDataMappingMetadata mappingMetadata)
        {
            if (mappingMetadata == null)
            {
                throw new ArgumentNullException("mappingMetadata", "mappingMetadata is <null>!");
            }

            if (mappingMetadata.FieldMappings != null)
            {
                string key;
                foreach (var mapping in mappingMetadata.FieldMappings)
                {
                    // Master-first key: the same mapping gives "A_Id_B" mapped to ("AId",
                    // RelatedPropertyName). Two Field entries with the same master table, master
                    // column and related table collide here.
                    key = MakeKeyForDestinationColumn(mapping.MasterTable, mapping.MasterColumn, mapping.RelatedTable);
                    TargetRelatedInfos.Add(key, new Tuple<string, string>(mapping.RelatedColumn, mapping.RelatedPropertyName));
                }
            }
        }
        
        private static void EnsureValidMetadata()
        {
            // The null check skips the initializer once loading has succeeded. If
            // DeserializeMappingMetadata returns null, LazyInitializer.EnsureInitialized throws
            // InvalidOperationException, the field stays null, and the next lookup tries again.
            if (_mappingMetadata == null)
            {
                lock (MetadataSyncRoot)
                {
                    if (_mappingMetadata == null)
                    {
                        _mappingMetadata = LazyInitializer.EnsureInitialized(ref _mappingMetadata, () =>
                            {
                                return _mappingMetadata = DeserializeMappingMetadata();
                            });
                    }
                }
            }
        }

        #endregion Mapping metadata helper

        #region Attributes

        private List<FieldMapping> _fieldMappings;
        private static DmsDataMappingMetadata _mappingMetadata;
        private static readonly object MetadataSyncRoot = new object();
        private static IDictionary<string, Tuple<string,string>> _targetRelatedInfos;
        private static IDictionary<string, string> _targetMasterColumns;

        #endregion Attributes
    }

    /// <summary>
    /// One Field element: a master table and column, the related table and column they link to, and
    /// a property name stored with the related column.
    /// </summary>
    public sealed class FieldMapping
    {
        [XmlElement("MasterTable")]
        public string MasterTable
        {
            get;
            set;
        }

        [XmlElement("MasterColumn")]
        public string MasterColumn
        {
            get;
            set;
        }

        [XmlElement("RelatedTable")]
        public string RelatedTable
        {
            get;
            set;
        }

        [XmlElement("RelatedColumn")]
        public string RelatedColumn
        {
            get;
            set;
        }

        /// <summary>
        /// Read only into TargetRelatedInfos; the master-column dictionary does not use it.
        /// </summary>
        [XmlElement("RelatedPropertyName")]
        public string RelatedPropertyName
        {
            get;
            set;
        }
    }
}
