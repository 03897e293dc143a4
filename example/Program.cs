// The start: does the engine's part, playing the menu scene at 60 frames a second, a typed button press a line.
using System;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Arguments: WIDTHxHEIGHT for the screen (1024x768, a tablet, by default); "level" for the
	/// GUI and store in a level.
	/// </summary>
	public static void Main(string[] args) {
		bool quit = false;
		Application.quitting += () => quit = true;
		foreach (string arg in args) {
			string[] size = arg.Split('x');
			if (size.Length == 2) {
				UnityEngine.Screen.width = int.Parse(size[0]);
				UnityEngine.Screen.height = int.Parse(size[1]);
			}
		}
		MenuScene scene = new MenuScene(Array.IndexOf(args, "level") >= 0);
		scene.Frames(4);
		Console.WriteLine(scene.Screen(null));
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line);
			try {
				GameObject button = scene.Do(line);
				scene.Frames(4);
				Console.WriteLine(scene.Screen(button));
			}
			catch (Exception e) {
				Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
