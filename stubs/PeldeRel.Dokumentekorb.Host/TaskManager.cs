/*
 * Stand-in for the host's task manager (ITaskManager): the task program is not here, so the
 * follow-up task the tax offices' mask asks for is recorded (Tasks, a copy of its data at the time
 * it was given) and traced.
 */
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(ITaskManager))]
    public class TaskManager : ITaskManager
    {
        private const string Category = "PeldeRel.Dokumentekorb.Host";

        public IList<ITaskInformation> Tasks { get; } = new List<ITaskInformation>();

        public void CreateTask(ITaskInformation taskInformation)
        {
            Tasks.Add(new TaskInformation
            {
                DocumentUid = taskInformation.DocumentUid,
                ClientUid = taskInformation.ClientUid,
                LawFileUid = taskInformation.LawFileUid,
                DocumentContext = taskInformation.DocumentContext,
                DocumentTitle = taskInformation.DocumentTitle,
                EmployeeUid = taskInformation.EmployeeUid
            });
            Tracer.Information(Category, "Aufgabe angelegt: Dokument {0}, Mandant {1}, Akte {2}, {3}, \"{4}\", Mitarbeiter {5}", taskInformation.DocumentUid, taskInformation.ClientUid,
                taskInformation.LawFileUid, taskInformation.DocumentContext, taskInformation.DocumentTitle, taskInformation.EmployeeUid);
        }
    }
}
