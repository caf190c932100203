// Stand-in for UnityEngine.Debug: prints to the console and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, Environment.StackTrace, type);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        /// <summary>
        /// The context is ignored; Unity uses it to highlight the object in the editor.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        /// <summary>
        /// Reports the current stack, not the exception's own trace as Unity does.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

    }
}
