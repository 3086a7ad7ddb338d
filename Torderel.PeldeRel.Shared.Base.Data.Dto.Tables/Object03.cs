/*
 * The stored form of an object of the free object list 03 (N_OBJEKT_03) of a client: each mapped
 * property is stored in the column of N_OBJEKT_03 its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IObject03))]
    public sealed class Object03 : DmsBaseDto, IObject03
    {
        /// <summary>
        /// The base constructor receives N_OBJEKT_03; no linked record is set up, unlike Order or
        /// SubjectGroup.
        /// </summary>
        public Object03() : base("N_OBJEKT_03")
        {
        }

        /// <summary>
        /// Identifier is a string here, while RecordState and RecordType hold theirs as int.
        /// </summary>
        [DmsDataModelMapping("OBJEKT_03_ID")]
        public string Identifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("OBJEKT_03_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Client id and number are plain string columns here, not a linked IClient as in Order.
        /// </summary>
        [DmsDataModelMapping("MANDANT_ID")]
        public string ClientIdentifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SysTimeStamp is typed DateTime, not DateTime?, so it cannot hold null.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SysIndexState is the only int among the four SYS properties.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }
    }
}
