/*
 * Drives the title screen: button callbacks load MainScene, quit, or open the social leaderboard
 * and achievement views. Start shows the local high score, activates Google Play Games and enables
 * the social buttons once the user is authenticated. FixedUpdate spawns a random UFO after a
 * random number of fixed steps.
 */
using UnityEngine;
using System;

public class TitleScreen : MonoBehaviour {

	public GameObject Ufo01Object;
	public GameObject Ufo02Object;

	public dfButton LeaderboardsButton;
	public dfButton AchievementsButton;

	public HighScores HighScoresObject;
	public dfLabel LocalHighScoreLabel;

	/// <summary>
	/// Fixed steps left before the next spawn; starting at 0 spawns a UFO on the very first
	/// FixedUpdate.
	/// </summary>
	int updatesUntilNextUfoSpawn = 0;
	int spawnTimeMinimum = 50;
	int spawnTimeMaximum = 100;

	System.Random random = new System.Random();


	
	#region GUIControlCallBacks
	public void OnPlayClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		Application.LoadLevel("MainScene");
	}
	public void OnQuitClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		Application.Quit ();
	}
	public void OnLeaderboardsClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		Social.ShowLeaderboardUI ();
	}
	public void OnAchievementsClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		Social.ShowAchievementsUI();
	}
	#endregion

	// Use this for initialization
	void Start () {
		LocalHighScoreLabel.Text = "Local High Score: " + HighScoresObject.GetLocalHighScore();

		//Initialize Play Game Services - see link below for instructions
		//https://developers.google.com/games/services/common/unity/#set-up-the-sdk
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();

		//Login the player
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate((bool success) => {
			if(success)
			{
				LeaderboardsButton.Enable();
				AchievementsButton.Enable();
			}
		});
		else
		{
			LeaderboardsButton.Enable();
			AchievementsButton.Enable();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.Quit();
		}

		Debug.Log(Input.inputString);

		if (Input.GetKeyDown (KeyCode.JoystickButton0)) 
		{
			Application.LoadLevel("MainScene");
		}
	}

	void FixedUpdate () {
		if (updatesUntilNextUfoSpawn == 0) 
		{
			SpawnUfo();
			// Next excludes its upper bound, so with the defaults the delay is 50 to 99 steps.
			updatesUntilNextUfoSpawn = random.Next(spawnTimeMinimum, spawnTimeMaximum);
		}
		// This runs in the same step as the reset, so a roll of 50 spawns again exactly 50 steps
		// later.
		updatesUntilNextUfoSpawn--;
	}

	void SpawnUfo()
	{
		// Yields 0 or 1: 0 gives a negative x movement (leftward), 1 a positive one.
		int direction = random.Next (0, 2);
		float directionmod = direction == 0 ? -1.0f : 1.0f;

		GameObject thisUfoObject = null;

		Ufo thisUfo = null;
		float ufoColorChance = 0.0f;
		// Picks one of four equally likely kinds: Ufo01 at three speeds worth 100, 200 or 500
		// points, or Ufo02 worth 1000, which destroys every UFO when hit.
		int ufoTypeRoll = random.Next(0, 4);
		switch (ufoTypeRoll) 
		{
		case 0:
			thisUfoObject = (GameObject)GameObject.Instantiate(Ufo01Object);
			thisUfo = (Ufo)thisUfoObject.GetComponent (typeof(Ufo));
			thisUfo.MovementVector = new Vector3(0.1f * directionmod,0,0);
			thisUfo.pointValue = 100;
			break;
		case 1:
			thisUfoObject = (GameObject)GameObject.Instantiate(Ufo01Object);
			thisUfo = (Ufo)thisUfoObject.GetComponent (typeof(Ufo));
			thisUfo.MovementVector = new Vector3(0.2f * directionmod,0,0);
			thisUfo.pointValue = 200;
			break;
		case 2:
			thisUfoObject = (GameObject)GameObject.Instantiate(Ufo01Object);
			thisUfo = (Ufo)thisUfoObject.GetComponent (typeof(Ufo));
			thisUfo.MovementVector = new Vector3(0.5f * directionmod,0,0);
			thisUfo.pointValue = 500;
			break;
		case 3:
			thisUfoObject = (GameObject)GameObject.Instantiate(Ufo02Object);
			thisUfo = (Ufo)thisUfoObject.GetComponent (typeof(Ufo));
			thisUfo.MovementVector = new Vector3(0.5f * directionmod,0,0);
			thisUfo.pointValue = 1000;
			thisUfo.killsAllUfos = true;
			break;
		}
	}
}
