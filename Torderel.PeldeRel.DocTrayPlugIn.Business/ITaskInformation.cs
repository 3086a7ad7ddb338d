/*
 * The data of a follow-up task that the tax offices' index mask hands the task manager for a filed
 * document: the document, its client, law file, context, title and employee.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ITaskInformation
    {
        Guid DocumentUid { get; set; }

        Guid ClientUid { get; set; }

        Guid LawFileUid { get; set; }

        string DocumentContext { get; set; }

        string DocumentTitle { get; set; }

        Guid EmployeeUid { get; set; }
    }
}
