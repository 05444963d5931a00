// Starts the game as the Unity player would and plays the typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.start(args);
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
		{
			string output = Host.execute(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		if (EngineHost.quitRequested) Console.WriteLine("quit");
		return 0;
	}
}
