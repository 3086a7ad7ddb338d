/*
 * The actions of a task definition of the Task Scheduler stand-in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class ActionCollection : IActionCollection
    {
        private readonly List<ExecAction> actions = new List<ExecAction>();

        public int Count => actions.Count;

        public IAction Create(_TASK_ACTION_TYPE Type)
        {
            // Other types throw here, while the Task Scheduler also creates COM handler actions.
            if (Type != _TASK_ACTION_TYPE.TASK_ACTION_EXEC)
                throw new ArgumentException("Unknown action type " + Type);
            var action = new ExecAction();
            actions.Add(action);
            return action;
        }

        public IEnumerator GetEnumerator()
        {
            return actions.GetEnumerator();
        }
    }
}
