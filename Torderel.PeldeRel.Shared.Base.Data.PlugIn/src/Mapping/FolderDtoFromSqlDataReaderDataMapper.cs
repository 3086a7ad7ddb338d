/*
 * Fills an IFolder from the current SqlDataReader row. Map checks its arguments, opens a recorder
 * scope named after the interface and calls MapPhysicalData. MapPhysicalData delegates to the
 * inherited MapDtoInstance, and any exception is recorded before it propagates. The success note
 * is written only if no exception occurs.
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
    [DmsService(typeof(IDmsDataMapper), Argument = "IFolder_SqlDataReader")]
    public sealed class FolderDtoFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IFolder>
    {
        #region IDmsMapperFromSqlDataReader implementation

        protected override void Map(IFolder folder, SqlDataReader physicalData)
        {
            if(null == folder)
            {
                throw new ArgumentNullException("folder", "folder is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            // Disposed when the block ends, including when MapPhysicalData throws, so the scope is
            // always closed.
            using(var scope = DmsRecorder.RecordScope(Reasons.Developer, DataModelMappingModule.Map, typeof(IFolder).Name))
            {
                MapPhysicalData(folder, physicalData);
                scope.RecordInformation("physical data mapped");
            }
        }

        private void MapPhysicalData(IFolder folder, SqlDataReader physicalData)
        {
            // Duplicates Map's checks. Map is the sole caller and has already guarded both
            // arguments, so these cannot fail here.
            if(null == folder)
            {
                throw new ArgumentNullException("folder", "folder is <null>");
            }

            if(null == physicalData)
            {
                throw new ArgumentNullException("physicalData", "physicalData is <null>");
            }

            try
            {
                MapDtoInstance(folder, physicalData);
            }
            catch(Exception l_Exc)
            {
                // Recorded under the MapPhysicalData code and rethrown as is, so callers still
                // catch the original exception type.
                DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalData, l_Exc);
                throw;
            }
        }

        #endregion IDmsMapperFromSqlDataReader implementation
    }
}
