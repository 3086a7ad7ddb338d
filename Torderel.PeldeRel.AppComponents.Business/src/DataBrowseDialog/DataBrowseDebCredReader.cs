/*
 * The rows of the picker of debtors and creditors: number, differing number or name contain the search text; with a client, its own only.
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
    /// Debtors and creditors are narrowed by client like the company records, but IsDeleted is not
    /// overridden, so the base returns false and no record is left out because of its state.
    /// </summary>
    [Service(typeof(IDataBrowseDebCredReader))]
    public sealed class DataBrowseDebCredReader : DataBrowseReader<IDebCred>, IDataBrowseDebCredReader
    {
        public DataBrowseDebCredReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetDebCredCount(string filter, object filterDto)
        {
            // Uses the same filter as ReadBrowseDebCred with two arguments, but reads the records
            // anew.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseDebCred> ReadBrowseDebCred(string filter)
        {
            // A null filter record means no client narrowing.
            return ReadBrowseDebCred(filter, null);
        }

        public IList<IBrowseDebCred> ReadBrowseDebCred(string filter, object filterDto)
        {
            // Each match becomes a Row showing Number and Name, in the order the data layer
            // returns the records.
            return Find(filter, filterDto).Select(record => (IBrowseDebCred)new Row(record)).ToList();
        }

        public IList<IBrowseDebCred> GetEmptyList()
        {
            return new List<IBrowseDebCred>();
        }

        public IDebCred ReadDebCredByBrowseDebCred(IBrowseDebCred browseDebCred)
        {
            // Returns the IDebCred kept by this reader's Row, or null for any other browse row or
            // for null.
            return (browseDebCred as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(IDebCred record)
        {
            // DifferingNumber is searched but not shown in the row; because null texts are
            // skipped, a record without one can still match by its number or name.
            return new[] { record.Number, record.Name, record.DifferingNumber };
        }

        protected override string ClientNumber(IDebCred record)
        {
            // Narrowing needs an exact match of this number with the filter client's Number.
            return record.ClientNumber;
        }

        private sealed class Row : IBrowseDebCred
        {
            public Row(IDebCred record)
            {
                // The record is kept for ReadDebCredByBrowseDebCred.
                Record = record;
                Number = record.Number;
                Name = record.Name;
            }

            public IDebCred Record { get; }

            public string Number { get; }

            public string Name { get; }
        }
    }
}
