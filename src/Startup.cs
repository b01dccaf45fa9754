using UnityEngine;
 
public class Startup : MonoBehaviour {
 
    // Use this for initialization
    void Start () {
        // Runs once at launch and replaces this scene with the title screen.
        Application.LoadLevel("TitleScreenMobile");
    }
 
    // Update is called once per frame
    void Update () {
 
    }
}
