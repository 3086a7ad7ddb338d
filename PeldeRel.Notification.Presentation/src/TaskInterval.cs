/*
 * Holds a fixed reminder interval: an id, a display name and a length in minutes. The constructor
 * sets these once, and read-only getters return them. The constructor and every getter run inside
 * a Tracer method scope, and each getter records its value as the traced return value before
 * returning it.
 */
using PeldeRel.Notification.Interface;
using Torderel.Framework.Diagnostics;

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Represents an interval of a task notifier.
    /// </summary>
    public sealed class TaskInterval : ITaskInterval
    {
        /// <summary>
        /// Readonly fields are assigned only in the constructor, so an instance never changes after
        /// it is built.
        /// </summary>
        private readonly decimal id;
        private readonly string name;
        private readonly int value;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskInterval"/> class.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="name">Name.</param>
        /// <param name="value">Value in minutes.</param>
        
        public TaskInterval(decimal id, string name, int value)
        {
            // The trace scope closes when the using block ends, after all three fields have been
            // assigned.
            using (Tracer.TraceMethod())
            {
                this.id = id;
                this.name = name;
                this.value = value;
            }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public decimal Id
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod())
                {
                    // The return value is recorded while the trace scope is still open, so it is
                    // logged with this call.
                    Tracer.SetMethodReturnValue(methodTrace, this.id);
                    return this.id;
                }
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.name);
                    return this.name;
                }
            }
        }

        /// <summary>
        /// Gets the value in minutes.
        /// </summary>
        public int Value
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.value);
                    // The minute count is returned exactly as it was passed in, with no conversion
                    // or range check.
                    return this.value;
                }
            }
        }
    }
}
