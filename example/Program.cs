// The example host: plays the game from typed commands, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) host.Execute(line);
	}
}
