/*
 * The stored form of an order file (Auftragsakte) of a client: each mapped property is stored in
 * the column of N_AUFTRAGSAKTE its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(ICompanyOrderfile))]
    public sealed class CompanyOrderfile : DmsBaseDto, ICompanyOrderfile
    {
        public CompanyOrderfile() : base("N_AUFTRAGSAKTE")
        {
        }

        [DmsDataModelMapping("AUFTRAG_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_BEZ")]
        public string Description { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }
    }
}
