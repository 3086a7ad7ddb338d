/*
 * The stored form of an addressor or recipient (Absender/Empfänger) of post: each mapped property
 * is stored in the column of N_ABS_EMPF its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Registers the class under IAddressorRecipient through DmsService. Every property reads and
    /// writes through the Get and Set of DmsBaseDto, and each mark names the N_ABS_EMPF column its
    /// value belongs to.
    /// </summary>
    [DmsService(typeof(IAddressorRecipient))]
    public sealed class AddressorRecipient : DmsBaseDto, IAddressorRecipient
    {
        public AddressorRecipient() : base("N_ABS_EMPF")
        {
        }

        /// <summary>
        /// Number is a plain int, so unlike the int? properties in CaseFile it cannot be null.
        /// </summary>
        [DmsDataModelMapping("ABS_EMPF_NR")]
        public int Number { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("ABS_EMPF_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE and SYSROWID recur on most table DTOs in this
        /// folder, each with the same property type used here.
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
