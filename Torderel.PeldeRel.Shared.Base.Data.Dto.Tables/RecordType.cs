/*
 * The stored form of a record type (Belegart): each mapped property is stored in the column of
 * N_BELEG_ART its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IRecordType))]
    public sealed class RecordType : DmsBaseDto, IRecordType
    {
        /// <summary>
        /// The base constructor receives N_BELEG_ART; the class links no other record.
        /// </summary>
        public RecordType() : base("N_BELEG_ART")
        {
        }

        /// <summary>
        /// Identifier is an int, the same type RecordState uses for its id.
        /// </summary>
        [DmsDataModelMapping("BELEG_ART_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("BELEG_ART_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Only the client number is mapped here, as a plain string; this class has no client id
        /// property and no linked IClient as Order has.
        /// </summary>
        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }
    }
}
