/*
 * The workplace plug-in's context manager (see IContextManager). The DMS contexts, the role each
 * belongs to, their labels and the role the user works in are read from DmsContexts.xml beside
 * this assembly; the navigation lists the contexts of the role the user works in.
 * The login takes the user logged in to this machine as the DMS user.
 */
using System;
using System.Collections.Generic;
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
        internal static readonly string ContextsFile =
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
                            .Select(Context)
                            .FirstOrDefault();
        }

        public IDMSContextCollection GetNavDMSContextCollection()
        {
            XElement contexts = XDocument.Load(ContextsFile).Root;
            int activeRole = (int)contexts.Attribute("ActiveUserRole");
            return new DmsContextCollection(contexts.Elements("DMSContext").Where(context => (int)context.Attribute("UserRole") == activeRole).Select(Context));
        }

        private static IDMSContext Context(XElement context)
        {
            return new DmsContext((int)context.Attribute("ID"), new UserRole((int)context.Attribute("UserRole")), (string)context.Attribute("Label"));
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
            public DmsContext(int id, IUserRole userRole, string label)
            {
                ID = id;
                UserRole = userRole;
                Label = label;
            }

            public int ID { get; }

            public IUserRole UserRole { get; }

            public string Label { get; }
        }

        private sealed class DmsContextCollection : List<IDMSContext>, IDMSContextCollection
        {
            public DmsContextCollection(IEnumerable<IDMSContext> contexts) : base(contexts)
            {
            }
        }
    }
}
