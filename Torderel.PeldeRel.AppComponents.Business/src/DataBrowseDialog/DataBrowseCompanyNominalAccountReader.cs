/*
 * The rows of the picker of nominal accounts: account number or description contain the search text; with a client, its own only.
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
    /// Nominal accounts are matched by AccountNumber and AccountDescription, and are narrowed to
    /// one client's accounts when the filter record is an IClient.
    /// </summary>
    [Service(typeof(IDataBrowseCompanyNominalAccountReader))]
    public sealed class DataBrowseCompanyNominalAccountReader : DataBrowseReader<ICompanyNominalAccount>, IDataBrowseCompanyNominalAccountReader
    {
        public DataBrowseCompanyNominalAccountReader([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public int GetCompanyNominalAccountCount(string filter, object filterDto)
        {
            // Each count runs its own Find, reading every nominal account through the data layer
            // and filtering it in memory.
            return Find(filter, filterDto).Count;
        }

        public IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter)
        {
            // With no filter record, the accounts of all clients that match the text are returned.
            return ReadBrowseCompanyNominalAccount(filter, null);
        }

        public IList<IBrowseCompanyNominalAccount> ReadBrowseCompanyNominalAccount(string filter, object filterDto)
        {
            // Wraps each match in a Row whose Number and Name come from AccountNumber and
            // AccountDescription.
            return Find(filter, filterDto).Select(record => (IBrowseCompanyNominalAccount)new Row(record)).ToList();
        }

        public IList<IBrowseCompanyNominalAccount> GetEmptyList()
        {
            // A new list is made on each call, so a caller can fill it without affecting any other
            // caller.
            return new List<IBrowseCompanyNominalAccount>();
        }

        public ICompanyNominalAccount ReadCompanyNominalAccountByBrowseCompanyNominalAccount(IBrowseCompanyNominalAccount browseCompanyNominalAccount)
        {
            // Only a Row from this reader has a record to return; anything else, or null, gives
            // null.
            return (browseCompanyNominalAccount as Row)?.Record;
        }

        protected override IEnumerable<string> Texts(ICompanyNominalAccount record)
        {
            // The search ignores case, so "bank" finds an account described as "Bank charges", and
            // an empty search text keeps every account.
            return new[] { record.AccountNumber, record.AccountDescription };
        }

        protected override string ClientNumber(ICompanyNominalAccount record)
        {
            // Compared by exact string equality with the filter client's Number.
            return record.ClientNumber;
        }

        protected override bool IsDeleted(ICompanyNominalAccount record)
        {
            // Accounts marked deleted are left out before the client and text checks are made.
            return record.SysIndexState >= (int)DmsSysIndexState.DmsSysIndexStateJobFirst;
        }

        private sealed class Row : IBrowseCompanyNominalAccount
        {
            public Row(ICompanyNominalAccount record)
            {
                // The record is kept so the chosen row maps back to the full
                // ICompanyNominalAccount.
                Record = record;
                Number = record.AccountNumber;
                Name = record.AccountDescription;
            }

            public ICompanyNominalAccount Record { get; }

            public string Number { get; }

            public string Name { get; }
        }
    }
}
