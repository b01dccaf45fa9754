using UnityEngine;

/// <summary>
/// The player's ship: moves left and right with the Horizontal axis and fires a ready bullet on
/// Fire1.
/// </summary>
public class Player : MonoBehaviour
{
	public Game game;

	// how far one step at full axis moves the ship
	public float Speed = 0.2f;

	// the same sides as the UFOs'
	private float leftSide = -12;
	private float rightSide = 12;

	void FixedUpdate ()
	{
		if (game.IsPaused) {
			return;
		}

		Vector3 position = transform.position;
		position.x = Mathf.Clamp (position.x + Input.GetAxis ("Horizontal") * Speed, leftSide, rightSide);
		transform.position = position;

		if (Input.GetAxis ("Fire1") > 0) {
			// a bullet that is not in flight is inactive; with none ready nothing is fired
			foreach (PlayerBullet bullet in game.playerBullets) {
				if (!bullet.gameObject.activeSelf) {
					bullet.Fire (transform.position);
					break;
				}
			}
		}
	}
}
