/*
 * Keeps two personal bests on the device, a score in scores.dat and a day count in days.dat under
 * Application.persistentDataPath, each stored as one number. ReportScore posts to the Play Games
 * leaderboard and also raises the local best, while ReportDays only updates the local file.
 */
using UnityEngine;
using System.IO;
 
using GooglePlayGames;
 
public class HighScores : MonoBehaviour {
 
    // Use this for initialization
    void Start () {
    }
 
    public void LogIn(System.Action action) {
		PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
 
        // When already signed in, the action runs at once; if sign-in fails, the action never
        // runs.
        if(!Social.localUser.authenticated) {
            Social.localUser.Authenticate((bool success) => {
                if(success)
                    action();
            });
        }
        else
            action();
    }
	
	public int GetLocalHighScore() {
		int highScore = 0;
		string savePath = Path.Combine(Application.persistentDataPath, "scores.dat");
				
		if(File.Exists(savePath)) {
				using(StreamReader scoreReader = new StreamReader(savePath)) {
					string scoreText = scoreReader.ReadLine();
					// Only the first line is read, and a missing or non-numeric value makes
					// int.Parse throw.
					highScore = int.Parse(scoreText);
				}
		}
		
		return highScore;
	}
	
	public void SetLocalHighScore(int score) {
		string savePath = Path.Combine(Application.persistentDataPath, "scores.dat");
		
		using(StreamWriter outfile = new StreamWriter(savePath)) {
		   outfile.WriteLine(score);
		   outfile.Close();
		   outfile.Dispose();
		}
	}
	
	public void ReportScore(int score) {
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", 
			(bool success) => {
			}
		);
		
		// Local data is rewritten only for a strictly higher score, so with a stored 120, a score
		// of 120 leaves the file untouched.
		if(score > GetLocalHighScore())
			SetLocalHighScore(score);
	}

	/// <summary>
	/// The most days survived, kept in days.dat; 0 before any game.
	/// </summary>
	public int GetMostDaysSurvived() {
		string savePath = Path.Combine(Application.persistentDataPath, "days.dat");
		return File.Exists(savePath) ? int.Parse(File.ReadAllText(savePath)) : 0;
	}

	public void ReportDays(int days) {
		if(days > GetMostDaysSurvived())
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "days.dat"), days.ToString());
	}
 
    // Update is called once per frame
    void Update () {
 
    }
}
