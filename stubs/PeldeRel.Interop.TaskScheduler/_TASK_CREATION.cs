/*
 * Stand-in for the Task Scheduler's creation flags (_TASK_CREATION) of RegisterTaskDefinition, with
 * the flag values of the Windows Task Scheduler.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    public enum _TASK_CREATION
    {
        TASK_VALIDATE_ONLY = 1,
        TASK_CREATE = 2,
        TASK_UPDATE = 4,
        TASK_CREATE_OR_UPDATE = 6,
        TASK_DISABLE = 8,
        TASK_DONT_ADD_PRINCIPAL_ACE = 16,
        TASK_IGNORE_REGISTRATION_TRIGGERS = 32
    }
}
