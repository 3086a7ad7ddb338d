/*
 * The stored form of a document type of outbound post (Postausgang): each mapped property is stored
 * in the column of N_PA_DOKUART its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IOutboundDocumentType))]
    public sealed class OutboundDocumentType : DmsBaseDto, IOutboundDocumentType
    {
        /// <summary>
        /// The base constructor receives N_PA_DOKUART; no linked record is set up, and every
        /// property uses the single-column mapping.
        /// </summary>
        public OutboundDocumentType() : base("N_PA_DOKUART")
        {
        }

        /// <summary>
        /// Number is an int, while Name and Guid are strings.
        /// </summary>
        [DmsDataModelMapping("PA_DOKUART_NR")]
        public int Number { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("PA_DOKUART_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The GUID is kept as a string, not as System.Guid.
        /// </summary>
        [DmsDataModelMapping("PA_DOKUART_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The four SYS properties have the same types as in Order and OutboundType: DateTime,
        /// string, int and string.
        /// </summary>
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
