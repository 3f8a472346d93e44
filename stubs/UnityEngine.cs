// Stand-in for the Unity engine: the members that the scripts, the example and the tests call, and one
// frame of the engine's loop. Nothing is drawn and no sound is heard; rotation is only carried along.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BigGustave;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude => x * x + y * y + z * z;

		public float magnitude => MathF.Sqrt(sqrMagnitude);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		/// <summary>
		/// Unlike Unity's Rect, the arguments are dropped.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public enum KeyCode
	{
		Return, K, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, which clones any Object together with its children, this accepts only a
		/// GameObject, copies its components shallowly with a fresh material for each renderer, and
		/// copies no children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.transform = new Transform { position = position, rotation = rotation, localScale = source.transform.localScale };
			foreach (Component component in source.components)
			{
				Component clone = (Component) component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Renderer renderer)
				{
					renderer.material = (Material) renderer.material.MemberwiseClone();
				}
				copy.components.Add(clone);
			}
			return copy;
		}

		// Only render textures are destroyed, and they hold nothing here.
		public static void Destroy(Object obj)
		{
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public bool active = true;

		public Transform transform = new Transform();

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;

		public Renderer renderer => (Renderer) GetComponent(typeof(Renderer));

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public Component GetComponentInChildren(Type type) => GetComponent(type) ?? Engine.scene.Where(g => g.transform.parent == transform)
			.Select(g => g.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public Renderer renderer => (Renderer) GetComponent(typeof(Renderer));

		public Camera camera => (Camera) GetComponent(typeof(Camera));

		public AudioSource audio => (AudioSource) GetComponent(typeof(AudioSource));

		public GUIText guiText => (GUIText) GetComponent(typeof(GUIText));

		public Rigidbody rigidbody => (Rigidbody) GetComponent(typeof(Rigidbody));

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Transform
	{
		public Vector3 position;

		public Quaternion rotation;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent;

		// With rotation only carried along, the local axes are the world's.
		public void Translate(Vector3 translation)
		{
			position += translation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Color color;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		// Nothing is rendered, so the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public byte[] EncodeToPNG() => PngBuilder.Create(width, height, false).Save();
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
		}
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		public void Render()
		{
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// No sound device: a clip plays until its length has passed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float pitch = 1f;

		private float end;

		public bool isPlaying => Time.time < end;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			end = Time.time + (clip == null ? 0f : clip.length);
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;

		public bool isTrigger;

		public Rigidbody attachedRigidbody => rigidbody;

		/// <summary>
		/// Every collider is a sphere of its radius here, whatever its shape would be in Unity.
		/// </summary>
		internal bool Meets(Vector3 centre, float range) => (transform.position - centre).sqrMagnitude <= (radius + range) * (radius + range);
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;

		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.deltaTime;
		}
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.Active<Collider>().Where(c => c.Meets(position, radius)).ToArray();
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);

		/// <summary>
		/// NextDouble stays below 1, so b is never returned, unlike Unity, whose float Range
		/// includes its maximum.
		/// </summary>
		public static float Range(float a, float b) => a + (float) random.NextDouble() * (b - a);
	}

	public static class Time
	{
		public static float time;

		/// <summary>
		/// This is fixed here, while Unity's value varies with each frame outside FixedUpdate.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (!isHeld)
			{
				held.Remove(key);
			}
			else if (held.Add(key))
			{
				down.Add(key);
			}
		}

		public static bool GetKey(KeyCode key) => held.Contains(key);

		public static bool GetKeyDown(string name) => down.Contains((KeyCode) Enum.Parse(typeof(KeyCode), name, true));
	}

	// The host loop reads level and quit; no scene is loaded.
	public static class Application
	{
		public static string loadedLevelName = "";

		public static int loadedLevel;

		public static bool quit;

		/// <summary>
		/// This is the program's own folder, not Unity's project or player data folder.
		/// </summary>
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
		}

		public static void Quit()
		{
			quit = true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Every file in the folder is read as a PNG and the type argument is ignored, unlike
		/// Unity, which loads built assets of the given type.
		/// </summary>
		public static Object[] LoadAll(string path, Type type) => Directory.GetFiles(Path.Combine(Application.dataPath, "Resources", path)).Select(file =>
		{
			Png png = Png.Open(file);
			return new Texture2D(png.Width, png.Height, TextureFormat.RGB24, false) { name = Path.GetFileNameWithoutExtension(file) };
		}).ToArray<Object>();
	}

	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();

		private static HashSet<Component> started = new HashSet<Component>();

		private static List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();

		private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static void Reset()
		{
			scene.Clear();
			started.Clear();
			routines.Clear();
			contacts.Clear();
			Input.held.Clear();
		}

		public static void Frames(int count)
		{
			for (int frame = 0; frame < count; frame++)
			{
				Time.time += Time.deltaTime;
				foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(started.Add))
				{
					Send(script, "Start");
				}
				// FixedUpdate runs exactly once per frame here, where Unity may run it zero or
				// several times.
				Active<MonoBehaviour>().ForEach(script => Send(script, "FixedUpdate"));
				Active<Rigidbody>().ForEach(body => body.transform.position += body.velocity * Time.deltaTime);
				// Unlike Unity, pairs meet without a rigidbody, and only the trigger's own scripts
				// hear of it.
				foreach (Collider trigger in Active<Collider>().Where(c => c.isTrigger))
				{
					foreach (Collider other in Active<Collider>().Where(c => c.gameObject != trigger.gameObject))
					{
						bool inside = other.Meets(trigger.transform.position, trigger.radius);
						bool was = inside ? !contacts.Add((trigger, other)) : contacts.Remove((trigger, other));
						if (inside || was)
						{
							string message = !inside ? "OnTriggerExit" : was ? "OnTriggerStay" : "OnTriggerEnter";
							trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, message, other));
						}
					}
				}
				Active<MonoBehaviour>().ForEach(script => Send(script, "Update"));
				foreach (var waiting in routines.Where(r => r.wake <= Time.time).ToList())
				{
					routines.Remove(waiting);
					Resume(waiting.routine);
				}
				Input.down.Clear();
			}
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
			}
		}

		internal static List<T> Active<T>() => scene.Where(g => g.active).SelectMany(g => g.components).OfType<T>().ToList();

		private static void Send(Component script, string message, params object[] args)
		{
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
		}
	}
}
