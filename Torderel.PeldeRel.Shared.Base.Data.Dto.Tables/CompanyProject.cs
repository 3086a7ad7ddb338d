/*
 * The stored form of a project (Projekt) of a client: each mapped property is stored in the column
 * of N_PROJEKT its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(ICompanyProject))]
    public sealed class CompanyProject : DmsBaseDto, ICompanyProject
    {
        /// <summary>
        /// The base constructor only names the table and stores no value, so each property below
        /// reads its type's default (null for the strings, DateTime.MinValue, 0) until it is set.
        /// </summary>
        public CompanyProject() : base("N_PROJEKT")
        {
        }

        /// <summary>
        /// Each property is kept in the base's value store under its own name, which
        /// CallerMemberName passes to Get and Set; assigning a string equal to the stored one
        /// leaves the object unmodified.
        /// </summary>
        [DmsDataModelMapping("PROJEKT_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PROJEKT_BEZ")]
        public string Description { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PROJEKT_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_GUID")]
        public string ClientGuid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_ID")]
        public string ClientIdentifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DEBKRED_NR")]
        public string DebCredNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// On a new project this reads DateTime.MinValue, so assigning DateTime.MinValue does not
        /// mark the object modified, while any other time does.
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
