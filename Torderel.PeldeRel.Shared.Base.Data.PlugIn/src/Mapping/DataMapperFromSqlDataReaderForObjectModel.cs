/*
 * Fills IObject02 and IProperty instances from the current row of a SqlDataReader. In each mapper,
 * Map rejects null arguments, opens a recorder scope named after the target interface and passes
 * the work to MapPhysicalData. MapPhysicalData calls the inherited MapDtoInstance, records any
 * exception it raises and then rethrows it. The "physical data mapped" note is written only when
 * that call returns normally.
 */
using System;
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    /// <summary>
    /// Marks the class as an IDmsDataMapper service. Its Argument joins the target interface name
    /// and the reader type, the same pattern every mapper here follows.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IObject02_SqlDataReader")]
    public sealed class Object02DtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IObject02>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IObject02 object02, SqlDataReader physicalData)
        {
            // Null arguments throw here, before any scope opens, so nothing is recorded for them.
            if(null == object02)
            {
                throw new ArgumentNullException("object02", "object02 is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // The using block disposes the scope on the way out, whether mapping succeeds or
            // throws.
            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IObject02).Name))
            {
                MapPhysicalData(object02, physicalData);
                // Reached only when MapPhysicalData returns; an exception from it skips this note.
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IObject02 object02, SqlDataReader physicalData)
        {
            if(null == object02)
            {
                throw new ArgumentNullException("object02", "object02 is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(object02, physicalData);
            }
            catch(Exception l_Exc)
            {
                // The failure is recorded under the MapPhysicalData code. The bare throw that
                // follows passes the original exception and its stack trace on to the caller.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }

    /// <summary>
    /// Same flow as the IObject02 mapper above; only the target type and the Argument differ.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IProperty_SqlDataReader")]
    public sealed class PropertyDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IProperty>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IProperty property, SqlDataReader physicalData)
        {
            if(null == property)
            {
                throw new ArgumentNullException("property", "property is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IProperty).Name))
            {
                MapPhysicalData(property, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IProperty property, SqlDataReader physicalData)
        {
            // Repeats the checks in Map. Map is the only caller and has already checked both
            // arguments, so these always pass when this runs.
            if(null == property)
            {
                throw new ArgumentNullException("property", "property is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(property, physicalData);
            }
            catch(Exception l_Exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
