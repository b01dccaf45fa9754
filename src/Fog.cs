using UnityEngine;

public class Fog : MonoBehaviour
{
		public Color fogColor;
        
		// Use this for initialization
		void Start ()
		{
				// This sets the fog colour for the whole scene once it starts.
				UnityEngine.RenderSettings.fogColor = fogColor; 
		}
}
