using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Runs a round: spawns UFOs, keeps score, the multiplier and building count, handles pause and
/// game over, and triggers achievements.
/// </summary>
public class Game : MonoBehaviour
{
	// a collection (list) of gameObjects for desktop
	public List<GameObject> ControlsToHideOnDesktop = new List<GameObject> ();

	// hard coding the number of bullets (for no particular reason)
	private const int numberOfBullets = 2;
	
	// the bullet that the player fires
	public GameObject PlayerBulletObject;
	
	// the UFO prefabs that we spawn
	public GameObject Ufo01Object;
	
	/// <summary>
	/// Only Ufo01Object and Ufo02Object are spawned by SpawnUfoWithInfo.
	/// </summary>
	public GameObject Ufo02Object;
	
	public GameObject Ufo03Object;

	public NightDayCycle NightDayCycleObject;

	// hack: work around no labels completed for asteroids
	public dfLabel ScoreBoard;
	public dfLabel ScoreMultiplierObject;
	public dfLabel GameOverObject;
	public dfLabel TapToContinueObject;
	
	// hack: work around until i get this integrated better
	public dfTweenGroup ExtraBuidlingObject;
	public dfTweenGroup MegaPointsObject;
	
	// gloat about the user's high score
	public HighScores HighScores;

	public Achievements Achievements;
	
	// an audio file to play in the background
	public AudioSource BackgroundMusic;
	
	// help w/ the pause button
	public dfPanel PauseMenu;
	
	// yet another hack
	public dfSprite PauseButton;
	
	public dfTweenFloat MusicFadeOutTween;
	
	public dfButton ToggleMusicButton;

	public dfButton ToggleAchievementsButton;

	public dfButton ResumeGameButton;

	public dfPanel QuitConfirmationPanel;

	/// <summary>
	/// Building, BackgroundExplosion and FixedUpdate all read this flag and stop while it is set.
	/// </summary>
	private bool isPaused = false;

	public bool IsPaused {
		get { return isPaused; }
	}

	private bool gameOver = false;

	public bool IsGameOver {
		get { return gameOver; }
	}

	// a collection (list) of buildings
	public List<Building> Buildings = new List<Building> ();
	
	// num buildings left to destroy
	private int buildingsLeft = 4;
	
	// a collection (list) of ufo colors
	public List<Color> UfoColors = new List<Color> ();
	
	// so that we can shift ufo colors
	private int currentUfoColorIndex;
	
	// hack: don't spawn right away
	private int updatesUntilNextUfoSpawn;
	
	/// <summary>
	/// System.Random rather than UnityEngine.Random; Next(min, max) excludes max.
	/// </summary>
	private System.Random random = new System.Random ();
	
	// default values for spwaning UFOs
	private int spawnTimeMinimum = 50;
	
	private int spawnTimeMaximum = 100;
	
	// an array to hold the player bullets
	public PlayerBullet[] playerBullets = new PlayerBullet[numberOfBullets];
	
	// make the player feel like, well, a hero
	private int score = 0;

	private bool tapToContinueActive = false;

	private Player playerInstance;

	private int currentExtraBuildingScore = 0;

	/// <summary>
	/// Threshold step for a bonus building; extra buildings come at 20000, 40000, 60000 and so on.
	/// </summary>
	private int extraBuidingScore = 20000;

	/// <summary>
	/// Stored in tenths, so 10 means 1.0x and 25 means 2.5x.
	/// </summary>
	public int scoreMultiplier = 10;

	public int ScoreMultiplier {
		get {
			return scoreMultiplier;
		}
		set {
			scoreMultiplier = value;
			// The label is built from the two parts, e.g. 25 shows as "Multiplier: 2.5".
			ScoreMultiplierObject.Text = "Multiplier: " + GetScoreMultiplier () + "." + GetScoreMultiplierFraction ();
		}
	}

	// (current/10) = 1 decimal point, (current/100) = 2 decimal
	public int GetScoreMultiplier ()
	{
		return scoreMultiplier / 10;
	}
	
	public int GetScoreMultiplierFraction ()
	{
		// This works only for values that are not negative; a negative remainder would print as
		// "-1.-5".
		return scoreMultiplier % 10;
	}

	private void SetTapToContinueActive ()
	{
		tapToContinueActive = true;
	}

	// Use this for initialization
	void Start ()
	{
		LoadSettings ();
		
		BackgroundMusic.Play ();

		ToggleAchievementsButton.gameObject.SetActive (false);

		// hack: adjust pause menu, remove showing achievements
		PauseMenu.Height -= 118.0f;
		dfButton [] buttons = PauseMenu.GetComponentsInChildren<dfButton> ();
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].Position = new Vector3(buttons[i].Position.x, buttons[i].Position.y + 118.0f, buttons[i].Position.z);
		}

		// hide all the unwanted controls
		for (int i = 0; i < ControlsToHideOnDesktop.Count; i++) {
			ControlsToHideOnDesktop[i].SetActive(false);
		}

		// The first bonus comes at one full step, 20000, not at zero.
		currentExtraBuildingScore = extraBuidingScore;
				
		// now iterate thru the numberOfBullets
		for (int i = 0; i < numberOfBullets; i++) {
			// instantiate a new object
			GameObject temp = (GameObject)Instantiate (PlayerBulletObject);
			
			// get it as a player bullet type (so its like object orientated)
			PlayerBullet tempBullet = (PlayerBullet)temp.GetComponent (typeof(PlayerBullet));
			
			// set it's game member
			tempBullet.game = this;
			
			// and save it in our array
			playerBullets [i] = tempBullet;
		}
	}

	/// <summary>
	/// Saved when pausing so that resuming continues the music from the same sample.
	/// </summary>
	private int audioTimeSamples;

	public void PauseGame ()
	{
		// Pausing is refused after game over so the game-over flow and tap-to-continue still run.
		if (gameOver) {
			return;
		}
		isPaused = true;
		audioTimeSamples = BackgroundMusic.timeSamples;
		BackgroundMusic.Pause ();
		PauseButton.enabled = false;
	}

	public void UnpauseGame ()
	{
		isPaused = false;
		BackgroundMusic.Play ();
		// timeSamples is set after Play() so the track position from PauseGame is restored.
		BackgroundMusic.timeSamples = audioTimeSamples;

		PauseButton.enabled = true;
	}

	// another hack to deal with how nGUI works on Unity 4.3
	public void ShowPauseMenuHack ()
	{
		dfButton [] buttons = PauseMenu.GetComponentsInChildren<dfButton> ();
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].IsInteractive = true;
		}
	}
	
	public void HidePauseMenuHack ()
	{
		dfButton [] buttons = PauseMenu.GetComponentsInChildren<dfButton> ();
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].IsInteractive = false;
		}
	}
	

	
	public void ToggleAchievementMessages ()
	{
		// The button label doubles as the state, so these strings must match the ones in
		// LoadSettings exactly.
		if (ToggleAchievementsButton.Text == "Turn On Achievement Messages") {
			ToggleAchievementsButton.Text = "Turn Off Achievement Messages";
			this.Achievements.ShowAchievementMessages = true;
		} else {
			ToggleAchievementsButton.Text = "Turn On Achievement Messages";
			this.Achievements.ShowAchievementMessages = false;
		}
		
		SaveSettings ();
	}
	
	public void ToggleMusic ()
	{
		// The label decides the state; volume is either full (1) or 0, and SaveSettings reads 0 as
		// off.
		if (ToggleMusicButton.Text == "Turn On Music") {
			ToggleMusicButton.Text = "Turn Off Music";
			this.BackgroundMusic.volume = 1.0f;
		} else {
			ToggleMusicButton.Text = "Turn On Music";
			this.BackgroundMusic.volume = 0.0f;
		}
		
		SaveSettings ();
	}
	
	// for ios, quit simply means, then load the title screen scene
	public void QuitGame ()
	{
		Application.LoadLevel ("TitleScreenMobile");
	}

	public void ShowQuitDialogHack ()
	{
		dfButton [] buttons = QuitConfirmationPanel.GetComponentsInChildren<dfButton> ();
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].IsInteractive = true;
		}
	}
	
	public void HideQuitDialogHack ()
	{
		dfButton [] buttons = QuitConfirmationPanel.GetComponentsInChildren<dfButton> ();
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].IsInteractive = false;
		}
	}

	// save/load settings to a file
	private void SaveSettings ()
	{
		string fullPath = Path.Combine (Application.persistentDataPath, "settings.dat");
		// Line 1 holds the achievement-messages flag and line 2 the music flag; LoadSettings reads
		// them in that order.
		using (StreamWriter outputFile = new StreamWriter(fullPath)) {
			// write all the volumes int he volume list
			if (this.Achievements.ShowAchievementMessages) {
				outputFile.WriteLine ("true");
			} else {
				outputFile.WriteLine ("false");
			}
			
			if (this.BackgroundMusic.volume == 0.0f) {
				outputFile.WriteLine ("false");
			} else {
				outputFile.WriteLine ("true");
			}
		}
	}
	
	private void LoadSettings ()
	{
		// load the file in from it's persistant data path location
		string fullPath = Path.Combine (Application.persistentDataPath, "settings.dat");
		
		// make sure file exists, we don't want exceptions to occur if its the first
		// time the game is being played!
		if (File.Exists (fullPath) == false) {
			return;
		}
		
		// Only the exact text "false" turns a setting off; a missing or different line leaves the
		// default on.
		using (StreamReader file = new StreamReader(fullPath)) {
			// pop off the volume
			string settingValue = file.ReadLine ();
			if (settingValue == "false") {
				ToggleAchievementsButton.Text = "Turn On Achievement Messages";
				this.Achievements.ShowAchievementMessages = false;
			}
			
			// pop off the mute setting
			settingValue = file.ReadLine ();
			if (settingValue == "false") {
				ToggleMusicButton.Text = "Turn On Music";
				this.BackgroundMusic.volume = 0.0f;
			}
		}
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Menu)) {

			if (!isPaused) {
				PauseGame ();
			} else {
				UnpauseGame ();
			}
		}
	}

	// allow additional achievements to be tracked
	private int scoreMultiplierAchievementLevel;
	private int scoreAchievementLevel;
	private int dayAchievementLevel;

	void FixedUpdate ()
	{
		if (isPaused) {
			return;
		}

		// track what achievements we've gotten
		if (score >= 10000 && scoreAchievementLevel == 0) {
			scoreAchievementLevel = 1;
			this.Achievements.ReportAchievement ("10000Points");
		}
		
		if (score >= 50000 && scoreAchievementLevel == 1) {
			scoreAchievementLevel = 2;
			this.Achievements.ReportAchievement ("50000Points");
		}
		
		if (score >= 100000 && scoreAchievementLevel == 2) {
			scoreAchievementLevel = 3;
			this.Achievements.ReportAchievement ("100000Points");
		}
		
		if (score >= 200000 && scoreAchievementLevel == 3) {
			scoreAchievementLevel = 4;
			this.Achievements.ReportAchievement ("200000Points");
		}
		
		if (score >= 500000 && scoreAchievementLevel == 4) {
			scoreAchievementLevel = 5;
			this.Achievements.ReportAchievement ("500000Points");
		}

		// The multiplier tiers are in tenths (20 = 2.0x); a multiplier that skips past a value in
		// one step still unlocks that tier.
		if (scoreMultiplier >= 20 && scoreMultiplierAchievementLevel == 0) {
			scoreMultiplierAchievementLevel = 1;
			this.Achievements.ReportAchievement ("2xMultiplier");
		}

		if (scoreMultiplier >= 30 && scoreMultiplierAchievementLevel == 1) {
			scoreMultiplierAchievementLevel = 2;
			this.Achievements.ReportAchievement ("3xMultiplier");
		}

		if (scoreMultiplier >= 40 && scoreMultiplierAchievementLevel == 2) {
			scoreMultiplierAchievementLevel = 3;
			this.Achievements.ReportAchievement ("4xMultiplier");
		}

		if (scoreMultiplier >= 50 && scoreMultiplierAchievementLevel == 3) {
			scoreMultiplierAchievementLevel = 4;
			this.Achievements.ReportAchievement ("5xMultiplier");
		}

		if (scoreMultiplier >= 100 && scoreMultiplierAchievementLevel == 4) {
			scoreMultiplierAchievementLevel = 5;
			this.Achievements.ReportAchievement ("10xMultiplier");
		}

		// The day tiers are 4 days apart, starting at 5, which matches the 4-day difficulty bands
		// in SpawnUfo.
		if (NightDayCycleObject.Day >= 5 && dayAchievementLevel == 0) {
			dayAchievementLevel = 1;
			this.Achievements.ReportAchievement ("Day5");
		}

		if (NightDayCycleObject.Day >= 9 && dayAchievementLevel == 1) {
			dayAchievementLevel = 2;
			this.Achievements.ReportAchievement ("Day9");
		}

		if (NightDayCycleObject.Day >= 13 && dayAchievementLevel == 2) {
			dayAchievementLevel = 3;
			this.Achievements.ReportAchievement ("Day13");
		}

		if (NightDayCycleObject.Day >= 17 && dayAchievementLevel == 3) {
			dayAchievementLevel = 4;
			this.Achievements.ReportAchievement ("Day17");
		}

		if (NightDayCycleObject.Day >= 21 && dayAchievementLevel == 4) {
			dayAchievementLevel = 5;
			this.Achievements.ReportAchievement ("Day21");
		}

		if (NightDayCycleObject.Day >= 25 && dayAchievementLevel == 5) {
			dayAchievementLevel = 6;
			this.Achievements.ReportAchievement ("Day25");
		}

		if (NightDayCycleObject.Day >= 29 && dayAchievementLevel == 6) {
			dayAchievementLevel = 7;
			this.Achievements.ReportAchievement ("Day29");
		}

		if (NightDayCycleObject.Day >= 33 && dayAchievementLevel == 7) {
			dayAchievementLevel = 8;
			this.Achievements.ReportAchievement ("Day33");
		}
		
		// Only one bonus per physics step; a large jump in score catches up over the following
		// steps.
		if (score >= currentExtraBuildingScore) {
			currentExtraBuildingScore += extraBuidingScore;
			ExtraBuilding ();
		}
		
		// spawn ufos every so often
		if (updatesUntilNextUfoSpawn == 0) {
			SpawnUfo ();
			// Gives 50 to 99 physics steps until the next spawn, since Next excludes the upper
			// bound.
			updatesUntilNextUfoSpawn = random.Next (spawnTimeMinimum, spawnTimeMaximum);
		}
		
		// Spawning continues after game over, because only pause stops this method.
		updatesUntilNextUfoSpawn--;

		// The 3-second Invoke delay keeps the game-over input from skipping this screen at once.
		if (gameOver && tapToContinueActive) {
			if (Input.GetAxis ("Fire1") > 0 || Input.anyKey) {
				Application.LoadLevel ("FireTVTitleScreen");
			}
		}
	}
	
	private void SpawnUfoWithInfo (int type)
	{
		// determine which side of the screen the shin will appear on
		int result = random.Next (0, 2);
		
		float mult = 0;
		if (result == 0) {
			mult = -1;
		} else {
			mult = 1;
		}
		
		// create a holder game object so we can get at the script variables
		GameObject spawnedUfo = null;
		
		// the ufo script object so we can set our custom stuff
		Ufo spawnedUfoScript = null;
		
		switch (type) {
		case 0:
			spawnedUfo = (GameObject)Instantiate (Ufo01Object);
			spawnedUfoScript = (Ufo)spawnedUfo.GetComponent (typeof(Ufo));
			
			spawnedUfoScript.MovementVector = new Vector3 (0.1f * mult, 0, 0);
			spawnedUfoScript.pointValue = 100;
			spawnedUfoScript.SetColor (UfoColors [currentUfoColorIndex]);
			break;
		case 1:
			spawnedUfo = (GameObject)Instantiate (Ufo01Object);
			spawnedUfoScript = (Ufo)spawnedUfo.GetComponent (typeof(Ufo));
			
			spawnedUfoScript.MovementVector = new Vector3 (0.2f * mult, 0, 0);
			spawnedUfoScript.pointValue = 200;
			spawnedUfoScript.SetColor (UfoColors [currentUfoColorIndex]);
			break;
		case 2:
			spawnedUfo = (GameObject)Instantiate (Ufo01Object);
			spawnedUfoScript = (Ufo)spawnedUfo.GetComponent (typeof(Ufo));
			
			spawnedUfoScript.MovementVector = new Vector3 (0.5f * mult, 0, 0);
			spawnedUfoScript.pointValue = 500;
			spawnedUfoScript.SetColor (UfoColors [currentUfoColorIndex]);
			break;
		case 3:
			spawnedUfo = (GameObject)Instantiate (Ufo02Object);
			spawnedUfoScript = (Ufo)spawnedUfo.GetComponent (typeof(Ufo));
			
			spawnedUfoScript.MovementVector = new Vector3 (0.5f * mult, 0, 0);
			spawnedUfoScript.pointValue = 1000;
			spawnedUfoScript.SetColor (new Color (1.0f, 0, 0));
			spawnedUfoScript.killsAllUfos = true;
			break;
		}
		
		// An unknown type leaves spawnedUfoScript null and this line throws; SpawnUfo only passes
		// 0 to 3.
		spawnedUfoScript.game = this;
		
		currentUfoColorIndex++;
		// Wraps the color index back to 0; an empty UfoColors makes the color lookup throw for
		// types 0 to 2.
		if (currentUfoColorIndex > (UfoColors.Count - 1)) {
			currentUfoColorIndex = 0;
		}
	}
	
	private void SpawnUfo ()
	{
		// decide which ufo to spawn from the list of games
		int spawnUfo = 0;

		// after 9 days the game becomes impossible w/ consecutive 0 - 9 day ufos standing between you
		// and day 10.
		int easyDayCount = (NightDayCycleObject.Day - 1) / 4;
		if (easyDayCount > 4) {
			easyDayCount = 4;
		}
		int distribution = (NightDayCycleObject.Day - 1) % 4;
		int difficulty = 0;

		// Even bands of 0 and 2 use the base difficulty and odd bands of 1 and 3 add one, so the
		// difficulty changes every day.
		switch (distribution) {
		case 0:
			difficulty = easyDayCount;
			break;
		case 1:
			difficulty = (easyDayCount + 1);
			break;
		case 2:
			difficulty = easyDayCount;
			break;
		case 3:
			difficulty = (easyDayCount + 1);
			break;
		}

		switch (difficulty) {
		case 0:
			spawnUfo = 0;
			spawnTimeMinimum = 50;
			spawnTimeMaximum = 100;
			break;
		case 1:
			spawnUfo = random.Next (0, 2);
			spawnTimeMinimum = 50;
			spawnTimeMaximum = 100;
			break;
		case 2:
			spawnUfo = random.Next (0, 3);
			spawnTimeMinimum = 50;
			spawnTimeMaximum = 100;
			break;
		case 3:
			spawnUfo = random.Next (0, 4);
			spawnTimeMinimum = 50;
			spawnTimeMaximum = 100;
			break;
		case 4:
			// At higher levels the lower bound rises, so the slowest UFO types drop out.
			spawnUfo = random.Next (1, 4);
			spawnTimeMinimum = 50;
			spawnTimeMaximum = 100;
			break;
		case 5:
			spawnUfo = random.Next (2, 4);
			spawnTimeMinimum = 50;
			spawnTimeMaximum = 100;
			break;
		}

		SpawnUfoWithInfo (spawnUfo);
	}
	
	// public methods that allow us to query the state of the level
	public void ExtraBuilding ()
	{
		// Revives the first inactive building in list order; only when all are up are points given
		// instead.
		for (int i = 0; i < Buildings.Count; i++) {
			if (Buildings [i].gameObject.activeSelf == false) {
				Buildings [i].gameObject.SetActive (true);
				ExtraBuidlingObject.Play ();
				
				buildingsLeft++;
				
				this.Achievements.ReportAchievement ("ExtraBuilding");
				
				return;
			}
		}
		
		// no extra buildings, just give them points
		MegaPointsObject.Play ();
		// This goes through AddPointsToScore, so a later FixedUpdate step may count it towards the
		// next bonus threshold.
		AddPointsToScore (5000);
		
		this.Achievements.ReportAchievement ("MegaPoints");
	}
	
	public void DecreaseBuildingCount ()
	{
		buildingsLeft--;
		
		// The check is for exactly 0, so a count already below 0 never ends the game again.
		if (buildingsLeft == 0) {
			Player[] players = FindObjectsOfType<Player>();
			foreach (Player player in players) {
				Destroy(player.gameObject);
			}

			gameOver = true;
			GameOverObject.GetComponentInChildren<dfTweenFloat>().Play();
			GameOverObject.GetComponentInChildren<AudioSource>().Play();

			TapToContinueObject.GetComponentInChildren<dfTweenFloat>().Play();

			// give them an opportunity to leave this game
			PauseButton.enabled = false;

			if (BackgroundMusic.volume != 0.0f) {
				MusicFadeOutTween.Play ();
			}


			// The name in the string must match SetTapToContinueActive exactly, because Invoke
			// finds the method by name.
			Invoke("SetTapToContinueActive", 3.0f);

			// make sure our highscore is kept
			this.HighScores.ReportScore (score);
			this.HighScores.ReportDays(NightDayCycleObject.Day);
		}
	}
	
	public void AddPointsToScore (int points)
	{
		score += points;
		ScoreBoard.Text = "Score: " + score;
	}
}
