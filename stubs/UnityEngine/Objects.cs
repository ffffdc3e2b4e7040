// Stand-in for the engine's objects, components and transforms (Unity 4 era UnityEngine), only
// the members that the scripts in src/ and the player call. Not the engine: a plain replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) => !(o is null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? b && ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => base.GetHashCode ();

		// Deep-copies a game object, its components and children into the level.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Casts the original to GameObject, so passing a component throws InvalidCastException
			// in this stub, whereas Unity clones the component's whole game object and returns the
			// copied component.
			GameObject copy = Engine.Clone ((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj)
		{
			if (obj)
				Engine.doomed.Add (obj);
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menu) { }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (string type) => AddComponent (Engine.FindType (type));

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			Engine.Attach (this, c);
			return c;
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		public Component GetComponent (string type) => GetComponent (Engine.FindType (type));
		public Renderer renderer => GetComponent<Renderer> ();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem> ();

		// An object of the loaded level, children included, in creation order; never a prefab.
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => gameObject.renderer;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public Camera camera => GetComponent<Camera> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public Component GetComponent (string type) => gameObject.GetComponent (type);

		public Component[] GetComponentsInChildren (Type type)
		{
			var found = new List<Component> ();
			Collect (transform, type, found);
			return found.ToArray ();
		}

		static void Collect (Transform t, Type type, List<Component> found)
		{
			found.AddRange (t.gameObject.components.Where (type.IsInstanceOfType));
			foreach (Transform child in t)
				Collect (child, type, found);
		}

		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal List<Transform> children = new List<Transform> ();

		// Keeps the world position and rotation.
		public Transform parent {
			get => parentT;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove (this);
				parentT = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parentT == null ? localPosition : parentT.localToWorldMatrix.MultiplyPoint (localPosition);
			set => localPosition = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint (value);
		}

		public Quaternion rotation {
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 m = Matrix4x4.TRS (localPosition, localRotation, localScale, false);
				return parentT == null ? m : parentT.localToWorldMatrix * m;
			}
		}

		public Matrix4x4 worldToLocalMatrix {
			get {
				Matrix4x4 m = Matrix4x4.TRS (localPosition, localRotation, localScale, true);
				return parentT == null ? m : m * parentT.worldToLocalMatrix;
			}
		}

		// Both in local space.
		public void Translate (float x, float y, float z) => position += rotation * new Vector3 (x, y, z);
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);

		public void DetachChildren ()
		{
			foreach (Transform child in this)
				child.parent = null;
		}

		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}
}
