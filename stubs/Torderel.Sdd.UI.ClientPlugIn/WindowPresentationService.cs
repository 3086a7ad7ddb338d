/*
 * Stand-in for the master-data system's window presentation service (see IWindowPresentationService):
 * ShowBrowsing lists the records of the master-data system that the browsing type names in the
 * browsing window: the clients, the case files, or the business partners of a company (custom
 * parameters ...GeschaeftspartnerBrowsing.Firma: the company's Guid; .Debitoren and .Kreditoren:
 * the types to list). The Guids of the chosen records go into the request's Ids; false when
 * nothing was chosen (Ids stay as they were).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Sdd.DataProvider;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.Sdd.UI.ClientPlugIn
{
    [Service(typeof(IWindowPresentationService))]
    public sealed class WindowPresentationService : IWindowPresentationService
    {
        private const string BusinessPartners = "Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.GeschaeftspartnerBrowsing.";

        public bool ShowBrowsing(BrowsingInfo browsingInfo, WorkItem workItem)
        {
            IList<object> chosen = BrowsingWindow.Choose(Title(browsingInfo.BrowsingType), browsingInfo.Multiselect, Columns(browsingInfo.BrowsingType), Rows(browsingInfo));
            if (chosen == null)
                return false;
            browsingInfo.Ids = chosen.ToArray();
            return true;
        }

        private static string Title(string browsingType)
        {
            switch (browsingType)
            {
                case "BrowsingType://Torderel.Sdd.Ui.Browsing/Clients": return "Mandanten";
                case "BrowsingType://Torderel.Anwalt.Services.Browsing/Akten": return "Akten";
                case "BrowsingType://Torderel.Sdd.Ui.Browsing/Geschaeftspartner": return "Geschäftspartner";
                default: throw new NotSupportedException("Browsing type " + browsingType + " is not known.");
            }
        }

        private static string[] Columns(string browsingType)
        {
            return browsingType.EndsWith("/Akten", StringComparison.Ordinal) ? new[] { "Aktennummer", "Rubrum" } : new[] { "Nummer", "Name", "Ort" };
        }

        private static IEnumerable<KeyValuePair<object, string[]>> Rows(BrowsingInfo browsingInfo)
        {
            switch (browsingInfo.BrowsingType)
            {
                case "BrowsingType://Torderel.Sdd.Ui.Browsing/Clients":
                    return new ClientDataProvider().GetAllClients(FormatTypeResponsibleEmployeeOrPartner.FormatTypeV32, CancellationToken.None)
                                                   .Select(client => BrowsingWindow.Row(client.Guid, client.Number, client.Name, client.Location));
                case "BrowsingType://Torderel.Anwalt.Services.Browsing/Akten":
                    var caseFiles = new List<ICaseFile>();
                    using (var reader = new LawyerDataProvider().GetCaseFilesAllAsPackages(100, CancellationToken.None))
                        for (var package = reader.GetFirstPackage(); package != null; package = reader.GetNextPackage())
                            caseFiles.AddRange(package);
                    return caseFiles.Select(caseFile => BrowsingWindow.Row(caseFile.Guid, caseFile.CaseFileReference?.Number, caseFile.CaseFileReference?.Rubrum));
                default:
                    var types = new[] { "Debitoren", "Kreditoren" }.Where(type => true.Equals(Parameter(browsingInfo, type))).Select(type => type.Substring(0, 1)).ToArray();
                    return new BusinessPartnerDataProvider().GetBusinessPartners(Guid.Parse(Convert.ToString(Parameter(browsingInfo, "Firma"))), types)
                                                            .Select(partner => BrowsingWindow.Row(partner.Guid.ToString(), partner.Number, partner.Name, partner.Location));
            }
        }

        private static object Parameter(BrowsingInfo browsingInfo, string name)
        {
            object value;
            return browsingInfo.CustomParameters.TryGetValue(BusinessPartners + name, out value) ? value : null;
        }
    }
}
