/*
 * The workplace plug-in's query manager (see IQueryManager): the saved queries are the Query
 * elements (ID, Guid, Name, Description, UserOwner) of each DMSContext in the context manager's
 * DmsContexts.xml, in their order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Business.Context;

namespace Torderel.PeldeRel.Business.Queries
{
    [Service(typeof(IQueryManager))]
    public sealed class QueryManager : IQueryManager
    {
        /// <summary>
        /// A null context gives an empty collection without reading the file.
        /// </summary>
        public IQueryCollection GetQueriesByContext(IDMSContext context)
        {
            // The queries of every DMSContext with a matching ID are joined in document order, so
            // duplicate IDs add up. ID and Guid are required, and Guid.Parse throws when Guid is
            // missing or malformed. A missing Name gives null. For example, <Query ID="3" Guid="…"
            // Name="Offen"/> gives Description "" and UserOwner false.
            var queries = context == null
                ? new List<IQuery>()
                : XDocument.Load(ContextManager.ContextsFile).Root.Elements("DMSContext")
                           .Where(element => (int)element.Attribute("ID") == context.ID)
                           .Elements("Query")
                           .Select(query => (IQuery)new Query((int)query.Attribute("ID"), Guid.Parse((string)query.Attribute("Guid")), (string)query.Attribute("Name"),
                                                              (string)query.Attribute("Description") ?? string.Empty, (bool?)query.Attribute("UserOwner") ?? false))
                           .ToList();
            // ToList has already run the query, so the collection holds a fixed snapshot of the
            // file.
            return new QueryCollection(queries);
        }

        private sealed class Query : IQuery
        {
            public Query(int id, Guid guid, string name, string description, bool userOwner)
            {
                Id = id;
                Guid = guid;
                Name = name;
                Description = description;
                UserOwner = userOwner;
            }

            public int Id { get; }

            public Guid Guid { get; }

            public string Name { get; }

            public string Description { get; }

            public bool UserOwner { get; }
        }

        private sealed class QueryCollection : IQueryCollection
        {
            private readonly IList<IQuery> queries;

            public QueryCollection(IList<IQuery> queries)
            {
                this.queries = queries;
            }

            public IEnumerator<IQuery> GetEnumerator()
            {
                return queries.GetEnumerator();
            }

            /// <summary>
            /// The non-generic enumerator hands back the generic one over the same list.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
