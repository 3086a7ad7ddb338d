/*
 * Op codes of the session of the archive client application: login, user, tenant, globals and scripts.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the client session, numbered 1 to 15 under the Session module: document
    /// definition and index mask, the current user, offline state, login and logout, the four
    /// global-variable calls, scripts, the current tenant, effective user ids, ShowLogin and the
    /// errors flag.
    /// </summary>
    public sealed class SessionModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Session, code); }

        public static readonly OPCode DocDefinition = Create(1);
        public static readonly OPCode IndexMask = Create(2);
        public static readonly OPCode CurrentUser = Create(3);
        public static readonly OPCode Offline = Create(4);
        /// <summary>
        /// One code covers all five Login overloads.
        /// </summary>
        public static readonly OPCode Login = Create(5);
        public static readonly OPCode Logout = Create(6);
        public static readonly OPCode CreateGlobal = Create(7);
        public static readonly OPCode SetGlobal = Create(8);
        public static readonly OPCode GetGlobal = Create(9);
        public static readonly OPCode DeleteGlobal = Create(10);
        public static readonly OPCode RunScript = Create(11);
        public static readonly OPCode CurrentTenant = Create(12);
        public static readonly OPCode EffectiveUserIDs = Create(13);
        public static readonly OPCode ShowLogin = Create(14);
        public static readonly OPCode ErrorsEnabled = Create(15);
    }
}
