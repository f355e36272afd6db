// The stand-in's own host side (not Unity API): scene builders, assets and Resources entries,
// the frame loop, messages, coroutines, Instantiate and Destroy. host/ and the tests play Unity's
// part through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// Scene builders by build index; Application.LoadLevel(n) runs Scenes[n] (none: an empty scene).
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int building, buildingAsset;
		static List<GameObject> fresh = new List<GameObject>();
		internal static int pendingLevel = -1;
		internal static double time, physicsTime;
		internal static int frameCount;

		public static bool Quit { get; internal set; }

		// Where PlayerPrefs are kept.
		public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Open(value); } }

		// Builds a prefab: its objects are assets and get no messages.
		public static T Asset<T>(Func<T> build) {
			buildingAsset++;
			try {
				return build();
			} finally {
				buildingAsset--;
			}
		}

		public static void Register(string path, Object asset) {
			resources[path] = asset;
		}

		// Loads a scene at once (the start's first scene); the game's own loads wait for the frame's end.
		public static void Load(int level) {
			pendingLevel = -1;
			foreach (GameObject go in objects.ToList()) {
				if (!go.asset && !go.kept && go.transform.parent == null) {
					Kill(go);
				}
			}
			Build(() => {
				Action builder;
				if (Scenes.TryGetValue(level, out builder)) {
					builder();
				}
			});
			Application.loadedLevel = level;
			Debug.Log("Scene " + level + " loaded");
			WakeFresh();
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) {
				if (b.awoken && IsLive(b)) {
					Send(b, "OnLevelWasLoaded", level);
				}
			}
		}

		public static void Frame(float seconds = 1f / 60) {
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			Time.time = (float)time;
			while (physicsTime + Time.fixedDeltaTime <= time + 1e-6) {
				physicsTime += Time.fixedDeltaTime;
				Physics2D.Step(Time.fixedDeltaTime);
			}
			List<Behaviour> behaviours = components.OfType<Behaviour>().ToList();
			foreach (Behaviour b in behaviours) {
				if (b.awoken && !b.started && b.enabled && IsLive(b)) {
					b.started = true;
					Send(b, "Start");
				}
			}
			// Only Start and Update are sent here. Unity also sends FixedUpdate with each physics
			// step and LateUpdate after Update, and no behaviour gets either in this stub.
			foreach (Behaviour b in behaviours) {
				if (b.started && b.enabled && IsLive(b)) {
					Send(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (!c.done && Due(c)) {
					Resume(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			iTween.Tick(Time.deltaTime);
			foreach (Animation a in components.OfType<Animation>().ToList()) {
				if (IsLive(a)) {
					a.Tick(Time.deltaTime);
				}
			}
			foreach (KeyValuePair<Object, double> d in destroys.ToList()) {
				if (d.Value <= time + 1e-6) {
					destroys.Remove(d);
					if (d.Key is GameObject go) {
						Kill(go);
					} else if (d.Key is Component c) {
						Kill(c);
					}
				}
			}
			if (pendingLevel >= 0) {
				Load(pendingLevel);
			}
		}

		// Runs frames for the given seconds (at their own length, whatever the time scale); with
		// untilQuit it ends early once the game quit. Returns whether the game quit.
		public static bool Run(float seconds, bool untilQuit = false, float frame = 1f / 60) {
			for (float t = 0; t < seconds - 1e-4f; t += frame) {
				if (untilQuit && Quit) {
					break;
				}
				Frame(frame);
			}
			return Quit;
		}

		public static void Reset() {
			foreach (GameObject go in objects.ToList()) {
				Kill(go);
			}
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroys.Clear();
			resources.Clear();
			Scenes.Clear();
			fresh.Clear();
			building = buildingAsset = 0;
			pendingLevel = -1;
			time = physicsTime = 0;
			frameCount = 0;
			Quit = false;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Application.Reset();
			Random.rng = new System.Random(1);
			Physics2D.Reset();
			iTween.Reset();
			Plugins.Reset();
		}

		internal static IEnumerable<GameObject> Live() {
			return objects.Where(go => !go.asset && go.activeInHierarchy).ToList();
		}

		internal static bool IsLive(Component c) {
			return !c.destroyed && !c.go.asset && c.go.activeInHierarchy;
		}

		static void Build(Action build) {
			building++;
			try {
				build();
			} finally {
				building--;
			}
		}

		static void WakeFresh() {
			List<GameObject> made = fresh;
			fresh = new List<GameObject>();
			foreach (GameObject go in made) {
				if (go.transform.parent == null && !go.destroyed) {
					WakeTree(go);
				}
			}
		}

		internal static void Added(Component c) {
			if (c.go.asset) {
			} else if (building > 0) {
				if (!fresh.Contains(c.go)) {
					fresh.Add(c.go);
				}
			} else if (c.go.activeInHierarchy) {
				Wake(c);
			}
			components.Add(c);
		}

		internal static void Wake(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null || building > 0 || !IsLive(b)) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.onEnableSent && IsLive(b)) {
				b.onEnableSent = true;
				Send(b, "OnEnable");
			}
		}

		internal static void WakeTree(GameObject go) {
			if (building > 0 || go.asset || !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToList()) {
				Wake(c);
			}
			foreach (Transform child in go.transform.children.ToList()) {
				WakeTree(child.gameObject);
			}
		}

		// Deactivation stops the object's coroutines; OnEnable comes again on the next activation.
		internal static void SleepTree(GameObject go) {
			// OnDisable is never sent here, neither on deactivation nor on destruction, and Kill
			// sends no OnDestroy. Unity sends both.
			foreach (Component c in go.components) {
				if (c is Behaviour b) {
					b.onEnableSent = false;
				}
				foreach (Coroutine co in coroutines) {
					if (co.owner == c) {
						co.done = true;
					}
				}
			}
			foreach (Transform child in go.transform.children) {
				SleepTree(child.gameObject);
			}
		}

		// Calls a message by name, whatever its access, with or without its parameter; an exception
		// is logged and the frame goes on.
		internal static void Send(Component c, string message, object arg = null) {
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				}
				methods[key] = m;
			}
			if (m == null) {
				return;
			}
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static void SendToObject(GameObject go, string message, object arg) {
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) {
				if (b.awoken && IsLive(b)) {
					Send(b, message, arg);
				}
			}
		}

		// Runs the routine to its first yield at once; a routine on an inactive object does not start.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner };
			if (!IsLive(owner)) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static bool Due(Coroutine c) {
			if (!IsLive(c.owner)) {
				c.done = true;
				return false;
			}
			if (c.waitingOn is Coroutine other) {
				return other.done;
			}
			// Any yield other than a coroutine or WaitForSeconds waits until the next frame here.
			// WaitForEndOfFrame is one of these, though Unity resumes it at the end of the same
			// frame.
			return frameCount > c.yieldedFrame && time + 1e-6 >= c.resumeAt;
		}

		static void Resume(Coroutine c) {
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (!more) {
					c.stack.Pop();
					c.done = c.stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator nested) {
					c.stack.Push(nested);
					continue;
				}
				c.waitingOn = top.Current;
				c.yieldedFrame = frameCount;
				c.resumeAt = top.Current is WaitForSeconds w ? time + w.seconds : 0;
				return;
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			if ((object)obj != null) {
				destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
			}
		}

		static void Kill(GameObject go) {
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) {
				Kill(child.gameObject);
			}
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			SleepTree(go);
			go.destroyed = true;
			go.transform.SetParent(null);
			objects.Remove(go);
			components.RemoveAll(c => c.go == go);
		}

		static void Kill(Component c) {
			if (c is Transform) {
				Kill(c.go);
				return;
			}
			c.destroyed = true;
			c.go.components.Remove(c);
			components.Remove(c);
		}

		// Instantiate: clones the whole hierarchy, copies every field with references into the
		// original hierarchy pointed at their clones, places it, then wakes it.
		internal static Object Clone(Object original, Vector3? position) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() => {
				copy = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map) {
					if (pair.Key is Component from && !(from is Transform)) {
						CopyFields(from, (Component)pair.Value, map);
					}
				}
			});
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			WakeFresh();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			go.layer = source.layer;
			go.tag = source.tag;
			go.transform.CopyLocal(source.transform);
			go.transform.SetParent(parent);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1)) {
				map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			// Copies every instance field, public or private, of the component's own types.
			// Unity's Instantiate copies only serialized fields, so private fields without
			// SerializeField are carried over here but reset in Unity.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b) {
				((Behaviour)to).CopyEnabled(b);
			}
			to.Cloned();
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object clone;
			if (value is Object o) {
				return map.TryGetValue(o, out clone) ? clone : o;
			}
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
