// Stand-in for the Unity engine: the members that the scripts call, and the host's frame loop; see README.md.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool destroyed;
	internal static readonly Dictionary<Object, float> dying = new();

	public static implicit operator bool(Object o) => o != null && !o.destroyed;

	/// <summary>
	/// Unlike Unity, the object only leaves the scene list at the end of a Step once its time has
	/// come, and a destroyed component stays on its object and keeps getting calls.
	/// </summary>
	public static void Destroy(Object obj, float t = 0) => dying[obj] = Time.time + t;

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var from = original as GameObject ?? ((Component)original).gameObject;
		// This is a shallow copy: children are not cloned and the clone's transform keeps the
		// original's parent, whereas Unity copies the whole hierarchy and puts the clone at the
		// root.
		var clone = (GameObject)from.MemberwiseClone();
		clone.components = from.components.Select(c => (Component)c.MemberwiseClone()).ToList();
		clone.components.ForEach(c => c.gameObject = clone);
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		GameObject.scene.Add(clone);
		return original is Component part ? clone.components[from.components.IndexOf(part)] : clone;
	}
}

public class GameObject : Object
{
	public static readonly List<GameObject> scene = new();
	public List<Component> components = new();

	// A prefab stays out of the scene: never updated, only cloned.
	public GameObject(string name, bool inScene = true)
	{
		this.name = name;
		AddComponent<Transform>();
		if (inScene)
			scene.Add(this);
	}

	public Transform transform => GetComponent<Transform>();

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (var part in name.Split('/', StringSplitOptions.RemoveEmptyEntries))
			found = scene.Find(g => g.name == part && g.transform.parent == found?.transform);
		return found;
	}

	internal void Send(string methodName, params object[] args) => components.ForEach(c => c.Call(methodName, args));
}

public enum SendMessageOptions { DontRequireReceiver }

// Unity's names for what System.Numerics does.
public static class NumericsExtensions
{
	extension(ref Vector3 v)
	{
		public float x { get => v.X; set => v.X = value; }
		public float y { get => v.Y; set => v.Y = value; }
		public float z { get => v.Z; set => v.Z = value; }
	}

	extension(Vector3)
	{
		public static Vector3 up => Vector3.UnitY;
	}

	extension(Quaternion)
	{
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) =>
			Quaternion.Normalize(new(Vector3.Cross(fromDirection, toDirection), 1 + Vector3.Dot(fromDirection, toDirection)));
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public AudioSource audio => gameObject.GetComponent<AudioSource>();
	public Renderer renderer => gameObject.GetComponent<Renderer>();
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public Collider collider => gameObject.GetComponent<Collider>();

	public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
	{
		for (var t = transform; t != null; t = t.parent)
			t.gameObject.Send(methodName, value);
	}

	internal void Call(string methodName, params object[] args)
	{
		// GetMethod finds public methods only, so a private Start or Update is never called here,
		// though Unity calls them whatever their access.
		var method = GetType().GetMethod(methodName);
		method?.Invoke(this, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
	}
}

public class MonoBehaviour : Component
{
	internal bool started;
}

public class Transform : Component
{
	const float degree = MathF.PI / 180;
	/// <summary>
	/// Position is kept on its own: moving or turning a parent leaves its children where they are,
	/// unlike Unity.
	/// </summary>
	public Vector3 position;
	public Quaternion rotation = Quaternion.Identity;
	public Transform parent;
	public Transform root => parent?.root ?? this;

	public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.CreateFromYawPitchRoll(yAngle * degree, xAngle * degree, zAngle * degree);

	public Vector3 TransformDirection(Vector3 direction) => Vector3.Transform(direction, rotation);
}

public class Rigidbody : Component
{
	public Vector3 velocity;
}

public class Collider : Component
{
	public float radius = 0.5f;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
	public float volume = 1;

	public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"sound: {clip.name} at volume {volume * volumeScale}");
}

public class Material
{
	public Color color;
}

public class Renderer : Component
{
	public Material material = new();
}

public class GUIText : Component
{
	public string text;
}

public class Texture2D : Object
{
	public int width, height;
}

public record struct Rect(float x, float y, float width, float height);

public record struct ContactPoint(Vector3 point, Vector3 normal);

public record Collision(ContactPoint[] contacts);

public enum Color { grey, red, blue, yellow, green, magenta }

public static class Random
{
	static readonly System.Random random = new();

	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
	public static float time, deltaTime, timeScale = 1;
}

public static class Screen
{
	public const int width = 800, height = 600;
	public static bool lockCursor;
}

public static class Input
{
	internal static HashSet<string> pressed = new();

	public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

	public static bool GetMouseButton(int button) => pressed.Contains("Mouse" + button);

	public static void ResetInputAxes() => pressed.Clear();
}

public static class GUI
{
	public static readonly List<Rect> drawn = new();

	public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(position);
}

public static class Physics
{
	internal static readonly HashSet<(Collider, Collider)> ignored = new();

	public static void IgnoreCollision(Collider collider1, Collider collider2)
	{
		ignored.Add((collider1, collider2));
		ignored.Add((collider2, collider1));
	}

	public static Collider[] OverlapSphere(Vector3 position, float radius) =>
		Engine.All<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

	internal static void Step()
	{
		foreach (var body in Engine.All<Rigidbody>())
			body.transform.position += body.velocity * Time.deltaTime;
		foreach (var collider in Engine.All<Collider>().Where(c => c.rigidbody))
			foreach (var other in OverlapSphere(collider.transform.position, collider.radius).Where(o => o != collider && !ignored.Contains((collider, o))))
			{
				var normal = Vector3.Normalize(collider.transform.position - other.transform.position);
				// This is sent on every frame the spheres overlap, whereas Unity sends
				// OnCollisionEnter only when contact begins.
				collider.gameObject.Send("OnCollisionEnter", new Collision([new(other.transform.position + normal * other.radius, normal)]));
			}
	}
}

// The host's side, as the Unity player runs the scene.
public static class Engine
{
	public static List<T> All<T>() => GameObject.scene.SelectMany(g => g.components).OfType<T>().ToList();

	public static void Reset()
	{
		GameObject.scene.Clear();
		Object.dying.Clear();
		Physics.ignored.Clear();
		Time.time = 0;
		Time.timeScale = 1;
		Screen.lockCursor = false;
	}

	public static void Step(float length, params string[] buttons)
	{
		var behaviours = All<MonoBehaviour>();
		foreach (var behaviour in behaviours.Where(b => !b.started))
		{
			behaviour.started = true;
			behaviour.Call("Start");
		}
		Time.deltaTime = length * Time.timeScale;
		Time.time += Time.deltaTime;
		Input.pressed = new(buttons);
		if (buttons.Contains("Escape"))
			Screen.lockCursor = false;
		if (Input.GetMouseButton(0))
			All<Collider>().ForEach(c => c.gameObject.Send("OnMouseDown"));
		behaviours.ForEach(b => b.Call("Update"));
		Physics.Step();
		GUI.drawn.Clear();
		behaviours.ForEach(b => b.Call("OnGUI"));
		foreach (var (obj, _) in Object.dying.Where(d => d.Value <= Time.time).ToList())
		{
			Object.dying.Remove(obj);
			obj.destroyed = true;
			GameObject.scene.Remove(obj as GameObject);
		}
	}

	public static void Quit() => GameObject.scene.ToList().ForEach(g => g.Send("OnApplicationQuit"));
}
