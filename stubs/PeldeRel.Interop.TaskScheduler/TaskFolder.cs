/*
 * A task folder of the Task Scheduler stand-in: a folder holding one Task Scheduler XML file
 * <name>.xml per registered task. The creation flags work as in the Task Scheduler: a task that is
 * there is only replaced with TASK_UPDATE, one that is not only created with TASK_CREATE,
 * TASK_VALIDATE_ONLY writes nothing and TASK_DISABLE registers the task disabled.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class TaskFolder : ITaskFolder
    {
        private readonly string path;
        private readonly string folder;

        public TaskFolder(string path, string folder)
        {
            this.path = path;
            this.folder = folder;
        }

        public IEnumerable GetTasks(int flags)
        {
            return Directory.GetFiles(folder, "*.xml").OrderBy(file => file, StringComparer.Ordinal)
                            .Select(file => new RegisteredTask(System.IO.Path.GetFileNameWithoutExtension(file))).ToList();
        }

        public void DeleteTask(string Name, int flags)
        {
            string file = TaskFile(Name);
            if (!File.Exists(file))
                throw new FileNotFoundException("The task " + Name + " does not exist.", file);
            File.Delete(file);
        }

        /// <summary>Registers the definition under the name Path (a new name when null) for the user.</summary>
        public IRegisteredTask RegisterTaskDefinition(string Path, ITaskDefinition pDefinition, int flags, object UserId, object password, _TASK_LOGON_TYPE LogonType, object sddl)
        {
            string name = Path ?? Guid.NewGuid().ToString("B").ToUpperInvariant();
            string file = TaskFile(name);
            var task = ((TaskDefinition)pDefinition).ToXml(path.TrimEnd('\\') + "\\" + name, UserId as string, LogonType,
                (flags & (int)_TASK_CREATION.TASK_DISABLE) == 0 && pDefinition.Settings.Enabled);
            if ((flags & (int)_TASK_CREATION.TASK_VALIDATE_ONLY) != 0)
                return null;
            bool exists = File.Exists(file);
            if (exists && (flags & (int)_TASK_CREATION.TASK_UPDATE) == 0)
                throw new COMException("The task " + name + " already exists.", unchecked((int)0x800700B7));
            if (!exists && (flags & (int)_TASK_CREATION.TASK_CREATE) == 0)
                throw new FileNotFoundException("The task " + name + " does not exist.", file);
            task.Save(file);
            return new RegisteredTask(name);
        }

        private string TaskFile(string name)
        {
            return System.IO.Path.Combine(folder, name + ".xml");
        }
    }
}
