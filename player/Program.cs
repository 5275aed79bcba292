using System;
using UnityEngine;

/// <summary>
/// Starts the game: builds the scene "Boot", then runs one command a line from standard input
/// (wait, touch, release, tap, screen) until the input ends.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		Host.Reset(null);
		Scenes.register();
		Host.LoadScene("Boot");
		string line;
		while ((line = Console.ReadLine()) != null) Commands.run(line);
		return 0;
	}
}
