/*
 * Stand-in for the host's follow-up task data (ITaskInformation) that the tax offices' mask fills
 * for a filed document; the host's task manager, which would create the task, is not here.
 */
using System;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(ITaskInformation))]
    public class TaskInformation : ITaskInformation
    {
        public Guid DocumentUid { get; set; }

        public Guid ClientUid { get; set; }

        public Guid LawFileUid { get; set; }

        public string DocumentContext { get; set; }

        public string DocumentTitle { get; set; }

        public Guid EmployeeUid { get; set; }
    }
}
