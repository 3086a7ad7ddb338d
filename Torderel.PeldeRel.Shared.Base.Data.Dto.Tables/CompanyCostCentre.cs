/*
 * The stored form of a cost centre of the accounting (Kostenstelle, N_KOST1): each mapped property
 * is stored in the column of N_KOST1 its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a cost centre to N_KOST1. Its column names and property types match CompanyCostUnit
    /// exactly, and only the table name passed to DmsBaseDto tells the two apart. A change to one
    /// column list should therefore be checked against the other.
    /// </summary>
    [DmsService(typeof(ICompanyCostCentre))]
    public sealed class CompanyCostCentre : DmsBaseDto, ICompanyCostCentre
    {
        public CompanyCostCentre() : base("N_KOST1")
        {
        }

        /// <summary>
        /// Identifier maps KOST_ID as an int, while Number and the two names are strings.
        /// </summary>
        [DmsDataModelMapping("KOST_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("KOST_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KOST_KURZBEZ")]
        public string ShortName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KOST_LANGBEZ")]
        public string LongName { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The client is referred to only by its number in KOST_MANDANTNR. That number is a string,
        /// like Client.Number, and there is no nested IClient.
        /// </summary>
        [DmsDataModelMapping("KOST_MANDANTNR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// FiscalYear is a string, not an int, so KOST_WJ is not turned into a number here.
        /// </summary>
        [DmsDataModelMapping("KOST_WJ")]
        public string FiscalYear { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KOST_TYP")]
        public string Type { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// No SYSROWID column is mapped for this table.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
