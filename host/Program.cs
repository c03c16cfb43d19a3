using System;
using System.IO;

// The start: plays the Unity player's part for the game (see README).
// dotnet run --project host -- [--data DIR] [--content-url URL] [SCRIPT]
public static class Program
{
	public static int Main(string[] args)
	{
		string dataDir = "savedata";
		string contentUrl = GameHost.DefaultContentUrl;
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
			else if (args[i] == "--content-url" && i + 1 < args.Length) contentUrl = args[++i];
			else script = args[i];
		}
		TextReader reader = script == null ? Console.In : new StreamReader(script);
		GameHost.Boot(dataDir, contentUrl);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			if (!GameHost.Execute(line)) break;
		}
		return 0;
	}
}
