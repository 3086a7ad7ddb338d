/*
 * Turns exec-action argument collections into program actions on a task definition. Each
 * collection whose command name maps to an action type creates one new exec action. Its path,
 * command-line arguments and working directory are then filled from the arguments in that
 * collection. The list method applies this to every collection and then requires at least one
 * action on the definition. Paths are passed through the file system service and checked on disk
 * before they are stored.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using PeldeRel.Interop.TaskScheduler;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;

namespace Torderel.TaskCreator.Business.TaskSchedulerActionService
{
    /// <summary>
    /// Diese Klasse stellt den Service TaskSchedulerActionService als Interface ITaskSchedulerActionService bereit (Service)
    /// </summary>
    [Service(typeof(ITaskSchedulerActionService))]
    public class TaskSchedulerActionService : ITaskSchedulerActionService
    {
        /// <summary>
        /// Dependencies are resolved from WorkItem.Services on first access and cached in these
        /// fields, so WorkItem must be set first.
        /// </summary>
        private ITaskPropertyService _taskPropertyService;
        private IFileSystemService _fileSystemService;

        public WorkItem WorkItem { get; set; }

        private ITaskPropertyService TaskPropertyService => _taskPropertyService ?? (_taskPropertyService = WorkItem.Services.Get<ITaskPropertyService>(true));
        private IFileSystemService FileSystemService => _fileSystemService ?? (_fileSystemService = WorkItem.Services.Get<IFileSystemService>(true));

        public TaskSchedulerActionService([ServiceDependency] WorkItem workItem)
        {
            WorkItem = workItem;
        }

        public void SetTaskSchedulerAction(IList<IArgumentDataCollection> argumentDataCollections, ITaskDefinition taskDefinition)
        {
            // The action collections are selected from the full list by command type, and the list
            // method then checks that at least one action exists.
            var listOfArgumentDataCollections = TaskPropertyService.GetListOfArgumentDataCollectionForCommand(CommandTypes.Action.ToString(), argumentDataCollections);

            SetActionsForTaskDefinitionByArgumentDataCollectionList(listOfArgumentDataCollections, taskDefinition);
        }

        public void SetActionsForTaskDefinitionByArgumentDataCollectionList(IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition)
        {
            foreach (var argumentDataCollection in argumentDataCollectionList)
            {
                SetActionArgumentsByArgumentDataCollection(argumentDataCollection, taskDefinition);
            }
            // The count covers every action on the definition, including actions added before this
            // call, not only those created from this list.
            if (taskDefinition.Actions.Count == 0)
            {
                throw new InvalidActionException("Minimum one Action requiered");
            }
        }

        public void SetActionArgumentsByArgumentDataCollection(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition)
        {
            // A collection without a command name is skipped without error and adds no action.
            if (!String.IsNullOrEmpty(argumentDataCollection.CommandName))
            {
                var actionType = GetActionType(argumentDataCollection.CommandName);
                SetActionArgumentsForTaskDefinition(argumentDataCollection, taskDefinition, actionType);
            }
        }

        public _TASK_ACTION_TYPE GetActionType(string typeName)
        {
            // Only execaction maps to an action type; any other name, compared in lower case, is
            // rejected.
            var lowerCaseTaskType = typeName.ToLower();
            switch (lowerCaseTaskType)
            {
                case "execaction":
                    return _TASK_ACTION_TYPE.TASK_ACTION_EXEC;
                default:
                    throw new InvalidArgumentException($"TaskActionType-Argument {typeName} is not valid");
            }
        }

        private void SetActionArgumentsForTaskDefinition(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition, _TASK_ACTION_TYPE actionType)
        {
            if (actionType == _TASK_ACTION_TYPE.TASK_ACTION_EXEC)
            {
                // The action is created and added to the definition before its arguments are
                // applied. An invalid argument after this point therefore throws while the partly
                // filled action is already in the collection.
                var execAction = (IExecAction)taskDefinition.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);

                SetExecActionArgumentsByArgumentList(argumentDataCollection.ArgumentList, execAction);
            }
        }

        public void SetExecActionArgumentsByArgumentList(IList<IArgumentData> argumentDataList, IExecAction execAction)
        {
            foreach (var argument in argumentDataList)
            {
                SetExecActionArgumentByArgumentData(argument, execAction);
            }
        }

        public void SetExecActionArgumentByArgumentData(IArgumentData argumentData, IExecAction execAction)
        {
            // Unlike the other dispatches, names are matched exactly and case-sensitively, so
            // "actionpath" is rejected. A null or empty value list skips the argument, and only
            // the first value is used.
            switch (argumentData.ArgumentName)
            {
                case "ActionPath":
                    if (argumentData.ArgumentValues != null && argumentData.ArgumentValues.Count > 0)
                    {
                        SetActionPath(argumentData.ArgumentValues[0], execAction);
                    }
                    break;
                case "Arguments":
                    if (argumentData.ArgumentValues != null && argumentData.ArgumentValues.Count > 0)
                    {
                        SetActionArguments(argumentData.ArgumentValues[0], execAction);
                    }
                    break;
                case "WorkingDirectory":
                    if (argumentData.ArgumentValues != null && argumentData.ArgumentValues.Count > 0)
                    {
                        SetWorkingDirectory(argumentData.ArgumentValues[0], execAction);
                    }
                    break;
                default:
                    throw new InvalidArgumentException($"ExecAction-Argument {argumentData.ArgumentName} is not valid");
            }
        }

        public void SetWorkingDirectory(string workingDirectoryPath, IExecAction execAction)
        {
            // The path is first passed through GetKomponentPath, and the result, not the raw
            // input, must be an existing directory before it is stored.
            var komponentPath = FileSystemService.GetKomponentPath(workingDirectoryPath);
            if (Directory.Exists(komponentPath))
            {
                execAction.WorkingDirectory = komponentPath;
            }
            else
            {
                throw new InvalidWorkingDirectoryException("Directory not exists");
            }
        }

        public void SetActionPath(string actionPath, IExecAction execAction)
        {
            var komponentPath = FileSystemService.GetKomponentPath(actionPath);
            SetActionPathForExecAction(komponentPath, execAction);
        }

        public void SetActionPathForExecAction(string actionPath, IExecAction execAction)
        {
            // File.Exists also returns false for an invalid path or one the process cannot access,
            // and these cases end in the same exception.
            if (File.Exists(actionPath))    //.Directory would also check directories with the given name
            {
                execAction.Path = actionPath;
            }
            else
            {
                throw new InvalidActionPathException($"Actionpath doesn't exists: {actionPath}");
            }
        }

        public void SetActionArguments(string arguments, IExecAction execAction)
        {
            // The argument string is stored as given, without any check.
            execAction.Arguments = arguments;
        }
    }
}
