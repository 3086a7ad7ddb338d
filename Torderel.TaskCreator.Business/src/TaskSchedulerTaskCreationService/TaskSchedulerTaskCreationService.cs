/*
 * Turns the TaskCreation argument into a Task Scheduler creation flag. The lookup first asks the
 * property service whether the argument occurs exactly once in the whole list; that service is
 * resolved from the WorkItem on first use and then cached. It then reads the first argument of the
 * passed group, requires exactly one value and hands that value to the name mapper. Every rejected
 * case ends in an exception, so no default flag is ever returned.
 */
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using System.Collections.Generic;
using PeldeRel.Interop.TaskScheduler;
using System;

namespace Torderel.TaskCreator.Business.TaskSchedulerTaskCreationService
{
    [Service(typeof(ITaskSchedulerTaskCreationService))]
    public class TaskSchedulerTaskCreationService : ITaskSchedulerTaskCreationService
    {
        public WorkItem WorkItem { get; set; }


        /// <summary>
        /// Stays null until the TaskPropertyService property is first read; after that, the
        /// property reuses it.
        /// </summary>
        private ITaskPropertyService _taskPropertyService;


        public TaskSchedulerTaskCreationService([ServiceDependency]WorkItem workItem)
        {
            this.WorkItem = workItem;
        }


        private ITaskPropertyService TaskPropertyService
        {
            get
            {
                if (null == _taskPropertyService)
                    _taskPropertyService = this.WorkItem.Services.Get<ITaskPropertyService>(true);
                return _taskPropertyService;
            }
        }

        public _TASK_CREATION GetTaskCreationTypeInArgumentDataCollectionList(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // The count covers the whole list, but the value is read from the first argument of
            // argumentDataCollection. The caller must therefore pass the group whose first
            // argument is TaskCreation.
            if (true == TaskPropertyService.CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(ArgumentTypes.TaskCreation.ToString(), argumentDataCollectionList))
            {
                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count == 1)
                {
                    return GetTaskCreation(argumentDataCollection.ArgumentList[0].ArgumentValues[0]);
                }
                else if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidTaskCreationException("Multiple TaskCreation-ArgumentValues");
                }
                else
                {
                    throw new InvalidTaskCreationException("No TaskCreation-ArgumentValues");
                }
            }
            else
            {
                // Reached both when TaskCreation is absent and when it is repeated, because the
                // check above returns false in either case.
                throw new InvalidTaskCreationException("Multiple TaskCreation-Arguments");
            }
        }

        public _TASK_CREATION GetTaskCreation(string taskCreation)
        {
            // Matching ignores case, so "Task_Create" yields TASK_CREATE.
            switch (taskCreation.ToLower())
            {
                case "task_validate_only":
                    return _TASK_CREATION.TASK_VALIDATE_ONLY;
                case "task_create":
                    return _TASK_CREATION.TASK_CREATE;
                case "task_update":
                    return _TASK_CREATION.TASK_UPDATE;
                case "task_create_or_update":
                    return _TASK_CREATION.TASK_CREATE_OR_UPDATE;
                case "task_disable":
                    return _TASK_CREATION.TASK_DISABLE;
                case "task_dont_add_principal_ace":
                    return _TASK_CREATION.TASK_DONT_ADD_PRINCIPAL_ACE;
                case "task_ignore_registration_triggers":
                    return _TASK_CREATION.TASK_IGNORE_REGISTRATION_TRIGGERS;

                default:
                    // Unknown text raises InvalidValueException, not InvalidTaskCreationException,
                    // so a caller that catches only the latter will not see it.
                    throw new InvalidValueException("TaskCreation-Value " + taskCreation + " is not valid");
            }
        }
    }
}
