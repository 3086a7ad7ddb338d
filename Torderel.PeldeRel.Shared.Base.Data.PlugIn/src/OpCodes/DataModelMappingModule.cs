/*
 * Assigns a fixed OPCode to each traced step of data model mapping, one public static readonly
 * field per step. These steps cover mapping physical data to DTO instances and related children,
 * looking up column, property and table names, getting mapping information from a cache or from a
 * DTO, deserializing mapping metadata, and the base mapping of document properties. Each field
 * calls the private Create helper once, when the class is initialized. The numbers are not
 * contiguous: 1 and 2, then 10 to 34, then 40, then 45 to 48. This leaves 3 to 9, 35 to 39 and 41
 * to 44 unassigned in this class.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// Contains types and methods for monitoring execution of module: cl_Dms_Dat_Map
    /// </summary>
    public sealed class DataModelMappingModule : SharedLayerDataComponent
    {
        /// <summary>
        /// Fixes this class's entry in the SharedLayerDataComponent.Module enumeration as a
        /// compile-time constant, in the same way as the other modules.
        /// </summary>
        private const SharedLayerDataComponent.Module MODULE = SharedLayerDataComponent.Module.DmsDataModelMapping;
        /// <summary>
        /// The fourth argument is 6, which keeps these codes apart from the composite service codes
        /// (3) and the connection manager codes (4), even where the per-operation numbers match.
        /// For example, Map = Create(1) gives (OPDomain.Database, 9, 9, 6, 1, OPCodeTags.None),
        /// while GetDataModelManager gives (OPDomain.Database, 9, 9, 3, 1, OPCodeTags.None).
        /// Overloads of one method get separate numbers: GetMappingInformation uses 11 and its
        /// object-parameter overload uses 12, so the two get distinct argument sets. No number
        /// repeats here, and no field passes tags, so every code carries OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) { return new OPCode(OPDomain.Database, (int)Layer, 9, (int)MODULE, code, tags); }

        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.Map"/>
        /// </summary>
        public static readonly OPCode Map = Create(1);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.MapPhysicalData"/>
        /// </summary>
        public static readonly OPCode MapPhysicalData = Create(2);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.MapDtoInstance"/>
        /// </summary>
        public static readonly OPCode MapDtoInstance = Create(10);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInformation"/>
        /// </summary>
        public static readonly OPCode GetMappingInformation = Create(11);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInformation(System.Object)"/>
        /// </summary>
        public static readonly OPCode GetMappingInformationFromDto = Create(12);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.MapPhysicalDataToDtoInstance"/>
        /// </summary>
        public static readonly OPCode MapPhysicalDataToDtoInstance = Create(13);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInformationsForRelations"/>
        /// </summary>
        public static readonly OPCode GetMappingInformationsForRelations = Create(14);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.MapPhysicalDataToRelatedDtoInstances"/>
        /// </summary>
        public static readonly OPCode MapPhysicalDataToRelatedDtoInstances = Create(15);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.CreateRelatedChild"/>
        /// </summary>
        public static readonly OPCode CreateRelatedChild = Create(16);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.SetRelatedChild"/>
        /// </summary>
        public static readonly OPCode SetRelatedChild = Create(17);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.MapPhysicalDataToRelatedChild"/>
        /// </summary>
        public static readonly OPCode MapPhysicalDataToRelatedChild = Create(18);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.ForeignKeysArePresent"/>
        /// </summary>
        public static readonly OPCode ForeignKeysArePresent = Create(19);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetColumnNameForProperty"/>
        /// </summary>
        public static readonly OPCode GetColumnNameForProperty = Create(20);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetColumnNameFromMappingInfoCache"/>
        /// </summary>
        public static readonly OPCode GetColumnNameFromMappingInfoCache = Create(21);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetColumnNameFromUnderlyingDto"/>
        /// </summary>
        public static readonly OPCode GetColumnNameFromUnderlyingDto = Create(22);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.AddMappingInfoToMappingInfoCache"/>
        /// </summary>
        public static readonly OPCode AddMappingInfoToMappingInfoCache = Create(23);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInfos"/>
        /// </summary>
        public static readonly OPCode GetMappingInfos = Create(24);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInfoSequenceFromCache"/>
        /// </summary>
        public static readonly OPCode GetMappingInfoSequenceFromCache = Create(25);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInfoSequenceFromDto"/>
        /// </summary>
        public static readonly OPCode GetMappingInfoSequenceFromDto = Create(26);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInfosForRelations"/>
        /// </summary>
        public static readonly OPCode GetMappingInfosForRelations = Create(27);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInfosForRelationsFromCache"/>
        /// </summary>
        public static readonly OPCode GetMappingInfosForRelationsFromCache = Create(28);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetMappingInfosForRelationsFromDto"/>
        /// </summary>
        public static readonly OPCode GetMappingInfosForRelationsFromDto = Create(29);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetPropertyFromName(System.Type,System.String)"/>
        /// </summary>
        public static readonly OPCode GetPropertyFromName = Create(30);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetPropertyInfoFromMappingInfoCache(System.Collections.Generic.IList{Torderel.PeldeRel.Shared.Base.Data.ColumnMappingInformation},System.String)"/>
        /// </summary>
        public static readonly OPCode GetPropertyInfoFromMappingInfoCache = Create(31);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetPropertyInfoFromDto(System.String,System.String,System.Type)"/>
        /// </summary>
        public static readonly OPCode GetPropertyInfoFromDto = Create(32);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetParentColumnNameForProperty(Torderel.PeldeRel.Shared.Base.Data.ColumnMappingInformation)"/>
        /// </summary>
        public static readonly OPCode GetParentColumnNameForProperty = Create(33);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.GetTableNameFromDtoType(System.Type)"/>
        /// </summary>
        public static readonly OPCode GetTableNameFromDtoType = Create(34);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.DeserializeMappingMetadata"/>
        /// </summary>
        public static readonly OPCode DeserializeMappingMetadata = Create(40);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.BaseMap"/>
        /// </summary>
        public static readonly OPCode BaseMap = Create(45);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.BaseMapStaticDocumentProperties"/>
        /// </summary>
        public static readonly OPCode BaseMapStaticDocumentProperties = Create(46);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.BaseMapDynamicDocumentProperties(System.Object,System.Data.IDataRecord)"/>
        /// </summary>
        public static readonly OPCode BaseMapDynamicDocumentProperties = Create(47);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelMapping.BaseMapDerivedProperties"/>
        /// </summary>
        public static readonly OPCode BaseMapDerivedProperties = Create(48);
    }
}
