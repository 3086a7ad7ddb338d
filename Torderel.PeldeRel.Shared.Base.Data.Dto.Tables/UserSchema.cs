/*
 * The stored form of a user of the archive (Saperion's user table): each mapped property is stored
 * in the column of XSUSR_Schema its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IUserSchema))]
    public sealed class UserSchema : DmsBaseDto, IUserSchema
    {
        /// <summary>
        /// The base constructor receives XSUSR_Schema; no linked record is set up.
        /// </summary>
        public UserSchema() : base("XSUSR_Schema")
        {
        }

        /// <summary>
        /// Identifier is an int taken from the column ID.
        /// </summary>
        [DmsDataModelMapping("ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// LoginName, ShortName, LongName, FullName and FirstName are separate string columns, and
        /// none of them is derived from another here.
        /// </summary>
        [DmsDataModelMapping("ANMELDENAME")]
        public string LoginName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KURZNAME")]
        public string ShortName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("LANGNAME")]
        public string LongName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("VOLLNAME")]
        public string FullName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("VORNAME")]
        public string FirstName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("EMAIL")]
        public string Email { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// EmployeeNumber is kept as the string from PNR, not as a number.
        /// </summary>
        [DmsDataModelMapping("PNR")]
        public string EmployeeNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Nuko is a bool, and the three Nuko string properties after it each have their own
        /// column; nothing in this class ties their values to the flag.
        /// </summary>
        [DmsDataModelMapping("NUKO")]
        public bool Nuko { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("NUKO_KUERZEL")]
        public string NukoShortName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("NUKO_NACHNAME")]
        public string NukoLastName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("NUKO_VORNAME")]
        public string NukoFirstName { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// UserStatus is a plain int, and no enum is applied to it in this class.
        /// </summary>
        [DmsDataModelMapping("USER_STATUS")]
        public int UserStatus { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// The four SYS properties keep the types used across these table classes: DateTime,
        /// string, int and string.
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
