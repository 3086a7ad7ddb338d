/*
 * Declares the known command kinds and option kinds as plain enums whose members take default
 * values counting up from zero.
 */
using System;

namespace Torderel.TaskCreator.Business
{
    public enum CommandTypes
    {
        Trigger,
        Action,
        Restart
    }

    public enum ArgumentTypes
    {
        TaskName,
        TaskUser,
        TaskCreation,
        TaskLogon,
        TaskFolder,
        TaskEnable,
        DeleteExpiredTaskAfter
    }
}
