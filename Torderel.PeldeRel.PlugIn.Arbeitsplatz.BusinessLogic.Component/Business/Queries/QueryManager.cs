/*
 * The saved queries of the DMS contexts (see IQueryManager), read from DmsContexts.xml beside this
 * assembly: the Query elements (Guid, Name, Description, UserOwner) of a context's DMSContext
 * element, in their order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Business.Context;

namespace Torderel.PeldeRel.Business.Queries
{
    [Service(typeof(IQueryManager))]
    public sealed class QueryManager : IQueryManager
    {
        public IList<IQuery> GetQueriesByContext(IDMSContext context)
        {
            int id = ((ContextManager.DmsContext)context).ID;
            return XDocument.Load(ContextManager.ContextsFile).Root.Elements("DMSContext")
                            .Where(element => (int)element.Attribute("ID") == id)
                            .Elements("Query")
                            .Select(query => (IQuery)new Query(Guid.Parse((string)query.Attribute("Guid")), (string)query.Attribute("Name"),
                                                               (string)query.Attribute("Description") ?? string.Empty, (bool?)query.Attribute("UserOwner") ?? false))
                            .ToList();
        }

        private sealed class Query : IQuery
        {
            public Query(Guid guid, string name, string description, bool userOwner)
            {
                Guid = guid;
                Name = name;
                Description = description;
                UserOwner = userOwner;
            }

            public Guid Guid { get; }

            public string Name { get; }

            public string Description { get; }

            public bool UserOwner { get; }
        }
    }
}
