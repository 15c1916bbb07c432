// Stand-in for the Unity engine (host program): Debug logging and the log callback of
// UnityEngine.Application. Unity cannot run here; this writes to the console instead.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Write(message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Write(message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error);
		}

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			foreach (Application.LogCallback callback in Application.logCallbacks.ToArray())
			{
				callback(text, Environment.StackTrace, type);
			}
		}
	}

	public partial class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static readonly List<LogCallback> logCallbacks = new List<LogCallback>();

		public static void RegisterLogCallback(LogCallback handler)
		{
			if (handler != null)
			{
				logCallbacks.Add(handler);
			}
		}
	}
}
