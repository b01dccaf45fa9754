/*
 * Plays the main scene through its Game component and checks gameplay: shooting UFOs and scoring,
 * the bullet limit, the red UFO that clears the screen, lasers and buildings, game over and
 * saving, pausing, settings, achievements, the day cycle and which UFOs each day spawns. Play must
 * run first, since it loads the level and caches the Game that Spawn and the tests use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	Game game;

	void Play (int frames = 1)
	{
		Load ("MainScene", frames);
		game = Find<Game> ("Game");
	}

	/// <summary>
	/// Instantiate remaps fields that pointed into the prefab onto the copy, but game is set here
	/// by hand, along with movement along x only and a value of 100.
	/// </summary>
	Ufo Spawn (GameObject prefab, float speed)
	{
		Ufo ufo = ((GameObject)Object.Instantiate (prefab)).GetComponent<Ufo> ();
		ufo.game = game;
		ufo.MovementVector = new Vector3 (speed, 0, 0);
		ufo.pointValue = 100;
		return ufo;
	}

	[Fact]
	public void ABulletFiredUnderAUfoDestroysIt_ScoresIt_AndItsPointsFollowTheExplosion ()
	{
		Play (2);
		Ufo ufo = Object.FindObjectOfType<Ufo> ();
		Assert.Equal (100, ufo.pointValue);
		// The player stands 18 movement steps ahead of the UFO along x, below it at y -4, so the
		// bullet fired next frame meets it.
		GameObject.Find ("Player").transform.position = new Vector3 (ufo.transform.position.x + ufo.MovementVector.x * 18, -4, 0);
		Input.SetAxis ("Fire1", 1);
		Frames (1);
		Input.SetAxis ("Fire1", 0);
		Frames (30);
		// The Object equality operator makes a destroyed UFO equal null.
		Assert.True (ufo == null);
		Assert.Equal ("Score: 100", game.ScoreBoard.Text);
		Assert.Equal ("Multiplier: 1.1", game.ScoreMultiplierObject.Text);
		// Only the points label has an attach target, so Single finds it, and it fails if there
		// are none or two.
		GuiControlFollowObject points = Object.FindObjectsOfType<GuiControlFollowObject> ().Single (p => p.attach != null);
		Assert.Equal ("100", points.GetComponent<dfLabel> ().Text);
		points.attach.transform.position = new Vector3 (3, 2, 0);
		Frames (1);
		Assert.Equal (Camera.main.WorldToScreenPoint (new Vector3 (3, 2, 0)).x, points.GetComponent<dfLabel> ().Position.x);
		Input.SetAxis ("Horizontal", -1);
		// Held left for 150 frames, the player ends at x -12, the limit the test expects.
		Frames (150);
		Assert.Equal (-12, GameObject.Find ("Player").transform.position.x);
	}

	[Fact]
	public void AtMostTwoBulletsAreInFlight ()
	{
		Play ();
		Input.SetAxis ("Fire1", 1);
		Frames (10);
		PlayerBullet[] bullets = Object.FindObjectsOfType<PlayerBullet> ();
		// Holding Fire1 for ten frames leaves exactly two bullets, at least one of them above y
		// -2.
		Assert.Equal (2, bullets.Length);
		Assert.Contains (bullets, bullet => bullet.transform.position.y > -2);
	}

	[Fact]
	public void TheRedUfoClearsEveryUfoAndFlashesTheSky ()
	{
		Play ();
		Spawn (game.Ufo01Object, 0.1f);
		Ufo red = Spawn (game.Ufo02Object, -0.1f);
		red.killsAllUfos = true;
		Frames (1);
		// Thirteen frames after the shot every UFO is gone and the sky is nearly full blue. Thirty
		// frames later the explosion is gone and the sky is back to the day cycle's colour.
		game.playerBullets [0].Fire (red.transform.position);
		Frames (13);
		Assert.Empty (Object.FindObjectsOfType<Ufo> ());
		Assert.True (Camera.main.backgroundColor.b > 0.95f);
		Frames (30);
		Assert.Empty (Object.FindObjectsOfType<BackgroundExplosion> ());
		Assert.Equal (game.NightDayCycleObject.GetCurrentBackgroundColor ().ToString (), Camera.main.backgroundColor.ToString ());
	}

	[Fact]
	public void ALaserFromTheLowestRowDestroysTheBuildingUnderIt_AndPointsBringItBack ()
	{
		Play ();
		Spawn (game.Ufo01Object, 0.5f);
		// A UFO crossing at 0.5 for 170 frames lasers only the first of the four buildings; 20000
		// points bring it back.
		Frames (170);
		Assert.Equal (new[] { false, true, true, true }, game.Buildings.Select (b => b.gameObject.activeSelf));
		game.AddPointsToScore (20000);
		Frames (1);
		Assert.True (game.Buildings [0].gameObject.activeSelf);
		game.AddPointsToScore (20000);
		Frames (1);
		Assert.Equal ("Score: 45000", game.ScoreBoard.Text);
	}

	[Fact]
	public void GameOverShowsSavesAndOnlyAfterThreeSecondsTakesAKey ()
	{
		Play ();
		game.AddPointsToScore (1500);
		// Four losses end the round: the player is gone, the game-over sound plays, and the score
		// and day count are saved.
		for (int i = 0; i < 4; i++)
			game.DecreaseBuildingCount ();
		Frames (1);
		Assert.Null (GameObject.Find ("Player"));
		Assert.True (game.GameOverObject.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal ("1500", Saved ("scores.dat"));
		Assert.Equal ("1", Saved ("days.dat"));
		Frames (100);
		Assert.Equal (1, game.GameOverObject.Opacity);
		// The first Escape, about 100 frames in, leaves the level as it is. After 60 more frames
		// the music has faded to 0, and a second Escape opens the Fire TV title.
		Input.Press (KeyCode.Escape);
		Frames (1);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Frames (60);
		Assert.Equal (0, game.BackgroundMusic.volume);
		Input.Press (KeyCode.Escape);
		Frames (1);
		Assert.Equal ("FireTVTitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void TheMenuKeyPausesUfosBulletsAndBuildings_AndResumesTheMusicWhereItWas ()
	{
		Play (30);
		Ufo ufo = Object.FindObjectOfType<Ufo> ();
		game.playerBullets [0].Fire (new Vector3 (0, -4, 0));
		Frames (2);
		Input.Press (KeyCode.Menu);
		Frames (1);
		Assert.True (game.IsPaused);
		Vector3 ufoAt = ufo.transform.position, bulletAt = game.playerBullets [0].transform.position;
		int sample = game.BackgroundMusic.timeSamples;
		// While paused, a UFO moved over the first building with its laser on for 20 frames stays
		// put, the bullet does not move, and the building survives.
		ufo.transform.position = game.Buildings [0].transform.position + new Vector3 (0, 3, 0);
		ufo.UfoLaser.SetActive (true);
		Frames (20);
		Assert.Equal (ufo.transform.position.x, game.Buildings [0].transform.position.x);
		Assert.Equal (bulletAt.y, game.playerBullets [0].transform.position.y);
		Assert.True (game.Buildings [0].gameObject.activeSelf);
		Assert.False (game.BackgroundMusic.isPlaying);
		Input.Press (KeyCode.Menu);
		Frames (1);
		// The music resumes within 882 samples of where it paused.
		Assert.InRange (game.BackgroundMusic.timeSamples, sample, sample + 882);
	}

	[Fact]
	public void ThePauseMenuAnswersOnlyWhileItShows_AndQuitAsksFirst ()
	{
		// Quit and its yes button are clicked before the pause menu shows, and yes is clicked
		// again after no; neither reaches the title. Only Pause, Quit, Yes does, as the second run
		// shows.
		string output = Run ("load MainScene\nframes 2\nclick QuitButton\nclick QuitYesButton\nframes 1\n"
			+ "click PauseButton\nclick QuitButton\nclick QuitNoButton\nclick QuitYesButton\nframes 1\nclick ResumeButton\nframes 1\n");
		Assert.DoesNotContain ("TitleScreenMobile", output);
		Assert.False (Find<Game> ("Game").IsPaused);
		Run ("load MainScene\nframes 2\nclick PauseButton\nclick QuitButton\nclick QuitYesButton\nframes 1\n");
		Assert.Equal ("TitleScreenMobile", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsToggleTheirLabelsAndAreReadBackNextRound ()
	{
		Play ();
		Click ("PauseButton");
		Click ("ToggleMusicButton");
		game.ToggleAchievementMessages ();
		// Both toggles are saved at once, as two lines of false, and a second round reads them
		// back.
		Assert.Equal ("false\nfalse", Saved ("settings.dat").Replace ("\r", ""));
		Play ();
		Assert.Equal ("Turn On Music", game.ToggleMusicButton.Text);
		Assert.Equal (0, game.BackgroundMusic.volume);
		Assert.Equal ("Turn On Achievement Messages", game.ToggleAchievementsButton.Text);
		Assert.False (game.Achievements.ShowAchievementMessages);
		game.ToggleMusic ();
		Assert.Equal ("Turn Off Music", game.ToggleMusicButton.Text);
		Assert.Equal (1, game.BackgroundMusic.volume);
	}

	[Fact]
	public void AnAchievementIsReportedOnce_KeptAndLoadedNextRound ()
	{
		Play ();
		Assert.Equal (20, game.Achievements.GetAchievementCount ());
		game.AddPointsToScore (10000);
		Frames (2);
		Assert.Equal ("10000 Points", game.Achievements.AchievementDialogLabel.Text);
		// The achievement file keeps the achievement's id, and the platform receives it as
		// progress 100.
		Assert.Equal ("10000Points", Saved ("achievements.dat"));
		Social.ShowAchievementsUI ();
		Assert.Contains ("GOOGLE_PLAY_ACHIEVEMENT_ID_01 100%", Output);
		Play ();
		// Reporting an achievement kept from the last round shows no dialog and leaves the file
		// unchanged.
		game.Achievements.ReportAchievement ("10000Points");
		Assert.Equal ("", game.Achievements.AchievementDialogLabel.Text);
		Assert.Equal ("10000Points", Saved ("achievements.dat"));
	}

	[Fact]
	public void WithMessagesOffAnAchievementIsKeptButNotShown ()
	{
		Play ();
		game.Achievements.ShowAchievementMessages = false;
		game.Achievements.ReportAchievement ("MegaPoints");
		Frames (5);
		Assert.Equal ("", game.Achievements.AchievementDialogLabel.Text);
		Assert.Equal (0, game.Achievements.AchievementDialogLabel.Opacity);
		Assert.Equal ("MegaPoints", Saved ("achievements.dat"));
	}

	[Fact]
	public void AMultiplierThatJumpsPastATierStillReportsIt ()
	{
		Play ();
		// The multiplier is kept in tenths, so 22 shows as 2.2; jumping from 19 to 22 in one frame
		// still completes the 2x achievement but not the 3x.
		game.ScoreMultiplier = 19;
		Frames (1);
		game.ScoreMultiplier = 22;
		Assert.Equal ("Multiplier: 2.2", game.ScoreMultiplierObject.Text);
		Frames (1);
		Assert.True (game.Achievements.IsAchievementCompleted ("2xMultiplier"));
		Assert.False (game.Achievements.IsAchievementCompleted ("3xMultiplier"));
	}

	[Fact]
	public void DaysCountUpWithTheSkyAndStandStillWhilePaused ()
	{
		Play ();
		NightDayCycle cycle = game.NightDayCycleObject;
		// With DayLength 1 the sky reaches the third colour after 24 frames and a day ends after
		// 50; frames spent paused don't count.
		cycle.DayLength = 1;
		Assert.Equal (1, cycle.Day);
		Color dawn = Camera.main.backgroundColor;
		Frames (24);
		Assert.NotEqual (dawn.ToString (), Camera.main.backgroundColor.ToString ());
		Assert.Equal (cycle.Colors [2].ToString (), Camera.main.backgroundColor.ToString ());
		Frames (26);
		Assert.Equal (2, cycle.Day);
		game.PauseGame ();
		Frames (100);
		Assert.Equal (2, cycle.Day);
		game.UnpauseGame ();
		Frames (50);
		Assert.Equal (3, cycle.Day);
	}

	[Theory]
	[InlineData (1, new[] { 100 })]
	[InlineData (5, new[] { 100, 200 })]
	[InlineData (20, new[] { 500, 1000 })]
	public void TheDaysDifficultyBandDecidesWhichUfosSpawn (int day, int[] points)
	{
		Play (0);
		game.NightDayCycleObject.Day = day;
		var seen = new HashSet<int> ();
		// Frames(1) runs in the loop's step, so the scene is sampled before each of 600 frames;
		// Subset checks that every point value seen belongs to the day's band.
		for (int i = 0; i < 600; i++, Frames (1))
			seen.UnionWith (Object.FindObjectsOfType<Ufo> ().Select (ufo => ufo.pointValue));
		Assert.Subset (new HashSet<int> (points), seen);
	}
}
