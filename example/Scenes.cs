// The scenes that the scripts load by name, built in code as the engine's scene files would hold
// them: the first scene (Startup), TitleScreenMobile, FireTVTitleScreen, MainScene and Sandbox.
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		Engine.Levels ["Startup"] = () => Make ("Startup").AddComponent<Startup> ();
		Engine.Levels ["TitleScreenMobile"] = TitleScreenMobile;
		Engine.Levels ["FireTVTitleScreen"] = FireTVTitleScreen;
		Engine.Levels ["MainScene"] = MainScene;
		Engine.Levels ["Sandbox"] = Sandbox;
	}

	static GameObject Make (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	static GameObject MainCamera ()
	{
		GameObject camera = Make ("Main Camera", 0, 1, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ().backgroundColor = new Color (0.1f, 0.1f, 0.3f);
		return camera;
	}

	static dfLabel Label (string name, string text, float opacity = 1)
	{
		dfLabel label = Make (name).AddComponent<dfLabel> ();
		label.Text = text;
		label.Opacity = opacity;
		return label;
	}

	static dfButton Button (string name, string text, MouseEventHandler click, GameObject parent = null)
	{
		dfButton button = Make (name, 0, 0, 0, parent).AddComponent<dfButton> ();
		button.Text = text;
		button.Click += click;
		return button;
	}

	static dfTweenFloat Tween (Component target, string member, float start, float end, float length)
	{
		dfTweenFloat tween = target.gameObject.AddComponent<dfTweenFloat> ();
		tween.Target = target;
		tween.MemberName = member;
		tween.StartValue = start;
		tween.EndValue = end;
		tween.Length = length;
		return tween;
	}

	// A message that shows and fades out when its group plays.
	static dfTweenGroup Message (string name, string text)
	{
		dfLabel label = Label (name, text, 0);
		dfTweenGroup group = label.gameObject.AddComponent<dfTweenGroup> ();
		group.Tweens.Add (Tween (label, "Opacity", 1, 0, 3));
		return group;
	}

	static GameObject Explosion (string name)
	{
		GameObject explosion = Engine.Prefab (Make (name));
		explosion.AddComponent<AudioSource> ();
		for (int i = 0; i < 4; i++) {
			GameObject debris = Make ("Cube", 0, 0, 0, explosion);
			debris.AddComponent<Rigidbody> ();
			debris.AddComponent<MeshRenderer> ();
		}
		return explosion;
	}

	// Ufo01, Ufo02 (its explosion flashes the sky) and Ufo03, waiting above the screen.
	static GameObject[] Ufos ()
	{
		GameObject explosion = Explosion ("UfoExplosion"), flash = Explosion ("UfoExplosion");
		BackgroundExplosion background = flash.AddComponent<BackgroundExplosion> ();
		background.TimeForStep = 0.25f;
		background.Colors [1] = new Color (1, 1, 1);
		var ufos = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject ufo = Engine.Prefab (Make ("Ufo0" + (i + 1), 0, 20));
			Make ("Cube", 0, 20, 0, ufo).AddComponent<MeshRenderer> ();
			Make ("Sphere", 0, 20.3f, 0, ufo).AddComponent<MeshRenderer> ();
			GameObject laser = Make ("UfoLaser", 0, 15, 0, ufo);
			laser.tag = "UfoLaser";
			laser.AddComponent<Collider> ().size = new Vector3 (0.4f, 10, 1);
			Ufo script = ufo.AddComponent<Ufo> ();
			script.UfoLaser = laser;
			script.UfoExplosionObject = i == 1 ? flash : explosion;
			ufo.AddComponent<Rigidbody> ().isKinematic = true;
			ufo.AddComponent<Collider> ().size = new Vector3 (2, 1, 1);
			ufos [i] = ufo;
		}
		return ufos;
	}

	static void TitleScreenMobile ()
	{
		MainCamera ();
		GameObject[] ufos = Ufos ();
		TitleScreen title = Make ("TitleScreen").AddComponent<TitleScreen> ();
		title.Ufo01Object = ufos [0];
		title.Ufo02Object = ufos [1];
		title.HighScoresObject = Make ("HighScores").AddComponent<HighScores> ();
		title.LocalHighScoreLabel = Label ("LocalHighScoreLabel", "");
		Button ("PlayButton", "Play", title.OnPlayClick);
		Button ("QuitButton", "Quit", title.OnQuitClick);
		title.LeaderboardsButton = Button ("LeaderboardsButton", "Leaderboards", title.OnLeaderboardsClick);
		title.AchievementsButton = Button ("AchievementsButton", "Achievements", title.OnAchievementsClick);
		title.LeaderboardsButton.enabled = title.AchievementsButton.enabled = false;
		TextRotator tips = Label ("Tips", "", 0).gameObject.AddComponent<TextRotator> ();
		tips.TextEntries.AddRange (new[] { "Move with the arrows", "Fire to shoot the UFOs", "Keep your buildings standing" });
		Make ("Logo", 0, 3).AddComponent<RotateObject> ().axisSpeed = new Vector3 (0, 90, 0);
	}

	static void FireTVTitleScreen ()
	{
		MainCamera ();
		FireTvTitleScreen screen = Make ("FireTvTitleScreen").AddComponent<FireTvTitleScreen> ();
		screen.highScoreLabel = Make ("HighScoreLabel").AddComponent<GUIText> ();
		screen.mostDaysSurvivedLabel = Make ("MostDaysSurvivedLabel").AddComponent<GUIText> ();
		screen.highScores = Make ("HighScores").AddComponent<HighScores> ();
	}

	static void MainScene ()
	{
		MainCamera ();
		Game game = Make ("Game").AddComponent<Game> ();
		GameObject[] ufos = Ufos ();
		game.Ufo01Object = ufos [0];
		game.Ufo02Object = ufos [1];
		game.Ufo03Object = ufos [2];
		game.UfoColors.AddRange (new[] { new Color (0, 1, 0), new Color (0, 0.6f, 1), new Color (1, 0.8f, 0) });

		GameObject bullet = Engine.Prefab (Make ("PlayerBullet", 0, -4));
		bullet.tag = "PlayerBullet";
		bullet.AddComponent<Collider> ().size = new Vector3 (0.3f, 0.6f, 1);
		bullet.AddComponent<PlayerBullet> ();
		bullet.SetActive (false);
		game.PlayerBulletObject = bullet;
		Make ("Player", 0, -4).AddComponent<Player> ().game = game;

		NightDayCycle cycle = Make ("NightDayCycle").AddComponent<NightDayCycle> ();
		cycle.game = game;
		cycle.DayLength = 20;
		cycle.Colors.AddRange (new[] { new Color (0.9f, 0.5f, 0.3f), new Color (0.4f, 0.7f, 1), new Color (0.8f, 0.3f, 0.4f), new Color (0.05f, 0.05f, 0.2f) });
		game.NightDayCycleObject = cycle;
		game.HighScores = Make ("HighScores").AddComponent<HighScores> ();
		game.Achievements = Make ("Achievements").AddComponent<Achievements> ();
		game.Achievements.AchievementDialogTween = Message ("AchievementDialog", "");
		game.Achievements.AchievementDialogLabel = game.Achievements.AchievementDialogTween.GetComponent<dfLabel> ();

		GameObject buildingExplosion = Explosion ("BuildingExplosion");
		for (int i = 0; i < 4; i++) {
			GameObject building = Make ("Building", -9 + 6 * i, -2);
			building.AddComponent<Collider> ().size = new Vector3 (2.5f, 3, 1);
			Building script = building.AddComponent<Building> ();
			script.game = game;
			script.BuildingExplosionObject = buildingExplosion;
			game.Buildings.Add (script);
		}

		Make ("UI Root").AddComponent<dfGUIManager> ();
		game.ScoreBoard = Label ("ScoreBoard", "Score: 0");
		game.ScoreMultiplierObject = Label ("ScoreMultiplier", "Multiplier: 1.0");
		game.GameOverObject = Label ("GameOver", "Game Over", 0);
		Tween (game.GameOverObject, "Opacity", 0, 1, 1);
		game.GameOverObject.gameObject.AddComponent<AudioSource> ();
		game.TapToContinueObject = Label ("TapToContinue", "Tap To Continue", 0);
		Tween (game.TapToContinueObject, "Opacity", 0, 1, 3);
		dfLabel points = Label ("PointsLabel", "", 0);
		points.gameObject.AddComponent<GuiControlFollowObject> ();
		Tween (points, "Opacity", 1, 0, 5);
		game.ExtraBuidlingObject = Message ("ExtraBuilding", "Extra Building!");
		game.MegaPointsObject = Message ("MegaPoints", "Mega Points!");
		game.BackgroundMusic = Make ("BackgroundMusic").AddComponent<AudioSource> ();
		game.MusicFadeOutTween = Tween (game.BackgroundMusic, "volume", 1, 0, 3);

		game.PauseButton = Make ("PauseButton").AddComponent<dfSprite> ();
		game.PauseButton.Click += (control, mouseEvent) => {
			game.PauseGame ();
			game.ShowPauseMenuHack ();
		};
		game.PauseMenu = Make ("PauseMenu").AddComponent<dfPanel> ();
		game.PauseMenu.Height = 400;
		GameObject menu = game.PauseMenu.gameObject;
		game.ResumeGameButton = Button ("ResumeButton", "Resume", (control, mouseEvent) => {
			game.UnpauseGame ();
			game.HidePauseMenuHack ();
		}, menu);
		game.ToggleMusicButton = Button ("ToggleMusicButton", "Turn Off Music", (control, mouseEvent) => game.ToggleMusic (), menu);
		game.ToggleAchievementsButton = Button ("ToggleAchievementsButton", "Turn Off Achievement Messages", (control, mouseEvent) => game.ToggleAchievementMessages (), menu);
		Button ("QuitButton", "Quit", (control, mouseEvent) => game.ShowQuitDialogHack (), menu);
		game.QuitConfirmationPanel = Make ("QuitConfirmation").AddComponent<dfPanel> ();
		GameObject quit = game.QuitConfirmationPanel.gameObject;
		Button ("QuitYesButton", "Yes", (control, mouseEvent) => game.QuitGame (), quit);
		Button ("QuitNoButton", "No", (control, mouseEvent) => game.HideQuitDialogHack (), quit);
		game.HidePauseMenuHack ();
		game.HideQuitDialogHack ();
		foreach (string name in new[] { "LeftButton", "RightButton", "FireButton" })
			game.ControlsToHideOnDesktop.Add (Button (name, name, null).gameObject);

		Make ("Fog").AddComponent<Fog> ().fogColor = new Color (0.5f, 0.5f, 0.6f);
		Make ("FpsCounter").AddComponent<FpsCounter> ();
		GameObject tree = Make ("Tree", 5, 0, 5);
		tree.AddComponent<BillboardLaub> ();
		tree.AddComponent<MeshRenderer> ();
	}

	static void Sandbox ()
	{
		GameObject camera = MainCamera ();
		camera.AddComponent<MouseLook> ();
		camera.AddComponent<Rigidbody> ().isKinematic = true;
		GameObject ball = Make ("Ball");
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<Collider> ();
		ball.AddComponent<Animator> ();
		ball.AddComponent<AnimTriggers> ();
		Spawner spawner = ball.AddComponent<Spawner> ();
		spawner.startPosition = new Vector3 (0, 5, 0);
		spawner.underY = -5;
		Make ("JumpTrigger").AddComponent<Collider> ().size = new Vector3 (2, 1, 2);
		GameObject crate = Make ("Crate", 10, 30);
		crate.AddComponent<Rigidbody> ();
		crate.AddComponent<Collider> ();
		GameObject exit = Make ("Exit", 10, 0);
		exit.AddComponent<Collider> ();
		exit.AddComponent<LevelJump> ().levelName = "TitleScreenMobile";
	}
}
