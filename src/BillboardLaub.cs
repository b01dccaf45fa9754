using UnityEngine;

public class BillboardLaub : MonoBehaviour {

    // Reference to our main camera
    private Transform mainCamTransform;
    // Our transform
    private Transform cachedTransform;
    
	// Use this for initialization
	void Start ()
    {
        // For performance since calling transform {get;set;} every update is heavy
        mainCamTransform = Camera.main.transform;
        cachedTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 myperp;
        Vector3 localPos = mainCamTransform.InverseTransformPoint(cachedTransform.position);
        // A positive local z means the object is in front of the camera. Behind it, the renderer
        // is hidden.
        if (localPos.z >= 0)
        {
            // Project a cross from the camera to our position
            myperp = mainCamTransform.position - cachedTransform.position; 
            // Keep only the height of the cross shape
            myperp.x = myperp.z = 0;

            // Look to the new created cross that is now inline to the cameras direction
            // but in our position
            cachedTransform.LookAt(mainCamTransform.position - myperp);
            renderer.enabled = true;

        }
        else
            renderer.enabled = false;

	}
}
