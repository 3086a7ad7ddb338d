/*
 * The employees of the office for the index masks (see IEmployeeManager): the employees whom a
 * client names as responsible for one of its matters come first, in the order of the list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IEmployeeManager))]
    public sealed class EmployeeManager : IEmployeeManager
    {
        private readonly IDmsDataAccess dmsDataAccess;

        [InjectionConstructor]
        public EmployeeManager([ServiceDependency] IDmsDataAccess dmsDataAccess)
        {
            this.dmsDataAccess = dmsDataAccess;
        }

        public void SortResponsibleEmployeesToTop(Guid clientId, BindingList<IBrowseEmployee> employees)
        {
            // Without client information the list stays as it is.
            var client = dmsDataAccess.GetDmsClientInformation(clientId);
            if (client == null)
                return;
            // The names of the twelve competences; null or empty ones are dropped, and a name
            // given twice does no harm since it is only tested with Contains.
            var responsible = new[]
            {
                client.CompetenceMandateResponsibility, client.CompetenceAnnualAccounts, client.CompetenceAccounting, client.CompetenceWageAccounting,
                client.CompetenceTaxDeclaration, client.CompetenceTaxConsulting, client.CompetenceNoticeAudit, client.CompetenceAssetAccounting,
                client.CompetenceBusinessCounselling, client.CompetenceLegalCounselling, client.CompetenceNotarialTasks, client.CompetenceFinancialAudit
            }.Where(name => !string.IsNullOrEmpty(name)).ToList();
            // Names match exactly, with case; the matches are copied first because removing from
            // employees while enumerating it would throw. Matches keep the list's order, not the
            // competences' order: [A, B, C, D] with D and B responsible becomes [B, D, A, C].
            var first = employees.Where(employee => responsible.Contains(employee.Name)).ToList();
            if (first.Count == 0)
                return;
            // Events are off during the moves so bound controls see no half-sorted list; the
            // earlier setting is restored and one reset then reports the whole change.
            bool raise = employees.RaiseListChangedEvents;
            employees.RaiseListChangedEvents = false;
            foreach (var employee in first)
                employees.Remove(employee);
            for (int index = 0; index < first.Count; index++)
                employees.Insert(index, first[index]);
            employees.RaiseListChangedEvents = raise;
            employees.ResetBindings();
        }
    }
}
