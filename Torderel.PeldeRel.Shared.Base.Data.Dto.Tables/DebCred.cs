/*
 * The stored form of a debtor or creditor (Debitor/Kreditor) of a client: each mapped property is
 * stored in the column of N_DEBKRED its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IDebCred))]
    public sealed class DebCred : DmsBaseDto, IDebCred
    {
        /// <summary>
        /// The base constructor only names the table, so until set each string reads null,
        /// Identifier and SysIndexState read 0 and SysTimeStamp reads DateTime.MinValue.
        /// </summary>
        public DebCred() : base("N_DEBKRED")
        {
        }

        /// <summary>
        /// Unlike the string identifiers of the cost centre and the free objects, this identifier
        /// is an int; setting 0 on a new record matches the default and does not mark it modified.
        /// </summary>
        [DmsDataModelMapping("DEBKRED_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// Set compares with the default string equality, so assigning the same text again leaves
        /// Modified unchanged, while text differing only in case counts as a change.
        /// </summary>
        [DmsDataModelMapping("DEBKRED_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_MANDANTNR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_ORT")]
        public string Location { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_PLZ")]
        public string Zip { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_STR")]
        public string Street { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_VERANTW")]
        public string ResponsibleEmployee { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_ABW_NR")]
        public string DifferingNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_SATZART")]
        public string RecordType { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Reading it on a new record gives DateTime.MinValue rather than null, since a DateTime
        /// cannot be null.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
