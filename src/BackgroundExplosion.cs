/*
 * Flashes the main camera background from its starting color to Colors[1], then to the night-day
 * cycle's current color, over two steps of TimeForStep seconds each, then removes itself; it
 * freezes while the game is paused.
 */
using UnityEngine;

public class BackgroundExplosion : MonoBehaviour
{
	public float TimeForStep;

	private GameObject cam;

	private int currentColor = 0;

	private float currentStep = 0;

	private Game game;

	public Color[] Colors = new Color[3];

	void Start ()
	{
		game = GameObject.Find ("Game").GetComponentInChildren<Game> ();

		cam = GameObject.Find ("Main Camera");
		Camera camera = cam.GetComponent<Camera> ();
		
		Colors [0] = camera.backgroundColor;
		
		Colors [2] = camera.backgroundColor;
	}
	
	void Update ()
	{
		if (game.IsPaused) {
			return;
		}
	
		currentStep = currentStep + Time.deltaTime;
		if (currentStep > TimeForStep) {
			currentColor++;
			currentStep = 0.0f;
			if (currentColor > 1) {
				Destroy (this);
				return;
			}
		}
	
		GameObject cam = GameObject.Find ("Main Camera");
		Camera camera = cam.GetComponent<Camera> ();
	
		game = FindObjectOfType<Game> ();
		Colors [2] = game.NightDayCycleObject.GetCurrentBackgroundColor ();
		// t is currentStep / TimeForStep: with TimeForStep 0.5 and currentStep 0.25 the color is
		// halfway between the two entries.
		camera.backgroundColor = Color.Lerp (Colors [currentColor], Colors [currentColor + 1], (1.0f / TimeForStep * currentStep));
	}
}
