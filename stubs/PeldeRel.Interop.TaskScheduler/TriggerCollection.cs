/*
 * The triggers of a task definition of the Task Scheduler stand-in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class TriggerCollection : ITriggerCollection
    {
        private readonly List<Trigger> triggers = new List<Trigger>();

        public ITrigger Create(_TASK_TRIGGER_TYPE2 Type)
        {
            Trigger trigger;
            switch (Type)
            {
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                    trigger = new DailyTrigger();
                    break;
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                    trigger = new MonthlyTrigger();
                    break;
                // Other types throw here; the Task Scheduler also creates time, weekly, boot and
                // logon triggers.
                default:
                    throw new ArgumentException("Unknown trigger type " + Type);
            }
            triggers.Add(trigger);
            return trigger;
        }

        public IEnumerator GetEnumerator()
        {
            return triggers.GetEnumerator();
        }
    }
}
