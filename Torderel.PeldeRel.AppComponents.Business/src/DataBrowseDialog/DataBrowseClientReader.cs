/*
 * The rows of the picker of clients: number, name (or place) contain the search text.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Every call here passes null as the filter record, so Find never narrows clients by a client
    /// number.
    /// </summary>
    [Service(typeof(IDataBrowseClientReader))]
    public sealed class DataBrowseClientReader : DataBrowseReader<IClient>, IDataBrowseClientReader
    {
        public DataBrowseClientReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetClientCount(string filter)
        {
            // Runs the whole Find again instead of reusing a list from ReadBrowseClients, so the
            // count and the rows come from two separate reads.
            return Find(filter, null).Count;
        }

        public IList<IBrowseClient> ReadBrowseClients(string filter)
        {
            // Each match is wrapped in a Row that keeps its record, so a picked row can be turned
            // back into the client by ReadClientByBrowseClient.
            return Find(filter, null).Select(record => (IBrowseClient)new Row(record)).ToList();
        }

        public IList<IBrowseClient> GetEmptyList()
        {
            return new List<IBrowseClient>();
        }

        public IClient ReadClientByBrowseClient(IBrowseClient browseClient)
        {
            // Only a Row made by this reader carries a record; any other IBrowseClient, or null,
            // gives null.
            return (browseClient as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(IClient record)
        {
            // Location is searched but Row does not show it, so a client can be found by text that
            // appears in neither its shown number nor its name.
            return new[] { record.Number, record.Name, record.Location };
        }

        protected override bool IsDeleted(IClient record)
        {
            // Records at or above this state are dropped before the text check.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        private sealed class Row : IBrowseClient
        {
            public Row(IClient record)
            {
                Record = record;
                // The values are read once, when the row is built, so later changes to the
                // record's properties do not appear in the row.
                Guid = record.Guid;
                Number = record.Number;
                Name = record.Name;
            }

            public IClient Record { get; }

            public string Guid { get; }

            public string Number { get; }

            public string Name { get; }
        }
    }
}
