/*
 * Builds daily or monthly triggers on a task definition from parsed command arguments.
 * SetTaskSchedulerTrigger keeps the collections of the Trigger command, and each one creates a
 * single trigger whose type comes from the collection's command name. Its named arguments are then
 * applied to that trigger in list order. Duration values are range-checked through
 * TaskTimeIntervalForPropertyService, dates are rewritten as round-trip strings, and month and day
 * names are OR-ed into bitmasks. Both helper services are looked up lazily from WorkItem, and
 * every rejected input ends in a specific exception type, so processing stops at the first bad
 * argument.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Interop.TaskScheduler;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Taskcreator.Interfaces;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using Torderel.Framework.PlugInModel;

namespace Torderel.TaskCreator.Business.TaskSchedulerTriggerService
{
    [Service(typeof(ITaskSchedulerTriggerService))]
    public class TaskSchedulerTriggerService : ITaskSchedulerTriggerService
    {
        /// <summary>
        /// Source of both lazily resolved services; it must be set before any trigger method runs,
        /// because the lazy properties read WorkItem.Services on first use.
        /// </summary>
        public WorkItem WorkItem { get; set; }

        private ITaskPropertyService _taskPropertyService;
        /// <summary>
        /// Resolved on the first call and then cached in the field, so later calls reuse the same
        /// instance.
        /// </summary>
        private ITaskPropertyService TaskPropertyService => _taskPropertyService ?? (_taskPropertyService = WorkItem.Services.Get<ITaskPropertyService>(true));

        private ITaskTimeIntervalForPropertyService _taskTimeIntervalForPropertyService;
        /// <summary>
        /// Cached the same way; the range checks for random delay, repetition interval and
        /// repetition duration go through this instance.
        /// </summary>
        private ITaskTimeIntervalForPropertyService TaskTimeIntervalForPropertyService => _taskTimeIntervalForPropertyService ?? (_taskTimeIntervalForPropertyService = WorkItem.Services.Get<ITaskTimeIntervalForPropertyService>(true));

        public TaskSchedulerTriggerService([ServiceDependency] WorkItem workItem)
        {
            WorkItem = workItem;
        }

        /// <summary>
        /// Only collections whose command matches CommandTypes.Trigger reach the trigger builders;
        /// the rest of the list is left to other services.
        /// </summary>
        public void SetTaskSchedulerTrigger(IList<IArgumentDataCollection> argumentDataCollections, ITaskDefinition taskDefinition)
        {
            var argumentDataCollectionListForTrigger = TaskPropertyService.GetListOfArgumentDataCollectionForCommand(CommandTypes.Trigger.ToString(), argumentDataCollections);
            SetTriggersForTaskDefinitionByArgumentDataCollectionList(argumentDataCollectionListForTrigger, taskDefinition);
        }

        /// <summary>
        /// Each collection adds one trigger, so two trigger commands give two triggers. An
        /// exception ends the loop, and triggers created for earlier collections stay on the
        /// definition.
        /// </summary>
        public void SetTriggersForTaskDefinitionByArgumentDataCollectionList(IList<IArgumentDataCollection> argumentDataCollectionList, ITaskDefinition taskDefinition)
        {
            foreach (var argumentDataCollection in argumentDataCollectionList)
            {
                SetTriggersForTaskDefinitionByArgumentCollection(argumentDataCollection, taskDefinition);
            }
        }

        public void SetTriggersForTaskDefinitionByArgumentCollection(IArgumentDataCollection argumentDataCollection, ITaskDefinition taskDefinition)
        {
            // A collection without a command name is skipped silently and creates no trigger.
            if (argumentDataCollection.CommandName != null)
            {
                var taskTriggerType = GetTriggerType(argumentDataCollection.CommandName.ToLower());

                SetTriggerArgumentsForTaskDefinition(taskDefinition, taskTriggerType, argumentDataCollection);
            }
        }

        /// <summary>
        /// Matching ignores case, so "DailyTrigger" gives TASK_TRIGGER_DAILY and "MonthlyTrigger"
        /// gives TASK_TRIGGER_MONTHLY. Any other name throws InvalidArgumentException.
        /// </summary>
        public _TASK_TRIGGER_TYPE2 GetTriggerType(string triggerType)
        {
            switch (triggerType.ToLower())
            {
                case "monthlytrigger":
                    return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY;
                case "dailytrigger":
                    return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY;
                default:
                    throw new InvalidArgumentException("TriggerType " + triggerType + " is not valid");
            }
        }

        /// <summary>
        /// The trigger type picks which interface the new trigger is cast to and which argument set
        /// is accepted.
        /// </summary>
        public void SetTriggerArgumentsForTaskDefinition(ITaskDefinition taskDefinition, _TASK_TRIGGER_TYPE2 triggerType, IArgumentDataCollection argumentDataCollection)
        {
            switch (triggerType)
            {
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                    // The trigger is created before any of its arguments is checked, so an invalid
                    // argument throws after Triggers.Create has already run.
                    var dailyTrigger = (IDailyTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY);
                    SetDailyTriggerArgumentsForTaskDefinition(dailyTrigger, argumentDataCollection);
                    break;

                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                    var monthlyTrigger = (IMonthlyTrigger)taskDefinition.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY);
                    SetMonthlyTriggerArgumentsForTaskDefinition(monthlyTrigger, argumentDataCollection);
                    break;

                // GetTriggerType never returns other types, but a direct caller passing another
                // enum value ends here.
                default:
                    throw new InvalidArgumentException($"TriggerType {triggerType} is not valid");
            }
        }

        /// <summary>
        /// Arguments are applied in list order, so a repeated name overwrites the earlier value.
        /// Each list item is cast to ArgumentData, so the list must hold that concrete type.
        /// </summary>
        public void SetDailyTriggerArgumentsForTaskDefinition(IDailyTrigger dailyTrigger, IArgumentDataCollection argumentDataCollection)
        {
            foreach (ArgumentData argumentData in argumentDataCollection.ArgumentList)
            {
                // Names are lowercased first, so "StartBoundary" and "startboundary" both match.
                switch (argumentData.ArgumentName.ToLower())
                {
                    case "daysinterval":
                        SetDaysIntervalForDailyTrigger(dailyTrigger, argumentData.ArgumentValues);
                        break;

                    case "repetitioninterval":
                        SetRepetitionIntervalForTrigger(dailyTrigger, argumentData.ArgumentValues);
                        break;

                    case "repetitionduration":
                        SetRepetitionDurationForTrigger(dailyTrigger, argumentData.ArgumentValues);
                        break;

                    case "startboundary":
                        // Only the first value is used and any extra values are ignored; an empty
                        // value list makes the index throw ArgumentOutOfRangeException.
                        SetStartBoundaryForTrigger(dailyTrigger, argumentData.ArgumentValues[0]);
                        break;

                    case "randomdelay":
                        SetRandomDelayForDailyTrigger(dailyTrigger, argumentData.ArgumentValues);
                        break;

                    case "endboundary":
                        SetEndBoundaryForTrigger(dailyTrigger, argumentData.ArgumentValues[0]);
                        break;

                    default:
                        throw new InvalidArgumentException("DailyTrigger-Argument " + argumentData.ArgumentName + " is not valid");
                }
            }
        }

        /// <summary>
        /// Exactly one value is required. An empty list also lands in the "Multiple ArgumentValues"
        /// branch.
        /// </summary>
        public void SetDaysIntervalForDailyTrigger(IDailyTrigger dailyTrigger, IList<string> values)
        {
            if (values.Count == 1)
            {
                try
                {
                    // Text that is not a number, a value outside the short range such as "40000",
                    // and zero or negative numbers are all rejected as InvalidDaysIntervalException.
                    var daysInterval = short.Parse(values[0]);
                    if (daysInterval < 1)
                    {
                        throw new InvalidDaysIntervalException("DaysInterval must be at least 1: " + values[0]);
                    }
                    dailyTrigger.DaysInterval = daysInterval;
                }
                catch (FormatException e)
                {
                    throw new InvalidDaysIntervalException("Value couldn't parsed to short: " + values[0], e);
                }
                catch (OverflowException e)
                {
                    throw new InvalidDaysIntervalException("Value couldn't parsed to short: " + values[0], e);
                }
            }
            else
            {
                throw new InvalidDaysIntervalException("Multiple ArgumentValues");
            }
        }

        /// <summary>
        /// Same flow as the monthly version: count check, then parse and range check (PT1S to
        /// P31D), then assignment. Example: "PT30M" passes and is stored, while "PT0.5S" is below
        /// one second and is rejected.
        /// </summary>
        public void SetRandomDelayForDailyTrigger(IDailyTrigger dailyTrigger, IList<string> argumentValues)
        {
            if (argumentValues.Count == 1)
            {
                bool IsPropertyTimeInIntervalResult;
                try
                {
                    // A FormatException from parsing is turned into InvalidRandomDelayException
                    // with the original exception kept as the inner one.
                    IsPropertyTimeInIntervalResult = TaskTimeIntervalForPropertyService.CheckTaskRandomDelayIsInInterval(argumentValues[0]);
                }
                catch (FormatException e)
                {
                    throw new InvalidRandomDelayException("False Format", e);
                }

                if (IsPropertyTimeInIntervalResult)
                {
                    // The caller's string is stored exactly as given; the parsed TimeSpan is used
                    // only for the range check.
                    dailyTrigger.RandomDelay = argumentValues[0];
                }
                else
                {
                    throw new InvalidRandomDelayException("Out of allowed TimeRange");
                }
            }
            else
            {
                throw new InvalidRandomDelayException("Multiple or no ArgumentValues");
            }
        }

        /// <summary>
        /// Takes the general ITrigger so it could serve any trigger type, although only the daily
        /// path calls it. Example: "PT5M" is accepted, while "PT30S" is under one minute and
        /// throws.
        /// </summary>
        public void SetRepetitionIntervalForTrigger(ITrigger trigger, IList<string> argumentValues)
        {
            if (argumentValues.Count == 1)
            {
                bool IsPropertyTimeInIntervalResult;
                try
                {
                    IsPropertyTimeInIntervalResult = TaskTimeIntervalForPropertyService.CheckTaskRepetitionIntervalIsInInterval(argumentValues[0]);
                }
                catch (FormatException e)
                {
                    throw new InvalidRepetitionIntervalException("False Format", e);
                }

                if (IsPropertyTimeInIntervalResult)
                {
                    // The interval goes on the trigger's Repetition object, not on the trigger
                    // itself.
                    trigger.Repetition.Interval = argumentValues[0];
                }
                else
                {
                    throw new InvalidRepetitionIntervalException("Out of allowed TimeRange: minimum 1 Minute and maximum 31 Days");
                }
            }
            else
            {
                throw new InvalidRepetitionIntervalException("Multiple ArgumentValues");
            }
        }

        /// <summary>
        /// DateTime.TryParse follows the current culture, so the accepted date layouts depend on
        /// the machine's settings.
        /// </summary>
        public void SetStartBoundaryForTrigger(ITrigger trigger, string value)
        {
            if (DateTime.TryParse(value, out var dateTimeResult))
            {
                // The "O" format writes the round-trip ISO form. A value parsed without zone
                // information has unspecified kind, so no offset or Z is added.
                trigger.StartBoundary = dateTimeResult.ToString("O");
            }
            else
            {
                throw new InvalidStartBoundaryException("No valid Datetimevalue for Startboundary " + value);
            }
        }

        /// <summary>
        /// The end is not compared with the start boundary here; each boundary is checked only on
        /// its own.
        /// </summary>
        public void SetEndBoundaryForTrigger(ITrigger trigger, string value)
        {
            if (DateTime.TryParse(value, out var dateTimeResult))
            {
                trigger.EndBoundary = dateTimeResult.ToString("O");
            }
            else
            {
                throw new InvalidEndBoundaryException("No valid Datetimevalue for Endboundary " + value);
            }
        }

        /// <summary>
        /// Example: "PT1H" is within one minute to 999 years and is stored. "PT10S" is rejected
        /// with the "minimum 1 Minute" message. The duration is not compared with the repetition
        /// interval.
        /// </summary>
        public void SetRepetitionDurationForTrigger(ITrigger trigger, IList<string> argumentValues)
        {
            if (argumentValues.Count == 1)
            {
                bool IsPropertyTimeInIntervalResult;
                try
                {
                    // Reuses the same FormatException wrapping as the other duration setters.
                    IsPropertyTimeInIntervalResult = TaskTimeIntervalForPropertyService.CheckTaskRepetitionDurationIsInInterval(argumentValues[0]);
                }
                catch (FormatException e)
                {
                    throw new InvalidRepetitionDurationException("False Format", e);
                }

                if (IsPropertyTimeInIntervalResult)
                {
                    trigger.Repetition.Duration = argumentValues[0];
                }
                else
                {
                    throw new InvalidRepetitionDurationException("Out of allowed TimeRange: minimum 1 Minute");
                }
            }
            else
            {
                throw new InvalidRepetitionDurationException("Multiple ArgumentValues");
            }
        }

        /// <summary>
        /// The monthly argument set differs from the daily one: it has months and days, but no
        /// daysinterval or repetition arguments. Arguments are processed in list order.
        /// </summary>
        public void SetMonthlyTriggerArgumentsForTaskDefinition(IMonthlyTrigger monthlyTrigger, IArgumentDataCollection argumentDataCollection)
        {
            foreach (ArgumentData argumentData in argumentDataCollection.ArgumentList)
            {
                switch (argumentData.ArgumentName.ToLower())
                {
                    // Two spellings lead to the same month handler.
                    case "monthsofyear":
                    case "months":
                        SetMonthOfYearByMonthlyTriggerByListOfMonth(monthlyTrigger, argumentData.ArgumentValues);
                        break;

                    // Two spellings lead to the same day handler.
                    case "daysofmonth":
                    case "days":
                        SetDaysOfMonthByListOfDays(monthlyTrigger, argumentData.ArgumentValues);
                        break;

                    case "startboundary":
                        SetStartBoundaryForTrigger(monthlyTrigger, argumentData.ArgumentValues[0]);
                        break;

                    case "randomdelay":
                        SetRandomDelayForMonthlyTrigger(monthlyTrigger, argumentData.ArgumentValues);
                        break;

                    case "endboundary":
                        SetEndBoundaryForTrigger(monthlyTrigger, argumentData.ArgumentValues[0]);
                        break;

                    // Repetition names that the daily trigger accepts fall through to here for a
                    // monthly trigger and are rejected.
                    default:
                        throw new InvalidArgumentException("MonthlyTrigger-Argument " + argumentData.ArgumentName + " is not valid");
                }
            }
        }

        /// <summary>
        /// The range check is the same one the daily trigger uses, and here the error text states
        /// the one-second and 31-day limits.
        /// </summary>
        public void SetRandomDelayForMonthlyTrigger(IMonthlyTrigger monthlyTrigger, IList<string> argumentValues)
        {
            if (argumentValues.Count == 1)
            {
                bool IsPropertyTimeInIntervalResult;
                try
                {
                    IsPropertyTimeInIntervalResult = TaskTimeIntervalForPropertyService.CheckTaskRandomDelayIsInInterval(argumentValues[0]);
                }
                catch (FormatException e)
                {
                    throw new InvalidRandomDelayException("False Format", e);
                }

                if (IsPropertyTimeInIntervalResult)
                {
                    monthlyTrigger.RandomDelay = argumentValues[0];
                }
                else
                {
                    throw new InvalidRandomDelayException("Out of allowed TimeRange: minimum 1 Second and maximum 31 Days");
                }
            }
            else
            {
                throw new InvalidRandomDelayException("Multiple or no ArgumentValues");
            }
        }

        public void SetMonthOfYearByMonthlyTriggerByListOfMonth(IMonthlyTrigger monthlyTrigger, IList<string> argumentValues)
        {
            // Clearing first means a second months argument replaces the earlier selection instead
            // of adding to it.
            monthlyTrigger.MonthsOfYear = 0;

            foreach (var argumentValue in argumentValues)
            {
                SetMonthOfYearForMonthlyTrigger(monthlyTrigger, argumentValue);
            }

            // An empty value list leaves the mask at zero and is rejected. Any unknown name has
            // already thrown inside the loop.
            if (monthlyTrigger.MonthsOfYear == 0)
            {
                throw new InvalidMonthsException("No Month were set");
            }
        }

        /// <summary>
        /// Each month sets one bit, 1 &lt;&lt; (month − 1), and both German and English names are
        /// accepted. Example: ["january", "march"] gives 1 | 4 = 5, and a repeated name leaves the
        /// mask unchanged.
        /// </summary>
        public void SetMonthOfYearForMonthlyTrigger(IMonthlyTrigger monthlyTrigger, string value)
        {
            switch (value.ToLower())
            {
                case "januar":
                case "january":
                    monthlyTrigger.MonthsOfYear |= 1;
                    break;

                case "februar":
                case "february":
                    monthlyTrigger.MonthsOfYear |= 2;
                    break;

                case "märz":
                case "march":
                    monthlyTrigger.MonthsOfYear |= 4;
                    break;

                case "april":
                    monthlyTrigger.MonthsOfYear |= 8;
                    break;

                case "mai":
                case "may":
                    monthlyTrigger.MonthsOfYear |= 16;
                    break;

                case "juni":
                case "june":
                    monthlyTrigger.MonthsOfYear |= 32;
                    break;

                case "juli":
                case "july":
                    monthlyTrigger.MonthsOfYear |= 64;
                    break;

                case "august":
                    monthlyTrigger.MonthsOfYear |= 128;
                    break;

                case "september":
                    monthlyTrigger.MonthsOfYear |= 256;
                    break;

                case "oktober":
                case "october":
                    monthlyTrigger.MonthsOfYear |= 512;
                    break;

                case "november":
                    monthlyTrigger.MonthsOfYear |= 1024;
                    break;

                case "dezember":
                case "december":
                    monthlyTrigger.MonthsOfYear |= 2048;
                    break;

                // Sets all twelve bits, so the mask becomes 4095 whatever was selected before.
                case "all":
                    monthlyTrigger.MonthsOfYear |= 1;
                    monthlyTrigger.MonthsOfYear |= 2;
                    monthlyTrigger.MonthsOfYear |= 4;
                    monthlyTrigger.MonthsOfYear |= 8;
                    monthlyTrigger.MonthsOfYear |= 16;
                    monthlyTrigger.MonthsOfYear |= 32;
                    monthlyTrigger.MonthsOfYear |= 64;
                    monthlyTrigger.MonthsOfYear |= 128;
                    monthlyTrigger.MonthsOfYear |= 256;
                    monthlyTrigger.MonthsOfYear |= 512;
                    monthlyTrigger.MonthsOfYear |= 1024;
                    monthlyTrigger.MonthsOfYear |= 2048;
                    break;

                // One unknown name stops the whole list, and the bits set by earlier names stay on
                // the trigger.
                default:
                    throw new InvalidValueException("MonthlyTrigger MonthOfYear Value " + value + " is not valid");
            }
        }

        public void SetDaysOfMonthByListOfDays(IMonthlyTrigger monthlyTrigger, IList<string> argumentValues)
        {
            // Only DaysOfMonth is cleared; a RunOnLastDayOfMonth flag set before this call stays
            // as it was.
            monthlyTrigger.DaysOfMonth = 0;

            foreach (var argumentValue in argumentValues)
            {
                SetDayOfMonthForMonthlyTrigger(monthlyTrigger, argumentValue);
            }

            // A list that holds only "last" passes, because the last-day flag counts as a
            // selection even though the mask stays zero.
            if (monthlyTrigger.DaysOfMonth == 0 && monthlyTrigger.RunOnLastDayOfMonth == false)
            {
                throw new InvalidDaysOfMonthException("No Days were set");
            }
        }

        /// <summary>
        /// Values must match exactly after lowercasing, so "01" or " 1" is rejected. Day n sets bit
        /// 1 &lt;&lt; (n − 1).
        /// </summary>
        public void SetDayOfMonthForMonthlyTrigger(IMonthlyTrigger monthlyTrigger, string value)
        {
            switch (value.ToLower())
            {
                // Example: ["1", "15"] gives 1 | 16384 = 16385.
                case "1":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1;
                    break;

                case "2":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 2;
                    break;

                case "3":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 4;
                    break;

                case "4":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 8;
                    break;

                case "5":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 16;
                    break;

                case "6":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 32;
                    break;

                case "7":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 64;
                    break;

                case "8":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 128;
                    break;

                case "9":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 256;
                    break;

                case "10":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 512;
                    break;

                case "11":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1024;
                    break;

                case "12":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 2048;
                    break;

                case "13":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 4096;
                    break;

                case "14":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 8192;
                    break;

                case "15":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 16384;
                    break;

                case "16":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 32768;
                    break;

                case "17":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 65536;
                    break;

                case "18":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 131072;
                    break;

                case "19":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 262144;
                    break;

                case "20":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 524288;
                    break;

                case "21":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1048576;
                    break;

                case "22":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 2097152;
                    break;

                case "23":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 4194304;
                    break;

                case "24":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 8388608;
                    break;

                case "25":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 16777216;
                    break;

                case "26":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 33554432;
                    break;

                case "27":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 67108864;
                    break;

                case "28":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 134217728;
                    break;

                case "29":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 268435456;
                    break;

                case "30":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 536870912;
                    break;

                // Day 31 uses bit 30, the highest bit the day mask uses.
                case "31":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1073741824;
                    break;

                // Sets the separate last-day flag instead of a mask bit, so it combines with any
                // listed days.
                case "last":
                    monthlyTrigger.RunOnLastDayOfMonth = true;
                    break;

                // Sets days 1 to 31, giving the mask 2147483647; the last-day flag is not touched.
                case "all":
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 2;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 4;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 8;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 16;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 32;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 64;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 128;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 256;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 512;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1024;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 2048;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 4096;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 8192;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 16384;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 32768;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 65536;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 131072;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 262144;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 524288;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1048576;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 2097152;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 4194304;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 8388608;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 16777216;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 33554432;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 67108864;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 134217728;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 268435456;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 536870912;
                    monthlyTrigger.DaysOfMonth = monthlyTrigger.DaysOfMonth | 1073741824;
                    break;

                // Bits from earlier values in the same list remain set when this throws.
                default:
                    throw new InvalidValueException("MonthlyTrigger DaysOfMonth Value " + value + " is not valid");
            }
        }
    }
}
