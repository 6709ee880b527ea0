// Stand-in for the engine's (Unity's) assets and plain components: AudioClip and AudioSource (on
// the engine clock, no sound), TextAsset, Material, Renderer, Collider and BoxCollider.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays nothing; isPlaying follows the clip's length on Time.time.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startedAt;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time < startedAt + clip.length); }
		}

		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; renderQueue = source.renderQueue; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool own;

		/// <summary>A copy of its own on the first read, as the engine gives.</summary>
		public Material material
		{
			get
			{
				if (!own && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
}
