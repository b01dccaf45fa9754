using UnityEngine;
using System;

/*
 * Ufo's start in a movement pattern in a row.  When they run into the side wall,
 * they move down one row.  When they are destroyed, they trigger an explosion.
 * 
 */

public class Ufo : MonoBehaviour {

	public GameObject UfoLaser;
	public GameObject UfoExplosionObject;

	public int pointValue; //How many points to get from this enemy
	private bool wasSetActive = false;
	/// <summary>
	/// The offset is applied every fixed step. At 0.1 it takes 240 steps to cross the 24 units
	/// between the sides.
	/// </summary>
	public Vector3 MovementVector { get; set; } //These will be set when the object is created to make it move in a continuous horizontal path
	private int currentRow = 0; //Start in top row

	private float leftSide = -12;
	private float rightSide = 12;
	private float verticalPosition = 6;
	public Game game;	//Used a reqerences to the game so that UFOs don't collide with the player's bullets before the game objects are destroyed after game over
	public bool killsAllUfos;

	/// <summary>
	/// Row index 4 holds a far off-screen value, so reading it after the last wrap stays in bounds
	/// until the destroy below takes effect.
	/// </summary>
	private float[] rowPositions = {5.5f, 4.0f, 2.5f, 1.0f, -1000.0f};

	Color meshColor = new Color(1.0f,1.0f,1.0f);
	System.Random random = new System.Random();

/**********************************************
 * Component Callbacks
**********************************************/
	// Use this for initialization
	void Start () {

		UfoLaser.SetActive(false);

		if (MovementVector.x > 0)
		{
			transform.position = new Vector3(leftSide, rowPositions[currentRow], 0);
		}
		else 
		{
			transform.position = new Vector3(rightSide, rowPositions[currentRow], 0);
		}
	}
/**********************************************
 * Class-Private Methods
**********************************************/
	// Update is called once per frame
	void FixedUpdate () {
		// While paused, UFOs neither move nor react to hits.
		if (game != null && game.IsPaused) 
		{
			return;
		}

		Vector3 newPosition = transform.position + MovementVector;
		rigidbody.MovePosition(newPosition);

		// Leaving either side drops the UFO one row and restarts it at the opposite edge, keeping
		// its direction.
		if (transform.position.x > rightSide)
		{
			currentRow = currentRow + 1;
			transform.position = new Vector3(leftSide, rowPositions[currentRow], 0);
		}
		if (transform.position.x < leftSide)
		{
			currentRow = currentRow + 1;
			transform.position = new Vector3(rightSide, rowPositions[currentRow], 0);
		}

		// Row 3 is the lowest row. The laser is switched on only once.
		if (currentRow == 3 && wasSetActive == false)
		{
			//Activate the the laser on this object so it can shoot the player
			UfoLaser.SetActive(true);
			wasSetActive = true;
		}
		if (currentRow > 3) {
			Destroy(gameObject);
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if (game != null && game.IsPaused) 
		{
			return;
		}

		//Destroy ship if hit by bullet
		if (other.tag == "PlayerBullet") 
		{
			PlayerBullet pb = (PlayerBullet)other.GetComponent (typeof(PlayerBullet));
			pb.SetExpired();

			if (killsAllUfos) 
			{
				// Every UFO present is destroyed, and each adds points and raises the multiplier.
				// Only the one that was hit plays its sound.
				Ufo[] ufosInGame = FindObjectsOfType<Ufo>();
				foreach (Ufo ufo in ufosInGame)
				{
					if (ufo == this) 
					{
						ufo.DestroyUfo(true);
					}
					else 
					{
						ufo.DestroyUfo(false);
					}
				}
			}
			else 
			{
				DestroyUfo (true);
			}
		}

	}

/**********************************************
 * Class-Scope Methods
**********************************************/
	public void SetColor(Color color)
	{

		// Only child meshes named Cube or Sphere are tinted. The colour is kept so the explosion
		// debris matches.
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();

		foreach (MeshRenderer renderer in renderers) 
		{
			if (renderer.name == "Cube" || renderer.name == "Sphere") 
			{	
				renderer.material.color = color;
			}
		}

		meshColor = color;
	}


	void DestroyUfo (bool playExplosionSound) 
	{
		GameObject ufoExplosion = (GameObject)GameObject.Instantiate (UfoExplosionObject);
		GameObject.Destroy (ufoExplosion, 10.0f);
		ufoExplosion.transform.position = transform.position;

		float force = 1000.0f;
		Rigidbody[] rigidBodies = ufoExplosion.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rb in rigidBodies) 
		{
			// Each component is a random value in [-500, 500).
			rb.AddForce (new Vector3 ((float)random.NextDouble () * force - (force/2), (float)random.NextDouble () * force - (force/2), (float)random.NextDouble () * force - (force/2)));
			rb.AddTorque (new Vector3 ((float)random.NextDouble () * force - (force/2), (float)random.NextDouble () * force - (force/2), (float)random.NextDouble () * force - (force/2)));
		}

		MeshRenderer[] renderers = ufoExplosion.GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer renderer in renderers) 
		{
			if (renderer.name == "Cube" || renderer.name == "Sphere") 
			{
				renderer.material.color = meshColor;
			}
		}

		const float labelTimeout = 5.0f;

		// The template is deactivated so its clone starts inactive until it is parented. It is
		// reactivated afterwards because GameObject.Find only finds active objects.
		GameObject pointsLabel = GameObject.Find ("PointsLabel");
		pointsLabel.SetActive(false);

		GameObject thisPointsLabel = (GameObject)GameObject.Instantiate (pointsLabel);
		thisPointsLabel.GetComponent<GuiControlFollowObject>().attach = ufoExplosion;
		thisPointsLabel.GetComponent<dfLabel>().Text = (pointValue * game.GetScoreMultiplier()).ToString();

		//Add the object to the UI System
		GameObject UIRoot = GameObject.Find ("UI Root");
		dfGUIManager manager = UIRoot.GetComponentInChildren<dfGUIManager>();
		thisPointsLabel.transform.parent = manager.transform;

		thisPointsLabel.SetActive(true);
		pointsLabel.SetActive(true);
		thisPointsLabel.GetComponent<dfTweenFloat>().Play();

		if (playExplosionSound)
			ufoExplosion.GetComponentInChildren<AudioSource>().Play ();

		GameObject.Destroy (ufoExplosion, labelTimeout);
		GameObject.Destroy (thisPointsLabel, labelTimeout);

		// Points use the multiplier before the increment. For example, 200 at multiplier 3 gives
		// 600, and the next kill is at 4.
		game.AddPointsToScore (pointValue * game.GetScoreMultiplier());
		game.ScoreMultiplier++;

		GameObject.Destroy (gameObject);
	}
}
