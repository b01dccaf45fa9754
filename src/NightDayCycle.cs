using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes the days: the time of day advances over DayLength seconds, each full day adds one to
/// Day, and the sky colour blends through Colors (dawn, day, dusk, night) with the time of day.
/// </summary>
public class NightDayCycle : MonoBehaviour
{
	// null where a scene has no Game
	public Game game;

	// seconds in a day
	public float DayLength = 60.0f;

	public List<Color> Colors = new List<Color> ();

	// the first day is day 1
	public int Day = 1;

	private float timeOfDay = 0;

	void Update ()
	{
		// the day stands still while the game is paused
		if (game != null && game.IsPaused) {
			return;
		}

		timeOfDay += Time.deltaTime;
		if (timeOfDay >= DayLength) {
			timeOfDay -= DayLength;
			Day++;
		}

		Camera.main.backgroundColor = GetCurrentBackgroundColor ();
	}

	public Color GetCurrentBackgroundColor ()
	{
		// e.g. with four colours, a quarter through the day is the second colour
		float position = timeOfDay / DayLength * Colors.Count;
		int index = (int)position;
		return Color.Lerp (Colors [index % Colors.Count], Colors [(index + 1) % Colors.Count], position - index);
	}
}
