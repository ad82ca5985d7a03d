// Stand-in for the Unity engine's built-in components and assets: Renderer, the 2D box collider,
// Camera, ParticleSystem, AudioSource (state only, no sound), AudioClip, Material and TextAsset.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool _enabled = true;
		public Material material;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class Collider : Component
	{
		[SerializeField] bool _enabled = true;
		public bool isTrigger;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// World bounds; empty while the collider is disabled or its object inactive.
		public override Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy)
					return new Bounds();
				Vector3 scale = transform.lossyScale;
				Vector3 s = Vector3.Scale(size, scale);
				return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		/// <summary>
		/// The first enabled camera on an active object is returned here whatever its tag; Unity's
		/// Camera.main gives only a camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy)
						return cam;
				}
				return null;
			}
		}

		// The 2D Toolkit camera is pixel-perfect with its origin at the screen's bottom-left.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool enableEmission = true;
		public int particleCount;

		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public float time;
		bool _playing;

		public bool isPlaying { get { return _playing; } }

		public void Play() { _playing = true; }
		public void Pause() { _playing = false; }
		public void Stop() { _playing = false; time = 0; }
		/// <summary>
		/// PlayOneShot does nothing in this stub and isPlaying stays as it was; in Unity it plays
		/// the clip once on top of whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal void advance(float seconds)
		{
			if (!_playing)
				return;
			time += seconds;
			if (clip != null && !loop && time >= clip.length)
				Stop();
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length) { _name = name; this.length = length; }

		public float length { get; private set; }
	}

	public class Material : Object
	{
		public Material(string name) { _name = name; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string name, string text) { _name = name; this.text = text; }

		public string text { get; private set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement { }
}
