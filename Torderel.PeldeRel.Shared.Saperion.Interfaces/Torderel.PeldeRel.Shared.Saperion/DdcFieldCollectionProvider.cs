/*
 * The fields (DDC fields) of an archive table by its name, as the archive client's table
 * definitions hold them (ISaperionApplication.DdcFields), found through DmsServiceProvider. A name
 * that is none of the client's tables (Databases) is unknown and gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion
{
    [DmsService(typeof(IDdcFieldCollectionProvider))]
    public sealed class DdcFieldCollectionProvider : IDdcFieldCollectionProvider
    {
        public IEnumerable<IDdcField> GetFieldCollection(string archiveName)
        {
            var application = DmsServiceProvider.GetService<ISaperionApplication>();
            if (application == null || string.IsNullOrEmpty(archiveName)
                || !(application.Databases ?? string.Empty).Split(';').Any(table => string.Equals(table.Trim(), archiveName, StringComparison.OrdinalIgnoreCase)))
                return null;

            return application.DdcFields(archiveName).Cast<IDdcField>().ToList();
        }
    }
}
