// Stand-in of the Unity engine: the runtime that plays Unity's part (lifecycle, messages, coroutines,
// frames, levels, input, physics), and the player's handle on it (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the player (and the tests) drive: the build's levels, the frames and the input.</summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static List<GameObject> unborn;
		static object pendingLevel;
		static Collider hovered;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		/// <summary>The build's levels in order: a name and what makes its objects.</summary>
		public static List<(string name, Action make)> Levels = new List<(string, Action)>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Exceptions thrown by the game's scripts, logged and counted as Unity does.</summary>
		public static int Errors;
		public static IEnumerable<GameObject> Objects => objects.ToArray();

		public static void Reset()
		{
			objects.Clear(); pendingDestroy.Clear(); routines.Clear(); touching.Clear(); Levels.Clear();
			unborn = null; pendingLevel = null; hovered = null; QuitRequested = false; Errors = 0;
			Time.time = 0; Time.frameCount = 0; Random.source = new System.Random(1);
			Screen.width = 1280; Screen.height = 768; Screen.fullScreen = false;
			Application.loadedLevel = -1; Application.loadedLevelName = string.Empty;
			Resources.cache.Clear(); Input.mousePosition = Vector3.zero;
			buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
		}

		/// <summary>Makes objects as a scene holds them: Awake and OnEnable come once all are made.</summary>
		public static void Build(Action make)
		{
			List<GameObject> outer = unborn;
			unborn = new List<GameObject>();
			List<GameObject> made = unborn;
			try { make(); }
			finally { unborn = outer; }
			foreach (GameObject g in made)
				if (g.isActive && !g.destroyed) Enable(g);
		}

		/// <summary>Takes an object out of the scene and keeps it as a prefab, for Instantiate.</summary>
		public static void Prefab(GameObject g) => Walk(g.tr, t => { objects.Remove(t.gameObject); unborn?.Remove(t.gameObject); });

		public static void SetPointer(Vector3 screen) => Input.mousePosition = screen;
		public static void PressButton(int b) => buttonsDown.Add(b);
		public static void ReleaseButton(int b) => buttonsUp.Add(b);
		public static void PressKey(KeyCode k) => keysDown.Add(k);
		public static void ReleaseKey(KeyCode k) => keysUp.Add(k);

		/// <summary>One frame: Start, mouse messages, Update, coroutines, LateUpdate, triggers, destroys, level loads.</summary>
		public static void Step()
		{
			Time.frameCount++;
			// Time advances by the fixed deltaTime each Step, and FixedUpdate and OnGUI are never
			// sent, unlike Unity, which measures each frame's real length and calls both.
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Live())
				if (!b.started && b.awoken) { b.started = true; Call(b, "Start"); }
			MouseMessages();
			foreach (Behaviour b in Live()) if (b.started) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && Time.frameCount > r.frame && Time.time >= r.resumeAt - 1e-4f) Advance(r);
			foreach (Behaviour b in Live()) if (b.started) Call(b, "LateUpdate");
			Triggers();
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null) LoadNow();
			buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
		}

		static IEnumerable<Behaviour> Live() =>
			objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>()
				.Where(b => !b.destroyed && b.go.isActive && b.isEnabled && b.awoken);

		// ---- objects and components
		internal static void Register(GameObject g)
		{
			objects.Add(g);
			unborn?.Add(g);
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.components.Add(c);
		}

		internal static Component Add(GameObject g, Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.m_Type0) == null) Add(g, r.m_Type0);
			Component c = (Component)Activator.CreateInstance(t);
			Attach(g, c);
			if (g.isActive && (unborn == null || !unborn.Contains(g))) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Call(c, "Awake");
			}
			if (c is Behaviour b && b.isEnabled && !b.enableCalled && c.go.isActive && !c.destroyed)
			{
				b.enableCalled = true;
				if (b is MonoBehaviour) Call(b, "OnEnable");
			}
		}

		static void Enable(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (g.isActive && !g.destroyed) Wake(c);
		}

		static void Disable(Behaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			if (b is MonoBehaviour) Call(b, "OnDisable");
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.isActive == value || g.destroyed) return;
			g.isActive = value;
			if (unborn != null && unborn.Contains(g)) return;
			if (value) Enable(g);
			else
			{
				routines.RemoveAll(r => r.owner.go == g);
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) Disable(b);
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.isEnabled == value) return;
			b.isEnabled = value;
			if (!b.go.isActive || !b.awoken) return;
			if (value) Wake(b);
			else Disable(b);
		}

		internal static void Walk(Transform t, Action<Transform> act)
		{
			act(t);
			foreach (Transform c in t.children.ToArray()) Walk(c, act);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (Transform c in g.tr.children.ToArray()) DestroyNow(c.gameObject);
				routines.RemoveAll(r => r.owner.go == g);
				foreach (Component c in g.components.ToArray())
				{
					if (c is Behaviour b) Disable(b);
					if (c is MonoBehaviour) Call(c, "OnDestroy");
					c.destroyed = true;
				}
				g.tr.parent = null;
				g.destroyed = true;
				objects.Remove(g);
				if (hovered && hovered.go == g) hovered = null;
			}
			else if (o is Component c)
			{
				if (c is Behaviour b) Disable(b);
				routines.RemoveAll(r => r.owner == c);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static Object[] Find(Type t, bool all)
		{
			IEnumerable<Object> found = t == typeof(GameObject)
				? objects.Where(g => all || g.isActive)
				: objects.Where(g => all || g.isActive).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c));
			Object[] list = found.ToArray();
			Array r = Array.CreateInstance(t, list.Length);
			Array.Copy(list, r, list.Length);
			return (Object[])r;
		}

		internal static GameObject FindPath(string path)
		{
			bool fromRoot = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects)
			{
				if (!g.isActive) continue;
				Transform t = g.tr;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parentTr; i--; }
				if (i < 0 && (!fromRoot || t == null)) return g;
			}
			return null;
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> outer = unborn;
			unborn = new List<GameObject>();
			List<GameObject> made = unborn;
			GameObject copy;
			try { copy = CloneTree(original, null, map); }
			finally { unborn = outer; }
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object nv)) f.SetValue(c, nv);
			copy.name = original.name + "(Clone)";
			if (outer != null) outer.AddRange(made);
			else foreach (GameObject g in made) if (g.isActive) Enable(g);
			return copy;
		}

		static GameObject CloneTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(o.name) { tag = o.tag, layer = o.layer, isActive = o.isActive };
			map[o] = g;
			map[o.tr] = g.tr;
			g.tr.localScale = o.tr.localScale;
			g.tr.rotation = o.tr.rotation;
			g.tr.parent = parent;
			g.tr.localPosition = o.tr.localPosition;
			foreach (Component c in o.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)c.Copy();
				n.awoken = false;
				if (n is Behaviour b) { b.enableCalled = false; b.started = false; }
				Attach(g, n);
				map[c] = n;
			}
			foreach (Transform t in o.tr.children) CloneTree(t.gameObject, g.tr, map);
			return g;
		}

		// ---- messages
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !list.Any(k => k.GetBaseDefinition() == m.GetBaseDefinition())));
			return methods[(type, name)] = list.ToArray();
		}

		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex)
			{
				Errors++;
				Debug.LogError(ex.InnerException);
			}
		}

		static void Call(Component c, string name)
		{
			MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(k => k.GetParameters().Length == 0);
			if (m != null) Invoke(c, m, null);
		}

		/// <summary>Sends to the object's components (0), it and its descendants (1) or it and its ancestors (-1).</summary>
		internal static void Message(GameObject g, string name, object value, SendMessageOptions options, int way)
		{
			List<GameObject> targets = new List<GameObject>();
			if (way > 0) Walk(g.tr, t => targets.Add(t.gameObject));
			else for (Transform t = g.tr; t != null; t = way < 0 ? t.parentTr : null) targets.Add(t.gameObject);
			bool received = false;
			foreach (GameObject target in targets)
				foreach (Component c in target.components.ToArray())
				{
					if (!target.isActive || target.destroyed || !(c is MonoBehaviour)) continue;
					MethodInfo[] ms = Methods(c.GetType(), name);
					MethodInfo m = ms.FirstOrDefault(k => k.GetParameters().Length == 1 && value != null && k.GetParameters()[0].ParameterType == value.GetType())
						?? ms.FirstOrDefault(k => k.GetParameters().Length == 1 && (value == null ? !k.GetParameters()[0].ParameterType.IsValueType : k.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
						?? ms.FirstOrDefault(k => k.GetParameters().Length == 0);
					if (m == null) continue;
					received = true;
					Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void SendAll(string name, object value)
		{
			foreach (Behaviour b in Live().ToArray())
			{
				MethodInfo m = Methods(b.GetType(), name).FirstOrDefault();
				if (m != null) Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception ex) { Errors++; Debug.LogError(ex); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.frame = Time.frameCount;
			r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		// ---- levels
		internal static void RequestLevel(object level) => pendingLevel = level;

		static void LoadNow()
		{
			int index = pendingLevel is int i ? i : Levels.FindIndex(l => l.name == (string)pendingLevel);
			pendingLevel = null;
			if (index < 0 || index >= Levels.Count) { Debug.LogError("Level not in the build"); return; }
			Application.isLoadingLevel = true;
			foreach (GameObject g in objects.Where(g => g.tr.parentTr == null && !g.keep).ToArray()) DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = Levels[index].name;
			Build(Levels[index].make);
			SendAll("OnLevelWasLoaded", index);
			Application.isLoadingLevel = false;
		}

		// ---- physics and the mouse
		internal static bool Hit(Collider c, Ray ray, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit { collider = c };
			Vector3 centre = c.transform.position, half = c.size * 0.5f;
			float near = 0, far = distance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { centre.x - half.x, centre.y - half.y, centre.z - half.z }, hi = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(d[k]) < 1e-9) { if (o[k] < lo[k] || o[k] > hi[k]) return false; continue; }
				float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hit.distance = near;
			hit.point = ray.origin + ray.direction * near;
			return true;
		}

		internal static IEnumerable<Collider> Colliders() =>
			objects.Where(g => g.isActive).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled);

		internal static RaycastHit[] Cast(Ray ray, float distance, int mask) =>
			Colliders().Where(c => (mask & (1 << c.go.layer)) != 0)
				.Select(c => Hit(c, ray, distance, out RaycastHit h) ? (RaycastHit?)h : null)
				.Where(h => h != null).Select(h => h.Value).ToArray();

		/// <summary>
		/// Only OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDown for the left button are
		/// sent, unlike Unity, which also sends OnMouseDrag, OnMouseUp and OnMouseUpAsButton.
		/// </summary>
		static void MouseMessages()
		{
			Camera cam = Camera.main;
			Collider now = null;
			if (cam)
			{
				RaycastHit[] hits = Cast(cam.ScreenPointToRay(Input.mousePosition), float.PositiveInfinity, ~0);
				if (hits.Length > 0) now = hits.OrderBy(h => h.distance).First().collider;
			}
			if (hovered != now)
			{
				if (hovered) hovered.go.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				hovered = now;
				if (now) now.go.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			if (now) now.go.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
			if (now && buttonsDown.Contains(0)) now.go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
		}

		/// <summary>
		/// Only enter and exit are sent, with no OnTriggerStay and no collision messages, and no
		/// Rigidbody is needed, unlike Unity, which sends OnTriggerStay every frame of contact and
		/// reports trigger contacts only where one side has a Rigidbody.
		/// </summary>
		static void Triggers()
		{
			Collider[] all = Colliders().ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in all.Where(c => c.isTrigger))
				foreach (Collider o in all)
					if (o != t && !now.Contains((o, t)) && Overlap(t, o)) now.Add((t, o));
			foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))))
			{
				a.go.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.go.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))))
			{
				if (a) a.go.SendMessage("OnTriggerExit", b, SendMessageOptions.DontRequireReceiver);
				if (b) b.go.SendMessage("OnTriggerExit", a, SendMessageOptions.DontRequireReceiver);
			}
			touching = now;
		}
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray, float distance) => Engine.Cast(ray, distance, ~0);
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int mask) =>
			Engine.Cast(new Ray(origin, direction), distance, mask);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask)
		{
			RaycastHit[] hits = Engine.Cast(ray, distance, mask);
			hit = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// A writable fixed step, unlike Unity, where deltaTime is read-only and holds the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 1280, height = 768;
		public static bool fullScreen, showCursor = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>
		/// Touches are never reported, unlike Unity, which reports the screen's touches on touch
		/// devices.
		/// </summary>
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static bool GetMouseButtonDown(int b) => Engine.buttonsDown.Contains(b);
		public static bool GetMouseButtonUp(int b) => Engine.buttonsUp.Contains(b);
		public static bool GetKeyDown(KeyCode k) => Engine.keysDown.Contains(k);
		public static bool GetKeyUp(KeyCode k) => Engine.keysUp.Contains(k);
	}

	public static class Application
	{
		/// <summary>The save folder: a setting of the player's (tests use their own).</summary>
		public static string persistentDataPath = Path.GetTempPath();
		/// <summary>Where Resources is.</summary>
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		/// <summary>
		/// These are fixed values, unlike Unity, which reports whether it runs in the editor and on
		/// which platform.
		/// </summary>
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int loadedLevel = -1;
		public static string loadedLevelName = string.Empty;
		public static bool isLoadingLevel;
		public static void LoadLevel(string name) => Engine.RequestLevel(name);
		public static void LoadLevel(int index) => Engine.RequestLevel(index);
		/// <summary>
		/// These only log the call, unlike Unity, where OpenURL opens the address and
		/// CaptureScreenshot writes a PNG file.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void CaptureScreenshot(string file) => Debug.Log("CaptureScreenshot: " + file);
		/// <summary>
		/// Sends OnApplicationQuit and then only raises QuitRequested, leaving the process running,
		/// unlike a Unity build, which shuts the player down after that message.
		/// </summary>
		public static void Quit()
		{
			Engine.SendAll("OnApplicationQuit", null);
			Engine.QuitRequested = true;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path) => Load(path, typeof(Object));
		/// <summary>Reads dataPath/Resources/path.*: the same asset each time, null when absent.</summary>
		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue(path, out Object found)) return type.IsInstanceOfType(found) ? found : null;
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			Object asset;
			// Reads loose files and chooses by extension, and a .png or .mat gives an empty
			// Texture2D or a plain Material without reading the file, unlike Unity, which loads
			// assets packed into the build along with their content.
			switch (Path.GetExtension(file))
			{
				case ".txt": asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
				case ".wav": asset = new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file)) }; break;
				case ".png": asset = new Texture2D { name = name }; break;
				case ".mat": asset = new Material { name = name }; break;
				default: return null;
			}
			cache[path] = asset;
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static float WavLength(byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
				if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a')
					return (float)BitConverter.ToInt32(wav, i + 4) / byteRate;
			return 0;
		}

		/// <summary>
		/// Frees nothing, unlike Unity, which unloads assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}
}
