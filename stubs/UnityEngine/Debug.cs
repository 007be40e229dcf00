// Part of the Unity engine stand-in: Debug and the logger (written to standard error while logging is enabled), Assertions.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    internal interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void Log(object message);
        void LogException(Exception exception);
    }

    /// <summary>Writes each message as one line on standard error.</summary>
    internal sealed class StandardErrorLogHandler : ILogHandler
    {
        /// <summary>
        /// The context object is ignored, and the text goes to standard error with a type prefix;
        /// Unity instead hands the message and its context to its console and log.
        /// </summary>
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string msg = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            Write(logType, msg);
        }

        public void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception == null ? "null" : exception.ToString());
        }

        private static void Write(LogType type, string msg)
        {
            string prefix;
            switch (type)
            {
                case LogType.Warning: prefix = "Warning: "; break;
                case LogType.Error: prefix = "Error: "; break;
                case LogType.Assert: prefix = "Assert: "; break;
                case LogType.Exception: prefix = "Exception: "; break;
                default: prefix = ""; break;
            }
            Console.Error.WriteLine(prefix + msg);
        }
    }

    internal sealed class Logger : ILogger
    {
        public Logger(ILogHandler logHandler)
        {
            this.logHandler = logHandler;
            logEnabled = true;
            filterLogType = LogType.Log;
        }

        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; }
        public LogType filterLogType { get; set; }

        public bool IsLogTypeAllowed(LogType logType)
        {
            if (!logEnabled) return false;
            if (logType == LogType.Exception) return true;
            if (filterLogType == LogType.Exception) return false;
            return logType <= filterLogType;
        }

        private static string Text(object message)
        {
            if (message == null) return "Null";
            return message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
        }

        public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, null, "{0}", Text(message)); }
        public void Log(LogType logType, object message, Object context) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, context, "{0}", Text(message)); }
        public void Log(object message) { Log(LogType.Log, message); }
        public void LogException(Exception exception) { if (logEnabled) logHandler.LogException(exception, null); }
        public void LogException(Exception exception, Object context) { if (logEnabled) logHandler.LogException(exception, context); }

        public void LogFormat(LogType logType, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, null, format, args);
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, context, format, args);
        }
    }

    public static class Debug
    {
        private static readonly Logger s_Logger = new Logger(new StandardErrorLogHandler());

        public static ILogger unityLogger { get { return s_Logger; } }

        [Obsolete("use Debug.unityLogger")]
        public static ILogger logger { get { return s_Logger; } }

        internal static void ResetLogger()
        {
            s_Logger.logEnabled = true;
            s_Logger.filterLogType = LogType.Log;
        }

        public static void Log(object message) { s_Logger.Log(LogType.Log, message); }
        public static void Log(object message, Object context) { s_Logger.Log(LogType.Log, message, context); }
        public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }
        public static void LogFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Log, context, format, args); }
        public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { s_Logger.Log(LogType.Warning, message, context); }
        public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { s_Logger.Log(LogType.Error, message, context); }
        public static void LogException(Exception exception) { s_Logger.LogException(exception, null); }
        public static void LogException(Exception exception, Object context) { s_Logger.LogException(exception, context); }
        public static void LogAssertion(object message) { s_Logger.Log(LogType.Assert, message); }

        /// <summary>
        /// Unity marks Debug.Assert as conditional on UNITY_ASSERTIONS, so the calls are compiled
        /// out of builds without that symbol; here every call runs and logs whenever the condition
        /// is false.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) s_Logger.Log(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) s_Logger.Log(LogType.Assert, message); }
        public static void Assert(bool condition, string message) { if (!condition) s_Logger.Log(LogType.Assert, message); }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    /// <summary>Assertions: a failure logs an assertion (or throws when raiseExceptions is set).</summary>
    public static class Assert
    {
        public static bool raiseExceptions = false;

        /// <summary>
        /// Unity's Assertions methods are likewise conditional on UNITY_ASSERTIONS and vanish from
        /// builds without it; here every check runs in every build.
        /// </summary>
        private static void Fail(string message, string userMessage)
        {
            if (raiseExceptions) throw new AssertionException(message, userMessage);
            Debug.LogAssertion(userMessage == null ? message : message + "\n" + userMessage);
        }

        public static void IsTrue(bool condition) { if (!condition) Fail("Value was False", null); }
        public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
        public static void IsFalse(bool condition) { if (condition) Fail("Value was True", null); }
        public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }
        public static void IsNull(object value) { IsNull(value, null); }
        public static void IsNull(object value, string message) { if (!(value == null || value is Object o && o == null)) Fail("Value was not Null", message); }
        public static void IsNotNull(object value) { IsNotNull(value, null); }
        public static void IsNotNull(object value, string message) { if (value == null || value is Object o && o == null) Fail("Value was Null", message); }
        public static void AreEqual<T>(T expected, T actual) { AreEqual(expected, actual, null); }
        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " But was: " + actual, message);
        }
        public static void AreNotEqual<T>(T expected, T actual) { AreNotEqual(expected, actual, null); }
        public static void AreNotEqual<T>(T expected, T actual, string message)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal: " + actual, message);
        }
    }
}

namespace UnityEngine
{
    /// <summary>Memory figures: the managed heap of this process.</summary>
    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory()
        {
            // Unity reports the engine's own native allocations, while this reads the .NET managed
            // heap without forcing a collection and caps it at uint.MaxValue so the cast cannot
            // wrap.
            return (uint)Math.Min(uint.MaxValue, System.GC.GetTotalMemory(false));
        }

        public static uint GetTotalReservedMemory()
        {
            // HeapSizeBytes describes the heap as it stood at the last garbage collection, so this
            // figure only changes after a collection has run.
            return (uint)Math.Min(uint.MaxValue, System.GC.GetGCMemoryInfo().HeapSizeBytes);
        }
    }
}
