// Stand-in for the Unity engine's built-in components and assets (renderers, materials, meshes,
// colliders, rigidbodies, particles, audio, lights, GUI textures, cameras, resources, render and
// quality settings). They hold what the scripts set and read: nothing is drawn, played or
// simulated, except that colliders have bounds from their transform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		public Color color = Color.white;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			_textures = new Dictionary<string, Texture>(source._textures);
		}

		public void SetTexture(string propertyName, Texture texture) { _textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return _textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		bool _ownMaterial;

		// The first read makes this renderer's own copy of the material, as in Unity.
		public Material material
		{
			get
			{
				if (!_ownMaterial)
				{
					sharedMaterial = new Material(sharedMaterial);
					_ownMaterial = true;
				}
				return sharedMaterial;
			}
		}

		internal override void onCloned() { _ownMaterial = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];

		public Mesh() { }

		public Mesh(Mesh source)
		{
			vertices = (Vector3[])source.vertices.Clone();
			colors = (Color[])source.colors.Clone();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		bool _ownMesh;

		public Mesh mesh
		{
			get
			{
				if (!_ownMesh)
				{
					sharedMesh = new Mesh(sharedMesh);
					_ownMesh = true;
				}
				return sharedMesh;
			}
		}

		internal override void onCloned() { _ownMesh = false; }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return Bounds.around(transform.position); } }
	}

	/// <summary>A box around center, size big, in its transform's space.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Bounds b = Bounds.around(transform.TransformPoint(center));
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3(
						(i & 1) == 0 ? -0.5f : 0.5f,
						(i & 2) == 0 ? -0.5f : 0.5f,
						(i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
				}
				return b;
			}
		}
	}

	public class Collision
	{
		readonly Collider _collider;

		public Collision(Collider collider) { _collider = collider; }

		public Collider collider { get { return _collider; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 force;

		public void AddForce(float x, float y, float z) { force += new Vector3(x, y, z); }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;

		public void Play() { }
		public void Pause() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool isPlaying;
		/// <summary>The one-shot clips played so far, newest last.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Component c in EngineHost.sceneComponents())
				{
					if (c is Camera && c.gameObject.activeInHierarchy) return (Camera)c;
				}
				return null;
			}
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class QualitySettings
	{
		static int _level = 2;

		public static int GetQualityLevel() { return _level; }
		public static void SetQualityLevel(int index) { _level = index; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		/// <summary>The host's part: what a Resources folder would hold.</summary>
		public static void add(string path, Object asset) { _assets[path] = asset; }

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			Object asset;
			return _assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
