// Stand-in for the game engine (UnityEngine), which is not here and is not rebuilt: a plain
// replacement holding only what the game's scripts and the host's part call. It keeps the scene's
// objects and runs the frame loop (Awake, Start, Update and messages, all by method name); it draws
// and plays nothing, but keeps what the scripts set so that the host can show it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Copies a GameObject with its children and components; references that point inside the
		/// original point to the matching part of the copy.
		/// </summary>
		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).copyTree(null, copies);
			foreach (Object part in copies.Values) {
				Component component = part as Component;
				if (component == null || component is Transform) continue;
				for (Type t = component.GetType(); !isEngineBase(t); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object target = f.GetValue(component) as Object;
						if (target != null && copies.ContainsKey(target)) f.SetValue(component, copies[target]);
					}
				}
			}
			copy.wake();
			return copy;
		}

		internal static bool isEngineBase(Type t) {
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component);
		}

		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				go.transform.parent = null;
				go.remove();
			} else if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		/// <summary>
		/// Only one scene is ever loaded here, so every object already outlives it.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		private bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			scene.Add(this);
		}

		/// <summary>
		/// Set: this object alone. Get: false when this object or one above it is inactive.
		/// </summary>
		public bool active {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set {
				activeSelf = value;
				wake();
			}
		}

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
			wake();
		}

		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			wake();
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T) return (T)component;
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name, private or not, on each component of an active object.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if (!active) return;
			foreach (Component component in components.ToArray()) component.call(methodName, value);
		}

		/// <summary>
		/// Awake, once, for each behaviour of this object and the ones below it that are active.
		/// </summary>
		internal void wake() {
			if (!active) return;
			foreach (Component component in components.ToArray()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.awoken) {
					behaviour.awoken = true;
					behaviour.call("Awake", null);
				}
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.wake();
		}

		internal GameObject copyTree(Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components) {
				if (component is Transform) continue;
				Component part = (Component)Activator.CreateInstance(component.GetType(), true);
				part.gameObject = copy;
				copy.components.Add(part);
				copies[component] = part;
				if (component is Behaviour) ((Behaviour)part).enabled = ((Behaviour)component).enabled;
				for (Type t = component.GetType(); !isEngineBase(t); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(part, f.GetValue(component));
					}
				}
			}
			foreach (Transform child in transform.children) child.gameObject.copyTree(copy.transform, copies);
			return copy;
		}

		internal void remove() {
			scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.remove();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal void call(string methodName, object value) {
			string key = GetType().FullName + "." + methodName;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = GetType(); method == null && t != null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == methodName && m.GetParameters().Length <= 1) method = m;
					}
				}
				methods[key] = method;
			}
			if (method == null) return;
			try {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	/// <summary>
	/// Positions add up from the parents; parents are not rotated or scaled in this stand-in.
	/// </summary>
	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Makes the vector one long, or zero when it is too short to have a direction.
		/// </summary>
		public void Normalize() {
			float length = (float)Math.Sqrt(x * x + y * y);
			if (length > 1e-5f) {
				x /= length;
				y /= length;
			} else {
				x = 0f;
				y = 0f;
			}
		}

		// Equal when they differ by less than the engine's epsilon, as the engine compares them.
		public static bool operator ==(Vector2 a, Vector2 b) {
			float dx = a.x - b.x, dy = a.y - b.y;
			return dx * dx + dy * dy < 1e-10f;
		}

		public static bool operator !=(Vector2 a, Vector2 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector2 && this == (Vector2)other;
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * Math.PI / 360.0;
			float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float s = (float)Math.Sin(half) / length;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// A zero quaternion, as the scripts set to clear a rotation, counts as no rotation.
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			if (a.x == 0f && a.y == 0f && a.z == 0f && a.w == 0f) a = identity;
			if (b.x == 0f && b.y == 0f && b.z == 0f && b.w == 0f) b = identity;
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static int Max(int a, int b) {
			return Math.Max(a, b);
		}
	}

	public static class Debug {
		public static void LogWarning(object message) {
			Console.Error.WriteLine("warning: " + message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("error: " + message);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class Camera : Behaviour {
		public float aspect = 1f;
	}

	/// <summary>
	/// Plays nothing; keeps each clip it was asked to play in played.
	/// </summary>
	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}
	}

	/// <summary>
	/// Reads the Resources folder copied beside the program; a path names a file without its ending.
	/// </summary>
	public static class Resources {
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(files[0]);
			return asset;
		}
	}

	/// <summary>
	/// The engine's own loop, which the host drives: each frame calls Start once on behaviours not yet
	/// started, then Update, on each enabled behaviour of an active object, in the scene's order.
	/// </summary>
	public static class EngineLoop {
		public const float frameSeconds = 1f / 60f;

		public static void RunFrame() {
			foreach (MonoBehaviour behaviour in running()) {
				if (!behaviour.started && behaviour.enabled && behaviour.gameObject.active) {
					behaviour.started = true;
					behaviour.call("Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in running()) {
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.active) behaviour.call("Update", null);
			}
		}

		/// <summary>
		/// Sends a message, such as OnApplicationPause, to every object of the scene.
		/// </summary>
		public static void SendToAll(string methodName, object value) {
			foreach (GameObject go in GameObject.scene.ToArray()) go.SendMessage(methodName, value);
		}

		/// <summary>
		/// Unloads the scene, so that a new one can be built.
		/// </summary>
		public static void Clear() {
			GameObject.scene.Clear();
		}

		private static List<MonoBehaviour> running() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.scene.ToArray()) {
				if (!go.active) continue;
				foreach (Component component in go.components) {
					if (component is MonoBehaviour && ((MonoBehaviour)component).enabled) list.Add((MonoBehaviour)component);
				}
			}
			return list;
		}
	}
}

namespace UnityEngine.iOS {

	public class LocalNotification {
		public DateTime fireDate;
		public string alertBody;
	}

	/// <summary>
	/// Shows nothing; keeps the notifications scheduled until they are cancelled.
	/// </summary>
	public static class NotificationServices {
		private static List<LocalNotification> scheduled = new List<LocalNotification>();

		public static LocalNotification[] scheduledLocalNotifications {
			get { return scheduled.ToArray(); }
		}

		public static void ScheduleLocalNotification(LocalNotification notification) {
			scheduled.Add(notification);
		}

		public static void CancelAllLocalNotifications() {
			scheduled.Clear();
		}
	}
}
