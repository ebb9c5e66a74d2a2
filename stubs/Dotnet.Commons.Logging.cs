// Stand-in for the Dotnet.Commons.Logging assembly: the logger factory and the logger interface
// that the library calls. Each call writes one line through System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Dotnet.Commons.Logging
{
    /// <summary>
    /// A named logger.
    /// </summary>
    public interface ILog
    {
        void Info(object message);

        void Warn(object message);

        void Warn(object message, Exception exception);
    }

    /// <summary>
    /// Hands out loggers by name.
    /// </summary>
    public static class LogFactory
    {
        public static ILog GetLogger(string name)
        {
            return new TraceLog(name);
        }

        /// <summary>
        /// Writes "LEVEL name: message", and the exception where given, to the trace listeners.
        /// </summary>
        private sealed class TraceLog : ILog
        {
            private readonly string name;

            internal TraceLog(string name)
            {
                this.name = name;
            }

            public void Info(object message)
            {
                Write("INFO", message, null);
            }

            public void Warn(object message)
            {
                Write("WARN", message, null);
            }

            public void Warn(object message, Exception exception)
            {
                Write("WARN", message, exception);
            }

            private void Write(string level, object message, Exception exception)
            {
                string line = level + " " + name + ": " + message;
                Trace.WriteLine(exception == null ? line : line + " " + exception);
            }
        }
    }
}
