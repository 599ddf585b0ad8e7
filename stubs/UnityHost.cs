// Stand-in for the Unity 5 player loop and for what the scene files and the touch screen give it: the
// host side that the start program (player/) and the tests drive. It registers scenes (code that builds
// the objects) and prefabs, loads scenes, steps frames at a fixed 1/30 s, taps objects by path, presses
// keys, pauses, and prints the active objects (the screen). Messages, as Unity orders them: Awake and
// OnEnable when a script is added to an active object or its object becomes active, Start before its first
// Update; each frame FixedUpdate, the 2D overlap step, Update, coroutines, LateUpdate, end-of-frame
// coroutines, then Destroy and scene switches. A script's exception is printed and kept in Errors, and
// the loop goes on, as Unity logs it. Left out: rendering, script execution order settings, time scale.
// A tap, press or release on an object drawn before an active cover (MarkCover) of its root reaches nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public int frame;
			public float until;
		}

		/// <summary>Every exception thrown by a script's message or coroutine, and every engine error logged.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static float FrameTime { get { return 1f / 30; } }
		public static string CurrentScene { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Action> later = new List<Action>();
		internal static string pendingLoad;
		internal static AsyncOperation loading;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<long> contacts = new HashSet<long>();
		static int live, building, frame;
		static bool needSync;
		static GameObject pressed;
		static bool pressDown, pressUp, pressClick;

		// ---- host API ----

		/// <summary>build makes the scene's objects; their messages wait until it is done, as in a scene load.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>An object outside the scene: it and its children get no messages and are not found.</summary>
		public static GameObject NewPrefab(string name) { return new GameObject(name) { prefab = true }; }
		/// <summary>For Resources.Load&lt;GameObject&gt;(path) and LoadAll&lt;GameObject&gt;(its folder).</summary>
		public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }

		/// <summary>Application.LoadLevel, done now.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("no scene registered as " + name);
			Load(name);
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
		public static void Wait(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 0.001)); }

		/// <summary>Marks a prefab that covers its whole parent and takes the taps (a stretched raycast target).</summary>
		public static void MarkCover(GameObject prefab) { prefab.covers = true; }

		/// <summary>Pointer down on one frame, then pointer up and click on the next. A tap on an object drawn
		/// before an active cover of its root reaches nothing and returns that cover.</summary>
		public static GameObject Tap(string path)
		{
			GameObject g = Target(path), cover = Press(g, true, false, false);
			if (cover == null) Press(g, false, true, true);
			return cover;
		}
		public static GameObject Down(string path) { return Press(Target(path), true, false, false); }
		public static GameObject Up(string path) { return Press(Target(path), false, true, false); }

		public static void Key(string name)
		{
			Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
			Frame();
		}

		/// <summary>OnApplicationPause(true) to every running script.</summary>
		public static void Pause()
		{
			live++;
			try { foreach (MonoBehaviour m in Scripts()) Call(m, "OnApplicationPause", true); }
			finally { live--; }
		}

		/// <summary>The active objects under path (or the whole scene), indented by depth, with what they show.</summary>
		public static string Show(string path = null)
		{
			StringBuilder sb = new StringBuilder();
			IEnumerable<GameObject> tops = string.IsNullOrEmpty(path) ? Roots() : new[] { Target(path) };
			foreach (GameObject g in tops) Show(g, 0, sb);
			return sb.ToString();
		}
		static void Show(GameObject g, int depth, StringBuilder sb)
		{
			if (!g.active) return;
			sb.Append(' ', depth * 2).Append(g.name);
			foreach (Component c in g.components)
			{
				if (c is Text) sb.Append(" \"").Append(((Text)c).text.Replace("\n", "\\n")).Append('"');
				if (c is Toggle) sb.Append(((Toggle)c).isOn ? " [on]" : " [off]");
				if (c is Slider) sb.Append(" value=").Append(((Slider)c).value);
				if (c is Image && ((Image)c).fillAmount != 1) sb.Append(" fill=").Append(((Image)c).fillAmount.ToString("0.00"));
			}
			sb.Append('\n');
			foreach (Transform t in g.transform.children) Show(t.gameObject, depth + 1, sb);
		}

		/// <summary>For tests: drops the scene, registries, pending work, time, input; reloads PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); prefabs.Clear(); later.Clear(); scenes.Clear(); routines.Clear(); contacts.Clear(); Errors.Clear();
			pendingLoad = null; loading = null; CurrentScene = null; pressed = null;
			live = building = frame = 0; needSync = false; Time.time = 0;
			Input.down = Input.up = false; Input.keys.Clear(); Input.pointed = null; Input.mousePosition = Vector3.zero;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Resources.Reset(); PlayerPrefs.Reload(); AndroidJavaObject.ResetActivity();
		}

		// ---- frame loop ----

		static void Frame()
		{
			live++;
			try
			{
				Time.time = frame * FrameTime;
				frame++;
				if (needSync) SyncAll();
				if (loading != null && !loading.isDone)
				{
					loading.progress = Math.Min(1f, (float)Math.Round(loading.progress + 0.1f, 2));
					if (loading.progress >= 1) { loading.isDone = true; pendingLoad = loading.scene; }
				}
				foreach (Action a in later.ToArray()) { later.Remove(a); Guard(a); }
				RunStarts();
				Each("FixedUpdate");
				Physics();
				RunStarts();
				Pointer();
				Each("Update");
				RunRoutines(false);
				Each("LateUpdate");
				RunRoutines(true);
				Object[] doomed = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in doomed) DestroyNow(o);
				if (pendingLoad != null) Load(pendingLoad);
			}
			finally
			{
				live--;
				Input.down = Input.up = false;
				Input.keys.Clear();
				Input.pointed = null;
				pressed = null;
			}
		}

		static GameObject Press(GameObject g, bool down, bool up, bool click)
		{
			GameObject cover = CoverOver(g);
			if (cover != null) return cover;
			pressed = g; pressDown = down; pressUp = up; pressClick = click;
			Input.down = down; Input.up = up; Input.pointed = g;
			Input.mousePosition = g.transform.position;
			Frame();
			return null;
		}

		/// <summary>UI draw order: the hierarchy's order, parents before children, later siblings on top.</summary>
		static GameObject CoverOver(GameObject g)
		{
			Transform root = g.transform;
			while (root.parent != null) root = root.parent;
			List<GameObject> drawn = new List<GameObject>();
			Walk(root.gameObject, drawn);
			return drawn.Skip(drawn.IndexOf(g) + 1).FirstOrDefault(c => c.covers);
		}

		static GameObject Target(string path)
		{
			GameObject g = GameObject.Find(path);
			if (g == null) throw new InvalidOperationException("no active object '" + path + "' in scene " + CurrentScene);
			return g;
		}

		/// <summary>As the EventSystem: to the first object from the pressed one up that handles pointer events.</summary>
		static void Pointer()
		{
			if (pressed == null || !pressed.activeInHierarchy) return;
			GameObject g = pressed;
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t.gameObject.components.Any(c => c is EventTrigger || c is Selectable)) { g = t.gameObject; break; }
			PointerEventData data = new PointerEventData();
			foreach (Component c in g.components.ToArray())
			{
				EventTrigger e = c as EventTrigger;
				Toggle toggle = c as Toggle;
				if (e != null && e.isActiveAndEnabled)
				{
					if (pressDown) Guard(() => e.OnPointerDown(data));
					if (pressUp) Guard(() => e.OnPointerUp(data));
					if (pressClick) Guard(() => e.OnPointerClick(data));
				}
				if (toggle != null && pressClick && toggle.isActiveAndEnabled) Guard(() => toggle.isOn = !toggle.isOn);
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> due = Scripts().Where(m => !m.started).ToList();
				if (due.Count == 0) return;
				foreach (MonoBehaviour m in due)
					if (m.live && !m.started) { m.started = true; Call(m, "Start"); }
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour m in Scripts())
				if (m.live && m.started && !m.destroyed) Call(m, message);
		}

		// ---- objects and messages ----

		internal static bool InScene(GameObject g)
		{
			Transform t = g.transform;
			while (t.parent != null) t = t.parent;
			return !g.destroyed && !t.gameObject.prefab;
		}
		static IEnumerable<GameObject> Roots() { return objects.Where(g => g.transform.parent == null && !g.prefab && !g.destroyed).ToList(); }

		/// <summary>Active objects of the loaded scene, parents before children.</summary>
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in Roots()) Walk(r, list);
			return list;
		}
		static void Walk(GameObject g, List<GameObject> list)
		{
			if (!g.active) return;
			list.Add(g);
			foreach (Transform t in g.transform.children) Walk(t.gameObject, list);
		}
		static List<MonoBehaviour> Scripts()
		{
			return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.live).ToList();
		}

		/// <summary>Brings Awake/OnEnable/OnDisable in line with the object's state; outside a frame, or while a
		/// scene or a clone is built, it waits for the next frame (or the end of the build).</summary>
		internal static void Sync(GameObject g)
		{
			if (live == 0 || building > 0) { needSync = true; return; }
			SyncTree(g);
		}
		static void SyncAll()
		{
			live++;
			needSync = false;
			try { foreach (GameObject r in Roots()) SyncTree(r); }
			finally { live--; }
		}
		static void SyncTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) SyncScript((MonoBehaviour)c);
			foreach (Transform t in g.transform.children.ToArray()) SyncTree(t.gameObject);
		}
		/// <summary>Only the new script: another one on the object may still be in its Awake.</summary>
		internal static void Sync(Component c)
		{
			if (live == 0 || building > 0) needSync = true;
			else if (c is MonoBehaviour) SyncScript((MonoBehaviour)c);
		}
		static void SyncScript(MonoBehaviour m)
		{
			if (m.busy) return;
			m.busy = true;
			try
			{
				for (int pass = 0; pass < 4; pass++)
				{
					GameObject g = m.gameObject;
					bool active = !m.destroyed && InScene(g) && g.activeInHierarchy;
					if (!m.awoken && active) { m.awoken = true; Call(m, "Awake"); continue; }
					bool want = m.awoken && active && m.isEnabled;
					if (want == m.live) break;
					m.live = want;
					Call(m, want ? "OnEnable" : "OnDisable");
					if (!want && !active) routines.RemoveAll(r => r.owner == m);
				}
			}
			finally { m.busy = false; }
		}

		/// <summary>Calls a message by name, public or not, inherited too; a method without parameters takes none.</summary>
		internal static void Call(MonoBehaviour m, string message, params object[] args)
		{
			string key = m.GetType().FullName + "." + message;
			MethodInfo mi;
			if (!methods.TryGetValue(key, out mi))
			{
				for (Type t = m.GetType(); mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message);
				methods[key] = mi;
			}
			if (mi == null) return;
			int n = mi.GetParameters().Length;
			object[] pass = n == 0 ? null : new object[n];
			for (int i = 0; i < n && args != null && i < args.Length; i++) pass[i] = args[i];
			try { mi.Invoke(m, pass); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Log(e); }
		}

		internal static void Log(Exception e)
		{
			IEnumerable<string> stack = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_"));
			Error(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", stack.Take(4)));
		}
		internal static void Error(string text)
		{
			Console.WriteLine(text);
			Errors.Add(text);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				g.destroyed = true;
				if (live > 0) SyncTree(g);
				MarkDestroyed(g);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				g.transform.parentT = null;
			}
			else if (c != null && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.live) { m.live = false; Call(m, "OnDisable"); }
				routines.RemoveAll(r => r.owner == c);
			}
			else o.destroyed = true;
		}
		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			objects.RemoveAll(x => ReferenceEquals(x, g));
			foreach (Component c in g.components) { c.destroyed = true; routines.RemoveAll(r => r.owner == c); }
			foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
		}

		internal static bool CanLoad(string name)
		{
			if (scenes.ContainsKey(name)) return true;
			Error("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		static void Load(string name)
		{
			pendingLoad = null;
			loading = null;
			live++;
			try
			{
				foreach (GameObject r in Roots()) DestroyNow(r);
				routines.Clear();
				contacts.Clear();
				CurrentScene = name;
				building++;
				try { scenes[name](); }
				catch (Exception e) { Log(e); }
				finally { building--; }
			}
			finally { live--; }
			SyncAll();
		}

		// ---- fields and Instantiate ----

		/// <summary>Does Unity's serializer keep this field? Every field of a stand-in; a script's public
		/// ones; never delegates or [NonSerialized].</summary>
		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
				&& (f.DeclaringType.Assembly == typeof(Host).Assembly || f.IsPublic);
		}
		static IEnumerable<FieldInfo> Fields(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) yield return f;
		}

		/// <summary>A new component's serialized arrays and lists start empty and its strings "", as Unity's serializer leaves them.</summary>
		internal static void InitFields(Component c)
		{
			foreach (FieldInfo f in Fields(c))
			{
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t == typeof(string)) f.SetValue(c, "");
			}
		}

		/// <summary>Clones the whole tree with its components; serialized fields are copied and references into
		/// the tree point at the copies. The copy is a root of the scene, named "Name(Clone)".</summary>
		internal static T Clone<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original is Component ? ((Component)(object)original).gameObject : null);
			if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			building++;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> p in map)
				{
					Component from = p.Key as Component;
					if (from == null || from is Transform) continue;
					foreach (FieldInfo f in Fields(from))
					{
						object v = Copy(f.GetValue(from), map);
						if (v != Keep) f.SetValue(p.Value, v);
					}
				}
			}
			finally { building--; }
			copy.name = source.name + "(Clone)";
			Sync(copy);
			return (T)map[original];
		}
		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name) { tag = s.tag, active = s.active, covers = s.covers };
			RectTransform from = (RectTransform)s.transform, to = (RectTransform)g.transform;
			to.localPosition = from.localPosition; to.localScale = from.localScale; to.localRotation = from.localRotation; to.sizeDelta = from.sizeDelta;
			if (parent != null) { to.parentT = parent; parent.children.Add(to); }
			map[s] = g;
			map[from] = to;
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				if (c is Behaviour) ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in s.transform.children) CloneTree(t.gameObject, to, map);
			return g;
		}
		static readonly object Keep = new object();
		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) { object e = Copy(a.GetValue(i), map); c.SetValue(e == Keep ? a.GetValue(i) : e, i); }
				return c;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) { object e = Copy(x, map); c.Add(e == Keep ? x : e); }
				return c;
			}
			return v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) ? v : Keep;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}
		static bool Advance(Routine r)
		{
			try { if (!r.body.MoveNext()) return false; }
			catch (Exception e) { Log(e); return false; }
			r.wait = r.body.Current;
			r.frame = frame;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
			return true;
		}
		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				bool ready;
				if (r.wait is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (r.wait is WaitForSeconds) ready = frame > r.frame && Time.time >= r.until - 0.0001f;
				else if (r.wait is AsyncOperation) ready = ((AsyncOperation)r.wait).isDone;
				else ready = frame > r.frame;
				if (ready && !Advance(r)) routines.Remove(r);
			}
		}

		// ---- 2D physics ----

		internal static List<BoxCollider2D> Colliders()
		{
			return SceneObjects().SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.isEnabled && !c.destroyed).ToList();
		}
		/// <summary>The world box: size and offset times the world scale, around the world position.</summary>
		internal static void Box(BoxCollider2D c, out Vector2 min, out Vector2 max)
		{
			Vector3 s = c.transform.lossyScale, p = c.transform.position;
			float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y;
			float hw = Math.Abs(c.size.x * s.x) / 2, hh = Math.Abs(c.size.y * s.y) / 2;
			min = new Vector2(cx - hw, cy - hh);
			max = new Vector2(cx + hw, cy + hh);
		}
		static Rigidbody2D Body(Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Rigidbody2D b = t.gameObject.components.OfType<Rigidbody2D>().FirstOrDefault();
				if (b != null) return b;
			}
			return null;
		}

		/// <summary>Pairs with an awake body: OnTriggerEnter2D once on entering when either is a trigger, else
		/// OnCollisionEnter2D on entering and OnCollisionStay2D on each later step, to both sides.</summary>
		static void Physics()
		{
			List<BoxCollider2D> all = Colliders();
			int n = all.Count;
			Rigidbody2D[] body = new Rigidbody2D[n];
			Vector2[] min = new Vector2[n], max = new Vector2[n];
			for (int i = 0; i < n; i++) { body[i] = Body(all[i]); Box(all[i], out min[i], out max[i]); }
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					BoxCollider2D a = all[i], b = all[j];
					Rigidbody2D ra = body[i], rb = body[j];
					if ((ra == null || ra.sleeping) && (rb == null || rb.sleeping) || (ra != null && ra == rb) || a.gameObject == b.gameObject) continue;
					if (min[i].x >= max[j].x || min[j].x >= max[i].x || min[i].y >= max[j].y || min[j].y >= max[i].y) continue;
					if (!a.isActiveAndEnabled || !b.isActiveAndEnabled) continue;
					long key = (long)Math.Min(a.id, b.id) << 32 | (long)Math.Max(a.id, b.id);
					now.Add(key);
					bool entered = !contacts.Contains(key);
					if (a.isTrigger || b.isTrigger)
					{
						if (!entered) continue;
						Contact(a, ra, "OnTriggerEnter2D", b);
						Contact(b, rb, "OnTriggerEnter2D", a);
					}
					else
					{
						string message = entered ? "OnCollisionEnter2D" : "OnCollisionStay2D";
						Contact(a, ra, message, new Collision2D { collider = b });
						Contact(b, rb, message, new Collision2D { collider = a });
					}
				}
			contacts = now;
		}
		static void Contact(Collider2D me, Rigidbody2D body, string message, object other)
		{
			me.gameObject.SendMessage(message, other);
			if (body != null && body.gameObject != me.gameObject) body.gameObject.SendMessage(message, other);
		}
	}
}
