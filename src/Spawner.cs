using UnityEngine;

public class Spawner : MonoBehaviour {

	public Vector3 startPosition;
	public float underY;

	// Use this for initialization
	void Start () {
		transform.position = startPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Falling below underY puts the object back at startPosition.
		if(transform.position.y < underY)
			transform.position = startPosition;
	}
}
