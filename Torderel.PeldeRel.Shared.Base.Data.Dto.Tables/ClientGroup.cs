/*
 * The stored form of a client group (Mandantengruppe): each mapped property is stored in the column
 * of N_MANDANT_GRUPPE its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a client group to N_MANDANT_GRUPPE with no nested records, so its constructor only
    /// passes the table name to DmsBaseDto.
    /// </summary>
    [DmsService(typeof(IClientGroup))]
    public sealed class ClientGroup : DmsBaseDto, IClientGroup
    {
        public ClientGroup() : base("N_MANDANT_GRUPPE")
        {
        }

        /// <summary>
        /// Name maps MANDANT_GRUPPE, the same column name that Client maps to its string Group
        /// property.
        /// </summary>
        [DmsDataModelMapping("MANDANT_GRUPPE")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The access list is held as a plain string, like the ACL columns of Area, Branch, Client
        /// and Company.
        /// </summary>
        [DmsDataModelMapping("MANDANT_GRUPPE_ACL")]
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
