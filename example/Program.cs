using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the scene, then runs one typed command a line and prints the screen after it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		var scene = Scene.Load();
		SW.Swipe += direction => Console.WriteLine("swipe: " + direction);
		Console.WriteLine(scene.Screen());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				Console.WriteLine(Run(scene, words) ?? scene.Screen());
			} catch (Exception e) {
				// As Unity's console would, a script's exception is shown and the game goes on.
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// Runs one command; null when it ran, else what is wrong.
	static string Run(Scene scene, string[] w)
	{
		Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		Func<int, int> count = i => w.Length > i ? int.Parse(w[i]) : 1;
		switch (w[0]) {
		case "click" when w.Length == 2:
			return scene.Click(w[1]) ? null : "no button calls " + w[1];
		case "key" when w.Length >= 2 && Enum.TryParse(w[1], out KeyCode key) && Enum.IsDefined(key):
			scene.Key(key, count(2));
			return null;
		case "tilt" when w.Length == 2:
			scene.Tilt(number(1));
			return null;
		case "touch" when w.Length >= 4 && Enum.TryParse(w[1], out TouchPhase phase) && Enum.IsDefined(phase):
			scene.Touch(phase, number(2), number(3), count(4));
			return null;
		case "hit" when w.Length == 2:
			return scene.Hit(w[1]) ? null : "nothing active is tagged " + w[1];
		case "wait" when w.Length == 2:
			scene.Wait(number(1));
			return null;
		default:
			return "unknown command: " + string.Join(" ", w);
		}
	}
}
