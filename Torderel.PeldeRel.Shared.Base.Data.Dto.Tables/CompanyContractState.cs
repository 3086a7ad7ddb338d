/*
 * The stored form of a contract state (Vertragsstatus): each mapped property is stored in the
 * column of N_VERTRAGS_STATUS its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(ICompanyContractState))]
    public sealed class CompanyContractState : DmsBaseDto, ICompanyContractState
    {
        public CompanyContractState() : base("N_VERTRAGS_STATUS")
        {
        }

        [DmsDataModelMapping("VERTRAGS_STATUS")]
        public string State { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
