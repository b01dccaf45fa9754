// Stand-in for the Unity 4 engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C# objects that Engine runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static implicit operator bool (Object o) { return Alive (o); }

		// A destroyed object equals null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			if (ReferenceEquals (a, null) || ReferenceEquals (b, null))
				return !Alive (a) && !Alive (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object o) { return base.Equals (o); }

		public override int GetHashCode () { return base.GetHashCode (); }

		// Copies a GameObject with its children and components into the scene; a copied field that
		// pointed into the original's hierarchy points into the copy's.
		public static Object Instantiate (Object original)
		{
			// The cast means only a GameObject can be copied in this stub; a component throws,
			// unlike Unity, which clones the component's GameObject and returns the copied
			// component.
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = source.Copy (map);
			copy.transform.position = source.transform.position;
			foreach (Component component in map.Values.OfType<MonoBehaviour> ())
				for (Type type = component.GetType (); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
						System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						if (field.GetValue (component) is Object value && map.TryGetValue (value, out Object mapped))
							field.SetValue (component, mapped);
			return copy;
		}

		public static void Destroy (Object obj) { Destroy (obj, 0); }

		public static void Destroy (Object obj, float seconds) { Engine.destroys.Add ((obj, Engine.time + seconds)); }

		internal virtual void Kill () { destroyed = true; }

		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.Scene.SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool prefab;
		bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) { return Engine.Scene.FirstOrDefault (o => o.name == name); }

		public void SetActive (bool value) { active = value; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool inScene {
			get { return !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene); }
		}

		internal List<GameObject> Hierarchy ()
		{
			var all = new List<GameObject> { this };
			foreach (Transform child in transform.children)
				all.AddRange (child.gameObject.Hierarchy ());
			return all;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		public T GetComponentInChildren<T> () where T : Component { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return Hierarchy ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		internal GameObject Copy (Dictionary<Object, Object> map)
		{
			var copy = new GameObject (name) { tag = tag, active = active };
			map [this] = copy;
			map [transform] = copy.transform;
			copy.transform.local = transform.local;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component component in components.Where (c => !(c is Transform))) {
				Component clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				map [component] = clone;
			}
			foreach (Transform child in transform.children) {
				Transform childCopy = child.gameObject.Copy (map).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add (childCopy);
			}
			return copy;
		}

		internal override void Kill ()
		{
			foreach (GameObject o in Hierarchy ()) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			if (transform.parent != null)
				transform.parent.children.Remove (transform);
			Engine.objects.RemoveAll (o => o.destroyed);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }

		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }

		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T> (); }

		internal virtual Component Clone () { return (Component)MemberwiseClone (); }

		internal override void Kill ()
		{
			destroyed = true;
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.coroutines.Add ((this, routine));
		}

		public void Invoke (string methodName, float seconds) { Engine.invokes.Add ((this, methodName, Engine.time + seconds)); }

		internal override Component Clone ()
		{
			var clone = (MonoBehaviour)base.Clone ();
			clone.started = false;
			return clone;
		}
	}

	public class Transform : Component
	{
		// The offset from the parent, or the world position of a root.
		internal Vector3 local;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localEulerAngles { get; set; }

		/// <summary>
		/// World position is the parent's position plus the offset, ignoring the parent's rotation
		/// and scale, unlike Unity, which applies both.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		/// <summary>
		/// Adds the angles to the Euler angles component by component, unlike Unity, which composes
		/// the turn as a rotation in local space.
		/// </summary>
		public void Rotate (Vector3 eulerAngles) { localEulerAngles = localEulerAngles + eulerAngles; }

		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }

		// Turns by yaw and pitch so that the forward axis (z) points at target.
		public void LookAt (Vector3 target)
		{
			Vector3 d = target - position;
			float degrees = 180 / MathF.PI;
			localEulerAngles = new Vector3 (-MathF.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * degrees, MathF.Atan2 (d.x, d.z) * degrees, 0);
		}

		/// <summary>
		/// Undoes only this object's yaw, then its pitch, about its own position; roll, scale and
		/// parent rotations are ignored, unlike Unity, which inverts the full world transform.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 d = point - position;
			float yaw = localEulerAngles.y * MathF.PI / 180, pitch = localEulerAngles.x * MathF.PI / 180;
			float x = d.x * MathF.Cos (yaw) - d.z * MathF.Sin (yaw);
			float z = d.x * MathF.Sin (yaw) + d.z * MathF.Cos (yaw);
			return new Vector3 (x, d.y * MathF.Cos (pitch) + z * MathF.Sin (pitch), -d.y * MathF.Sin (pitch) + z * MathF.Cos (pitch));
		}
	}
}
