// Stand-in of the Unity engine: objects, components and assets. The work behind them lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && Dead(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";
		internal Object Copy() => (Object)MemberwiseClone();

		public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }
		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
		public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? (o as Component).gameObject).keep = true;
		/// <summary>
		/// The rotation argument is ignored, and a Component argument gives back the cloned
		/// GameObject rather than the matching component, unlike Unity, which applies the rotation
		/// and returns a clone of the same type as its argument.
		/// </summary>
		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone(o as GameObject ?? (o as Component).gameObject);
			copy.transform.position = position;
			return copy;
		}
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type t) => Engine.Find(t, false);
		/// <summary>
		/// Only objects in the scene list are found, inactive ones included, unlike Unity, which
		/// also returns assets and prefabs that are not in a scene.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type t) => Engine.Find(t, true);
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isActive = true, keep;
		internal Transform tr;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			tr = new Transform();
			Engine.Attach(this, tr);
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool active { get => isActive; set => Engine.SetActive(this, value); }
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform hijo in tr.children.ToArray()) hijo.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type t) => Engine.Add(this, t);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> r = new List<T>();
			Engine.Walk(tr, t => { if (includeInactive || t.gameObject.isActive) r.AddRange(t.gameObject.components.OfType<T>()); });
			return r.ToArray();
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();

		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => Engine.Message(this, m, v, o, 0);
		public void SendMessage(string m, SendMessageOptions o) => Engine.Message(this, m, null, o, 0);
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => Engine.Message(this, m, v, o, 1);
		public void BroadcastMessage(string m, SendMessageOptions o) => Engine.Message(this, m, null, o, 1);
		public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => Engine.Message(this, m, v, o, -1);
		public void SendMessageUpwards(string m, SendMessageOptions o) => Engine.Message(this, m, null, o, -1);

		public static GameObject Find(string path) => Engine.FindPath(path);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.isActive && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject => go;
		public Transform transform => go.tr;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool active { get => go.active; set => go.active = value; }
		public Renderer renderer => go.renderer;
		public Camera camera => go.camera;
		public Collider collider => go.collider;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.SendMessage(m, v, o);
		public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(m, v, o);
		public void BroadcastMessage(string m, SendMessageOptions o) => go.BroadcastMessage(m, o);
		public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(m, v, o);
		public void SendMessageUpwards(string m, SendMessageOptions o) => go.SendMessageUpwards(m, o);
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true, enableCalled, started;
		public bool enabled { get => isEnabled; set => Engine.SetEnabled(this, value); }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal Transform parentTr;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Vector3 position
		{
			// World position is the parent's position plus localPosition, ignoring the parent's
			// rotation and scale, unlike Unity, which applies both.
			get => parentTr == null ? localPosition : parentTr.position + localPosition;
			set => localPosition = parentTr == null ? value : value - parentTr.position;
		}
		public Transform parent
		{
			get => parentTr;
			set
			{
				Vector3 p = position;
				parentTr?.children.Remove(this);
				parentTr = value;
				value?.children.Add(this);
				position = p;
			}
		}
		public Transform root => parentTr == null ? this : parentTr.root;
		public Transform GetChild(int i) => children[i];
		public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get => mat ?? (mat = new Material { name = "Default" }); set => mat = value; }
	}
	public class MeshRenderer : Renderer { }

	/// <summary>A box around its object's position; MeshCollider is the same box.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		/// <summary>
		/// Computes nothing, unlike Unity, which rebuilds the mesh's normals from its triangles.
		/// </summary>
		public void RecalculateNormals() { }
	}
	public class MeshFilter : Component { public Mesh mesh; }
	public class TextMesh : Component { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color GetColor(string p) => colors.TryGetValue(p, out Color c) ? c : Color.white;
		public void SetColor(string p, Color c) => colors[p] = c;
		public Texture GetTexture(string p) => textures.TryGetValue(p, out Texture t) ? t : null;
		public void SetTexture(string p, Texture t) => textures[p] = t;
	}
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text; }
	public class AudioClip : Object { public float length; }

	/// <summary>Plays nothing aloud: it is playing from Play until its clip's length has passed.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float minDistance = 1, maxDistance = 500;
		float end = -1;
		public void Play() => end = clip ? Time.time + clip.length : -1;
		public void Stop() => end = -1;
		public bool isPlaying => clip && Time.time < end;
	}

	/// <summary>Orthographic and pixel-perfect: one world unit a pixel, centred on its position.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public int cullingMask = -1;
		public static Camera main => Engine.objects.Where(g => g.isActive && g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c);
		public static Camera mainCamera => main;
		public float pixelWidth => Screen.width * rect.width;
		public float pixelHeight => Screen.height * rect.height;

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * pixelWidth, p.y + (v.y - 0.5f) * pixelHeight, p.z + v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / pixelWidth + 0.5f, (w.y - p.y) / pixelHeight + 0.5f, w.z - p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) =>
			ViewportToWorldPoint(new Vector3((s.x - rect.x * Screen.width) / pixelWidth, (s.y - rect.y * Screen.height) / pixelHeight, s.z));
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 o = ScreenToWorldPoint(s);
			o.z = transform.position.z;
			return new Ray(o, Vector3.forward);
		}
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
