/*
 * Logging front end over Unity's Debug output, switched on and off by Settings.IsLogEnabled. When
 * Init finds both logging and persistence enabled, it hooks a Unity log callback. That callback
 * appends every message Unity reports, not only this class's, to an in-memory list with a UTC
 * timestamp. PersistedEntries exposes that same list, and nothing is captured before Init runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belvinia
{
    public static class Log
    {
        public static ICollection<Entry> PersistedEntries
        {
            // Returns the live list itself, not a copy, so callers see entries as they arrive.
            get { return _persistedEntries; }
        }
        
        public static void Init()
        {
            if (Settings.IsLogEnabled && Settings.IsLogPersisted)
            {
                /// Application.logMessageReceived has different semantics with RegisterLogCallback.
                Application.RegisterLogCallback(_persistLog);
            }
        }

        /// <summary>
        /// Debug the specified format and args.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="args">Arguments.</param>
        public static void Debug(string format, params object[] args)
        {
            if (Settings.IsLogEnabled)
            {
                // When logging is disabled, nothing is formatted or written.
                UnityEngine.Debug.Log(_format(format, args));
            }
        }

        public static void Warning(string format, params object[] args)
        {
            if (Settings.IsLogEnabled)
            {
                UnityEngine.Debug.LogWarning(_format(format, args));
            }
        }

        public static void Error(string format, params object[] args)
        {
            if (Settings.IsLogEnabled)
            {
                UnityEngine.Debug.LogError(_format(format, args));
            }
        }

        // Private

        private static string _format(string format, params object[] args)
        {
            string result = null;

            // Without arguments the format is used as it is, so text containing braces, like
            // "{x}", is logged unchanged instead of making string.Format throw.
            switch (args.Length > 0)
            {
                case false:
                    result = format;
                    break;

                default:
                    result = string.Format(format, args);
                    break;
            }

            return result;
        }

        private static void _persistLog(string message, string trace, LogType type)
        {
            // Stores Unity's message, stack trace and log type together with the time the callback
            // ran.
            _persistedEntries.Add(new Entry
            {
                message = message,
                trace = trace,
                type = type,
                utcDateTime = DateTime.UtcNow
            });
        }

        private static ICollection<Entry> _persistedEntries = new List<Entry>();

        #region public

        /// <summary>
        /// One captured log message; only _persistLog fills it.
        /// </summary>
        public struct Entry
        {
            /// <summary>
            /// Log message text.
            /// </summary>
            public string message;

            /// <summary>
            /// Stack trace of the log message.
            /// </summary>
            public string trace;

            /// <summary>
            /// One of Error, Assert, Log, Warning or Exception values.
            /// </summary>
            public LogType type;

            /// <summary>
            /// UTC DateTime.
            /// </summary>
            public DateTime utcDateTime;
        }

        #endregion
    }
}
