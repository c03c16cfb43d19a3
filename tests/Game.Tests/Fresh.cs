using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

// Starts the game as a new process would: the game, the engine stand-in, the host and these tests
// are loaded anew, so no static state survives from an earlier start.
public static class Fresh
{
	/// <summary>
	/// These are loaded anew in each start; every other assembly, such as xunit and the runtime,
	/// stays shared so that Assert and Type mean the same on both sides.
	/// </summary>
	static readonly string[] isolated = { "Stubs", "Assembly-CSharp", "Host", "Game.Tests" };

	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			// Null hands the name to the default context, which shares the assembly with the
			// caller.
			if (Array.IndexOf(isolated, name.Name) < 0) return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	/// <summary>Runs the static method of that type, by name, in a new start.</summary>
	public static object Run(Type type, string method, params object[] args)
	{
		// Loading the tests through the new context brings the game, stubs and host in with them,
		// so the type found by name is a fresh copy.
		Assembly tests = new Context().LoadFromAssemblyName(type.Assembly.GetName());
		try
		{
			return tests.GetType(type.FullName).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
		}
		catch (TargetInvocationException e)
		{
			// Rethrows the test's own exception with its stack, so a failed assertion is reported
			// instead of the reflection wrapper.
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
	}

	/// <summary>The game's log from now on, a line each: its type, then its text.</summary>
	public static List<string> Log()
	{
		var log = new List<string>();
		UnityEngine.Application.RegisterLogCallback((text, stack, type) => log.Add(type + " " + text));
		return log;
	}

	/// <summary>A new empty data folder.</summary>
	public static string DataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "soccer-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}
}
