// The start: `game N`, `menu [VISITS]` or `levels` builds that scene, then each line of standard input is a
// player's act (wait S, press NAME, move X Y Z, key NAME); after each, one line of what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scene scene = args.Length > 1 && args[0] == "game" ? Scenes.Game(int.Parse(args[1]))
			: args.Length > 0 && args[0] == "menu" ? Scenes.Menu(args.Length > 1 ? int.Parse(args[1]) : 1)
			: args.Length > 0 && args[0] == "levels" ? Scenes.Levels() : null;
		if (scene == null)
		{
			Console.WriteLine("usage: game N | menu [VISITS] | levels");
			return;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			float[] numbers = Array.ConvertAll(words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
			if (words[0] == "wait") { Engine.Run(numbers[1]); }
			else if (words[0] == "press" && scene.buttons.ContainsKey(words[1])) { scene.buttons[words[1]](); }
			else if (words[0] == "move" && scene.robot != null && words.Length == 4)
			{
				scene.robot.transform.position = new Vector3(numbers[1], numbers[2], numbers[3]);
				Engine.Run(Engine.step);
			}
			else if (words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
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
