// Stand-in for the Unity 4 engine's built-in components (Camera, Rigidbody, Renderer, Collider,
// Animator, AudioSource, GUIText) and its GUI, RenderSettings and AddComponentMenu: plain, no
// rendering, sound or physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor;

		public static Camera main {
			get { return FindObjectsOfType<Camera> ().FirstOrDefault (c => c.tag == "MainCamera"); }
		}

		// A 1280 x 720 screen seen through a 60 degree field of view; z is the distance ahead.
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint (position);
			float focal = 360 / MathF.Tan (MathF.PI / 6);
			return new Vector3 (640 + p.x / p.z * focal, 360 + p.y / p.z * focal, p.z);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool freezeRotation;
		internal Vector3 velocity;
		internal Vector3 angularVelocity;

		public void MovePosition (Vector3 position) { transform.position = position; }

		// A unit mass pushed for one step.
		public void AddForce (Vector3 force) { velocity = velocity + force * Time.deltaTime; }

		public void AddTorque (Vector3 torque) { angularVelocity = angularVelocity + torque * Time.deltaTime; }
	}

	public class Material
	{
		public Color color = new Color (1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();

		internal override Component Clone ()
		{
			var clone = (Renderer)base.Clone ();
			clone.material = new Material { color = material.color };
			return clone;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// A box of the given size around the object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools [name] = value; }

		public bool GetBool (string name) { return bools.TryGetValue (name, out bool value) && value; }
	}

	// timeSamples advances by 882 a frame (44100 a second) while it plays.
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;
		public int timeSamples;
		public bool isPlaying;

		public void Play ()
		{
			timeSamples = 0;
			isPlaying = true;
		}

		public void Pause () { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public static class GUI
	{
		internal static GameObject current;
		internal static Dictionary<GameObject, string> drawn = new Dictionary<GameObject, string> ();

		public static void Label (Rect position, string text) { drawn [current] = text; }

		// What the object's OnGUI drew last frame, or null.
		public static string Drawn (GameObject gameObject) { return drawn.GetValueOrDefault (gameObject); }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
