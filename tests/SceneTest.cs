/*
 * Base for the scene tests. Each test points saved files at its own temporary folder, captures
 * console output, zeroes the input axes, registers the scenes and signs out. Tests then drive the
 * engine frame by frame or through the start program's command script. Tests don't run in
 * parallel, since the console, environment and engine state are shared by the whole process.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the example's scenes with its own save folder, capturing what they print.
public abstract class SceneTest : IDisposable
{
	protected readonly string data = Directory.CreateTempSubdirectory ().FullName;
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected SceneTest ()
	{
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", data);
		Console.SetOut (output);
		foreach (string axis in new[] { "Horizontal", "Fire1", "Mouse X", "Mouse Y" })
			Input.SetAxis (axis, 0);
		Scenes.Register ();
		// a fresh run starts signed out
		typeof (GooglePlayGames.PlayGamesPlatform).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
	}

	public void Dispose () { Console.SetOut (console); }

	protected string Output { get { return output.ToString (); } }

	// Plays a command script through the start program.
	protected string Run (string script)
	{
		Program.Run (new StringReader (script));
		return Output;
	}

	protected static void Load (string level, int frames = 1)
	{
		Application.LoadLevel (level);
		Frames (frames);
	}

	/// <summary>
	/// Each step is one Engine.Frame; a count of 0 runs none.
	/// </summary>
	protected static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame ();
	}

	protected static T Find<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }

	protected static void Click (string name) { Find<dfControl> (name).OnClick (new dfMouseEventArgs ()); }

	/// <summary>
	/// Trim drops the trailing newline, so tests compare bare contents.
	/// </summary>
	protected string Saved (string file) { return File.ReadAllText (Path.Combine (data, file)).Trim (); }
}
