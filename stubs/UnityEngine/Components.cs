// Plain stand-in for the Unity engine: physics, rendering and sound kept as plain state. Nothing is
// drawn or heard; an AudioSource remembers what it played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An axis-aligned box centred on its transform's position, as large as its localScale.
	/// </summary>
	public class Collider : Behaviour
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();

		internal override Component CopyFor(GameObject go)
		{
			Renderer copy = (Renderer)base.CopyFor(go);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class ParticleEmitter : Component
	{
		public int bursts;

		public void Emit()
		{
			bursts++;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera of the live object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.live.Find(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public float pitch = 1;
		public float panLevel = 1;
		/// <summary>
		/// Every clip this source has played, in order.
		/// </summary>
		public List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}

		internal override Component CopyFor(GameObject go)
		{
			AudioSource copy = (AudioSource)base.CopyFor(go);
			copy.played = new List<AudioClip>();
			return copy;
		}
	}

	public static class Resources
	{
		private static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

		/// <summary>
		/// A blank clip of that name: the game's sounds are not part of these files.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!clips.ContainsKey(path))
				clips[path] = new AudioClip { name = path };
			return clips[path];
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider of an active object whose layer is in the mask; a ray that
		/// starts inside a box does not hit it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = ray.direction.normalized;
			float nearest = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 lo = c.transform.position - c.transform.localScale / 2f;
				Vector3 hi = c.transform.position + c.transform.localScale / 2f;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { d.x, d.y, d.z };
				float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
				for (int i = 0; i < 3; i++)
				{
					if (dir[i] == 0)
					{
						if (o[i] < min[i] || o[i] > max[i])
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + d * enter;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray { origin = origin, direction = direction }, out hitInfo, maxDistance, layerMask);
		}
	}
}
