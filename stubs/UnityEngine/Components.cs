// Stand-in for the Unity engine (not the engine itself): the built-in components and assets the game's scripts call.
// Nothing is drawn or played; each keeps the state that the scripts set and the host shows.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public class Sprite : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
		}

		// Each vertex gets the normalised sum of the normals of the triangles that use it.
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++)
					normals[triangles[i + k]] += n;
			}
			for (int i = 0; i < normals.Length; i++)
				normals[i].Normalize();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector2 size;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual bool HasBox { get { return true; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		// The top that a body with the given box meets: the top edge where the boxes overlap in x, else none.
		internal virtual float TopAt(Bounds body)
		{
			Bounds b = bounds;
			return body.min.x < b.max.x && b.min.x < body.max.x ? b.max.y : float.MinValue;
		}
		internal virtual bool Contains(Vector2 p)
		{
			Bounds b = bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (!(body is null))
						return body;
				}
				return null;
			}
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 centre = transform.position + Vector3.Scale(s, offset);
				return new Bounds(centre, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}
	}
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		/// <summary>
		/// The index is ignored and the points are replaced. In Unity, SetPath sets the path at
		/// that index, and points is path 0 only.
		/// </summary>
		public void SetPath(int index, Vector2[] path) { points = path; }
		internal override bool HasBox { get { return points.Length > 0; } }
		Vector2[] World
		{
			get
			{
				Vector3 s = transform.lossyScale, p = transform.position;
				return System.Array.ConvertAll(points, pt => new Vector2(p.x + pt.x * s.x, p.y + pt.y * s.y));
			}
		}
		// The box of the points.
		public override Bounds bounds
		{
			get
			{
				float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
				foreach (Vector2 pt in World)
				{
					x0 = System.Math.Min(x0, pt.x); x1 = System.Math.Max(x1, pt.x);
					y0 = System.Math.Min(y0, pt.y); y1 = System.Math.Max(y1, pt.y);
				}
				return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, transform.position.z), new Vector3(x1 - x0, y1 - y0, 0));
			}
		}
		// The highest point of the outline on the vertical line through the body's centre, else none.
		internal override float TopAt(Bounds body)
		{
			Vector2[] w = World;
			float x = body.center.x, top = float.MinValue;
			for (int i = 0; i < w.Length; i++)
			{
				Vector2 a = w[i], b = w[(i + 1) % w.Length];
				if (x < System.Math.Min(a.x, b.x) || x > System.Math.Max(a.x, b.x))
					continue;
				top = System.Math.Max(top, a.x == b.x ? System.Math.Max(a.y, b.y) : a.y + (x - a.x) * (b.y - a.y) / (b.x - a.x));
			}
			return top;
		}
		// Inside the outline (even-odd), not just its box.
		internal override bool Contains(Vector2 p)
		{
			Vector2[] w = World;
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
				if ((w[i].y > p.y) != (w[j].y > p.y) && p.x < w[j].x + (p.y - w[j].y) * (w[i].x - w[j].x) / (w[i].y - w[j].y))
					inside = !inside;
			return inside;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		public float gravityScale = 1;
		internal Vector2 force;
		internal float torque;
		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity cameras are perspective unless set to orthographic. The conversions in this stub
		/// always map orthographically and ignore rotation.
		/// </summary>
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go is null ? null : go.GetComponent<Camera>();
			}
		}

		// Orthographic and centred on its position: orthographicSize is half the view height.
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), direction = Vector3.forward };
		}
	}

	public class Animator : Behaviour
	{
		public string trigger;
		/// <summary>
		/// Only the last trigger name is remembered here; Unity sets a trigger parameter that the
		/// animator's state machine consumes.
		/// </summary>
		public void SetTrigger(string name) { trigger = name; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, isPlaying;
		/// <summary>
		/// In this stub isPlaying never turns false again, whereas Unity clears it when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<UnityAction> listeners = new List<UnityAction>();
			public void AddListener(UnityAction call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }
			public void Invoke()
			{
				foreach (UnityAction call in listeners.ToArray())
					call();
			}
		}
	}
}
