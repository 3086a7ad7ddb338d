/*
 * The rows of the picker of case files: number, rubrum or register number contain the search text; with a client, its case files only.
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
    /// Registered as the service for IDataBrowseCasefileReader. The base reader finds case files
    /// using the texts, client number and deleted test that the overrides supply. Found records are
    /// wrapped in Row objects for display, and ReadCasefileByBrowseCasefile turns a chosen row back
    /// into its case file.
    /// </summary>
    [Service(typeof(IDataBrowseCasefileReader))]
    public sealed class DataBrowseCasefileReader : DataBrowseReader<ICaseFile>, IDataBrowseCasefileReader
    {
        public DataBrowseCasefileReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetCasefileCount(string filter, object filterDto)
        {
            // Uses the same Find call as ReadBrowseCasefiles, so for equal arguments the count is
            // taken from the same query as the rows.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseCasefile> ReadBrowseCasefiles(string filter)
        {
            return ReadBrowseCasefiles(filter, null);
        }

        public IList<IBrowseCasefile> ReadBrowseCasefiles(string filter, object filterDto)
        {
            // The cast makes Select produce IBrowseCasefile, so ToList returns the interface list
            // directly.
            return Find(filter, filterDto).Select(record => (IBrowseCasefile)new Row(record)).ToList();
        }

        public IList<IBrowseCasefile> GetEmptyList()
        {
            return new List<IBrowseCasefile>();
        }

        public ICaseFile ReadCasefileByBrowseCasefile(IBrowseCasefile browseCasefile)
        {
            // The as-cast returns null for null input and for any IBrowseCasefile that was not
            // built here as a Row.
            return (browseCasefile as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(ICaseFile record)
        {
            // The array always has three entries; all three are null when CaseFileReference is
            // null.
            return new[] { record.CaseFileReference?.Number, record.CaseFileReference?.Rubrum, record.CaseFileReference?.RegisterNumber };
        }

        protected override string ClientNumber(ICaseFile record)
        {
            return record.Client?.Number;
        }

        protected override bool IsDeleted(ICaseFile record)
        {
            // Relies on enum order: every state from DmsSysIndexStateJobFirst upward counts as
            // deleted.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        /// <summary>
        /// The display strings are read once, in the constructor, so later edits to the record do
        /// not change them, while Record still points to the live object.
        /// </summary>
        private sealed class Row : IBrowseCasefile
        {
            public Row(ICaseFile record)
            {
                Record = record;
                Number = record.CaseFileReference?.Number;
                Rubrum = record.CaseFileReference?.Rubrum;
                ClientNumber = record.Client?.Number;
                OrderYearNumber = record.Order?.YearNumber;
            }

            public ICaseFile Record { get; }

            public string Number { get; }

            public string Rubrum { get; }

            public string ClientNumber { get; }

            public string OrderYearNumber { get; }
        }
    }
}
