/*
 * Validates the DeleteExpiredTaskAfter argument and copies it into a task definition's settings.
 * The setter looks the argument up by exact name across all groups and demands at most one
 * occurrence with exactly one value. It also requires a trigger with an end boundary, and it lets
 * the time-interval service judge the value before storing it. Both helper services are resolved
 * from the WorkItem on first use and cached in fields, and the definition's triggers must be set
 * before the setter runs.
 */
using PeldeRel.Interop.TaskScheduler;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using System;
using System.Collections.Generic;

namespace Torderel.TaskCreator.Business.TaskSchedulerDeleteExpiredTaskAfterService
{
    [Service(typeof(ITaskSchedulerDeleteExpiredTaskAfterService))]
    public class TaskSchedulerDeleteExpiredTaskAfterService : ITaskSchedulerDeleteExpiredTaskAfterService
    {
        public WorkItem WorkItem { get; set; }


        private ITaskPropertyService _taskPropertyService;
        private ITaskTimeIntervalForPropertyService _taskTimeIntervalForPropertyService;


        public TaskSchedulerDeleteExpiredTaskAfterService([ServiceDependency]WorkItem workItem)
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

        private ITaskTimeIntervalForPropertyService TaskTimeIntervalForPropertyService
        {
            get
            {
                if (null == _taskTimeIntervalForPropertyService)
                    _taskTimeIntervalForPropertyService = this.WorkItem.Services.Get<ITaskTimeIntervalForPropertyService>(true);
                return _taskTimeIntervalForPropertyService;
            }
        }


        /// <summary>
        /// Returns true at the first trigger whose EndBoundary is non-null. It returns false when
        /// no trigger has one or when the collection is empty.
        /// </summary>
        public bool CheckExistsTriggerWithEndBoundary(ITaskDefinition taskDefinition)
        {
            foreach (ITrigger trigger in taskDefinition.Triggers)
            {
                if (null != trigger.EndBoundary)
                {
                    return true;
                }
            }

            return false;
        }


        public void SetTaskDeleteExpiredTaskAfter(IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition)
        {
            var taskDeleteExpiredTaskAfterList = TaskPropertyService.SearchArgumentInArgumentDataCollectionList(ArgumentTypes.DeleteExpiredTaskAfter.ToString(), argumentDataCollectionList);

            // When the argument is absent, no branch matches and the method returns without
            // touching the settings; this is the only outcome without an exception.
            if (taskDeleteExpiredTaskAfterList.Count == 1)
            {
                if (taskDeleteExpiredTaskAfterList[0].ArgumentValues.Count == 1)
                {
                    // The trigger check runs before the value is parsed. A malformed value on a
                    // task without an end boundary is therefore reported as a missing end
                    // boundary.
                    if (this.CheckExistsTriggerWithEndBoundary(taskDefinition))
                    {
                        var valid = false;

                        try
                        {
                            valid = TaskTimeIntervalForPropertyService.CheckDeleteExpiredTaskAfterIsInInterval(taskDeleteExpiredTaskAfterList[0].ArgumentValues[0]);
                        }
                        catch (FormatException ex)
                        {
                            // Only a FormatException from the interval service is wrapped here,
                            // keeping the original as the inner exception; other exception types
                            // pass through unchanged.
                            throw new InvalidDeleteExpiredTaskAfterException("Time-Value is not valid: " + taskDeleteExpiredTaskAfterList[0].ArgumentValues[0], ex);
                        }

                        if (true == valid)
                        {
                            // The value is stored as the original string, exactly as written in
                            // the configuration.
                            taskDefinition.Settings.DeleteExpiredTaskAfter = taskDeleteExpiredTaskAfterList[0].ArgumentValues[0];
                        }
                        else
                        {
                            // The minimum in this message is only text; the actual range test
                            // lives in the interval service.
                            throw new InvalidDeleteExpiredTaskAfterException("Out of allowed TimeRange: minimum 1 Minute: " + taskDeleteExpiredTaskAfterList[0].ArgumentValues[0]);
                        }

                    }
                    else
                    {
                        throw new InvalidDeleteExpiredTaskAfterException("At least one Trigger must have a EndBoundary-Entry");
                    }
                }
                else if (taskDeleteExpiredTaskAfterList[0].ArgumentValues.Count > 1)
                {
                    throw new InvalidDeleteExpiredTaskAfterException("Multiple ArgumentValues");
                }
                else
                {
                    throw new InvalidDeleteExpiredTaskAfterException("No ArgumentValues");
                }
            }
            else if (taskDeleteExpiredTaskAfterList.Count > 1)
            {
                throw new InvalidDeleteExpiredTaskAfterException("Multiple Arguments");
            }
        }
    }
}
