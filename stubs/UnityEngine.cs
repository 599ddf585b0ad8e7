// Stand-in for the Unity 5 engine (UnityEngine) as the game's scripts call it: objects, components and
// transforms (every transform a RectTransform), coroutines, time, input, resources, prefs, audio state,
// box overlap 2D physics, scenes. Only the members the scripts call.
// Left out: rendering (textures are blank, nothing is drawn), sound output, forces and rotation in
// physics, the editor and its serialization (Instantiate copies the fields Unity would serialize).
// The frame loop, message order and the host side (scenes, prefabs, taps) are in UnityHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as Unity's native side is gone.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { if ((object)o != null) Host.destroyQueue.Add(o); }
		public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { if (isEnabled == value) return; isEnabled = value; Host.Sync(this); } }
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started, busy;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, active = true, covers;
		/// <summary>
		/// Any string can be set as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the tag manager.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { if (active == value) return; active = value; Host.Sync(this); }
		public bool CompareTag(string t) { return tag == t; }

		/// <summary>An engine or UI type (any type of the stand-ins) is added when missing; a game script is not.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			// Unity's GetComponent never adds a component and returns null when none is found;
			// here that null comes only for game scripts, abstract or base types and transforms.
			return AddMissing<T>();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			// Unity returns null when no active object from here down holds one; here an engine
			// type is added to this object instead.
			return all.Length > 0 ? all[0] : AddMissing<T>();
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> found)
		{
			if (!g.active) return;
			foreach (Component c in g.components) if (c is T) found.Add((T)(object)c);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, found);
		}
		T AddMissing<T>()
		{
			Type t = typeof(T);
			bool engine = t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && !typeof(Transform).IsAssignableFrom(t);
			return engine ? (T)(object)AddComponent(t) : default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Host.InitFields(c);
			components.Add(c);
			Host.Sync(c);
			return c;
		}

		public void SendMessage(string method, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Host.Call((MonoBehaviour)c, method, value);
		}
		public void BroadcastMessage(string method, object value = null)
		{
			SendMessage(method, value);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(method, value);
		}

		/// <summary>An active object of the loaded scene by name, or by path ("A/B", "/Root/B"); null when none.</summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Host.SceneObjects())
			{
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws for a tag missing from the tag manager.
			return Host.SceneObjects().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Quaternion rotation { get { return parentT == null ? localRotation : parentT.rotation * localRotation; } }
		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>World scale: the parents' scales times the local one (rotation does not enter).</summary>
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			// Parent rotations are ignored: the world position is the parent's plus the local
			// position scaled by the parent's world scale, while Unity also rotates that offset by
			// the parent's rotation. The setter undoes the same sum.
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set { localPosition = parentT == null ? value : Divide(value - parentT.position, parentT.lossyScale); }
		}
		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? v.x : v.x / s.x, s.y == 0 ? v.y : v.y / s.y, s.z == 0 ? v.z : v.z / s.z);
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>As in Unity, keeps the world position and scale unless told not to.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
			Vector3 pos = position, scale = lossyScale;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
			Host.Sync(gameObject);
		}

		/// <summary>Moves along the object's own axes, in world units.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = (localRotation * Quaternion.Euler(eulers)).Normalized(); }

		/// <summary>The child at that path; a missing one is made (empty and active), as the scene would have held it.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part == "") continue;
				Transform c = t.children.FirstOrDefault(x => x.name == part);
				// Unity's Find returns null for a missing child instead of making one; the child
				// made here is placed with worldPositionStays false, so it sits at local zero with
				// scale one.
				if (c == null)
				{
					c = new GameObject(part).transform;
					c.SetParent(t, false);
				}
				t = c;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Taken as the local position, since no anchors or pivot are kept; Unity measures it from
		/// the anchors' reference point.
		/// </summary>
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static bool operator ==(Vector2 a, Vector2 b) { float dx = a.x - b.x, dy = a.y - b.y; return dx * dx + dy * dy < 1e-5f * 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		// Approximate, as Unity's: closer than 1e-5.
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-5f * 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Unity's order: about z, then x, then y.</summary>
		public static Quaternion Euler(Vector3 e)
		{
			Func<float, int, Quaternion> axis = (deg, i) =>
			{
				double h = deg * Math.PI / 360;
				float s = (float)Math.Sin(h), c = (float)Math.Cos(h);
				return new Quaternion(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0, c);
			};
			return axis(e.y, 1) * axis(e.x, 0) * axis(e.z, 2);
		}
		public Vector3 eulerAngles
		{
			get
			{
				Func<double, float> deg = r => { float d = (float)(r * 180 / Math.PI) % 360; return d < 0 ? d + 360 : d; };
				double sx = Math.Max(-1, Math.Min(1, 2 * (w * x - y * z)));
				return new Vector3(deg(Math.Asin(sx)), deg(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					deg(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}
		internal Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return m == 0 ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Max(0, Math.Min(1, t));
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static bool operator ==(Color x, Color y)
		{
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-5f * 1e-5f;
		}
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		/// <summary>Halves go to the even integer, as Unity's.</summary>
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float PingPong(float t, float length)
		{
			float r = t - (float)Math.Floor(t / (length * 2)) * length * 2;
			return length - Math.Abs(r - length);
		}
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
	}

	/// <summary>A fixed frame step (Host.FrameTime).</summary>
	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float smoothDeltaTime { get { return Host.FrameTime; } }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	public enum KeyCode { None = 0, Home = 278 }

	/// <summary>Set by the host's taps and key presses for one frame.</summary>
	public static class Input
	{
		internal static bool down, up;
		internal static GameObject pointed;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is ever pressed here, so any other button gives false, while Unity also
		/// reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		/// <summary>
		/// Fixed here whatever the window, unlike Unity, which reports the current screen's size in
		/// pixels.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		/// <summary>
		/// Setting it only stores the value, while Unity turns the screen on a device.
		/// </summary>
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public static class Application
	{
		/// <summary>Env GAME_DATA_PATH, else ~/.runner-game.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game") : p;
			}
		}
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url + " (no browser here)"); }
		/// <summary>
		/// No file is written, whereas Unity saves the screenshot as a PNG.
		/// </summary>
		public static void CaptureScreenshot(string file) { Console.WriteLine("[CaptureScreenshot] " + file + " (" + Screen.width + "x" + Screen.height + ", blank)"); }
		/// <summary>The switch happens at the end of the frame.</summary>
		public static void LoadLevel(string name) { if (Host.CanLoad(name)) Host.pendingLoad = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!Host.CanLoad(name)) return null;
			return Host.loading = new AsyncOperation { scene = name };
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>A scene load: progress rises by a tenth a frame; at 1 the scene switches at that frame's end.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class TextAsset : Object { public string text { get; internal set; } }
	public class Texture : Object { public int height { get; protected set; } }
	public enum TextureFormat { RGB24 = 3 }
	/// <summary>Blank: no pixels are kept.</summary>
	public class Texture2D : Texture
	{
		/// <summary>
		/// Only the height is kept; the width and format are dropped.
		/// </summary>
		public Texture2D(int width, int height) { this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Reads nothing and the texture stays blank, while Unity copies the screen's pixels from
		/// that rectangle.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
	}
	public class Sprite : Object { public Texture2D texture { get; internal set; } }
	/// <summary>A blank clip one second long.</summary>
	public class AudioClip : Object { public float length { get { return 1f; } } }

	/// <summary>Files under Assets/Resources (extension ignored; a blank 100x100 picture, a 1 s clip, or the text),
	/// and the prefabs the host registered (Host.RegisterPrefab).</summary>
	public static class Resources
	{
		static string root;
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void Reset() { root = null; cache.Clear(); }

		/// <summary>Env GAME_ASSETS (a folder holding Assets/Resources, or that folder itself), else the first
		/// folder holding Assets/Resources upward from the current directory or from the program's.</summary>
		static string Root
		{
			get
			{
				if (root != null) return root;
				string env = Environment.GetEnvironmentVariable("GAME_ASSETS");
				if (!string.IsNullOrEmpty(env))
					return root = Directory.Exists(Path.Combine(env, "Assets", "Resources")) ? Path.Combine(env, "Assets", "Resources") : env;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
							return root = Path.Combine(d.FullName, "Assets", "Resources");
				return root = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
			}
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>Without a type, a registered prefab, else the file's kind by its extension.</summary>
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if ((type == null || type == typeof(GameObject)) && Host.prefabs.TryGetValue(path, out prefab)) return prefab;
			if (type == typeof(GameObject)) return null;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string file = Files(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
			return file == null ? null : Asset(file, type);
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = path.TrimEnd('/');
			if (typeof(T) == typeof(GameObject))
				return Host.prefabs.Where(p => p.Key.Substring(0, Math.Max(0, p.Key.LastIndexOf('/'))) == path)
					.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value as T).ToArray();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Files(dir).Select(f => Asset(f, typeof(T)) as T).Where(a => a != null).ToArray();
		}
		static IEnumerable<string> Files(string dir)
		{
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta"))
				.OrderBy(f => Path.GetFileNameWithoutExtension(f), StringComparer.Ordinal);
		}
		static Object Asset(string file, Type type)
		{
			if (type == null)
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				type = new[] { ".png", ".jpg", ".jpeg", ".psd", ".tga", ".bmp", ".gif" }.Contains(ext) ? typeof(Texture2D)
					: new[] { ".mp3", ".wav", ".ogg", ".aif", ".aiff" }.Contains(ext) ? typeof(AudioClip) : typeof(TextAsset);
			}
			string key = type.Name + ":" + file;
			Object o;
			if (cache.TryGetValue(key, out o)) return o;
			if (type == typeof(TextAsset)) o = new TextAsset { text = File.ReadAllText(file) };
			else if (type == typeof(Sprite)) o = new Sprite { texture = new Texture2D(100, 100) };
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(100, 100);
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else return null;
			o.name = Path.GetFileNameWithoutExtension(file);
			return cache[key] = o;
		}
	}

	/// <summary>Kept in persistentDataPath/prefs.json, written on every change.</summary>
	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, string> strings = new Dictionary<string, string>();
			public Dictionary<string, int> ints = new Dictionary<string, int>();
		}
		static Store data;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }
		static Store Data
		{
			get { return data ?? (data = File.Exists(FilePath) ? JsonMapper.ToObject<Store>(File.ReadAllText(FilePath)) : new Store()); }
		}
		internal static void Reload() { data = null; }
		/// <summary>
		/// Called from every setter, so values reach the file at once; Unity writes its prefs to
		/// disk on quit or on PlayerPrefs.Save.
		/// </summary>
		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonMapper.ToJson(Data));
		}
		public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key); }
		public static void DeleteAll() { data = new Store(); Save(); }
	}

	/// <summary>No sound: keeps the clip and plays for the clip's length.</summary>
	public class AudioSource : Behaviour
	{
		float startedAt;
		bool playing;
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get { return playing && clip != null && Time.time - startedAt < clip.length; } }
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
	}

	/// <summary>Screen points are world points here: a tap's mousePosition is the tapped object's world position.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// A disabled Camera still counts here, unlike Unity's Camera.main, which takes only an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject g = Host.SceneObjects().FirstOrDefault(o => o.tag == "MainCamera" && o.components.Any(c => c is Camera));
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Renderer : Component { public int sortingOrder { get; set; } }
	public class MeshRenderer : Renderer { }

	/// <summary>No forces: a body only makes its colliders' contacts count; a sleeping one is left out.</summary>
	public class Rigidbody2D : Component
	{
		internal bool sleeping;
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
	}

	public class Collider2D : Behaviour { public bool isTrigger { get; set; } }
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }
	}
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics2D
	{
		/// <summary>The tapped object when the point is the tap's, else the first active collider holding the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored: only a collider holding the origin point is hit, where
			// Unity's ray runs on along the direction without limit.
			GameObject p = Input.pointed;
			if (p != null && p.activeInHierarchy && (Vector2)p.transform.position == origin)
				return new RaycastHit2D { transform = p.transform };
			foreach (BoxCollider2D c in Host.Colliders())
			{
				Vector2 min, max;
				Host.Box(c, out min, out max);
				if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
					return new RaycastHit2D { transform = c.transform };
			}
			return new RaycastHit2D();
		}
	}
}
