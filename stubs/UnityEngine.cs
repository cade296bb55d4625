// Stand-in for the Unity engine, only what is called: no physics, rendering or sound; 2D, rotations about z only;
// as in Unity, a destroyed object equals null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;
	public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
	public static bool operator != (Object a, Object b) => !(a == b);
	/// <summary>
	/// Only components are removed, and at once; Unity also destroys GameObjects, and does so only
	/// after the current Update loop.
	/// </summary>
	public static void Destroy (Object obj) { if (obj is Component c && c.gameObject.components.Remove(c)) c.destroyed = true; }
	public static void DontDestroyOnLoad (Object target) { }
	/// <summary>
	/// This gives an empty object at the pose; Unity clones the original with its components.
	/// </summary>
	public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) => new() { transform = { position = position, rotation = rotation } };
	/// <summary>
	/// Inactive objects are searched too here; Unity's FindObjectOfType skips them.
	/// </summary>
	public static T FindObjectOfType<T> () where T : Component => GameObject.all.SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
}

public class GameObject : Object {
	internal static List<GameObject> all = new();
	internal List<Component> components = new();
	public string tag;
	public bool activeInHierarchy = true;
	public Transform transform;
	public GameObject () { all.Add(this); transform = AddComponent<Transform>(); }
	public void SetActive (bool value) => activeInHierarchy = value;
	public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); c.Call("Awake"); return c; }
	public T GetComponent<T> () => GetComponents<T>().FirstOrDefault();
	public T[] GetComponents<T> () => components.OfType<T>().ToArray();
	public void SendMessage (string methodName, object value) { foreach (var c in components.ToArray()) c.Call(methodName, value); }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T> () => gameObject.GetComponent<T>();
	internal void Call (string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
	internal bool started;
	public void Invoke (string methodName, float time) => PlayerLoop.invokes.Add((Time.time + time, this, methodName));
}

public static class PlayerLoop {
	internal static List<(float due, MonoBehaviour target, string method)> invokes = new();
	public static void Clear () { GameObject.all.Clear(); invokes.Clear(); Input.mouseHeld = Input.was = false; }
	public static void Frame (float seconds) {
		Time.time += Time.deltaTime = seconds * Time.timeScale;
		// Every MonoBehaviour gets Start and Update here, even on inactive objects or when
		// disabled; Unity skips those.
		var behaviours = GameObject.all.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
		foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
		foreach (var b in behaviours) b.Call("Update");
		foreach (var i in invokes.Where(i => i.due <= Time.time).ToList()) { invokes.Remove(i); i.target.Call(i.method); }
		Input.was = Input.mouseHeld;
	}
}

public static class Input {
	public static bool mouseHeld;
	internal static bool was;
	/// <summary>
	/// The button index is ignored here; Unity tracks each mouse button separately.
	/// </summary>
	public static bool GetMouseButtonDown (int button) => mouseHeld && !was;
	public static bool GetMouseButtonUp (int button) => was && !mouseHeld;
}

public static class Time { public static float timeScale = 1, deltaTime, time; }
public static class Mathf { public const float Rad2Deg = 57.29578f; public static float Atan2 (float y, float x) => MathF.Atan2(y, x); }
public static class Debug { public static void Log (object message) => Console.WriteLine(message); }

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new();
	public static int GetInt (string key) => ints.GetValueOrDefault(key);
	public static void SetInt (string key, int value) => ints[key] = value;
}

public class HideInInspector : Attribute { }

public struct Vector2 (float x, float y) {
	public float x = x, y = y;
	public static Vector2 operator * (Vector2 v, float f) => new(v.x * f, v.y * f);
}

public struct Vector3 (float x, float y, float z) {
	public float x = x, y = y, z = z;
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public void Normalize () { var m = MathF.Sqrt(x * x + y * y + z * z); x /= m; y /= m; z /= m; }
}

public struct Quaternion {
	public float angle; // degrees
	public static Quaternion Euler (float x, float y, float z) => new() { angle = z };
	public static Quaternion Euler (Vector3 euler) => new() { angle = euler.z };
	public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new() { angle = a.angle + (((b.angle - a.angle) % 360 + 540) % 360 - 180) * Math.Clamp(t, 0, 1) };
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localEulerAngles { set => rotation = Quaternion.Euler(value); }
	public void RotateAround (Vector3 point, Vector3 axis, float angle) {
		float r = angle * MathF.PI / 180, x = position.x - point.x, y = position.y - point.y;
		position = new(point.x + x * MathF.Cos(r) - y * MathF.Sin(r), point.y + x * MathF.Sin(r) + y * MathF.Cos(r), position.z);
		rotation.angle += angle;
	}
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public bool freezeRotation;
	public void AddForce (Vector2 force) => velocity = new(velocity.x + force.x * .02f, velocity.y + force.y * .02f); // mass 1, a 0.02 s step
}

public class HingeJoint2D : Component { public Rigidbody2D connectedBody; }
public class Collider2D : Component { }
public class ParticleSystem : Component { }
public class Animator : Behaviour { }
public class TrailRenderer : Behaviour { }
public class SpriteRenderer : Behaviour { public Sprite sprite; }
public class LineRenderer : Behaviour {
	public Vector3[] positions = new Vector3[2];
	public void SetPosition (int index, Vector3 position) => positions[index] = position;
}
public class AudioSource : Behaviour { public void PlayOneShot (AudioClip clip) => Console.WriteLine("sound: " + clip.name); }
public class Sprite : Object { }
public class AudioClip : Object { }
public class PhysicsMaterial2D : Object { }
}

namespace UnityEngine.SceneManagement {
public record struct Scene (string name);
public static class SceneManager {
	static Scene active;
	/// <summary>
	/// Here only the name is recorded; Unity also replaces the current scene's objects.
	/// </summary>
	public static void LoadScene (string sceneName) { active = new(sceneName); System.Console.WriteLine("scene loaded: " + sceneName); }
	public static Scene GetActiveScene () => active;
}
}

namespace UnityEngine.UI { }
