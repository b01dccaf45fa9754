using UnityEngine;

/// <summary>
/// A bullet of the player's: inactive until fired, it rises until it hits a UFO or leaves the top
/// of the screen, and is then ready to fire again.
/// </summary>
public class PlayerBullet : MonoBehaviour
{
	public Game game;

	public float Speed = 0.5f;

	// above the top row of UFOs
	public float Top = 7.0f;

	void FixedUpdate ()
	{
		if (game.IsPaused) {
			return;
		}

		transform.position = transform.position + new Vector3 (0, Speed, 0);
		if (transform.position.y > Top) {
			SetExpired ();
		}
	}

	public void Fire (Vector3 position)
	{
		transform.position = position;
		gameObject.SetActive (true);
	}

	public void SetExpired ()
	{
		gameObject.SetActive (false);
	}
}
