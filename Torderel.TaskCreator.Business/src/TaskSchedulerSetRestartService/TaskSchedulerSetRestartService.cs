/*
 * Validates restart arguments and writes the restart rule into a task definition's settings. A
 * restart command must carry exactly two arguments, a restart count and a restart interval, each
 * with exactly one value. SetRestart picks the restart command collections out of the full list
 * and rejects more than one of them. SetRestartArguments dispatches each argument by name to
 * SetRestartCount or SetRestartInterval, which write directly into taskDefinition.Settings. Any
 * invalid input ends in a restart-specific exception.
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

namespace Torderel.TaskCreator.Business.TaskSchedulerSetRestartService
{
    [Service(typeof(ITaskSchedulerSetRestartService))]
    public class TaskSchedulerSetRestartService : ITaskSchedulerSetRestartService
    {
        private ITaskPropertyService _taskPropertyService;
        private ITaskTimeIntervalForPropertyService _taskTimeIntervalForPropertyService;

        public WorkItem WorkItem { get; set; }

        public TaskSchedulerSetRestartService([ServiceDependency] WorkItem workItem)
        {
            WorkItem = workItem;
        }

        /// <summary>
        /// Both services are resolved from WorkItem.Services on first access and cached in the
        /// backing fields, so WorkItem must be set before the first call.
        /// </summary>
        private ITaskPropertyService TaskPropertyService => _taskPropertyService ?? (_taskPropertyService = WorkItem.Services.Get<ITaskPropertyService>(true));
        private ITaskTimeIntervalForPropertyService TaskTimeIntervalForPropertyService => _taskTimeIntervalForPropertyService ?? (_taskTimeIntervalForPropertyService = WorkItem.Services.Get<ITaskTimeIntervalForPropertyService>(true));

        public void SetRestart(IList<IArgumentDataCollection> argumentDataCollections, ITaskDefinition taskDefinition)
        {
            // An empty result means no restart rule was given; the method then returns without
            // touching the definition.
            var listOfArgumentDataCollections = TaskPropertyService.GetListOfArgumentDataCollectionForCommand(CommandTypes.Restart.ToString(), argumentDataCollections);

            //Restart-Regel überprüfen
            if (listOfArgumentDataCollections.Count == 1)
            {
                if (listOfArgumentDataCollections[0].ArgumentList.Count == 2)
                {
                    SetRestartArguments(listOfArgumentDataCollections[0], taskDefinition);
                }
                else
                {
                    throw new InvalidRestartException("2 Arguments are necessary");
                }
            }
            else if (listOfArgumentDataCollections.Count > 1)
            {
                throw new InvalidRestartException("Multiple Restart-Commands");
            }
        }

        /// <summary>
        /// SetRestartArguments repeats the two-argument check itself because it is also called
        /// directly with a single command collection, without passing through SetRestart.
        /// </summary>
        public void SetRestartArguments(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition)
        {
            if (argumentDataCollection.ArgumentList.Count == 2)
            {
                foreach (var restartArgument in argumentDataCollection.ArgumentList)
                {
                    // Names are lower-cased, so "RestartCount" and "restartcount" both match; any
                    // other name aborts the whole command.
                    switch (restartArgument.ArgumentName.ToLower())
                    {
                        case "restartcount":
                            SetRestartCount(restartArgument.ArgumentValues, taskDefinition);
                            break;
                        case "restartinterval":
                            SetRestartInterval(restartArgument.ArgumentValues, taskDefinition);
                            break;
                        default:
                            throw new InvalidArgumentException($"Restart-Argument {restartArgument.ArgumentName} is not valid");
                    }
                }
            }
            else
            {
                throw new InvalidRestartException("2 Arguments are necessary");
            }
            // The settings are read back rather than the arguments, so two entries with the same
            // name pass the count check above but still fail here if the other value was never
            // set.
            if (taskDefinition.Settings.RestartCount == 0 || taskDefinition.Settings.RestartInterval == null)
            {
                throw new InvalidRestartException("Both Arguments must be set");
            }
        }

        public void SetRestartInterval(List<string> values, ITaskDefinition taskDefinition)
        {
            if (values.Count == 1)
            {
                bool Check;
                try
                {
                    // Parsing and the range check are left to the interval service; a format error
                    // is wrapped so that callers only see restart-specific exceptions.
                    Check = TaskTimeIntervalForPropertyService.CheckTaskRestartIntervalIsInInterval(values[0]);
                }
                catch (FormatException ex)
                {
                    throw new InvalidRestartIntervalException("False Format", ex);
                }
                if (Check)
                {
                    // The raw input string is stored, not a parsed value.
                    taskDefinition.Settings.RestartInterval = values[0];
                }
                else
                {
                    throw new InvalidRestartIntervalException("Out of allowed TimeRange: minimum 1 Minute maximum 31 Days");
                }
            }
            else if (values.Count == 0)
            {
                throw new InvalidRestartIntervalException("No Values");
            }
            else
            {
                throw new InvalidRestartIntervalException("Multiple Values");
            }
        }

        public void SetRestartCount(List<string> values, ITaskDefinition taskDefinition)
        {
            if (values.Count == 1)
            {
                // Example: "3" sets a count of 3; "0" and "-1" parse but are rejected below; "abc"
                // and "2147483648", which overflows int, fail to parse.
                if (int.TryParse(values[0], out int result))
                {
                    if (result > 0)
                    {
                        taskDefinition.Settings.RestartCount = result;
                    }
                    else
                    {
                        throw new InvalidRestartCountException("The Minimum is 1");
                    }
                }
                else
                {
                    throw new InvalidRestartCountException($"Could not parse value to int: {values[0]}");
                }
            }
            else if (values.Count == 0)
            {
                throw new InvalidRestartCountException("No Values");
            }
            else
            {
                throw new InvalidRestartCountException("Multiple Values");
            }
        }
    }
}
