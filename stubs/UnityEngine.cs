// Stand-in of the Unity engine (4.x API), not a rebuild of it: only the members that the game's
// scripts call, plus Engine, the host's side that the engine player would be (scenes by index,
// the frame loop, keys held, OnGUI clicks, and what the player prints).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum WrapMode { Default, Once }
	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	/// <summary>The host: scenes built by index, a 50 frames a second loop, input and output.</summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static List<string> Events = new List<string>(), Gui = new List<string>();
		public static Action<string> Print = s => { };
		public static string GuiClick;
		public static bool QuitAsked;
		public static int Loads;
		internal static int? PendingLoad;
		internal static List<Invocation> Invokes = new List<Invocation>();
		internal static List<KeyValuePair<float, Object>> Doomed = new List<KeyValuePair<float, Object>>();

		internal class Invocation { public MonoBehaviour Target; public string Method; public float Due, Rate; }

		public static void Event(string line) { Events.Add(line); Print(line); }

		/// <summary>Clears the engine's state, PlayerPrefs and time included, as a fresh start.</summary>
		public static void Reset()
		{
			Objects.Clear(); Keys.Clear(); Events.Clear(); Invokes.Clear(); Doomed.Clear();
			PlayerPrefs.Values.Clear();
			Time.timeScale = 1; Time.time = Time.realtimeSinceStartup = 0;
			PendingLoad = null; GuiClick = null; QuitAsked = false;
		}

		public static void Load(int scene)
		{
			Objects.Clear(); Invokes.Clear(); Doomed.Clear();
			Loads++;
			Event("LoadLevel " + scene);
			Scenes[scene]();
		}

		public static GameObject Find(string name)
		{
			return Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>The components of type T on active objects.</summary>
		internal static List<T> Live<T>()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		/// <summary>One frame: Start, FixedUpdate and physics, Update, Invoke, OnGUI, Destroy, level load.</summary>
		public static void Step()
		{
			// In this stub every frame lasts exactly 0.02 s, scaled by timeScale, unlike Unity,
			// where deltaTime is measured from the real frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			if (Time.timeScale > 0)
			{
				// In this stub FixedUpdate runs exactly once a frame while timeScale is above 0,
				// unlike Unity, which runs it on a fixed step of its own, zero or more times a
				// frame.
				foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "FixedUpdate");
				// Bodies here move only by their velocity: there is no gravity even with
				// useGravity set, and no collisions, unlike Unity's physics.
				foreach (Rigidbody r in Live<Rigidbody>())
					if (!r.isKinematic) r.transform.position += r.velocity * Time.deltaTime;
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (!b.destroyed) Call(b, "Update");
			foreach (Invocation i in Invokes.Where(i => i.Due <= Time.time).ToList())
			{
				if (!Invokes.Contains(i)) continue;
				if (i.Rate > 0) i.Due += i.Rate; else Invokes.Remove(i);
				Call(i.Target, i.Method);
			}
			Gui.Clear();
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "OnGUI");
			GuiClick = null;
			foreach (var d in Doomed.Where(d => d.Key <= Time.time).ToList())
			{
				Doomed.Remove(d);
				d.Value.destroyed = true;
				if (d.Value is GameObject g) Objects.Remove(g);
				else if (d.Value is Component c) c.gameObject.components.Remove(c);
				Invokes.RemoveAll(i => i.Target.destroyed || i.Target.gameObject.destroyed);
			}
			if (PendingLoad is int scene)
			{
				PendingLoad = null;
				Load(scene);
			}
		}

		/// <summary>Runs a script's method by name, as Unity does; what it throws is logged.</summary>
		internal static bool Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= args.Length);
			if (m == null) return false;
			try { m.Invoke(b, args.Take(m.GetParameters().Length).ToArray()); }
			catch (TargetInvocationException e) { Event(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message); }
			return true;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// This stub overloads only the bool conversion, not ==, so a destroyed object still
		/// compares unequal to null, unlike Unity.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// This stub makes a shallow copy of the object's own components only and clones no
		/// children, unlike Unity, which copies the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject clone = new GameObject(from.name + "(Clone)") { tag = from.tag };
			clone.SetActive(from.activeSelf);
			foreach (Component c in from.components)
			{
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour b) b.started = false;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.Doomed.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// This stub includes inactive children, unlike Unity, whose default call leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == className && t.IsSubclassOf(typeof(Component))));
		}
		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Event("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that is not defined gives null or an empty array in this stub, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Invokes.Add(new Engine.Invocation { Target = this, Method = methodName, Due = Time.time + time, Rate = repeatRate });
		}
		public void CancelInvoke(string methodName)
		{
			Engine.Invokes.RemoveAll(i => i.Target == this && i.Method == methodName);
		}
	}

	/// <summary>Position and rotation in the world, kept relative to the parent.</summary>
	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>Turns +z to face forward, with no roll: a turn about y, then a tilt about x.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = (float)Math.Atan2(forward.x, forward.z) / 2;
			float pitch = (float)-Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion(0, (float)Math.Sin(yaw), 0, (float)Math.Cos(yaw)) * new Quaternion((float)Math.Sin(pitch), 0, 0, (float)Math.Cos(pitch));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> Values = new Dictionary<string, object>();
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
	}

	public class AsyncOperation { }

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.PendingLoad = index; }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
		public static void Quit() { Engine.QuitAsked = true; Engine.Event("Application.Quit"); }
		public static void OpenURL(string url) { Engine.Event("OpenURL " + url); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Event("" + message); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState { public WrapMode wrapMode; }

	public class Animation : Component
	{
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public void Play(string animation) { playing = animation; }
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider { public float radius = 0.5f; }

	public struct RaycastHit { public Collider collider; public float distance; }

	public static class Physics
	{
		/// <summary>The nearest active sphere collider that the ray from origin along direction meets.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			// This stub sees only sphere colliders and has no distance limit or layer mask, unlike
			// Unity's Raycast, which tests every collider type.
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (SphereCollider s in Engine.Live<SphereCollider>())
			{
				Vector3 toCentre = s.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float miss = Vector3.Dot(toCentre, toCentre) - along * along;
				if (miss > s.radius * s.radius) continue;
				float distance = along - (float)Math.Sqrt(s.radius * s.radius - miss);
				if (distance >= 0 && distance < hitInfo.distance) hitInfo = new RaycastHit { collider = s, distance = distance };
			}
			return hitInfo.collider != null;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.Gui.Add(text); }
		/// <summary>
		/// This stub returns true when the host's GuiClick equals the text, not on a mouse click as
		/// in Unity.
		/// </summary>
		public static bool Button(string text)
		{
			Engine.Gui.Add("[" + text + "]");
			return text == Engine.GuiClick;
		}
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
