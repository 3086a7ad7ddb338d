/*
 * The stored form of a kind of outbound post (Postausgangsart): each mapped property is stored in
 * the column of N_PA_ART its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IOutboundType))]
    public sealed class OutboundType : DmsBaseDto, IOutboundType
    {
        /// <summary>
        /// The base constructor receives N_PA_ART, and the class links no other record.
        /// </summary>
        public OutboundType() : base("N_PA_ART")
        {
        }

        [DmsDataModelMapping("PA_ART_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Active is held as the string from PA_ART_AKTIV, not as a bool, and this class does not
        /// convert it.
        /// </summary>
        [DmsDataModelMapping("PA_ART_AKTIV")]
        public string Active { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Guid is a string, as in OutboundDocumentType and Unit.
        /// </summary>
        [DmsDataModelMapping("PA_ART_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SysIndexState is an int, while SysModifyUser and SysRowId are strings.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }
    }
}
