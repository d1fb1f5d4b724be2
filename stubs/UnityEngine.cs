// A stand-in of the Unity engine, not the engine: only the members that the scripts in src/ call,
// and the engine's side that runs them (Engine: frames, removals and scene loads). Physics is not
// simulated: collisions are delivered by the host. Statics survive a scene load, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>A new object "NAME(Clone)" with copies of the original's components and their field values.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in original.components)
				copy.components.Add(c.CloneTo(copy));
			return copy;
		}

		/// <summary>Removes obj at the end of the frame t seconds from now; the earliest request wins.</summary>
		public static void Destroy(GameObject obj, float t = 0f)
		{
			float at = Engine.time + t;
			Engine.due[obj] = Engine.due.TryGetValue(obj, out float before) ? Math.Min(before, at) : at;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>As Unity's serializer does, public array fields start empty rather than null.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			foreach (FieldInfo f in typeof(T).GetFields())
				if (f.FieldType.IsArray && f.GetValue(c) == null)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
		}

		/// <summary>Calls the method of that name, private ones too, on every script of the object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Invoke(b, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CloneTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 right => rotation * new Vector3(1, 0, 0);

		public void Rotate(float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler(x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Degrees about z, then x, then y, as Unity applies them.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360), c = (float)Math.Cos(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, c);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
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

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	/// <summary>Records which layer pairs ignore each other.</summary>
	public static class Physics2D
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore)
				ignored.Add(pair);
			else
				ignored.Remove(pair);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}
	}

	/// <summary>A body of mass 1; a force acts over one step.</summary>
	public class Rigidbody2D : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public Collision2D(GameObject other)
		{
			gameObject = other;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class BoxCollider2D : Behaviour
	{
	}

	/// <summary>Prints the name of each clip it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("Play " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Console.WriteLine("Play " + oneShot.name);
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	/// <summary>
	/// The engine's side: the live objects of the scene and the frame. One step of Time.deltaTime runs,
	/// on active objects only, Start once before a script's first update, FixedUpdate and Update of
	/// every enabled script, moves each Rigidbody2D by its velocity, then ends the frame.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static float time;
		internal static Dictionary<GameObject, float> due = new Dictionary<GameObject, float>();
		/// <summary>Work for the start of the next frame, such as an ad's result.</summary>
		internal static List<Action> next = new List<Action>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Step()
		{
			Action[] work = next.ToArray();
			next.Clear();
			foreach (Action a in work)
				a();
			GameObject[] frame = objects.ToArray();
			foreach (GameObject o in frame)
				Call(o, "FixedUpdate");
			foreach (GameObject o in frame)
				Call(o, "Update");
			foreach (GameObject o in frame)
				if (o.active && o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
					o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
			time += Time.deltaTime;
			EndFrame();
		}

		/// <summary>Removes what is due to be destroyed, then loads the scene asked for, if any, and starts it.</summary>
		public static void EndFrame()
		{
			foreach (GameObject o in due.Where(d => d.Value <= time).Select(d => d.Key).ToArray())
			{
				objects.Remove(o);
				due.Remove(o);
			}
			if (SceneManagement.SceneManager.pending == null)
				return;
			objects.Clear();
			due.Clear();
			started.Clear();
			SceneManagement.SceneManager.Build();
			foreach (GameObject o in objects.ToArray())
				Call(o, null);
		}

		static void Call(GameObject o, string method)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				if (o.active && b.enabled)
				{
					if (started.Add(b))
						Invoke(b, "Start", null);
					if (method != null)
						Invoke(b, method, null);
				}
		}

		internal static bool Invoke(MonoBehaviour b, string method, object value)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return m != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>A load takes effect at the end of the frame: the scene's objects go and the host's builder makes the new ones.</summary>
	public static class SceneManager
	{
		public static Action<string> builder;
		internal static string pending;
		static string active;

		public static void LoadScene(string sceneName)
		{
			pending = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = active };
		}

		internal static void Build()
		{
			active = pending;
			pending = null;
			builder(active);
		}
	}
}
