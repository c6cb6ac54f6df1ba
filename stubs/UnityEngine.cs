// Stand-in for the Unity engine's core: objects, components, messages, frames, coroutines, Invoke,
// scenes and triggers. A plain host that lets the game's scripts run outside Unity; no rendering.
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
		public virtual string name { get; set; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object other) { return other == null ? Dead(this) : other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj)
		{
			// Destruction happens at once here, unlike Unity, which finishes it after the current
			// frame's updates; no OnDisable or OnDestroy message is sent either.
			if (obj is GameObject go)
				Host.Destroy(go);
			else if (obj is Component c && !c.destroyed) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component).gameObject;
			go.persistent = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			Host.suspend++;
			var copy = Clone(source, null, map);
			Host.suspend--;
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// References inside the copied hierarchy point at the copies, as the engine does.
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(c, Remap(f.GetValue(c), map));
			if (copy.activeInHierarchy)
				Host.Activated(copy, true);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Where(c => !(c is Transform))) {
				var n = copy.AddComponent(c.GetType());
				// Only public fields are copied, unlike Unity, which also copies private fields
				// marked SerializeField and skips those marked NonSerialized.
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(n, f.GetValue(c));
				if (c is Behaviour b)
					((Behaviour)n).enabled = b.enabled;
				map[c] = n;
			}
			foreach (Transform child in source.transform)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a) {
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.live.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool persistent;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Only a Transform or RectTransform is added; other listed component types are
			// ignored, unlike Unity, which adds each of them.
			AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			Host.live.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Host.Activated(this, !was);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			// Inactive children are searched too, unlike Unity's default, which skips inactive
			// objects.
			foreach (Transform child in transform)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Components are made as the engine makes them, whatever the constructor's access.
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && Host.suspend == 0 && activeInHierarchy)
				Host.Wake(b);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag simply finds nothing here, unlike Unity, which throws for a tag not
			// defined in the project.
			return Host.live.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public void SendMessage(string methodName)
		{
			// A message nobody handles passes silently, unlike Unity's default, which logs an
			// error when no receiver is found.
			if (activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour>().ToList())
					Host.Send(b, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				// Turning a behaviour off sends no OnDisable here, unlike Unity.
				if (value && awoken && gameObject.activeInHierarchy)
					Host.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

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

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public void SetParent(Transform value, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
			if (was != gameObject.activeInHierarchy)
				Host.Activated(gameObject, !was);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = (float)Math.Atan2(d.x, d.z), pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler(pitch * 57.29578f, yaw * 57.29578f, 0);
		}
	}

	public class RectTransform : Transform { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float until;
		internal int frame;
		internal bool done;
	}

	/// <summary>
	/// The host's side, called by the start: scenes by build index, frames of a fixed step, triggers.
	/// </summary>
	public static class Host
	{
		public static float step = 0.02f;
		public static bool quit;
		public static string sceneName = "";
		internal static List<GameObject> live = new List<GameObject>();
		internal static int suspend, frame, pending = -1;
		internal static AsyncOperation loading;
		internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static KeyCode key;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Collider trigger, Collider other)> contacts = new List<(Collider, Collider)>();
		static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return live; } }

		public static void AddScene(int index, string name, Action build) { scenes[index] = (name, build); }

		/// <summary>Starts the engine afresh on the given scene.</summary>
		public static void Start(int index)
		{
			foreach (var go in live.ToList())
				Destroy(go);
			invokes.Clear();
			coroutines.Clear();
			contacts.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
			pending = -1;
			loading = null;
			Load(index);
		}

		static void Load(int index)
		{
			foreach (var go in live.Where(o => o.transform.parent == null && !o.persistent).ToList())
				Destroy(go);
			int first = live.Count;
			sceneName = scenes[index].name;
			suspend++;
			scenes[index].build();
			suspend--;
			foreach (var go in live.Skip(first).Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
				Activated(go, true);
		}

		/// <summary>Runs one frame of the fixed step, with the given key down in it.</summary>
		public static void Step(KeyCode keyDown = KeyCode.None)
		{
			frame++;
			key = keyDown;
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			if (loading != null && (loading.wait -= step) <= 0 && loading.allowSceneActivation) {
				loading.isDone = true;
				pending = loading.scene;
				loading = null;
			}
			if (pending >= 0) {
				int scene = pending;
				pending = -1;
				Load(scene);
			}
			foreach (var b in Behaviours().Where(b => !b.started)) {
				if (b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start");
				}
			}
			// Physics stands still while the game is paused.
			if (Time.timeScale > 0)
				foreach (var (trigger, other) in contacts.ToList())
					if (Touching(trigger, other)) {
						Message(trigger, "OnTriggerStay", other);
						Message(other, "OnTriggerStay", trigger);
					}
			Each("Update");
			foreach (var i in invokes.Where(i => Time.time >= i.at).ToList()) {
				invokes.Remove(i);
				if (!i.owner.destroyed)
					Send(i.owner, i.method);
			}
			foreach (var c in coroutines.ToList()) {
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.frame < frame && Time.time >= c.until)
					Advance(c);
			}
			Each("LateUpdate");
			key = KeyCode.None;
		}

		static List<Behaviour> Behaviours()
		{
			return live.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
		}

		static void Each(string message)
		{
			foreach (var b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Send(b, message);
		}

		/// <summary>The named collider enters the trigger: both objects hear of it.</summary>
		public static void Enter(Collider trigger, Collider other)
		{
			contacts.Add((trigger, other));
			Message(trigger, "OnTriggerEnter", other);
			Message(other, "OnTriggerEnter", trigger);
		}

		public static void Exit(Collider trigger, Collider other)
		{
			if (!contacts.Remove((trigger, other)) || !Touching(trigger, other))
				return;
			Message(trigger, "OnTriggerExit", other);
			Message(other, "OnTriggerExit", trigger);
		}

		static bool Touching(Collider trigger, Collider other)
		{
			bool on = trigger && other && trigger.enabled && other.enabled && trigger.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy;
			if (!on)
				contacts.Remove((trigger, other));
			return on;
		}

		static void Message(Collider to, string message, Collider other)
		{
			foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (to.gameObject.activeInHierarchy)
					Send(b, message, other);
		}

		internal static void Send(Behaviour b, string message, object arg = null)
		{
			int count = arg == null ? 0 : 1;
			var key = (b.GetType(), message, count);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == count);
			try {
				// A message method written as an iterator, such as IEnumerator Start, never runs
				// its body here, unlike Unity, which starts it as a coroutine.
				m?.Invoke(b, arg == null ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				// As the engine does, a script's exception is logged and the frame goes on.
				Debug.Log(e.InnerException);
			}
		}

		internal static void Activated(GameObject root, bool on)
		{
			var tree = new List<GameObject>();
			Collect(root, tree);
			foreach (var b in tree.SelectMany(o => o.components).OfType<Behaviour>().ToList()) {
				// Deactivation sends no OnDisable to the behaviours, unlike Unity; it only drops
				// their coroutines.
				if (on && suspend == 0)
					Wake(b);
				else if (!on && b.awoken)
					coroutines.RemoveAll(c => c.owner == b);
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform)
				if (child.gameObject.active)
					Collect(child.gameObject, tree);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy || b.destroyed)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy)
				Send(b, "OnEnable");
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform)
				Destroy(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components)
				c.destroyed = true;
			live.Remove(go);
			if (go.transform.parent != null && !go.transform.parent.destroyed)
				go.transform.SetParent(null, false);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				c.done = true;
			}
			if (c.done)
				return;
			object y = c.routine.Current;
			c.frame = frame;
			// Only WaitForSeconds delays a coroutine; a yielded Coroutine or AsyncOperation
			// resumes it on the next frame, unlike Unity, which waits until that finishes.
			c.until = y is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}
}
