/*
 * The stored form of a kind of inbound post (Posteingangsart): each mapped property is stored in
 * the column of N_PE_ART its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IInboundType))]
    public sealed class InboundType : DmsBaseDto, IInboundType
    {
        /// <summary>
        /// The base constructor only names the table; each property stays unset and reads its
        /// type's default until assigned.
        /// </summary>
        public InboundType() : base("N_PE_ART")
        {
        }

        [DmsDataModelMapping("PE_ART_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Active is a string, not a bool, so it reads null until set; assigning the same text
        /// again leaves the object unmodified.
        /// </summary>
        [DmsDataModelMapping("PE_ART_AKTIV")]
        public string Active { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PE_ART_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Unset, this reads DateTime.MinValue; only a time different from the stored one marks the
        /// type modified.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SysIndexState reads 0 until set, so assigning 0 to a new type changes nothing.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }
    }
}
