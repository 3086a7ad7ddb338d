/*
 * Stand-in for the Windows Task Scheduler service (TaskSchedulerClass), which is not here. It keeps
 * the tasks as Task Scheduler XML files: a task folder is a folder below the root folder named by
 * the environment variable TASKSCHEDULER_FOLDER (else TaskScheduler in the local application-data
 * folder), a task is <name>.xml in it. Connect creates the root folder; a folder that is not there
 * raises FileNotFoundException, as the interop does.
 */
using System;
using System.IO;

namespace PeldeRel.Interop.TaskScheduler
{
    public class TaskSchedulerClass
    {
        public const string FolderVariable = "TASKSCHEDULER_FOLDER";

        private string root;

        /// <summary>Connects to the local scheduler; server, user, domain and password are not used.</summary>
        public void Connect(object serverName, object user, object domain, object password)
        {
            root = Environment.GetEnvironmentVariable(FolderVariable) is string folder && folder.Length > 0
                ? folder
                : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler");
            Directory.CreateDirectory(root);
        }

        public ITaskDefinition NewTask(uint flags)
        {
            return new TaskDefinition();
        }

        /// <summary>The folder of the path, such as \ (the root) or \Torderel\Jobs.</summary>
        public ITaskFolder GetFolder(string Path)
        {
            if (root == null)
                throw new InvalidOperationException("The Task Scheduler is not connected.");
            string relative = (Path ?? string.Empty).Trim('\\');
            string folder = System.IO.Path.Combine(root, relative.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            if (!Directory.Exists(folder))
                throw new FileNotFoundException("The task folder " + Path + " does not exist.", folder);
            return new TaskFolder("\\" + relative, folder);
        }
    }
}
