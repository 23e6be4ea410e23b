// Stand-in for the Unity 4 engine's object model and frame loop: not Unity, only the members that
// src/ calls, with Unity's order of messages. Host, at the end, is the engine's own side that the
// example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object is == null and false, as in Unity.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Only a GameObject can be copied here, and passing a component fails the cast; Unity
		/// instead clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone((GameObject)original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object target) { Host.Root(target is Component ? ((Component)target).gameObject : (GameObject)target).keep = true; }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		/// <summary>
		/// Searches components only, so asking for GameObject finds nothing, unlike Unity, which
		/// returns active game objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Host.Live<Component>().Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			found.CopyTo(typed, 0);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, template, keep;
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();

		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
			foreach (Type type in components) AddComponent(type);
		}

		public Component AddComponent(Type type) {
			Component added = (Component)Activator.CreateInstance(type);
			added.gameObject = this;
			components.Add(added);
			if (Host.Awake(this) && added is MonoBehaviour) Host.Wake((MonoBehaviour)added);
			return added;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			// No OnDisable is sent when an object goes inactive, while Unity sends it; only
			// turning an object on wakes behaviours.
			active = value;
			if (!was && activeInHierarchy && Host.Awake(this)) Host.WakeTree(this);
		}

		/// <summary>
		/// A name that no behaviour has is silently ignored, whereas Unity's default logs an error
		/// for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) Host.Call(behaviour, methodName, value);
		}
		public void SendMessageUpwards(string methodName, object value = null) {
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
		}
		/// <summary>
		/// Matches the whole name only; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(g => g.name == name && Host.InScene(g) && g.activeInHierarchy);
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName, object value = null) { gameObject.SendMessageUpwards(methodName, value); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends neither OnEnable nor OnDisable, which Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, name = methodName, time = Time.time + time }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => p.owner == this && p.name == methodName); }
	}

	/// <summary>World position = parent's world position + parent's world scale × local position;
	/// rotation is kept but never applied.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 d = value - parent.position, s = parent.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
		public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
	}

	/// <summary>The engine's own side, not Unity's API: levels, frames, input and the log.</summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int pendingLevel = -1;
		static bool loading;
		static int frame;

		/// <summary>Every line that Debug logs.</summary>
		public static event Action<string> Logged;

		internal class Pending { public MonoBehaviour owner; public string name; public float time; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float until; public int frame; }

		public static void RegisterLevel(int index, Action build) { levels[index] = build; }

		/// <summary>Starts afresh at a level: every object, kept ones too, is destroyed and the clock reset.</summary>
		public static void Play(int level) {
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
			destroys.Clear(); invokes.Clear(); routines.Clear();
			Time.time = 0; Time.timeScale = 1; AudioListener.volume = 1;
			Load(level);
		}

		/// <summary>Runs frames of FrameTime each for that many seconds (frames run while paused too).</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		/// <summary>Holds a key (down and up) or, with none, mouse button 0, for one frame.</summary>
		public static void Press(KeyCode? key = null) {
			if (key == null) Input.mouse = true; else Input.keys.Add(key.Value);
			Frame();
			Input.mouse = false;
			Input.keys.Clear();
		}

		/// <summary>A template that stays out of the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name, params Type[] components) {
			GameObject prefab = new GameObject(name);
			prefab.template = true;
			foreach (Type type in components) prefab.AddComponent(type);
			return prefab;
		}

		internal static void Log(string line) {
			Console.WriteLine(line);
			if (Logged != null) Logged(line);
		}

		static void Frame() {
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				PhysicsWorld.Step(Time.deltaTime);
			}
			Each("Update");
			Resume(false);
			foreach (Pending due in invokes.Where(p => p.time <= Time.time).ToArray()) {
				invokes.Remove(due);
				if (due.owner) Call(due.owner, due.name);
			}
			Each("LateUpdate");
			Resume(true);
			foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.time).ToArray()) {
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started))
				if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		static void Load(int level) {
			pendingLevel = -1;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(g);
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			int first = objects.Count;
			loading = true;
			try { levels[level](); } finally { loading = false; }
			foreach (GameObject g in objects.Skip(first).ToArray())
				if (InScene(g) && g.activeInHierarchy)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
		}

		internal static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }
		internal static bool InScene(GameObject g) { return g && !Root(g).template; }
		internal static bool Awake(GameObject g) { return !loading && InScene(g) && g.activeInHierarchy; }

		internal static List<T> Live<T>() where T : Component {
			return objects.Where(g => InScene(g) && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		internal static void Wake(MonoBehaviour b) {
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b && b.enabled) Call(b, "OnEnable");
		}

		internal static void WakeTree(GameObject g) {
			foreach (GameObject child in g.Tree().Where(c => c.activeInHierarchy).ToArray())
				foreach (MonoBehaviour b in child.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
		}

		/// <summary>Calls a message by name, public or private, declared on the class or a base class.</summary>
		internal static void Call(MonoBehaviour target, string name, object arg = null) {
			MethodInfo method;
			string key = target.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, copies);
			// References inside the copied hierarchy point at the copies, as in Unity.
			foreach (Component c in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(c) as Object, mapped;
						if (!ReferenceEquals(value, null) && copies.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
					}
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			if (Awake(copy)) WakeTree(copy);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			// The copy keeps the source's name, whereas Unity appends (Clone).
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			g.active = source.active;
			copies[source] = g;
			copies[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			g.transform.rotation = source.transform.rotation;
			if (parent != null) { g.transform.parentTransform = parent; parent.children.Add(g.transform); }
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component n = (Component)c.Copy();
				n.gameObject = g;
				if (n is MonoBehaviour) ((MonoBehaviour)n).awoken = ((MonoBehaviour)n).started = false;
				g.components.Add(n);
				copies[c] = n;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, copies);
			return g;
		}

		static void DestroyNow(Object o) {
			if (!o) return;
			Component c = o as Component;
			if (c != null && !(c is Transform)) {
				Kill(c);
				c.gameObject.components.Remove(c);
				return;
			}
			// Destroying a Transform here destroys its whole object; Unity refuses to destroy a
			// Transform.
			GameObject g = c != null ? c.gameObject : (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component part in g.components) Kill(part);
			g.destroyed = true;
			objects.Remove(g);
			if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
		}

		static void Kill(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			// Only OnDestroy is sent; Unity sends OnDisable before it to enabled behaviours on
			// active objects.
			if (b != null && b.awoken) Call(b, "OnDestroy");
			c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r) {
			r.frame = frame;
			bool more = false;
			try { more = r.body.MoveNext(); } catch (Exception e) { Debug.LogError(e); }
			if (!more) { routines.Remove(r); return; }
			r.wait = r.body.Current;
			// Any other yielded value, a Coroutine included, resumes next frame; Unity waits for a
			// yielded coroutine to finish.
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
		}

		// null and a WWW (downloaded at once) resume next frame; WaitForSeconds after that much game
		// time; WaitForEndOfFrame at the frame's end. Those of destroyed or inactive objects stop.
		static void Resume(bool endOfFrame) {
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if ((r.wait is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && r.frame == frame)) continue;
				if (r.wait is WaitForSeconds && Time.time < r.until) continue;
				Step(r);
			}
		}
	}
}
