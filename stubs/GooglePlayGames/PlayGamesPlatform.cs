// Stand-in for the Google Play Games plugin's PlayGamesPlatform: the engine's local platform,
// made Social's active one by Activate; no network.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Activate ()
		{
			if (instance == null)
				instance = new PlayGamesPlatform ();
			Social.Active = instance;
			return instance;
		}
	}
}
