/*
 * Stand-in for the host framework's tracer (Torderel.Framework.Diagnostics.Tracer). Every call
 * appends one line "time [level] category: text" to the log file: the file named by the variable
 * TORDEREL_TRACE_FILE, else Torderel.Trace.log in the temp folder. A writer set in Echo receives
 * the same lines (the shell sets the console). Method traces write an entering line and, when
 * disposed, a leaving line with the return value. An exception report to send is only traced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Torderel.Framework.Diagnostics
{
    public static class Tracer
    {
        /// <summary>The level of the important information the parts trace.</summary>
        public const Level IMPORTANTINFORMATION = Level.High;

        private static readonly object sync = new object();

        [ThreadStatic]
        private static Stack<MethodTrace> openTraces;

        /// <summary>The log file every line is appended to.</summary>
        public static string LogFile { get; set; } =
            System.Environment.GetEnvironmentVariable("TORDEREL_TRACE_FILE") is string file && file.Length > 0
                ? file
                : Path.Combine(Path.GetTempPath(), "Torderel.Trace.log");

        /// <summary>A writer that receives every line as well, or null.</summary>
        public static TextWriter Echo { get; set; }

        /// <summary>The trace switches of the host.</summary>
        public static TraceManager TraceManager { get; } = new TraceManager();

        public static IMethodTrace TraceMethod(Level level)
        {
            return Open(level, null, null, null);
        }

        public static IMethodTrace TraceMethod(params object[] args)
        {
            return Open(Level.Method, null, null, args);
        }

        public static IMethodTrace TraceMethod(Level level, params object[] args)
        {
            return Open(level, null, null, args);
        }

        public static IMethodTrace TraceMethod(Level level, string category, object instance, params object[] args)
        {
            return Open(level, category, instance, args);
        }

        /// <summary>Stores the return value of the innermost open method trace of this thread and hands it back.</summary>
        public static object SetMethodReturnValue(object value)
        {
            if (openTraces != null && openTraces.Count > 0)
                openTraces.Peek().ReturnValue = value;
            return value;
        }

        /// <summary>Stores the value as SetMethodReturnValue(object) does and hands it back typed.</summary>
        public static T SetMethodReturnValue<T>(T value)
        {
            SetMethodReturnValue((object)value);
            return value;
        }

        public static void SetMethodReturnValue(Level level, object value)
        {
            SetMethodReturnValue(value);
        }

        public static void SetMethodReturnValue(IMethodTrace trace, object value)
        {
            if (trace != null)
                trace.ReturnValue = value;
        }

        public static void Information(string category, string format, params object[] args)
        {
            Write("Information", category, Format(format, args));
        }

        public static void Error(string category, string format, params object[] args)
        {
            Write("Error", category, Format(format, args));
        }

        public static void Error(string category, object value)
        {
            Write("Error", category, Convert.ToString(value));
        }

        public static void Error(string category, Exception exception)
        {
            Write("Error", category, Convert.ToString(exception));
        }

        public static void Error(string category, Exception exception, string text)
        {
            Write("Error", category, text + ": " + exception);
        }

        public static void ErrorException(string category, Exception exception)
        {
            Write("Error", category, Convert.ToString(exception));
        }

        public static void Critical(string category, Exception exception)
        {
            Write("Critical", category, Convert.ToString(exception));
        }

        /// <summary>
        /// Traces the exception with its report appendix as an exception report; the report is not
        /// sent anywhere, as the stand-in has no error-report service.
        /// </summary>
        public static void ForceDefaultExceptionTraceAndSend(Exceptions.ExceptionTraceAndSendInformation information)
        {
            Write("Error", "ExceptionReport", information.Trigger + ": " + information.Exception + information.ExceptionReportAppendix);
        }

        /// <summary>
        /// Formats the text; a format that does not fit its arguments is written as it is, followed
        /// by the arguments.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            try
            {
                return string.Format(format ?? string.Empty, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(" ", args.Select(arg => Convert.ToString(arg)));
            }
        }

        /// <summary>Appends one line to the log file and the echo writer.</summary>
        public static void Write(string level, string category, string text)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, level, category, text);
            lock (sync)
            {
                try
                {
                    File.AppendAllText(LogFile, line + System.Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                Echo?.WriteLine(line);
            }
        }

        private static IMethodTrace Open(Level level, string category, object instance, object[] args)
        {
            MethodBase caller = new StackFrame(2).GetMethod();
            string method = caller == null ? "?" : caller.DeclaringType?.Name + "." + caller.Name;
            var trace = new MethodTrace(level, category ?? caller?.DeclaringType?.Namespace, method);
            Write(level.ToString(), trace.Category, "entering " + method +
                (args == null || args.Length == 0 ? string.Empty : " (" + string.Join(", ", args.Select(arg => Convert.ToString(arg))) + ")"));
            (openTraces ?? (openTraces = new Stack<MethodTrace>())).Push(trace);
            return trace;
        }

        private sealed class MethodTrace : IMethodTrace
        {
            private readonly Level level;
            private readonly string method;
            private bool disposed;

            public MethodTrace(Level level, string category, string method)
            {
                this.level = level;
                this.method = method;
                Category = category;
            }

            public string Category { get; }

            public object ReturnValue { get; set; }

            public void SetMethodReturnValue(object value)
            {
                ReturnValue = value;
            }

            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;
                if (openTraces != null && openTraces.Count > 0 && openTraces.Peek() == this)
                    openTraces.Pop();
                Write(level.ToString(), Category, "leaving " + method + (ReturnValue == null ? string.Empty : " = " + ReturnValue));
            }
        }
    }
}
