// Stand-in for the engine's built-in components and assets (Unity 4 era UnityEngine), only the
// members that the scripts in src/ and the player call. Nothing is drawn: art is a named
// placeholder, and the player prints what the screen would show.
using System;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text; }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color (1, 1, 1, 1);
		public Material () { }
		public Material (Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
		public void SetFloat (string property, float value) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		// Reading gives this renderer its own copy of a shared material, the first time.
		public Material material {
			get {
				if (!own && shared != null) {
					shared = new Material (shared);
					own = true;
				}
				return shared;
			}
			set { shared = value; own = false; }
		}

		public Material[] sharedMaterials => new[] { shared };
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public int subMeshCount => 1;
		public int[] GetTriangles (int subMesh) => triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh => mesh;
	}

	public class TextMesh : Component { public string text; }

	// Its position is in viewport units, as the engine's.
	public class GUIText : Component
	{
		public string text;
		public int fontSize;
		public Material material = new Material ();
	}

	public class ParticleSystem : Component { public float emissionRate; }
	public class Rigidbody : Component { public bool freezeRotation; }

	// Perspective, looking along +z from its position; screen points in pixels from the bottom
	// left, z the distance from the camera.
	public class Camera : Component
	{
		public float fieldOfView = 60;
		public bool isOrthoGraphic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public static Camera main => Engine.objects.Find (o => o.GetComponent<Camera> ())?.GetComponent<Camera> ();

		float HalfHeight (float z) => z * MathF.Tan (fieldOfView * MathF.PI / 360);

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 d = p - transform.position;
			float h = HalfHeight (d.z), w = h * Screen.width / Screen.height;
			return new Vector3 ((d.x / w + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s)
		{
			float h = HalfHeight (s.z), w = h * Screen.width / Screen.height;
			return transform.position + new Vector3 ((s.x / Screen.width * 2 - 1) * w, (s.y / Screen.height * 2 - 1) * h, s.z);
		}
	}
}
