using UnityEngine;

/// <summary>
/// Keeps its GUI control over the screen position of attach, until attach is destroyed.
/// </summary>
public class GuiControlFollowObject : MonoBehaviour
{
	public GameObject attach;

	void Update ()
	{
		if (attach != null) {
			GetComponent<dfControl> ().Position = Camera.main.WorldToScreenPoint (attach.transform.position);
		}
	}
}
