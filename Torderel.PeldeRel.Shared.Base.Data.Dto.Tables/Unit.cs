/*
 * The stored form of a unit (Referat) of a law firm: each mapped property is stored in the column
 * of N_RA_REFERAT its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IUnit))]
    public sealed class Unit : DmsBaseDto, IUnit
    {
        /// <summary>
        /// The base constructor receives N_RA_REFERAT; the class links no other record.
        /// </summary>
        public Unit() : base("N_RA_REFERAT")
        {
        }

        /// <summary>
        /// Number is an int, so RA_REFERAT_NR is read as an integer.
        /// </summary>
        [DmsDataModelMapping("RA_REFERAT_NR")]
        public int Number { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// The name comes from the column RA_REFERAT itself, not from a _BEZ column as in most of
        /// the other table classes.
        /// </summary>
        [DmsDataModelMapping("RA_REFERAT")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Guid is a string, as in OutboundType and OutboundDocumentType.
        /// </summary>
        [DmsDataModelMapping("RA_REFERAT_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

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
