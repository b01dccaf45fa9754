/*
 * Checks the title screens through the engine and the command script: the startup order, the local
 * high score, sign-in enabling the platform buttons, and UFOs dropping a row. It also covers the
 * play, quit and list controls, the Fire TV title's start inputs, HighScores keeping the best
 * values, and LogIn running its action.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : SceneTest
{
	[Fact]
	public void StartupOpensTheTitleScreen ()
	{
		Assert.Contains ("level: Startup\nlevel: TitleScreenMobile\n", Run ("frames 1").Replace ("\r", ""));
	}

	[Fact]
	public void TitleScreenShowsTheLocalHighScore_SignsIn_AndSendsUfosAcrossAndDown ()
	{
		// Written before loading so the title reads 1234 as the local high score.
		File.WriteAllText (Path.Combine (data, "scores.dat"), "1234\n");
		Load ("TitleScreenMobile", 2);
		Assert.Equal ("Local High Score: 1234", Find<dfLabel> ("LocalHighScoreLabel").Text);
		Assert.True (Find<dfButton> ("LeaderboardsButton").enabled);
		Assert.True (Find<dfButton> ("AchievementsButton").enabled);
		Assert.NotEmpty (Object.FindObjectsOfType<Ufo> ());
		bool dropped = false;
		// A UFO at exactly y 4 at any point in 300 frames counts as having dropped.
		for (int i = 0; i < 300; i++, Frames (1))
			dropped |= Object.FindObjectsOfType<Ufo> ().Any (ufo => ufo.transform.position.y == 4.0f);
		Assert.True (dropped);
	}

	[Fact]
	public void TitleControlsPlayQuitAndShowThePlatformsLists ()
	{
		Assert.EndsWith ("level: MainScene\n", Run ("frames 2\nclick PlayButton\nframes 1\n").Replace ("\r", ""));
		Assert.EndsWith ("level: MainScene\n", Run ("frames 2\nkey JoystickButton0\nframes 1\n").Replace ("\r", ""));
		// Quitting prints a quit line and sets Engine.Quit, and the test run carries on
		// afterwards.
		Assert.Contains ("\nquit\n", Run ("frames 2\nclick QuitButton\nframes 1\n"));
		Assert.True (Engine.Quit);
		Assert.Contains ("\nquit\n", Run ("frames 2\nkey Escape\nframes 5\n"));
		Assert.True (Engine.Quit);
		Assert.Contains ("leaderboard: ", Run ("frames 2\nclick LeaderboardsButton\n"));
		Assert.Contains ("achievements: ", Run ("frames 2\nclick AchievementsButton\n"));
	}

	[Fact]
	public void FireTvTitleStartsTheGameOnButtonOrFire1 ()
	{
		Assert.EndsWith ("level: MainScene\n", Run ("load FireTVTitleScreen\nframes 2\nkey JoystickButton0\nframes 1\n").Replace ("\r", ""));
		Assert.EndsWith ("level: MainScene\n", Run ("load FireTVTitleScreen\nframes 2\naxis Fire1 0.3\nframes 1\n").Replace ("\r", ""));
	}

	[Fact]
	public void HighScoresKeepTheHigherScoreAndTheMostDays_AsTheFireTvTitleShows ()
	{
		Load ("FireTVTitleScreen");
		Assert.Equal ("High Score: 0", Find<GUIText> ("HighScoreLabel").text);
		HighScores scores = Find<HighScores> ("HighScores");
		// The label keeps 900 and 4 days, the higher values, while the leaderboard still lists the
		// later 300, since the platform keeps every score it is sent.
		scores.ReportScore (900);
		scores.ReportScore (300);
		scores.ReportDays (4);
		scores.ReportDays (2);
		Load ("FireTVTitleScreen");
		Assert.Equal ("High Score: 900", Find<GUIText> ("HighScoreLabel").text);
		Assert.Equal ("Most Days Survived: 4", Find<GUIText> ("MostDaysSurvivedLabel").text);
		Social.ShowLeaderboardUI ();
		Assert.Contains ("YOUR_LEADERBOARD_ID 300", Output);
	}

	[Fact]
	public void LogInRunsItsActionOnceSignedIn ()
	{
		Load ("FireTVTitleScreen");
		int signedIn = 0;
		// The two LogIn calls each run their action once signed in, so the count is 2.
		Find<HighScores> ("HighScores").LogIn (() => signedIn += Social.localUser.authenticated ? 1 : 0);
		Find<HighScores> ("HighScores").LogIn (() => signedIn += Social.localUser.authenticated ? 1 : 0);
		Assert.Equal (2, signedIn);
	}
}
