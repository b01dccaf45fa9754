/*
 * Keeps a fixed catalogue of achievements, each with an ID for Game Center, Google Play Games and
 * BririroSocial, and tracks which ones the player has completed in a text file under the
 * persistent data path. On Start the catalogue is built first and the saved names are read back
 * second. ReportAchievement checks the completed list, then records and saves a new name. It then
 * sends full progress through Unity's Social API using the Google Play Games ID, and can show the
 * description in a tweened dialog label. The completed list is shared by the report, save, load
 * and reset paths, so a name counts as done once it is in that list, whether it came from the file
 * or from this session.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class Achievements : MonoBehaviour
{
        // ******************** NESTED CLASSES ******************** 

	public class Achievement
	{
		public string Name{ get; set;}

		public string Description{ get; set;}

		public string GameCenter{ get; set;}

		public string GooglePlayGames{ get; set;}

		public string BririroSocial{ get; set;}
	}

	// ******************** MEMBER VARIABLES ******************** 

	public dfLabel AchievementDialogLabel;
	public dfTweenGroup AchievementDialogTween;

	static Action<bool> cs;

	/// <summary>
	/// Keyed by the short name passed to ReportAchievement; the three dictionaries below index the
	/// same objects by each service ID, so every name and ID must be unique or AddAchievement
	/// throws.
	/// </summary>
	private Dictionary<string, Achievement> AchievementLookup = new Dictionary<string, Achievement>();

	/// <summary>
	/// Names in the order they were earned or loaded, written out in that order, one per line.
	/// </summary>
	private List<string> CompletedAchievements = new List<string>();

	/// <summary>
	/// Holds the insertion order of AddAchievements, which is the order GetAchievementByIndex uses.
	/// </summary>
	private List<Achievement> AllAchievements = new List<Achievement>();

	private Dictionary<string, Achievement> GameCenterAchievementLookup = new Dictionary<string, Achievement>();

	private Dictionary<string, Achievement> GooglePlayAchievementLookup = new Dictionary<string, Achievement>();

	private Dictionary<string, Achievement> BririroSocialAchievementLookup = new Dictionary<string, Achievement>();

	/// <summary>
	/// Only gates the on-screen dialog; completion and the service report still happen when false.
	/// Game sets it from its saved settings.
	/// </summary>
	public bool ShowAchievementMessages = true;

	// ******************** MEMBER METHODS ******************** 

	// get length of achievement list
	public int GetAchievementCount ()
	{
		return AllAchievements.Count;
	}
	
	// use this to get at the achievement object by index
	public Achievement GetAchievementByIndex (int index)
	{
		// Index 0 is the first achievement added (10000Points); valid indices run to
		// GetAchievementCount() - 1, and anything outside that throws ArgumentOutOfRangeException.
		return AllAchievements [index];
	}
	
	// see if one has no been completed via this class
	public bool IsAchievementCompleted (string name)
	{
		// A linear, case-sensitive match against the list; an empty list or an unknown name gives
		// false.
		if (CompletedAchievements.Contains (name)) {
			return true;
		} else {
			return false;
		}
	}
	
	// call this before accessing any data to populate the lookup dictionaries
	public void AddAchievements ()
	{
		// The order of these calls fixes the index order; calling this method a second time
		// throws, because every key is already in the dictionaries.
		AddAchievement ("10000Points", 
		                "10000 Points", 
		                "com.quavotor.InfiniteUfos.10000Points", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_01", 
		                "10000Points");

		AddAchievement ("50000Points", 
		                "50000 Points", 
		                "com.quavotor.InfiniteUfos.50000Points", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_02", 
		                "50000Points");

		AddAchievement ("100000Points", 
		                "100000 Points", 
		                "com.quavotor.InfiniteUfos.100000Points", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_03", 
		                "100000Points");

		AddAchievement ("200000Points", 
		                "200000 Points", 
		                "com.quavotor.InfiniteUfos.200000Points", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_04", 
		                "200000Points");

		AddAchievement ("500000Points", 
		                "500000 Points", 
		                "com.quavotor.InfiniteUfos.500000Points", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_05", 
		                "500000Points");

		AddAchievement ("2xMultiplier", 
		                "2X Score Multiplier", 
		                "com.quavotor.InfiniteUfos.2xMultiplier", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_06", 
		                "2xMultiplier");

		AddAchievement ("3xMultiplier", 
		                "3X Score Multiplier", 
		                "com.quavotor.InfiniteUfos.3xMultiplier", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_07", 
		                "3xMultiplier");

		AddAchievement ("4xMultiplier", 
		                "4X Score Multiplier", 
		                "com.quavotor.InfiniteUfos.4xMultiplier", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_08", 
		                "4xMultiplier");

		AddAchievement ("5xMultiplier", 
		                "5X Score Multiplier", 
		                "com.quavotor.InfiniteUfos.5xMultiplier", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_09", 
		                "5xMultiplier");

		AddAchievement ("10xMultiplier", 
		                "10X Score Multiplier", 
		                "com.quavotor.InfiniteUfos.10xMultiplier", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_10", 
		                "10xMultiplier");

		AddAchievement ("ExtraBuilding", 
		                "Extra Building", 
		                "com.quavotor.InfiniteUfos.ExtraBuilding", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_11", 
		                "ExtraBuilding");

		AddAchievement ("MegaPoints", 
		                "Mega Points", 
		                "com.quavotor.InfiniteUfos.MegaPoints", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_12", 
		                "MegaPoints");

		AddAchievement ("Day5", 
		                "Day 5", 
		                "com.quavotor.InfiniteUfos.Day5", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_13", 
		                "Day5");

		AddAchievement ("Day9", 
		                "Day 9", 
		                "com.quavotor.InfiniteUfos.Day9", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_14", 
		                "Day9");

		AddAchievement ("Day13", 
		                "Day 13", 
		                "com.quavotor.InfiniteUfos.Day13", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_15", 
		                "Day13");

		AddAchievement ("Day17", 
		                "Day 17", 
		                "com.quavotor.InfiniteUfos.Day17", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_16", 
		                "Day17");

		AddAchievement ("Day21", 
		                "Day 21", 
		                "com.quavotor.InfiniteUfos.Day21", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_17", 
		                "Day21");

		AddAchievement ("Day25", 
		                "Day 25", 
		                "com.quavotor.InfiniteUfos.Day25", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_18", 
		                "Day25");

		AddAchievement ("Day29", 
		                "Day 29", 
		                "com.quavotor.InfiniteUfos.Day29", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_19", 
		                "Day29");

		AddAchievement ("Day33", 
		                "Day 33", 
		                "com.quavotor.InfiniteUfos.Day33", 
		                "GOOGLE_PLAY_ACHIEVEMENT_ID_20", 
		                "Day33");
	}
	
	// helper method for adding achievements
	public void AddAchievement (string name, string description, string gameCenter, string googlePlayGames, string bririroSocial)
	{
		Achievement achievement = new Achievement ();
		achievement.Name = name;
		achievement.Description = description;
		achievement.GameCenter = gameCenter;
		achievement.GooglePlayGames = googlePlayGames;
		achievement.BririroSocial = bririroSocial;
		AllAchievements.Add (achievement);
		// Each of these Add calls throws ArgumentException if its key is already present.
		AchievementLookup.Add (name, achievement);
		GameCenterAchievementLookup.Add (gameCenter, achievement);
		GooglePlayAchievementLookup.Add (googlePlayGames, achievement);
		BririroSocialAchievementLookup.Add (bririroSocial, achievement);
	}
	
	// authenticate with the online services
	public void ResetAchievements ()
	{
		// Starts authentication of the local user; the success flag passed to the callback is
		// discarded.
		Social.localUser.Authenticate (success => {
		});
	}
	
	void ResetLocalAchievements ()
	{
		string fullPath = Path.Combine (Application.persistentDataPath, "achievements.dat");
		// File.Delete does not throw when the file is absent, so this works before any save;
		// clearing the list then makes IsAchievementCompleted false for every name.
		File.Delete (fullPath);
	
		CompletedAchievements.Clear ();
	}
	
	public void SaveAchievements ()
	{
		SaveLocalAchievements ();
	}
	
	// if we are saving locally
	void SaveLocalAchievements ()
	{
		string fullPath = Path.Combine (Application.persistentDataPath, "achievements.dat");
		// A StreamWriter opened on a path overwrites the file, so the whole list is rewritten on
		// each save; disposing the writer flushes it.
		using (StreamWriter outputFile = new StreamWriter(fullPath)) {
			for (int i = 0; i < CompletedAchievements.Count; i++) {
				outputFile.WriteLine (CompletedAchievements [i]);
			}
		}
	}
	
	public void LoadAchievements ()
	{
		LoadLocalAchievements ();
	}
	
	// if loading locally
	void LoadLocalAchievements ()
	{
		string fullPath = Path.Combine (Application.persistentDataPath, "achievements.dat");
		// With no file yet, as on first launch, the completed list stays as it is.
		if (File.Exists (fullPath)) {
			using (StreamReader file = new StreamReader(fullPath)) {
				while (!file.EndOfStream) {
					string line = file.ReadLine ();
					// Lines are appended without clearing or de-duplicating, so loading twice
					// would list each saved name twice.
					CompletedAchievements.Add (line);
				}
			}
		}
	}
	
	void ReportLocalAchievement (string name)
	{
		// if this achievement is not in the list
		if (CompletedAchievements.Contains (name) == false) {
			CompletedAchievements.Add (name);
			// Each new completion rewrites the file at once rather than waiting for a later save.
			SaveAchievements ();
		}
	}
	
	// report an achievement
	public void ReportAchievement (string name)
	{
		// Names already completed, including ones loaded from the file, return here, so the
		// service report and the dialog happen at most once per name.
		if (IsAchievementCompleted (name)) {
			return;
		}
		ReportLocalAchievement (name);

		// A name never passed to AddAchievement throws KeyNotFoundException here.
		Achievement achievement = AchievementLookup [name];
		// Progress 100.0 marks the achievement fully unlocked; it is sent with the GooglePlayGames
		// ID and the callback discards the success flag.
		Social.ReportProgress (achievement.GooglePlayGames, 100.0, (bool success) => {
		});

		if (ShowAchievementMessages) {
			AchievementDialogLabel.Text = achievement.Description;
			AchievementDialogTween.Play ();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// The lookups must be filled before ReportAchievement runs, since it indexes
		// AchievementLookup; loading after adding keeps the completed names alongside a full
		// catalogue.
		AddAchievements ();
		LoadAchievements ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
