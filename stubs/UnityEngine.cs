// Stand-in for the Unity engine (UnityEngine.dll): not a rebuild of Unity, only a plain host that
// lets the game's scripts run: objects and components, Unity's null, the lifecycle (Awake, Start,
// Update, LateUpdate, Invoke, SendMessage), Instantiate, scenes, time, input and a raycast.
// EngineHost at the end is the stand-in's own class for the example and the tests, not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj)
		{
			// This stub marks the root of the object's hierarchy as kept even when the object is a
			// child, unlike Unity, where DontDestroyOnLoad works only on root objects.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) found.Add((T)(Object)c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep, asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}
		void Attach(Component c) { c.go = this; components.Add(c); }

		internal bool IsAsset { get { return transform.root.gameObject.asset; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// SetActive never sends OnEnable or OnDisable in this stub, unlike Unity; activating only
		/// runs Awake on behaviours that have not yet woken.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.Enter(transform.GetComponentsInChildren<MonoBehaviour>(true));
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour)
			{
				Engine.behaviours.Add((MonoBehaviour)c);
				Engine.Enter(new[] { (MonoBehaviour)c });
			}
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)c);
			return list.ToArray();
		}
		/// <summary>
		/// A GameObject with no Renderer gets one added here, unlike Unity's renderer property,
		/// which gives null.
		/// </summary>
		public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public void SendMessage(string method) { Engine.Send(this, method); }

		/// <summary>
		/// The name is compared whole in this stub, unlike Unity, which treats a name containing
		/// '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.Objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return transform.GetComponentsInChildren<T>(); }
		public void SendMessage(string method) { go.SendMessage(method); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool engineAwoken, engineStarted;

		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = method, due = Time.time + time }); }
		public bool IsInvoking(string method) { return Engine.invokes.Exists(c => c.target == this && c.method == method); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Vector3 position
		{
			// A parent's rotation and scale are ignored, so the world position is the parent's
			// position plus localPosition, unlike Unity, which applies the parent's full
			// transform.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		// Rotation and scale are kept as they are set; they do not compose with the parent's.
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.go.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public new T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform c in children) c.Collect(list, includeInactive);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This stub's bounds are centred on the position and sized by localScale alone, unlike
		/// Unity, which measures the rendered geometry in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// This stub tests only x and y against size times the object's own localScale, with no
		/// center offset, rotation or parent scale, unlike Unity's 3D box collider.
		/// </summary>
		internal override bool Contains(Vector2 p)
		{
			Vector3 c = transform.position, s = Vector3.Scale(size, transform.localScale);
			return Mathf.Abs(p.x - c.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(p.y - c.y) <= Mathf.Abs(s.y) / 2;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 3.2f;
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				// With no camera tagged MainCamera, this stub returns the first active camera,
				// whereas Unity returns null.
				return first;
			}
		}
		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }
		// Turned 180 degrees about y, the camera looks toward -z and sees world x mirrored.
		bool Turned { get { return Mathf.Abs(transform.eulerAngles.y - 180) < 90; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Every camera is projected orthographically and only a half turn about y is honoured,
			// unlike Unity, which uses the camera's projection and full rotation. At size 3.2 and
			// height 640 there are 640 / 6.4 = 100 pixels per unit, so screen x 580 is 1 unit
			// right of the camera.
			float dx = (p.x - Screen.width / 2f) / PixelsPerUnit, dy = (p.y - Screen.height / 2f) / PixelsPerUnit;
			Vector3 c = transform.position;
			return new Vector3(c.x + (Turned ? -dx : dx), c.y + dy, c.z + (Turned ? -p.z : p.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			float dx = (w.x - c.x) * (Turned ? -1 : 1);
			return new Vector3(Screen.width / 2f + dx * PixelsPerUnit, Screen.height / 2f + (w.y - c.y) * PixelsPerUnit, Mathf.Abs(w.z - c.z));
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			return new Ray(w, Turned ? Vector3.back : Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the front-most active collider under the ray's point, as the ray looks along z.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = 0;
			foreach (GameObject go in EngineHost.Objects)
			{
				if (!go.activeInHierarchy) continue;
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled || !c.Contains(ray.origin)) continue;
				float depth = go.transform.position.z * -ray.direction.z;
				if (hit.collider == null || depth > best)
				{
					best = depth;
					hit.collider = c;
					hit.transform = go.transform;
				}
			}
			return hit.collider != null;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute, loop;
		float playingUntil = -1;
		/// <summary>
		/// A non-looping sound counts as playing for a fixed 1 second of real time, unlike Unity,
		/// where playing lasts for the clip's length.
		/// </summary>
		public void Play() { playingUntil = loop ? float.MaxValue : Time.realtimeSinceStartup + 1f; }
		public void Stop() { playingUntil = -1; }
		public bool isPlaying { get { return Time.realtimeSinceStartup < playingUntil; } }
	}

	public class ParticleSystem : Component
	{
		float aliveUntil = -1;
		/// <summary>
		/// Particles stay alive for a fixed 0.5 seconds of game time, unlike Unity, where it
		/// depends on the system's duration and lifetimes.
		/// </summary>
		public void Play() { aliveUntil = Time.time + 0.5f; }
		public void Stop() { aliveUntil = -1; }
		public bool IsAlive() { return Time.time < aliveUntil; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 960 by 640, unlike Unity, which reports the real display.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { Engine.pendingLevel = Engine.SceneIndex(name); }
		/// <summary>
		/// The URL is only recorded in EngineHost.OpenedUrls, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
		/// <summary>
		/// Quitting only sets EngineHost.QuitRequested, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Home, Menu }

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static KeyCode keyHeld;
		internal static bool mouseDown, mouseUp;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static bool GetKey(KeyCode key) { return key != KeyCode.None && keyHeld == key; }
		/// <summary>
		/// This stub reports true on every frame the key is held, unlike Unity, which reports only
		/// the frame it was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	// The engine's own bookkeeping.
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int pendingLevel = -1;
		internal static bool building;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static int SceneIndex(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) throw new ArgumentException("Level '" + name + "' is not in the scene list");
			return i;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == 0) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void Send(GameObject go, string method)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) Call(c, method);
		}

		// A component enters the scene: null arrays, lists and strings are made empty, then Awake.
		internal static void Enter(IEnumerable<MonoBehaviour> list)
		{
			if (building) return;
			foreach (MonoBehaviour b in list)
			{
				if (b.engineAwoken || b.destroyed || b.go.IsAsset || !b.go.activeInHierarchy) continue;
				b.engineAwoken = true;
				foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.GetValue(b) != null || f.IsInitOnly) continue;
					if (f.FieldType == typeof(string)) f.SetValue(b, "");
					else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(b, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(b, Activator.CreateInstance(f.FieldType));
				}
				Call(b, "Awake");
			}
		}

		internal static Object Copy(Object original, KeyValuePair<Vector3, Quaternion>? place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = Clone(source, map);
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			if (place.HasValue) { copy.transform.position = place.Value.Key; copy.transform.rotation = place.Value.Value; }
			List<MonoBehaviour> added = new List<MonoBehaviour>();
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Only public fields that are not [NonSerialized] and not readonly are copied.
				// Private [SerializeField] fields keep their defaults, whereas Unity's Instantiate
				// copies them.
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (!f.IsNotSerialized && !f.IsInitOnly)
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				if (pair.Value is MonoBehaviour) added.Add((MonoBehaviour)pair.Value);
			}
			added.Sort((a, b) => behaviours.IndexOf(a).CompareTo(behaviours.IndexOf(b)));
			Enter(added);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				if (child.go.destroyed) continue;
				GameObject childCopy = Clone(child.go, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			IList l = value as IList;
			if (l != null && value.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in l) n.Add(Remap(item, map));
				return n;
			}
			return value;
		}

		internal static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform c in go.transform.children.ToArray()) Kill(c.go);
			// Destroyed objects get no OnDestroy or OnDisable message in this stub, unlike Unity.
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parent != null && !go.transform.parent.go.destroyed) go.transform.parent.children.Remove(go.transform);
		}

		internal static void Purge()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(c => c.target.destroyed);
		}

		internal static bool PendingDestroy(GameObject go)
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue)
				if (d.Value <= Time.time && (d.Key == go || (d.Key is GameObject && go.transform.root == ((GameObject)d.Key).transform))) return true;
			return false;
		}

		internal static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.engineAwoken && b.go.activeInHierarchy; }

		internal static void Frame(Action beforeUpdate)
		{
			// Time, including realtimeSinceStartup, advances by the fixed FrameTime of 0.02
			// seconds each frame, unlike Unity, which uses the real elapsed time.
			float dt = EngineHost.FrameTime;
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour b in list)
				if (Live(b) && !b.engineStarted && !PendingDestroy(b.go)) { b.engineStarted = true; Call(b, "Start"); }
			if (beforeUpdate != null) beforeUpdate();
			foreach (MonoBehaviour b in list)
				if (Live(b) && b.engineStarted) Call(b, "Update");
			foreach (Invocation c in invokes.ToArray())
			{
				if (c.due > Time.time || !invokes.Contains(c)) continue;
				invokes.Remove(c);
				if (!c.target.destroyed) Call(c.target, c.method);
			}
			foreach (MonoBehaviour b in list)
				if (Live(b) && b.engineStarted) Call(b, "LateUpdate");
			EndOfFrame();
		}

		internal static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				if (d.Key is GameObject) Kill((GameObject)d.Key);
				else if (d.Key is Component && !(d.Key is Transform))
				{
					Component c = (Component)d.Key;
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
			Purge();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				EngineHost.LoadLevelNow(level);
			}
		}
	}

	/// <summary>
	/// Not Unity API: the stand-in's handle for the host (the example) and the tests.
	/// </summary>
	public static class EngineHost
	{
		public const float FrameTime = 0.02f;
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static string PersistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "match3");
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static int Seed { set { Random.seed = value; } }

		public static IEnumerable<GameObject> Objects
		{
			get { foreach (GameObject go in Engine.objects.ToArray()) if (!go.destroyed && !go.IsAsset) yield return go; }
		}

		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) Engine.Kill(go);
			Engine.Purge();
			Engine.invokes.Clear();
			Engine.destroyQueue.Clear();
			Engine.scenes.Clear();
			Engine.pendingLevel = -1;
			Time.timeScale = 1;
			Time.time = Time.realtimeSinceStartup = 0;
			Input.touchList = new Touch[0];
			Input.keyHeld = KeyCode.None;
			Input.mouseDown = Input.mouseUp = false;
			Platform = RuntimePlatform.WindowsPlayer;
			OpenedUrls.Clear();
			QuitRequested = false;
		}

		public static void AddScene(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadLevelNow(string name) { LoadLevelNow(Engine.SceneIndex(name)); }
		public static void LoadLevelNow(int index)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.keep && !go.IsAsset && go.transform.parent == null) Engine.Kill(go);
			Engine.destroyQueue.RemoveAll(d => !d.Key);
			Engine.Purge();
			Application.loadedLevel = index;
			Application.loadedLevelName = Engine.scenes[index].Key;
			int first = Engine.behaviours.Count;
			Engine.building = true;
			try { Engine.scenes[index].Value(); }
			finally { Engine.building = false; }
			Engine.Enter(Engine.behaviours.GetRange(first, Engine.behaviours.Count - first));
		}

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void Step() { Engine.Frame(null); }
		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Step();
		}

		public static Vector2 ToScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

		public static void Click(GameObject go)
		{
			Input.mousePosition = ToScreen(go.transform.position);
			Mouse(go, "OnMouseDown", true, false);
			Mouse(go, "OnMouseUp", false, true);
		}

		static void Mouse(GameObject target, string message, bool down, bool up)
		{
			Input.mouseDown = down;
			Input.mouseUp = up;
			Engine.Frame(() => { if (target) Engine.Send(target, message); });
			Input.mouseDown = Input.mouseUp = false;
		}

		public static void Drag(Vector2 from, Vector2 to)
		{
			const int steps = 6;
			Input.mousePosition = from;
			RaycastHit hit;
			GameObject pressed = Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(from), out hit) ? hit.transform.gameObject : null;
			Mouse(pressed, "OnMouseDown", true, false);
			for (int i = 1; i <= steps; i++)
			{
				Input.mousePosition = from + (to - from) * ((float)i / steps);
				Engine.Frame(() => { if (pressed) Engine.Send(pressed, "OnMouseDrag"); });
			}
			Mouse(pressed, "OnMouseUp", false, true);
		}

		public static void Touch(Vector2 position)
		{
			Input.touchList = new[] { new Touch { position = position, phase = TouchPhase.Began } };
			Step();
			Input.touchList = new[] { new Touch { position = position, phase = TouchPhase.Ended } };
			Step();
			Input.touchList = new Touch[0];
		}

		public static void Key(KeyCode key)
		{
			Input.keyHeld = key;
			Step();
			Input.keyHeld = KeyCode.None;
		}
	}
}
