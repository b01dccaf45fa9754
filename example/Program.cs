// The start: does the engine's part. It loads the first scene, then plays commands from a file or
// standard input, one a line (# starts a comment): frames N, key NAME, axis NAME VALUE,
// click NAME, load LEVEL, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Run (args.Length > 0 ? File.OpenText (args [0]) : Console.In);
	}

	public static void Run (TextReader input)
	{
		Scenes.Register ();
		Engine.Quit = false;
		Application.LoadLevel ("Startup");
		string line;
		while (!Engine.Quit && (line = input.ReadLine ()) != null) {
			line = line.Split ('#') [0].Trim ();
			if (line == "")
				continue;
			string command = line.Split (' ') [0], rest = line.Substring (command.Length).Trim ();
			switch (command) {
			case "frames":
				for (int i = int.Parse (rest); i > 0 && !Engine.Quit; i--)
					Engine.Frame ();
				break;
			case "key":
				Input.Press (Enum.Parse<KeyCode> (rest));
				break;
			case "axis":
				int space = rest.LastIndexOf (' ');
				Input.SetAxis (rest.Substring (0, space), float.Parse (rest.Substring (space + 1), CultureInfo.InvariantCulture));
				break;
			case "click":
				GameObject target = GameObject.Find (rest);
				dfControl clicked = target == null ? null : target.GetComponent<dfControl> ();
				if (clicked == null)
					Console.WriteLine ("no control: " + rest);
				else
					clicked.OnClick (new dfMouseEventArgs ());
				break;
			case "load":
				Application.LoadLevel (rest);
				break;
			case "show":
				Show ();
				break;
			default:
				Console.WriteLine ("unknown command: " + line);
				break;
			}
		}
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (GameObject o in Engine.Scene) {
			var parts = new List<string> { o.name, o.transform.position.ToString () };
			foreach (var c in o.GetComponents<Component> ())
				parts.Add (Describe (c));
			if (GUI.Drawn (o) != null)
				parts.Add ("drew \"" + GUI.Drawn (o) + "\"");
			Console.WriteLine ("  " + string.Join (" ", parts.FindAll (p => p != null)));
		}
		Console.WriteLine ("fog " + RenderSettings.fogColor);
	}

	static string Describe (Component c)
	{
		string control = c is dfControl gui ? " at " + gui.Position + " opacity " + gui.Opacity.ToString ("0.##", CultureInfo.InvariantCulture)
			+ (gui.enabled ? " enabled" : " disabled") + (gui.IsInteractive ? " interactive" : "") : "";
		switch (c) {
		case dfLabel label:
			return "label \"" + label.Text + "\"" + control;
		case dfButton button:
			return "button \"" + button.Text + "\"" + control;
		case dfSprite sprite:
			return "sprite" + control;
		case GUIText text:
			return "text \"" + text.text + "\"";
		case Camera camera:
			return "background " + camera.backgroundColor;
		case AudioSource audio:
			return "audio " + (audio.isPlaying ? "playing" : "paused") + " volume " + audio.volume.ToString ("0.##", CultureInfo.InvariantCulture);
		case NightDayCycle cycle:
			return "day " + cycle.Day;
		}
		return null;
	}
}
