/*
 * The stored form of a court file reference (Gerichtsaktenzeichen) of a case file: each mapped
 * property is stored in the column of N_RA_GER_AZ its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a court file reference to N_RA_GER_AZ. Seven of its column names also appear in the
    /// list CaseFile gives for its nested CaseFileReference, so renaming one of them here means
    /// checking that list as well.
    /// </summary>
    [DmsService(typeof(ICaseFileReference))]
    public sealed class CaseFileReference : DmsBaseDto, ICaseFileReference
    {
        public CaseFileReference() : base("N_RA_GER_AZ")
        {
        }

        /// <summary>
        /// Number maps RA_AKTEN_NR, the one column CaseFile names in the second array of its
        /// CaseFileReference mark.
        /// </summary>
        [DmsDataModelMapping("RA_AKTEN_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// NumberReference maps RA_AKTEN_NR_GER_AZ, a column separate from both Number
        /// (RA_AKTEN_NR) and Reference (RA_GER_AZ).
        /// </summary>
        [DmsDataModelMapping("RA_AKTEN_NR_GER_AZ")]
        public string NumberReference { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_GER_AZ")]
        public string Reference { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_GER_AZ_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_RUBRUM")]
        public string Rubrum { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_REGISTER_NR")]
        public string RegisterNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The running number, year and both location fields are int?, so each can be null when its
        /// column holds no value. Location and CompanyLocation are numbers, not place names.
        /// </summary>
        [DmsDataModelMapping("RA_AKTEN_LFD_NR")]
        public int? CurrentNumber { get => Get<int?>(); set => Set(value); }

        [DmsDataModelMapping("RA_AKTEN_JAHR")]
        public int? Year { get => Get<int?>(); set => Set(value); }

        [DmsDataModelMapping("RA_AKTEN_STANDORT")]
        public int? Location { get => Get<int?>(); set => Set(value); }

        [DmsDataModelMapping("RA_AKTEN_U_STANDORT")]
        public int? CompanyLocation { get => Get<int?>(); set => Set(value); }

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
