/*
 * The stored form of an area (Bereich) of the filing plan: each mapped property is stored in the
 * column of N_ARP_BEREICH its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Ties Area to IArea. The constructor hands the table name N_ARP_BEREICH to DmsBaseDto, and
    /// each marked property names its column there. Area has no related-record properties, so
    /// unlike Branch or Client its constructor seeds nothing.
    /// </summary>
    [DmsService(typeof(IArea))]
    public sealed class Area : DmsBaseDto, IArea
    {
        public Area() : base("N_ARP_BEREICH")
        {
        }

        [DmsDataModelMapping("ARP_BEREICH_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// Description reads ARP_BEREICH_BEZ, while Name reads ARP_BEREICH_BEZ_DMS. Swapping the
        /// two marks would swap which text each property carries.
        /// </summary>
        [DmsDataModelMapping("ARP_BEREICH_BEZ")]
        public string Description { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("ARP_BEREICH_BEZ_DMS")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The access list is kept as a plain string, the same way Branch, Client and Company keep
        /// theirs.
        /// </summary>
        [DmsDataModelMapping("ARP_BEREICH_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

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
