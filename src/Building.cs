/*
 * Lets a UFO laser destroy a building: on contact it lowers the game's building count, spawns an
 * explosion prefab at its position and flings the pieces. It then removes the laser and
 * deactivates itself, so Game.ExtraBuilding can reactivate it.
 */
using UnityEngine;
using System;

public class Building : MonoBehaviour
{
	public Game game;

	public GameObject BuildingExplosionObject;

	private System.Random random = new System.Random ();
	
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (game.IsPaused) {
			return;
		}
	
		if (other.tag == "UfoLaser") {
			game.DecreaseBuildingCount ();
		
			GameObject explosion = (GameObject)Instantiate (BuildingExplosionObject);
			Destroy (explosion, 10.0f);
		
			explosion.transform.position = this.transform.position;
		
			float force = 1000.0f;
		
			Rigidbody[] bodies = explosion.GetComponentsInChildren<Rigidbody> ();
			foreach (Rigidbody body in bodies) {
				// Each axis gets NextDouble() * 1000 - 500, a value in [-500, 500), so pieces
				// scatter in random directions and spin.
				body.AddForce (new Vector3 ((float)(random.NextDouble () * force) - force / 2,
			                           (float)(random.NextDouble () * force) - force / 2,
			                           (float)(random.NextDouble () * force) - force / 2));
			
				body.AddTorque (new Vector3 ((float)(random.NextDouble () * force) - force / 2,
			                            (float)(random.NextDouble () * force) - force / 2,
			                            (float)(random.NextDouble () * force) - force / 2));
			}
		
			Destroy (other.gameObject);
			this.gameObject.SetActive (false);
		}
	}
}
