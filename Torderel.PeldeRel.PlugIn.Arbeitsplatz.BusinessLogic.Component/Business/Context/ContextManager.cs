/*
 * The workplace plug-in's context manager (see IContextManager). The DMS contexts, the role each
 * belongs to, their labels, the role the user works in, the install scenario and the workplace (AP)
 * contexts with their default DMS context are read from DmsContexts.xml beside this assembly, or
 * from the file that PELDEREL_DMS_CONTEXTS names; the navigation lists the contexts of the role
 * the user works in; each context lists the documents of its archive table (IndexTable). The login
 * logs the user of this machine in to the archive (the archive knows the user of the machine's
 * login, no password); a refused login is traced and leaves the user unauthenticated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Business.Queries;
using Torderel.PeldeRel.Interface.Dms;
using Torderel.PeldeRel.Interface.Business.Repository;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Business.Context
{
    [Service(typeof(IContextManager))]
    public sealed class ContextManager : IContextManager
    {
        /// <summary>
        /// A non-empty PELDEREL_DMS_CONTEXTS wins, and an unset or empty variable falls back to the
        /// assembly's directory. When no directory comes back, the bare file name resolves against
        /// the working directory. QueryManager reads its queries from this same path.
        /// </summary>
        internal static string ContextsFile =>
            Environment.GetEnvironmentVariable("PELDEREL_DMS_CONTEXTS") is string file && file.Length > 0
                ? file
                : Path.Combine(Path.GetDirectoryName(typeof(ContextManager).Assembly.Location) ?? string.Empty, "DmsContexts.xml");

        /// <summary>
        /// Only UserLogin sets this, and nothing else holds state: every other lookup loads the
        /// file anew, so edits show on the next call, and a missing file throws from that call.
        /// </summary>
        public bool IsUserAuthenticated { get; private set; }

        public bool UserLogin()
        {
            var archive = DmsServiceProvider.GetService<ISaperionApplication>();
            try
            {
                // The login runs only when the archive has no user yet, so an archive that already
                // has a user keeps it and counts as authenticated.
                if (string.IsNullOrEmpty(archive.UserName))
                    archive.Login(Environment.UserName);
            }
            catch (Exception exception)
            {
                Tracer.Error("Torderel.PeldeRel.Business.Context", exception, "DMS Anmeldung von " + Environment.UserName + " gescheitert.");
            }
            // The result comes from the archive's user name after the attempt, so a login that
            // neither throws nor sets a name also leaves the user unauthenticated.
            IsUserAuthenticated = !string.IsNullOrEmpty(archive.UserName);
            return IsUserAuthenticated;
        }

        public IUserRole GetActiveUserRole()
        {
            // GetActiveUserRole returns null until a successful UserLogin, and so does
            // GetActiveUser.
            if (!IsUserAuthenticated)
                return null;
            // The root must carry an integer ActiveUserRole, because the int cast throws when the
            // attribute is missing.
            return new UserRole((int)XDocument.Load(ContextsFile).Root.Attribute("ActiveUserRole"));
        }

        public IDMSContext GetDMSContextByID(int id)
        {
            // The first DMSContext in document order with the ID wins, so a later duplicate is
            // never returned, and no match gives null. Every element scanned before the match must
            // carry ID, or the cast throws.
            return XDocument.Load(ContextsFile).Root.Elements("DMSContext")
                            .Where(context => (int)context.Attribute("ID") == id)
                            .Select(Context)
                            .FirstOrDefault();
        }

        public IDMSContextCollection GetNavDMSContextCollection()
        {
            XElement contexts = XDocument.Load(ContextsFile).Root;
            // This reads the role without the login check of GetActiveUserRole, so the navigation
            // lists contexts before login too. For example, ActiveUserRole="2" keeps only the
            // contexts with UserRole="2", in file order.
            int activeRole = (int)contexts.Attribute("ActiveUserRole");
            return new DmsContextCollection(contexts.Elements("DMSContext").Where(context => (int)context.Attribute("UserRole") == activeRole).Select(Context));
        }

        private static IDMSContext Context(XElement context)
        {
            // ID and UserRole are required, because the int casts throw when they are missing. A
            // missing Label or IndexTable gives null.
            return new DmsContext((int)context.Attribute("ID"), new UserRole((int)context.Attribute("UserRole")), (string)context.Attribute("Label"), (string)context.Attribute("IndexTable"));
        }

        public IInstallScenario GetActiveInstallScenario()
        {
            // The integer is taken as it stands, with no range check here.
            return new InstallScenario((int)XDocument.Load(ContextsFile).Root.Attribute("InstallScenario"));
        }

        public IAPContext GetAPContextByID(int id)
        {
            return XDocument.Load(ContextsFile).Root.Elements("APContext")
                            .Where(context => (int)context.Attribute("ID") == id)
                            .Select(context => (IAPContext)new APContext(id, (int)context.Attribute("DefaultDMSContext")))
                            .FirstOrDefault();
        }

        public IDmsUser GetActiveUser()
        {
            // The name is the machine login name, the same one UserLogin passes to the archive.
            return IsUserAuthenticated ? new DmsUser(Environment.UserName) : null;
        }

        public IDMSContext GetDefaultDMSContextForAPContext(IAPContext apContext, IDmsUser user)
        {
            // apContext must be an APContext from GetAPContextByID, or the cast throws, and user
            // is only checked for null. For example, an AP context with DefaultDMSContext 5 yields
            // GetDMSContextByID(5), which is null when no DMSContext has ID 5.
            return apContext == null || user == null ? null : GetDMSContextByID(((APContext)apContext).DefaultDMSContext);
        }

        private sealed class InstallScenario : IInstallScenario
        {
            public InstallScenario(int id)
            {
                ID = id;
            }

            public int ID { get; }
        }

        private sealed class APContext : IAPContext
        {
            public APContext(int id, int defaultDmsContext)
            {
                ID = id;
                DefaultDMSContext = defaultDmsContext;
            }

            public int ID { get; }

            public int DefaultDMSContext { get; }
        }

        private sealed class DmsUser : IDmsUser
        {
            public DmsUser(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }

        private sealed class UserRole : IUserRole
        {
            public UserRole(int id)
            {
                ID = id;
            }

            public int ID { get; }
        }

        internal sealed class DmsContext : IDMSContext
        {
            public DmsContext(int id, IUserRole userRole, string label, string indexTableName)
            {
                ID = id;
                UserRole = userRole;
                Label = label;
                IndexTableName = indexTableName;
            }

            public int ID { get; }

            public IUserRole UserRole { get; }

            public string Label { get; }

            public string IndexTableName { get; }
        }

        private sealed class DmsContextCollection : List<IDMSContext>, IDMSContextCollection
        {
            /// <summary>
            /// List copies the sequence while it is built, so the query over the loaded file runs
            /// once and later enumeration sees a fixed list.
            /// </summary>
            public DmsContextCollection(IEnumerable<IDMSContext> contexts) : base(contexts)
            {
            }
        }
    }
}
