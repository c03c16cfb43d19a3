// Stand-in for UnityEngine.Debug (Unity engine): real logging to the console and to Application.RegisterLogCallback; drawing is inert.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Settable here and false until set, while Unity's isDebugBuild is read-only and fixed by
		/// the build.
		/// </summary>
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, GameFrames(exception.StackTrace)); }

		public static void DrawLine(Vector3 start, Vector3 end) { }

		// The stack without the reflection frames of the message dispatch.
		static string GameFrames(string stackTrace)
		{
			if (stackTrace == null) return "";
			var lines = new System.Collections.Generic.List<string>();
			foreach (string line in stackTrace.Split('\n'))
				if (!line.Contains(" System.Reflection.") && !line.Contains(" InvokeStub_") && !line.Contains(" UnityEngine.Messages.")) lines.Add(line.TrimEnd('\r'));
			return string.Join("\n", lines);
		}

		static void Write(LogType type, object message)
		{
			Emit(type, message == null ? "Null" : message.ToString(), "");
		}

		static void Emit(LogType type, string text, string stackTrace)
		{
			Console.Out.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
			Application.LogCallback cb = Application.s_logCallback;
			if (cb != null)
			{
				try { cb(text, stackTrace, type); }
				catch (Exception e) { Console.Error.WriteLine("[Exception in log callback] " + e); }
			}
		}
	}
}
