// The start: `game N`, `menu` or `levels` builds that scene, then each line of standard input is a
// player's act (wait S, press NAME, move X Y Z, key NAME); after each, one line of what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int level = -1;
		Scene scene = args.Length > 1 && args[0] == "game" && int.TryParse(args[1], out level) && level >= 0 && level < Scenes.levelCount ? Scenes.Game(level)
			: args.Length > 0 && args[0] == "menu" ? Scenes.Menu()
			: args.Length > 0 && args[0] == "levels" ? Scenes.Levels() : null;
		if (scene == null)
		{
			Console.WriteLine("usage: game N (0 to " + (Scenes.levelCount - 1) + ") | menu | levels");
			return;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			float[] numbers = Array.ConvertAll(words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
			if (words[0] == "wait" && words.Length == 2) { Engine.Run(numbers[1]); }
			else if (words[0] == "press" && words.Length == 2 && scene.buttons.ContainsKey(words[1])) { scene.buttons[words[1]](); }
			else if (words[0] == "move" && scene.robot != null && words.Length == 4)
			{
				scene.robot.transform.position = new Vector3(numbers[1], numbers[2], numbers[3]);
				Engine.Run(Engine.step);
			}
			else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
			{
				Input.held.Add(key);
				Engine.Run(Engine.step);
				Input.held.Remove(key);
			}
			else
			{
				Console.WriteLine("unknown input: " + line + " (buttons: " + string.Join(" ", scene.buttons.Keys) + ")");
				continue;
			}
			Console.WriteLine(scene.Screen());
		}
	}
}
