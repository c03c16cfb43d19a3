/*
 * Routes Unity log callbacks to per-level static methods: exceptions and asserts go to the error
 * level together with their stack trace, errors go to the error level alone, and every other type
 * goes to the verbose level. The level methods carry Conditional attributes. Calls to them,
 * including the calls inside HandleUnityLog, are removed at compile time unless UNITY_EDITOR or
 * UNITY_DEBUG is defined.
 */
using UnityEngine;

namespace galrerel 
{
	public class Log
	{
		public Log()
		{
		}

	    public static void HandleUnityLog(string logMessage, string stacktrace, LogType type)
	    {
	        // Log and Warning share the default branch, so a warning is reported at the same
	        // verbose level as plain log output.
	        switch (type) {
	        case LogType.Exception:
	        case LogType.Assert:
	            e("Unity", logMessage);
	            e("Unity", stacktrace);
	            break;
	        case LogType.Error:
	            e("Unity", logMessage);
	            break;
	        case LogType.Log:
	        case LogType.Warning:
	        default:
	            v("Unity", logMessage);
	            break;
	        }
	    }
		
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		[System.Diagnostics.Conditional("UNITY_DEBUG")]
		public static void pause() 
		{
		}
		
		public static void startup() 
		{
			
		}

		/// <summary>
		/// Stacked Conditional attributes combine as OR, so defining either symbol keeps calls to
		/// this method.
		/// </summary>
		[System.Diagnostics.Conditional("UNITY_DEBUG")]
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void v(string tag, object message)
		{
		}
		
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		[System.Diagnostics.Conditional("UNITY_DEBUG")]
		public static void d(string tag, object message)
		{
		}
		
		[System.Diagnostics.Conditional("UNITY_DEBUG")]
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void i(string tag, object message)
		{
		}
		
		[System.Diagnostics.Conditional("UNITY_DEBUG")]
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void w(string tag, object message)
		{
		}
		
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		[System.Diagnostics.Conditional("UNITY_DEBUG")]
		public static void e(string tag, object message)
		{
		}
		
	}
}
