/*
 * Finds the logon type for a scheduled task from parsed arguments. TaskPropertyService first
 * checks the TaskLogon argument across the whole collection list. If that passes, the first
 * argument of the given collection must carry exactly one value, and GetTaskLogonType maps it by
 * case-insensitive name to a _TASK_LOGON_TYPE. Every other outcome throws
 * InvalidTaskLogonException or InvalidValueException.
 */
using System.Collections.Generic;
using PeldeRel.Interop.TaskScheduler;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;

namespace Torderel.TaskCreator.Business.TaskSchedulerTaskLogonTypeService
{
    [Service(typeof(ITaskSchedulerTaskLogonTypeService))]
    public class TaskSchedulerTaskLogonTypeService : ITaskSchedulerTaskLogonTypeService
    {
        public WorkItem WorkItem { get; set; }

        private ITaskPropertyService _taskPropertyService;
        /// <summary>
        /// Resolved from WorkItem on first use and cached, so WorkItem must be set before the first
        /// lookup.
        /// </summary>
        private ITaskPropertyService TaskPropertyService => _taskPropertyService ?? (_taskPropertyService = WorkItem.Services.Get<ITaskPropertyService>(true));

        public TaskSchedulerTaskLogonTypeService([ServiceDependency] WorkItem workItem)
        {
            WorkItem = workItem;
        }

        public _TASK_LOGON_TYPE GetTaskLogonTypeFromArgumentDataCollectionList(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // A false result from this check is reported as "Multiple Arguments".
            if (TaskPropertyService.CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(ArgumentTypes.TaskLogon.ToString(), argumentDataCollectionList))
            {
                // Only ArgumentList[0] is read, so the logon argument must come first in the
                // collection. An empty ArgumentList throws ArgumentOutOfRangeException here.
                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count == 1)
                {
                    return GetTaskLogonType(argumentDataCollection.ArgumentList[0].ArgumentValues[0]);
                }

                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidTaskLogonException("Multiple ArgumentValues");
                }

                // The remaining case is a count of zero.
                throw new InvalidTaskLogonException("No ArgumentValues");
            }

            throw new InvalidTaskLogonException("Multiple Arguments");
        }

        public _TASK_LOGON_TYPE GetTaskLogonType(string logonTask)
        {
            // The input is the enum member's name in any letter case. Example: "Task_Logon_S4U"
            // gives TASK_LOGON_S4U, and any other text throws InvalidValueException.
            switch (logonTask.ToLower())
            {
                case "task_logon_none":
                    return _TASK_LOGON_TYPE.TASK_LOGON_NONE;

                case "task_logon_password":
                    return _TASK_LOGON_TYPE.TASK_LOGON_PASSWORD;

                case "task_logon_s4u":
                    return _TASK_LOGON_TYPE.TASK_LOGON_S4U;

                case "task_logon_interactive_token":
                    return _TASK_LOGON_TYPE.TASK_LOGON_INTERACTIVE_TOKEN;

                case "task_logon_group":
                    return _TASK_LOGON_TYPE.TASK_LOGON_GROUP;

                case "task_logon_service_account":
                    return _TASK_LOGON_TYPE.TASK_LOGON_SERVICE_ACCOUNT;

                case "task_logon_interactive_token_or_password":
                    return _TASK_LOGON_TYPE.TASK_LOGON_INTERACTIVE_TOKEN_OR_PASSWORD;

                default:
                    throw new InvalidValueException("TaskLogon-Value " + logonTask + " is not valid");
            }
        }
    }
}
