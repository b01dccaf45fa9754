using UnityEngine;
using System.IO;
 
using GooglePlayGames;
 
public class SocialWrapper : MonoBehaviour {
 
    // Use this for initialization
    void Start () {
    }
 
    public void LogIn(System.Action action) {
		PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
 
        if(!Social.localUser.authenticated) {
        }
    }
	
	/// <summary>
	/// Returns 0 when no score file exists yet; int.Parse throws if the first line is missing or is
	/// not a whole number.
	/// </summary>
	public int GetLocalHighScore() {
		int highScore = 0;
		string savePath = Path.Combine(Application.persistentDataPath, "scores.dat");
				
		if(File.Exists(savePath)) {
				using(StreamReader scoreReader = new StreamReader(savePath)) {
					string scoreText = scoreReader.ReadLine();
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
		
		// The local file gets this score even when it is lower than the stored one.
		SetLocalHighScore(score);		
	}
 
    // Update is called once per frame
    void Update () {
 
    }
}
