/*
 * Loads the levelName scene when anything enters this trigger.
 */
using UnityEngine;

public class LevelJump : MonoBehaviour {

	public string levelName;

	void OnTriggerEnter()
	{
		Application.LoadLevel(levelName);
	}
}
