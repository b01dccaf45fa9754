/*
 * Title screen for controller input: Start fills the high score and most days survived labels from
 * HighScores, and Update loads MainScene on joystick button 0 or a positive Fire1 axis. The other
 * methods log which controller axes and buttons are active.
 */
using UnityEngine;

public class FireTvTitleScreen : MonoBehaviour
{
	public HighScores highScores;

	public GUIText highScoreLabel;

	public  GUIText mostDaysSurvivedLabel;

	private int numSticks;

	void Start ()
	{
		int highScore = highScores.GetLocalHighScore ();
		highScoreLabel.text = "High Score: " + highScore;
		
		int mostDaysSurvived = highScores.GetMostDaysSurvived ();
		mostDaysSurvivedLabel.text = "Most Days Survived: " + mostDaysSurvived;
	}

	string PrintAxis (string name)
	{
		// Returns the name and value with a trailing comma for a nonzero reading, for example "X
		// axis: 0.5, ", and an empty string at rest, so idle axes add nothing.
		float value = Input.GetAxis (name);
		if (value != 0) {
			return name + ": " + value + ", ";
		} else {
			return string.Empty;
		}
	}

	void TestAxis ()
	{
		// Builds one log line from all twenty named axes, so only the active ones appear; each
		// name must exist in the Input Manager or GetAxis throws.
		string result = string.Empty;
		result += PrintAxis ("X axis");
		result += PrintAxis ("Y axis");
		result += PrintAxis ("3rd axis");
		result += PrintAxis ("4th axis");
		result += PrintAxis ("5th axis");
		result += PrintAxis ("6th axis");
		result += PrintAxis ("7th axis");
		result += PrintAxis ("8th axis");
		result += PrintAxis ("9th axis");
		result += PrintAxis ("10th axis");
		result += PrintAxis ("11th axis");
		result += PrintAxis ("12th axis");
		result += PrintAxis ("13th axis");
		result += PrintAxis ("14th axis");
		result += PrintAxis ("15th axis");
		result += PrintAxis ("16th axis");
		result += PrintAxis ("17th axis");
		result += PrintAxis ("18th axis");
		result += PrintAxis ("19th axis");
		result += PrintAxis ("20th axis");
		Debug.Log ("InputCheck: " + result);
	}

	void TestButtons ()
	{
		//testing
		PrintKeyCode (KeyCode.JoystickButton0);
		PrintKeyCode (KeyCode.JoystickButton1);
		PrintKeyCode (KeyCode.JoystickButton2);
		PrintKeyCode (KeyCode.JoystickButton3);
		PrintKeyCode (KeyCode.JoystickButton4);
		PrintKeyCode (KeyCode.JoystickButton5);
		PrintKeyCode (KeyCode.JoystickButton6);
		PrintKeyCode (KeyCode.JoystickButton7);
		PrintKeyCode (KeyCode.JoystickButton8);
		PrintKeyCode (KeyCode.JoystickButton9);
		PrintKeyCode (KeyCode.JoystickButton10);
		PrintKeyCode (KeyCode.JoystickButton11);
		PrintKeyCode (KeyCode.JoystickButton12);
		PrintKeyCode (KeyCode.JoystickButton13);
		PrintKeyCode (KeyCode.JoystickButton14);
		PrintKeyCode (KeyCode.JoystickButton15);
		PrintKeyCode (KeyCode.JoystickButton16);
		PrintKeyCode (KeyCode.JoystickButton17);
		PrintKeyCode (KeyCode.JoystickButton18);
		PrintKeyCode (KeyCode.JoystickButton19);
		PrintKeyCode (KeyCode.Escape);
		PrintKeyCode (KeyCode.Menu);
	}

	void PrintKeyCode (KeyCode key)
	{
		// GetKeyDown is true only on the frame the key goes down, so a held button logs once.
		if (Input.GetKeyDown (key)) {
			Debug.Log ("InputCheck: " + key);
		}
	}
	
	void Update ()
	{
		// The axis test is true on every frame the axis is held, and either input alone starts the
		// game.
		if (Input.GetKeyDown (KeyCode.JoystickButton0) || Input.GetAxis ("Fire1") > 0.0f ) {
			Application.LoadLevel ("MainScene");
		}
	}
}
