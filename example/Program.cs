/*
 * Boots the game, then plays each non-blank console line, printing the screen after each.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Game.Boot();
		Console.WriteLine(Game.ScreenLine());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			if (line.Trim() != "")
				Console.WriteLine(Game.Do(line));
	}
}
