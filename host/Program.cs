using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The console host: plays the engine's part. The data folder is GAME_DATA, else ./data; --fresh
/// (or GAME_FRESH=1) starts from an empty one. Commands come from standard input, one a line;
/// read from a file, each is echoed before what it did, and lines starting with # are printed.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
		if ((Array.IndexOf(args, "--fresh") >= 0 || Environment.GetEnvironmentVariable("GAME_FRESH") == "1") && Directory.Exists(data))
		{
			Directory.Delete(data, true);
		}
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;
		HostCommands commands = new HostCommands(Console.Out);
		commands.Boot();
		bool echo = Console.IsInputRedirected;
		if (!echo)
		{
			Console.WriteLine("commands: press|click|show <object>, show, tap left|right, drag <dx> <dy>, wait <seconds>, level <id>, attach <object> <Component>, send <object> <method> [value], quit");
		}
		string line;
		while (!commands.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.StartsWith("#"))
			{
				Console.WriteLine(line);
				continue;
			}
			if (echo && line.Trim().Length > 0)
			{
				Console.WriteLine("> " + line.Trim());
			}
			commands.Run(line);
		}
	}
}
