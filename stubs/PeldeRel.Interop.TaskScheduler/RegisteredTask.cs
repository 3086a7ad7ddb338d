/*
 * A registered task of the Task Scheduler stand-in, known by its name.
 */
namespace PeldeRel.Interop.TaskScheduler
{
    internal sealed class RegisteredTask : IRegisteredTask
    {
        public RegisteredTask(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
