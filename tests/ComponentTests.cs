/*
 * Loads scenes and steps frames to check components from three scenes. In the main scene it covers
 * the FPS counter that F1 hides and shows, the fog colour, and a tree that faces the camera and
 * hides when moved. It also checks the title's turning logo and fading tips, and the sandbox's
 * mouse look, the ball's jump animation and the level change that follows.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : SceneTest
{
	[Fact]
	public void FpsCounterFogAndBillboardInTheMainScene ()
	{
		RenderSettings.fogColor = new Color (0, 0, 0);
		Load ("MainScene", 60);
		GameObject counter = GameObject.Find ("FpsCounter");
		// After 60 frames the counter reads between 50 and 59, printed with two decimals.
		Assert.Matches (@"^FPS : 5\d\.00$", GUI.Drawn (counter));
		Input.Press (KeyCode.F1);
		Frames (1);
		Assert.Null (GUI.Drawn (counter));
		Input.Press (KeyCode.F1);
		Frames (1);
		Assert.NotNull (GUI.Drawn (counter));
		Assert.Equal (Find<Fog> ("Fog").fogColor.ToString (), RenderSettings.fogColor.ToString ());

		Transform tree = GameObject.Find ("Tree").transform;
		Vector3 camera = Camera.main.transform.position;
		Assert.True (tree.GetComponent<MeshRenderer> ().enabled);
		// The camera's point at the tree's height lies on the tree's local forward axis, so the
		// tree has turned toward the camera.
		Assert.Equal (0, tree.InverseTransformPoint (new Vector3 (camera.x, tree.position.y, camera.z)).x, 3);
		// At z -20 the tree's renderer is switched off by the next frame.
		tree.position = new Vector3 (0, 0, -20);
		Frames (1);
		Assert.False (tree.GetComponent<MeshRenderer> ().enabled);
	}

	[Fact]
	public void TheLogoTurnsAndTheTipsFadeThroughTheirTexts ()
	{
		Load ("TitleScreenMobile", 50);
		Assert.Equal (90, GameObject.Find ("Logo").transform.localEulerAngles.y, 3);
		dfLabel tips = Find<dfLabel> ("Tips");
		TextRotator rotator = tips.GetComponent<TextRotator> ();
		Frames (25);
		Assert.Equal (rotator.TextEntries [0], tips.Text);
		Assert.Equal (1, tips.Opacity);
		Frames (50);
		Assert.InRange (tips.Opacity, 0.1f, 0.9f);
		Frames (70);
		Assert.Equal (rotator.TextEntries [1], tips.Text);
		Frames (300);
		Assert.Equal (rotator.TextEntries [0], tips.Text);
	}

	[Fact]
	public void MouseLookSpawnerAnimTriggersAndLevelJumpInTheSandbox ()
	{
		Load ("Sandbox", 0);
		Input.SetAxis ("Mouse X", 2);
		Input.SetAxis ("Mouse Y", 1);
		Frames (5);
		Transform camera = Camera.main.transform;
		Assert.Equal (150, camera.localEulerAngles.y, 3);
		Assert.Equal (-60, camera.localEulerAngles.x, 3);
		Assert.True (camera.GetComponent<Rigidbody> ().freezeRotation);

		Animator ball = Find<Animator> ("Ball");
		bool jumped = false, respawned = false;
		// Stops early once the level has changed; respawned needs a frame where JumpDown was seen,
		// has turned off again and the ball rose.
		for (int i = 0; i < 200 && Application.loadedLevelName == "Sandbox"; i++) {
			float y = ball.transform.position.y;
			Frames (1);
			jumped |= ball.GetBool ("JumpDown");
			respawned |= jumped && !ball.GetBool ("JumpDown") && ball.transform.position.y > y;
		}
		Assert.True (respawned);
		Assert.Equal ("TitleScreenMobile", Application.loadedLevelName);
	}
}
