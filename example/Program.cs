// The host: does the Unity player's part for the launcher and the game. It builds a scene from the
// project's classes (engine scenes are not written as files), runs frames through the stand-in's frame
// driver and turns typed lines into the frame's input, printing what each frame drew and logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		string scene = args.Length > 0 ? args [0] : string.Empty;
		if (scene != "launcher" && scene != "game") {
			Console.WriteLine ("usage: dotnet run --project example -- launcher|game   (commands on standard input)");
			return;
		}
		Engine.reset ();
		if (scene == "launcher") {
			Scenes.launcher ();
		} else {
			Scenes.game ();
		}
		Engine.frame ();
		print (scene);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words [0] == "quit") {
				break;
			}
			Console.WriteLine ("> " + line.Trim ());
			if (!command (words)) {
				Console.WriteLine ("unknown command: " + line.Trim ());
				continue;
			}
			print (scene);
		}
		// ends the run as closing the window would
		Engine.reset ();
	}

	// runs the frame (or frames) of one command
	private static bool command (string[] words)
	{
		string rest = string.Join (" ", words.Skip (1));
		switch (words [0]) {
		case "mouse":
			Engine.moveMouse (Scenes.number (words [1]), Scenes.number (words [2]));
			Engine.frame ();
			break;
		case "click":
			if (words.Length == 3) {
				Engine.moveMouse (Scenes.number (words [1]), Scenes.number (words [2]));
			}
			Engine.frame (true);
			break;
		case "key":
			Engine.frame (false, rest);
			break;
		case "hold":
		case "release":
			Engine.holdKey (rest, words [0] == "hold");
			Engine.frame (false, words [0] == "hold" ? rest : null);
			break;
		case "scroll":
			Engine.frame (false, null, Scenes.number (words [1]));
			break;
		case "frames":
			for (int i = 0; i < (int)Scenes.number (words [1]) && !Engine.quit; i++) {
				Engine.frame ();
			}
			break;
		default:
			if (Manager.player == null || !Scenes.gameCommand (words)) {
				return false;
			}
			Engine.frame ();
			break;
		}
		return true;
	}

	private static void print (string scene)
	{
		if (scene == "launcher") {
			Console.WriteLine ("-- screen --");
			foreach (DrawnControl c in Engine.drawn) {
				Console.WriteLine ("  " + c);
			}
		} else {
			Console.WriteLine ("-- " + Scenes.status ());
		}
	}
}
