/*
 * The workplace plug-in's context manager (see IContextManager). The DMS contexts, the role each
 * belongs to and the role the user works in are read from DmsContexts.xml beside this assembly.
 * The login takes the user logged in to this machine as the DMS user.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Business.Queries;
using Torderel.PeldeRel.Interface.Business.Repository;

namespace Torderel.PeldeRel.Business.Context
{
    [Service(typeof(IContextManager))]
    public sealed class ContextManager : IContextManager
    {
        private static readonly string ContextsFile =
            Path.Combine(Path.GetDirectoryName(typeof(ContextManager).Assembly.Location) ?? string.Empty, "DmsContexts.xml");

        public bool IsUserAuthenticated { get; private set; }

        public bool UserLogin()
        {
            IsUserAuthenticated = !string.IsNullOrEmpty(Environment.UserName);
            return IsUserAuthenticated;
        }

        public IUserRole GetActiveUserRole()
        {
            if (!IsUserAuthenticated)
                return null;
            return new UserRole((int)XDocument.Load(ContextsFile).Root.Attribute("ActiveUserRole"));
        }

        public IDMSContext GetDMSContextByID(int id)
        {
            return XDocument.Load(ContextsFile).Root.Elements("DMSContext")
                            .Where(context => (int)context.Attribute("ID") == id)
                            .Select(context => (IDMSContext)new DmsContext(id, new UserRole((int)context.Attribute("UserRole"))))
                            .FirstOrDefault();
        }

        private sealed class UserRole : IUserRole
        {
            public UserRole(int id)
            {
                ID = id;
            }

            public int ID { get; }
        }

        private sealed class DmsContext : IDMSContext
        {
            public DmsContext(int id, IUserRole userRole)
            {
                ID = id;
                UserRole = userRole;
            }

            public int ID { get; }

            public IUserRole UserRole { get; }
        }
    }
}
