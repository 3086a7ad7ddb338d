/*
 * Builds and registers, or deletes, a task in the local Task Scheduler from parsed argument
 * collections. BuiltTask opens a connection, creates an empty definition and walks every
 * collection. Command groups go to SetCommandArgument for triggers, exec actions and restart
 * rules, and single arguments go to SetSingleArgument. Some single arguments write straight into
 * the definition; others store name, user, folder, creation mode and logon type in the
 * taskSchedulerObject, which each call starts afresh. RegisterTask then reads that object to pick
 * the folder, name and mode, and DeleteTask fills it with name and folder.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using PeldeRel.Interop.TaskScheduler;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Business.BusinessObjects;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;

namespace Torderel.TaskCreator.Business.TaskSchedulerService
{
    /// <summary>
    /// Diese Klasse stellt den Service TaskSchedulerService als Interface ITaskSchedulerService bereit (Service)
    /// </summary>
    [Service(typeof(ITaskSchedulerService))]
    public class TaskSchedulerService : ITaskSchedulerService
    {
        // --------------------------------------------------------------------------------
        #region Properties
        // --------------------------------------------------------------------------------

        private ITaskSchedulerObject taskSchedulerObject;

        /// <summary>
        /// Backing fields for the dependent services, each filled on first use by the matching
        /// property below.
        /// </summary>
        private ITaskPropertyService _taskPropertyService;
        private ITaskSchedulerActionService _taskSchedulerActionService;
        private ITaskSchedulerTriggerService _taskSchedulerTriggerService;
        private ITaskSchedulerTaskLogonTypeService _taskSchedulerTaskLogonTypeService;
        private ITaskSchedulerSetRestartService _taskSchedulerSetRestartService;
        private ITaskSchedulerTaskCreationService _taskSchedulerTaskCreationService;
        private ITaskSchedulerDeleteExpiredTaskAfterService _taskSchedulerDeleteExpiredTaskAfterService;

        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Each service is resolved from WorkItem.Services on first access and cached, so WorkItem
        /// must be set before any method that uses one runs.
        /// </summary>
        private ITaskPropertyService TaskPropertyService => _taskPropertyService ?? (_taskPropertyService = WorkItem.Services.Get<ITaskPropertyService>(true));
        private ITaskSchedulerActionService TaskSchedulerActionService => _taskSchedulerActionService ?? (_taskSchedulerActionService = WorkItem.Services.Get<ITaskSchedulerActionService>(true));
        private ITaskSchedulerTriggerService TaskSchedulerTriggerService => _taskSchedulerTriggerService ?? (_taskSchedulerTriggerService = WorkItem.Services.Get<ITaskSchedulerTriggerService>(true));
        private ITaskSchedulerTaskLogonTypeService TaskSchedulerTaskLogonTypeService => _taskSchedulerTaskLogonTypeService ?? (_taskSchedulerTaskLogonTypeService = WorkItem.Services.Get<ITaskSchedulerTaskLogonTypeService>(true));
        private ITaskSchedulerSetRestartService TaskSchedulerSetRestartService => _taskSchedulerSetRestartService ?? (_taskSchedulerSetRestartService = WorkItem.Services.Get<ITaskSchedulerSetRestartService>(true));
        private ITaskSchedulerTaskCreationService TaskSchedulerTaskCreationService => _taskSchedulerTaskCreationService ?? (_taskSchedulerTaskCreationService = WorkItem.Services.Get<ITaskSchedulerTaskCreationService>(true));
        private ITaskSchedulerDeleteExpiredTaskAfterService TaskSchedulerDeleteExpiredTaskAfterService => _taskSchedulerDeleteExpiredTaskAfterService ?? (_taskSchedulerDeleteExpiredTaskAfterService = WorkItem.Services.Get<ITaskSchedulerDeleteExpiredTaskAfterService>(true));

        #endregion
        // --------------------------------------------------------------------------------
        #region Constructor
        // --------------------------------------------------------------------------------

        public TaskSchedulerService([ServiceDependency] WorkItem workItem)
        {
            // One object per service instance; BuiltTask and DeleteTask replace it with a fresh
            // one at the start of every call, so no values carry over between calls.
            this.taskSchedulerObject = new TaskSchedulerObject();
            WorkItem = workItem;
        }

        #endregion
        // --------------------------------------------------------------------------------
        #region ITaskSchedulerService Members
        // --------------------------------------------------------------------------------

        public void BuiltTask(IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // Every call opens its own connection, which is also passed on to RegisterTask.
            var taskSchedulerConnection = GetTaskSchedulerConnection();
            this.taskSchedulerObject = new TaskSchedulerObject();

            var taskDefinition = taskSchedulerConnection.NewTask(0);
            foreach (var argumentDataCollection in argumentDataCollectionList)
            {
                // A collection with a CommandName is a command group; one without it is a single
                // argument identified by the name of its first argument. Collections that have
                // neither are skipped without error.
                if (argumentDataCollection.CommandName != null)
                {
                    SetCommandArgument(argumentDataCollection, taskDefinition);
                }
                else
                {
                    if (argumentDataCollection.ArgumentList != null)
                    {
                        if (argumentDataCollection.ArgumentList[0].ArgumentName != null)
                        {
                            SetSingleArgument(argumentDataCollection, argumentDataCollectionList, taskDefinition);
                        }
                    }
                }
            }
            // Registration only happens after every collection has been applied, so a validation
            // exception from any of them stops the build before anything is registered.
            RegisterTask(argumentDataCollectionList, taskDefinition, taskSchedulerConnection);
        }

        public void DeleteTask(IList<IArgumentDataCollection> argumentDataCollections)
        {
            var taskSchedulerConnection = GetTaskSchedulerConnection();
            // All arguments of all collections are scanned, command groups included. Only TaskName
            // and TaskFolder are kept, using the first value of each, and a later occurrence
            // overwrites an earlier one. Other names are ignored, and if one of the two is
            // missing, the default of a fresh object is used.
            this.taskSchedulerObject = new TaskSchedulerObject();
            foreach (var argumentDataCollection in argumentDataCollections)
            {
                foreach (var argumentData in argumentDataCollection.ArgumentList)
                {
                    switch (argumentData.ArgumentName.ToLower())
                    {
                        case "taskname":
                            taskSchedulerObject.TaskName = argumentData.ArgumentValues[0];
                            break;
                        case "taskfolder":
                            taskSchedulerObject.TaskFolderPath = argumentData.ArgumentValues[0];
                            break;
                    }
                }
            }
            ITaskFolder taskFolderWhereTheTaskIs;
            try
            {
                // A missing folder is caught here as FileNotFoundException and rethrown as a
                // folder exception carrying the path, with the original exception as the inner
                // one.
                taskFolderWhereTheTaskIs = taskSchedulerConnection.GetFolder(taskSchedulerObject.TaskFolderPath);
            }
            catch (FileNotFoundException ex)
            {
                throw new InvalidTaskFolderException($"TaskFolder {taskSchedulerObject.TaskFolderPath} not Found", ex);
            }
            try
            {
                // A successful delete is written to the protocol; a task that is not found is also
                // logged before the exception is rethrown with both the name and the folder.
                taskFolderWhereTheTaskIs.DeleteTask(taskSchedulerObject.TaskName, 0);
                DmsProtocol.WriteLine($"Task {taskSchedulerObject.TaskName} aus dem angegebenen Folder gelöscht", 0);
            }
            catch (FileNotFoundException ex)
            {
                DmsProtocol.WriteLine($"Task {taskSchedulerObject.TaskName} im angegebenen Folder nicht gefunden", 0);
                throw new InvalidTaskNameException($"TaskName {taskSchedulerObject.TaskName} not Found in TaskFolder {taskSchedulerObject.TaskFolderPath}", ex);
            }
        }

        /// <summary>
        /// Connects the TaskScheduler 
        /// </summary>
        /// <returns> TaskScheduler </returns>
        public TaskSchedulerClass GetTaskSchedulerConnection()
        {
            // Passing Type.Missing for server, user, domain and password connects to the local
            // computer with the current user's credentials.
            var taskScheduler = new TaskSchedulerClass();
            // start a local Task Scheduler session.
            taskScheduler.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            return taskScheduler;
        }

        public void SetCommandArgument(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition)
        {
            // The command name is compared in lower case. Both trigger commands are handed to the
            // same trigger method with their whole collection.
            switch (argumentDataCollection.CommandName.ToLower())
            {
                case "monthlytrigger":
                    TaskSchedulerTriggerService.SetTriggersForTaskDefinitionByArgumentCollection(argumentDataCollection, taskDefinition);
                    break;
                case "dailytrigger":
                    TaskSchedulerTriggerService.SetTriggersForTaskDefinitionByArgumentCollection(argumentDataCollection, taskDefinition);
                    break;
                case "execaction":
                    // Each execaction collection creates a new action, so several such commands
                    // produce several actions on the definition.
                    TaskSchedulerActionService.SetActionArgumentsByArgumentDataCollection(argumentDataCollection, taskDefinition);
                    break;
                case "restart":
                    // This path calls SetRestartArguments directly, not SetRestart. The
                    // one-restart-command check is therefore not applied here, and a later restart
                    // command overwrites the settings of an earlier one.
                    TaskSchedulerSetRestartService.SetRestartArguments(argumentDataCollection, taskDefinition);
                    break;
                default:
                    throw new InvalidArgumentException($"Command-Argument {argumentDataCollection.CommandName} is not valid");
            }
        }

        public void SetSingleArgument(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition)
        {
            // Only the first argument of the collection decides the case; any further arguments in
            // the same collection are not read here. The getters receive the full list so they can
            // check uniqueness across all collections.
            switch (argumentDataCollection.ArgumentList[0].ArgumentName.ToLower())
            {
                case "taskname":
                    taskSchedulerObject.TaskName = GetTaskNameInListOfArgumentDataCollection(argumentDataCollection, argumentDataCollectionList);
                    break;
                case "taskuser":
                    taskSchedulerObject.TaskUser = GetTaskUserInListOfArgumentDataCollection(argumentDataCollection, argumentDataCollectionList);
                    break;
                case "taskfolder":
                    taskSchedulerObject.TaskFolderPath = GetTaskFolderPathInListOfArgumentDataCollection(argumentDataCollection, argumentDataCollectionList);
                    break;
                case "taskcreation":
                    taskSchedulerObject.TaskCreation = TaskSchedulerTaskCreationService.GetTaskCreationTypeInArgumentDataCollectionList(argumentDataCollection, argumentDataCollectionList);
                    break;
                case "tasklogon":
                    taskSchedulerObject.TaskLogonType = TaskSchedulerTaskLogonTypeService.GetTaskLogonTypeFromArgumentDataCollectionList(argumentDataCollection, argumentDataCollectionList);
                    break;
                case "taskenable":
                    SetTaskSchedulerEnableStatus(argumentDataCollection, argumentDataCollectionList, taskDefinition);
                    break;
                case "deleteexpiredtaskafter":
                    // Only the full list is passed here; the expiry service looks up its own
                    // collection in it.
                    TaskSchedulerDeleteExpiredTaskAfterService.SetTaskDeleteExpiredTaskAfter(argumentDataCollectionList, taskDefinition);
                    break;
                default:
                    throw new InvalidArgumentException($"Argument {argumentDataCollection.ArgumentList[0].ArgumentName} is not valid");
            }
        }

        public void RegisterTask(IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition, TaskSchedulerClass taskScheduler)
        {
            // The folder path comes from the shared object. Unlike in DeleteTask, a lookup failure
            // is not caught here and propagates unchanged.
            ITaskFolder taskFolder = taskScheduler.GetFolder(taskSchedulerObject.TaskFolderPath);

            bool existingTask = ExitsTaskInTaskFolder(taskFolder, taskSchedulerObject.TaskName);
            // With TASK_CREATE and an existing name, the method logs and returns without
            // registering and without an exception. With any other creation mode, registration
            // goes ahead and the scheduler applies that mode to the existing task.
            if (taskSchedulerObject.TaskCreation == _TASK_CREATION.TASK_CREATE & existingTask == true)
            {
                DmsProtocol.WriteLine("Task existiert bereits mit gleichem Namen. Da der Parameter Task_Create mitgegeben wurde, wurde keine Aktion durchgeführt", 0);
                return;
            }
            // The creation mode is passed as its integer flag value. The password is always null,
            // so only the user name and logon type from the arguments reach the registration, and
            // the security descriptor is left unspecified.
            taskFolder.RegisterTaskDefinition(taskSchedulerObject.TaskName, taskDefinition, (int)taskSchedulerObject.TaskCreation, taskSchedulerObject.TaskUser, null, taskSchedulerObject.TaskLogonType, Type.Missing);
            DmsProtocol.WriteLine("Task erfolgreich angelegt", 0);
        }

        public void SetTaskSchedulerEnableStatus(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition)
        {
            // Uniqueness is checked across the whole list first, so a duplicate TaskEnable
            // anywhere gives "Multiple Arguments" before the value is examined.
            if (TaskPropertyService.CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(ArgumentTypes.TaskEnable.ToString(), argumentDataCollectionList))
            {
                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count == 1)
                {
                    // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
                    // whitespace; "1" or "yes" fail and are rejected.
                    if (bool.TryParse(argumentDataCollection.ArgumentList[0].ArgumentValues[0], out bool result))
                    {
                        taskDefinition.Settings.Enabled = result;
                    }
                    else
                    {
                        throw new InvalidTaskEnableStatus("Value could not converted in Boolean");
                    }
                }
                else if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidTaskEnableStatus("Multiple ArgumentValues");
                }
                else
                {
                    throw new InvalidTaskEnableStatus("No ArgumentValues");
                }
            }
            else
            {
                throw new InvalidTaskEnableStatus("Multiple Arguments");
            }
        }

        public string GetTaskNameInListOfArgumentDataCollection(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // The pattern is: unique across the list, then exactly one value, which is returned
            // without further checks.
            if (TaskPropertyService.CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(ArgumentTypes.TaskName.ToString(), argumentDataCollectionList))
            {
                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count == 1)
                {
                    return argumentDataCollection.ArgumentList[0].ArgumentValues[0];
                }
                else if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidTaskNameException("Multiple ArgumentValues");
                }
                else
                {
                    throw new InvalidTaskNameException("No ArgumentValues");
                }
            }
            else
            {
                throw new InvalidTaskNameException("Multiple Arguments");
            }
        }

        public string GetTaskUserInListOfArgumentDataCollection(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // The user is validated the same way as the name and is only used later as the user
            // argument of RegisterTaskDefinition.
            if (TaskPropertyService.CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(ArgumentTypes.TaskUser.ToString(), argumentDataCollectionList))
            {
                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count == 1)
                {
                    return argumentDataCollection.ArgumentList[0].ArgumentValues[0];
                }
                else if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidTaskUserException("Multiple ArgumentValues");
                }
                else
                {
                    throw new InvalidTaskUserException("No ArgumentValues");
                }
            }
            else
            {
                throw new InvalidTaskUserException("Multiple Arguments");
            }
        }

        public string GetTaskFolderPathInListOfArgumentDataCollection(IArgumentDataCollection argumentDataCollection, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // The path is not checked against the scheduler here; a folder that does not exist
            // only fails when RegisterTask calls GetFolder.
            if (TaskPropertyService.CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(ArgumentTypes.TaskFolder.ToString(), argumentDataCollectionList))
            {
                if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count == 1)
                {
                    return argumentDataCollection.ArgumentList[0].ArgumentValues[0];
                }
                else if (argumentDataCollection.ArgumentList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidTaskFolderException("Multiple TaskFolder-ArgumentValues");
                }
                else
                {
                    throw new InvalidTaskFolderException("No TaskFolder-ArgumentValues");
                }
            }
            else
            {
                throw new InvalidTaskFolderException("Multiple TaskFolder-Arguments");
            }
        }

        #endregion
        // --------------------------------------------------------------------------------
        #region private Methods
        // --------------------------------------------------------------------------------

        private bool ExitsTaskInTaskFolder(ITaskFolder taskFolder, string taskName)
        {
            //checks if TaskName alls ready in use
            var exist = false;
            // With flags 0, hidden tasks are not enumerated, so a hidden task with the same name
            // is not found here. The name comparison is ordinal and ignores letter case: "Backup"
            // matches "backup". The loop does not stop at the first match.
            foreach (var task in taskFolder.GetTasks(0))
            {
                if (string.Equals(((IRegisteredTask)task).Name, taskName, StringComparison.OrdinalIgnoreCase))
                {
                    exist = true;
                }
            }

            return exist;
        }

        #endregion
    }
}
