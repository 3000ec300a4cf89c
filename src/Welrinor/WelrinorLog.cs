/*
 * Each call compares the shared static level with the message's own level and passes the message
 * on only when the set level is at or below it. DEBUG lets everything through, and NONE silences
 * everything.
 */
using System;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The game's log: messages below the set level are dropped.
    /// </summary>
    public static class WelrinorLog
    {
        /// <summary>
        /// The checks depend on this declared order, DEBUG &lt; INFO &lt; WARN &lt; ERROR &lt;
        /// NONE, so inserting a level changes which messages pass.
        /// </summary>
        public enum LoggingLevel
        {
            DEBUG,
            INFO,
            WARN,
            ERROR,
            NONE
        }

        private static LoggingLevel loggingLevel = LoggingLevel.DEBUG;

        public static void SetLoggingLevel(LoggingLevel level)
        {
            loggingLevel = level;
        }

        public static void Dbg(string message, UnityEngine.Object context = null)
        {
            if (loggingLevel <= LoggingLevel.DEBUG)
            {
                Debug.Log(message, context);
            }
        }

        /// <summary>
        /// Example: with the level set to WARN, WARN &lt;= INFO is false, so the message is
        /// dropped.
        /// </summary>
        public static void Info(string message, UnityEngine.Object context = null)
        {
            if (loggingLevel <= LoggingLevel.INFO)
            {
                Debug.Log(message, context);
            }
        }

        public static void Warn(string message, UnityEngine.Object context = null)
        {
            if (loggingLevel <= LoggingLevel.WARN)
            {
                Debug.LogWarning(message, context);
            }
        }

        public static void Error(string message, UnityEngine.Object context = null)
        {
            if (loggingLevel <= LoggingLevel.ERROR)
            {
                Debug.LogError(message, context);
            }
        }

        /// <summary>
        /// Uses the ERROR threshold, so exceptions are dropped only at NONE.
        /// </summary>
        public static void Exception(Exception e, UnityEngine.Object context = null)
        {
            if (loggingLevel <= LoggingLevel.ERROR)
            {
                Debug.LogException(e);
            }
        }
    }
}
