/*
 * The stored form of an employee (Personal) of a client: each mapped property is stored in the
 * column of N_PERSONAL its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IEmployee))]
    public sealed class Employee : DmsBaseDto, IEmployee
    {
        /// <summary>
        /// The base constructor only names the table, so every property reads the default of its
        /// type until it is assigned.
        /// </summary>
        public Employee() : base("N_PERSONAL")
        {
        }

        /// <summary>
        /// Number is an int here and reads 0 until set; assigning 0 to a new employee does not mark
        /// it modified.
        /// </summary>
        [DmsDataModelMapping("PERSONAL_NR")]
        public int Number { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("PERSONAL_NAME")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PERSONAL_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The dates are nullable: an unset date reads null, so assigning null to a new employee
        /// leaves it unmodified, while any date marks it. Nullable equality is used, so assigning
        /// the same date again is no change.
        /// </summary>
        [DmsDataModelMapping("PERSONAL_GEBURT")]
        public DateTime? BirthDate { get => Get<DateTime?>(); set => Set(value); }

        [DmsDataModelMapping("PERSONAL_EINTRITT")]
        public DateTime? EntryDate { get => Get<DateTime?>(); set => Set(value); }

        [DmsDataModelMapping("PERSONAL_AUSTRITT")]
        public DateTime? LeavingDate { get => Get<DateTime?>(); set => Set(value); }

        /// <summary>
        /// Client id and client number are both strings and read null until set.
        /// </summary>
        [DmsDataModelMapping("MANDANT_ID")]
        public string ClientIdentifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SysTimeStamp is not nullable and reads DateTime.MinValue until set.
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
