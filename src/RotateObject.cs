using UnityEngine;

public class RotateObject : MonoBehaviour {

	public Vector3 axisSpeed;

	// Update is called once per frame
	void Update () {
		// axisSpeed is in degrees per second. Scaling by deltaTime keeps the speed independent of
		// frame rate.
		transform.Rotate(axisSpeed * Time.deltaTime);
	}
}
