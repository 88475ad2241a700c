// Stand-in for Unity's built-in components. Nothing is drawn or heard: each keeps what the game set or asked,
// so that a run can read what happened. Hit tests are real geometry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// An orthographic camera looking along +z.
	public class Camera : Component
	{
		public float orthographicSize = 5;
		Matrix4x4? view;

		// The view follows the transform (no rotation here; z flipped, as in Unity) until the game sets one.
		public Matrix4x4 worldToCameraMatrix
		{
			get { Vector3 p = transform.position; return view ?? new Matrix4x4 { m03 = -p.x, m13 = -p.y, m23 = p.z }; }
			set { view = value; }
		}

		public void ResetWorldToCameraMatrix() { view = null; }

		public static Camera[] allCameras { get { return Engine.objects.Where(g => g.activeInHierarchy && g.camera && g.camera.enabled).Select(g => g.camera).ToArray(); } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			// The ray starts at the camera's own z in this stub, unlike Unity, whose ray starts on
			// the near clip plane.
			return new Ray(transform.position + new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, 0), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 d = p - transform.position;
			return new Vector3((d.x / w + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
		}
	}

	// A box from the transform's scale; a disabled collider or an inactive object is never hit.
	public class Collider : Component
	{
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			float t;
			hit = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy || !Hit(ray, out t) || t > maxDistance) return false;
			hit.distance = t;
			hit.point = ray.origin + ray.direction * t;
			return true;
		}

		internal virtual bool Hit(Ray ray, out float near)
		{
			Vector3 c = transform.position, e = transform.localScale * 0.5f;
			float far = float.MaxValue;
			near = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-6f) { if (o < c[i] - e[i] || o > c[i] + e[i]) return false; continue; }
				float a = (c[i] - e[i] - o) / d, b = (c[i] + e[i] - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far;
		}
	}

	/// <summary>
	/// In this stub a mesh collider is hit-tested as the transform-scale box, unlike Unity, which
	/// tests the mesh itself.
	/// </summary>
	public class MeshCollider : Collider { }

	public class SphereCollider : Collider
	{
		/// <summary>
		/// The radius is used as set, with no transform scale or center applied, unlike Unity,
		/// which scales it by the object's largest scale axis.
		/// </summary>
		public float radius = 0.5f;

		internal override bool Hit(Ray ray, out float near)
		{
			Vector3 oc = ray.origin - transform.position;
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - Vector3.Dot(oc, oc) + radius * radius;
			near = Math.Max(0, -b - Mathf.Sqrt(Math.Max(disc, 0)));
			return disc >= 0 && -b + Mathf.Sqrt(disc) >= 0;
		}
	}

	public class Texture : Object { }

	// Placed at transform.position in viewport units, moved by pixelInset in pixels.
	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 p)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return p.x >= x && p.x <= x + pixelInset.width && p.y >= y && p.y <= y + pixelInset.height;
		}
	}

	public class GUIText : Component
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip, lastOneShot;
		public float pitch = 1, volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class Animation : Component
	{
		public AnimationClip clip;
		public string lastPlayed;
		public bool Play() { lastPlayed = clip ? clip.name : ""; return true; }
		public bool Play(string animation) { lastPlayed = animation; return true; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which rewinds the playing animation states.
		/// </summary>
		public void Rewind() { }
	}

	public class Animator : Component
	{
		public float speed = 1;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Component
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1);
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[1];
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
		/// <summary>
		/// Returns the shared material itself in this stub, unlike Unity, which gives the renderer
		/// its own copy on first access.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }
}
