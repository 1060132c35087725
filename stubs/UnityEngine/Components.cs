// Stand-in for the game engine's built-in components and assets: colliders, Physics.Raycast against
// boxes, Rigidbody (forces only recorded), Camera's projection, Renderer and Material, Color, Texture2D,
// Animator, Animation, AudioSource, AudioClip and ParticleSystem. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The distance along the ray where it enters the box, or -1 (also when it starts inside).</summary>
		internal float Intersect(Ray ray)
		{
			var inverse = Quaternion.Inverse(transform.rotation);
			var o = inverse * (ray.origin - transform.position) - center;
			var d = inverse * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near > 0 && near <= far ? near : -1;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint[] contacts;
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 force, torque;
		public void AddForce(Vector3 f) { force += f; }
		/// <summary>
		/// Adds the vector as given, in world axes. Unity first turns it by the body's rotation,
		/// and AddRelativeTorque below does the same: it sums the torque without turning it.
		/// </summary>
		public void AddRelativeForce(Vector3 f) { force += f; }
		public void AddRelativeTorque(Vector3 t) { torque += t; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform
		{
			get { return collider == null ? null : collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform; }
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Only enabled BoxColliders on active objects are tested. The nearest one within
		/// maxDistance wins. Unity tests every collider shape.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy).ToList())
				foreach (var box in g.GetComponents<BoxCollider>())
				{
					if (!box.enabled) continue;
					float d = box.Intersect(ray);
					if (d >= 0 && d <= best)
					{
						best = d;
						hitInfo = new RaycastHit { collider = box, distance = d, point = ray.origin + ray.direction * d };
					}
				}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>Pixels from the bottom left, and the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			float depth = Math.Abs(local.z) < 1e-4f ? 1e-4f : local.z;
			return new Vector3(Screen.width / 2f + local.x / depth * scale, Screen.height / 2f + local.y / depth * scale, local.z);
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Animation : Behaviour
	{
		string playing;
		public WrapMode wrapMode;
		/// <summary>
		/// Returns true for any name, and IsPlaying stays true for that name until the next Play.
		/// Unity returns false for a clip it lacks and stops a clip that does not loop at its end.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot;
		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that does not loop. In Unity it turns
		/// false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
		public void Clear(bool withChildren = true) { }
	}
}
