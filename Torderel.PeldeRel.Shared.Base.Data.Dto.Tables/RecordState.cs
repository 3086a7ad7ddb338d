/*
 * The stored form of a record state (Belegstatus): each mapped property is stored in the column of
 * N_BELEG_STATUS its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IRecordState))]
    public sealed class RecordState : DmsBaseDto, IRecordState
    {
        /// <summary>
        /// The base constructor receives N_BELEG_STATUS; no linked record is set up.
        /// </summary>
        public RecordState() : base("N_BELEG_STATUS")
        {
        }

        /// <summary>
        /// Identifier is an int here, unlike the string ids of Object03 and SubjectGroup.
        /// </summary>
        [DmsDataModelMapping("BELEG_STATUS_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("BELEG_STATUS_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("BELEG_STATUS_KONTEXT")]
        public string Context { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Colour is held as an int, not as a colour type, so any turning of it into a display
        /// colour is left to code outside this class.
        /// </summary>
        [DmsDataModelMapping("BELEG_STATUS_KOLI")]
        public int Colour { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// IsDefault is typed bool and read through Get&lt;bool&gt;().
        /// </summary>
        [DmsDataModelMapping("BELEG_STATUS_STANDARD")]
        public bool IsDefault { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Order is an int from BELEG_STATUS_REIHENFOLGE; this class only holds it and does no
        /// sorting.
        /// </summary>
        [DmsDataModelMapping("BELEG_STATUS_REIHENFOLGE")]
        public int Order { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// IsNotEditable is a bool like IsDefault.
        /// </summary>
        [DmsDataModelMapping("BELEG_STATUS_NICHTEDITIERBAR")]
        public bool IsNotEditable { get => Get<bool>(); set => Set(value); }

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
