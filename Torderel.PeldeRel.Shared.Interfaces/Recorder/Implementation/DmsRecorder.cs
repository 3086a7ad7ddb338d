/*
 * The program's recorder. Every call records one line through the host's tracer: the kind
 * (Scope, Information, Warning, Error), the trace category (DmsRecorder when none is given), the
 * reason, the op code and the text, formatted from the message and its arguments. A scope records
 * its start and, when disposed, its end with the return value. Environment tracers added with
 * AddEnvironmentTracer receive every recorded line as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    /// <summary>
    /// All state is static, so the list of environment tracers is shared by every thread and every
    /// caller that records.
    /// </summary>
    public static class DmsRecorder
    {
        /// <summary>
        /// Write uses this only when the trace category is null; an empty category is passed on as
        /// it is.
        /// </summary>
        private const string DefaultCategory = "DmsRecorder";
        /// <summary>
        /// Both AddEnvironmentTracer and the copying of the list in Write take this lock.
        /// </summary>
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// This is a list, not a dictionary, so adding the same environment or adapter twice makes
        /// it receive every line twice.
        /// </summary>
        private static readonly List<KeyValuePair<string, IEnvironmentTraceAdapter>> EnvironmentTracers = new List<KeyValuePair<string, IEnvironmentTraceAdapter>>();

        #region Scopes

        /// <summary>
        /// Each RecordScope overload builds a Scope, whose constructor writes the begin line at
        /// once. The end line is written only when the caller disposes the scope, for example by
        /// ending a using block.
        /// </summary>
        public static IRecorderScope RecordScope(OPCode opUid)
        {
            return new Scope(null, opUid, null, null, null);
        }

        public static IRecorderScope RecordScope(OPCode opUid, string text, params object[] args)
        {
            return new Scope(null, opUid, null, Text(text, args), null);
        }

        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid)
        {
            return new Scope(currentReason, opUid, null, null, null);
        }

        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid, string traceCategory, object sender)
        {
            return new Scope(currentReason, opUid, traceCategory, null, sender);
        }

        /// <summary>
        /// A call with just a reason and an op code binds to the two-argument overload above, since
        /// C# prefers a candidate that needs no defaulted parameters.
        /// </summary>
        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid, string text = null, string traceCategory = null, object instance = null, params object[] args)
        {
            return new Scope(currentReason, opUid, traceCategory, Text(text, args), instance);
        }

        /// <summary>
        /// The args reach Text with a null message, which Text turns into an empty format text.
        /// </summary>
        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid, params object[] args)
        {
            return new Scope(currentReason, opUid, null, Text(null, args), null);
        }

        public static IRecorderScope RecordScope(OPCode opUid, object instance)
        {
            return new Scope(null, opUid, null, null, instance);
        }

        /// <summary>
        /// The form that names the text (or arg1), the trace category as stateDetail or
        /// categoryName, and the instance as target, nativeArg0, tag, source, instance or sender.
        /// </summary>
        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid, string text = null, object target = null, object nativeArg0 = null, object tag = null, object source = null, string stateDetail = null, object instance = null, string arg1 = null, string categoryName = null, object sender = null)
        {
            // The first non-null value of each chain wins. With stateDetail "A" and categoryName
            // "B", the category is "A". With only source and sender set, source is the instance
            // whose type name the begin line shows. Text takes precedence over arg1, and no format
            // arguments are applied.
            return new Scope(currentReason, opUid, stateDetail ?? categoryName, Text(text ?? arg1, null), target ?? nativeArg0 ?? tag ?? source ?? instance ?? sender);
        }

        /// <summary>The form that names the category and the object whose type is traced.</summary>
        public static IRecorderScope RecordScope<TObject>(Reasons currentReason, OPCode opUid, string traceCategory, TObject forObjectType)
        {
            // forObjectType may be a value type and is then boxed; a null reference adds no type
            // name.
            return new Scope(currentReason, opUid, traceCategory, null, forObjectType);
        }

        /// <summary>The form that names the category and the method's owner.</summary>
        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid, string category, object methodOwner, params object[] args)
        {
            return new Scope(currentReason, opUid, category, Text(null, args), methodOwner);
        }

        /// <summary>The form that names the category to check (checkEntry) and the first argument a0.</summary>
        public static IRecorderScope RecordScope<TArgument>(Reasons currentReason, OPCode opUid, string checkEntry, TArgument a0, params object[] args)
        {
            // checkEntry becomes the trace category and a0 the instance, so the begin line shows
            // a0's type name, not its value.
            return new Scope(currentReason, opUid, checkEntry, Text(null, args), a0);
        }

        /// <summary>The form that names the scope's message.</summary>
        public static IRecorderScope RecordScope<TMessage>(Reasons currentReason, OPCode opUid, TMessage scopeMessage) where TMessage : class
        {
            // The message is not formatted, so braces in it stay as they are. Convert.ToString
            // turns a null message into an empty text, leaving the line at "begin".
            return new Scope(currentReason, opUid, null, Convert.ToString(scopeMessage), null);
        }

        /// <summary>The form that names the text args and the instance arg1.</summary>
        public static IRecorderScope RecordScope(Reasons currentReason, OPCode opUid, object args, string traceCategory, object arg1, params object[] values)
        {
            // The text of args serves as the format text for values; arg1 is only the instance
            // whose type name is shown.
            return new Scope(currentReason, opUid, traceCategory, Text(Convert.ToString(args), values), arg1);
        }

        #endregion

        #region Lines

        /// <summary>
        /// Record and RecordInformation write the same Information lines. The overloads differ only
        /// in which of category, reason and op code they pass; the ones not given are passed as
        /// null.
        /// </summary>
        public static void Record(string message, params object[] args)
        {
            Write("Information", null, null, null, Text(message, args));
        }

        public static void Record(OPCode opUid, string traceCategory, string message, params object[] args)
        {
            Write("Information", traceCategory, null, opUid, Text(message, args));
        }

        public static void Record(Reasons currentReason, OPCode opUid, string message, params object[] args)
        {
            Write("Information", null, currentReason, opUid, Text(message, args));
        }

        public static void Record(Reasons currentReason, OPCode opUid, string traceCategory, string message, params object[] args)
        {
            Write("Information", traceCategory, currentReason, opUid, Text(message, args));
        }

        public static void RecordInformation(string message, params object[] args)
        {
            Write("Information", null, null, null, Text(message, args));
        }

        public static void RecordInformation(OPCode opUid, string traceCategory, string message, params object[] args)
        {
            Write("Information", traceCategory, null, opUid, Text(message, args));
        }

        public static void RecordInformation(Reasons currentReason, OPCode opUid, string message, params object[] args)
        {
            Write("Information", null, currentReason, opUid, Text(message, args));
        }

        public static void RecordInformation(Reasons currentReason, OPCode opUid, string traceCategory, string message, params object[] args)
        {
            Write("Information", traceCategory, currentReason, opUid, Text(message, args));
        }

        /// <summary>
        /// These are the same four forms as RecordInformation, written with the kind Warning.
        /// </summary>
        public static void RecordWarning(string message, params object[] args)
        {
            Write("Warning", null, null, null, Text(message, args));
        }

        public static void RecordWarning(OPCode opUid, string traceCategory, string message, params object[] args)
        {
            Write("Warning", traceCategory, null, opUid, Text(message, args));
        }

        public static void RecordWarning(Reasons currentReason, OPCode opUid, string message, params object[] args)
        {
            Write("Warning", null, currentReason, opUid, Text(message, args));
        }

        public static void RecordWarning(Reasons currentReason, OPCode opUid, string traceCategory, string message, params object[] args)
        {
            Write("Warning", traceCategory, currentReason, opUid, Text(message, args));
        }

        /// <summary>
        /// The exception's ToString text (type, message and stack trace) is the line's text without
        /// formatting.
        /// </summary>
        public static void RecordError(OPCode opUid, Exception exception)
        {
            Write("Error", null, null, opUid, Convert.ToString(exception));
        }

        public static void RecordError(OPCode opUid, string message, params object[] args)
        {
            Write("Error", null, null, opUid, Text(message, args));
        }

        public static void RecordError(Reasons currentReason, OPCode opUid)
        {
            // With an empty text, the line holds only the reason and the op code, because TrimEnd
            // drops the trailing space.
            Write("Error", null, currentReason, opUid, string.Empty);
        }

        public static void RecordError(Reasons currentReason, OPCode opUid, Exception exception)
        {
            Write("Error", null, currentReason, opUid, Convert.ToString(exception));
        }

        public static void RecordError(Reasons currentReason, OPCode opUid, string message)
        {
            // The message is written as it is, without formatting; a null message leaves only the
            // reason and the op code.
            Write("Error", null, currentReason, opUid, message);
        }

        /// <summary>The form that names the category and the exception ex.</summary>
        public static void RecordError<TException>(Reasons currentReason, OPCode opUid, string categoryName, TException ex) where TException : Exception
        {
            // Because of the cast to object, this binds to the overload with an object message.
            // That overload uses categoryName as the trace category and the exception's text as
            // the message.
            RecordError(currentReason, opUid, categoryName, (object)ex);
        }

        public static void RecordError(Reasons currentReason, OPCode opUid, string message, Exception exception)
        {
            // The message is formatted with no arguments and followed by a space and the
            // exception's text. A null exception leaves a trailing space, which Write trims.
            Write("Error", null, currentReason, opUid, Text(message, null) + " " + exception);
        }

        /// <summary>The message may be a text or an object; it is formatted with the arguments.</summary>
        public static void RecordError(Reasons currentReason, OPCode opUid, string traceCategory, object message, params object[] args)
        {
            // Convert.ToString turns a null message into an empty text and an exception into its
            // ToString text, which then serves as the format for args.
            Write("Error", traceCategory, currentReason, opUid, Text(Convert.ToString(message), args));
        }

        #endregion

        /// <summary>Adds a tracer that receives every recorded line for the environment.</summary>
        public static void AddEnvironmentTracer(string environment, IEnvironmentTraceAdapter adapter)
        {
            // The lock is needed because Write copies the list from any thread; an unguarded Add
            // during that copy could break the enumeration.
            lock (SyncRoot)
                EnvironmentTracers.Add(new KeyValuePair<string, IEnvironmentTraceAdapter>(environment, adapter));
        }

        /// <summary>
        /// Exception arguments are replaced by their full ToString text before formatting. A null
        /// args array becomes an empty one, and a null message becomes an empty text.
        /// </summary>
        private static string Text(string message, object[] args)
        {
            return Tracer.Format(message ?? string.Empty,
                args == null ? new object[0] : args.Select(arg => (object)(arg is Exception ? arg.ToString() : arg)).ToArray());
        }

        private static void Write(string kind, string traceCategory, Reasons? reason, OPCode opUid, string text)
        {
            // Missing parts are shown as "-". For example, no reason, an op code whose text is X
            // and the text "done" give "- X done". An empty text gives "- X" after TrimEnd.
            string line = string.Format("{0} {1} {2}", reason?.ToString() ?? "-", opUid?.ToString() ?? "-", text).TrimEnd();
            // The host tracer receives the kind separately, so it is not part of the line.
            Tracer.Write(kind, traceCategory ?? DefaultCategory, line);
            List<KeyValuePair<string, IEnvironmentTraceAdapter>> tracers;
            // The list is copied under the lock and written to outside it. A slow tracer therefore
            // does not hold the lock, and a tracer added meanwhile does not change the list being
            // enumerated.
            lock (SyncRoot)
                tracers = EnvironmentTracers.ToList();
            // Each environment tracer gets its environment name and the line with the kind in
            // front, for example "Warning - X done".
            foreach (var tracer in tracers)
                tracer.Value.Write(tracer.Key, kind + " " + line);
        }

        /// <summary>
        /// The reason, op code and category are fixed for the scope's life, so every line written
        /// through it carries them.
        /// </summary>
        private sealed class Scope : IRecorderScope
        {
            private readonly Reasons? reason;
            private readonly OPCode opUid;
            private readonly string traceCategory;
            /// <summary>
            /// This is set by SetScopeReturnValue and read only at Dispose; while it is null, the
            /// end line is just "end".
            /// </summary>
            private object returnValue;
            /// <summary>
            /// This keeps a second Dispose from writing a second end line.
            /// </summary>
            private bool disposed;

            public Scope(Reasons? reason, OPCode opUid, string traceCategory, string text, object instance)
            {
                this.reason = reason;
                this.opUid = opUid;
                this.traceCategory = traceCategory;
                // For example, an instance of List<int> with the text "load" gives "begin List`1
                // load". With no instance and no text, Write trims the line to "begin".
                Write("Scope", traceCategory, reason, opUid,
                    "begin " + (instance == null ? string.Empty : instance.GetType().Name + " ") + text);
            }

            public void RecordInformation(string message, params object[] args)
            {
                Write("Information", traceCategory, reason, opUid, Text(message, args));
            }

            /// <summary>
            /// The value's text is written unformatted; a null value gives an empty text.
            /// </summary>
            public void RecordInformation(object value)
            {
                Write("Information", traceCategory, reason, opUid, Convert.ToString(value));
            }

            /// <summary>
            /// This may be called any number of times before Dispose, and the last value wins.
            /// Calls after Dispose change no line.
            /// </summary>
            public void SetScopeReturnValue(object value)
            {
                returnValue = value;
            }

            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;
                // For example, a return value of 42 gives "end = 42"; the value is joined by its
                // ToString text.
                Write("Scope", traceCategory, reason, opUid, "end" + (returnValue == null ? string.Empty : " = " + returnValue));
            }
        }
    }
}
