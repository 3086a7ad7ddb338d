/*
 * Op codes of the administration of users, groups, roles, profiles and access control lists.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the administration calls of the archive client: lookups by name, the
    /// typed collections, adding and deleting groups, users, roles and ACLs, the user export and
    /// the event log. Each field is built once when the type initializes, through the private
    /// Create that fixes the module to Administration, so only the numbers 1 to 19 differ.
    /// </summary>
    public sealed class AdministrationModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Administration, code); }

        public static readonly OPCode SearchGroup = Create(1);
        public static readonly OPCode SearchUser = Create(2);
        public static readonly OPCode SearchProfile = Create(3);
        public static readonly OPCode SearchRole = Create(4);
        public static readonly OPCode SearchAcl = Create(5);
        public static readonly OPCode Acls = Create(6);
        public static readonly OPCode Groups = Create(7);
        public static readonly OPCode Users = Create(8);
        public static readonly OPCode Profiles = Create(9);
        public static readonly OPCode AddGroup = Create(10);
        public static readonly OPCode AddUser = Create(11);
        public static readonly OPCode AddRole = Create(12);
        public static readonly OPCode AddAcl = Create(13);
        public static readonly OPCode DeleteGroup = Create(14);
        public static readonly OPCode DeleteUser = Create(15);
        public static readonly OPCode DeleteRole = Create(16);
        public static readonly OPCode DeleteAcl = Create(17);
        public static readonly OPCode UserExport = Create(18);
        /// <summary>
        /// One code stands for both WriteEventLog overloads, with or without a kind.
        /// </summary>
        public static readonly OPCode WriteEventLog = Create(19);
    }
}
