// Stand-in for the game engine's object model (UnityEngine 3.x/4.x API): objects, game objects,
// components, behaviours and the player loop that the host steps. No rendering, no physics
// simulation; only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = string.Empty;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Returns only the name, whereas Unity's Object.ToString also gives the type name in
		/// parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Scene.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Scene.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { if (obj) Scene.s_PendingDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }
		/// <summary>
		/// Does nothing in this stub, whereas in Unity it keeps the object alive when a new scene
		/// is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Scene.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { found.Add(go); continue; }
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Scene.s_Objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform p = transform.parent;
				return p == null ? true : p.gameObject.activeInHierarchy;
			}
		}
		/// <summary>Like the engine of its day: reads the effective state, sets the object's own flag.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>
		/// Turning an object off here only stops its behaviours' coroutines, through
		/// Scene.ActivationChanged. No OnDisable is sent, whereas Unity sends OnDisable to each
		/// enabled behaviour that leaves the active hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Scene.ActivationChanged(this, was);
		}
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(transform, all);
			List<bool> was = all.ConvertAll(g => g.activeInHierarchy);
			foreach (GameObject g in all) g.m_ActiveSelf = state;
			for (int i = 0; i < all.Count; i++) Scene.ActivationChanged(all[i], was[i]);
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.m_Children) Collect(c, list);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Scene.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> l = new List<T>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) l.Add((T)c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> l = new List<T>();
			Gather(transform, l, includeInactive);
			return l.ToArray();
		}
		static void Gather<T>(Transform t, List<T> l, bool inactive) where T : Component
		{
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.m_Components) if (!c.m_Destroyed && c is T) l.Add((T)c);
			foreach (Transform ch in t.m_Children.ToArray()) Gather(ch, l, inactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// A method name that no component defines is silently ignored here. Unity's default
		/// RequireReceiver option logs an error in that case.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (c.m_Destroyed) continue;
				Scene.Call(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			// The name must match exactly. Unity's GameObject.Find also reads a name containing
			// '/' as a path through the hierarchy.
			foreach (GameObject g in Scene.Live()) if (g.activeInHierarchy && g.name == name) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in Scene.Live()) if (g.activeInHierarchy && g.tag == tag) l.Add(g);
			return l.ToArray();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

		public Animation animation { get { return m_GameObject.animation; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public GUIText guiText { get { return m_GameObject.guiText; } }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			// Setting false sends no OnDisable in this stub, unlike Unity, which calls OnDisable
			// on the behaviour when it is disabled.
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (value && m_GameObject.activeInHierarchy) Scene.Call(this, "OnEnable", null);
			}
		}
	}

	public class Coroutine { }

	public class YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal List<Routine> m_Routines = new List<Routine>();
		internal List<KeyValuePair<string, float>> m_Invokes = new List<KeyValuePair<string, float>>();

		internal class Routine { public IEnumerator it; public float resumeAt; public bool done; }

		/// <summary>
		/// The returned Coroutine is a new empty object that is not linked to the routine. A
		/// coroutine that yields it therefore resumes on the next frame, instead of waiting for
		/// this routine to finish as in Unity.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { it = routine };
			m_Routines.Add(r);
			Advance(r);
			return new Coroutine();
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Scene.Call(this, methodName, value));
		}
		public void StopAllCoroutines()
		{
			foreach (Routine r in m_Routines) r.done = true;
			m_Routines.Clear();
		}
		internal void Advance(Routine r)
		{
			if (r.done) return;
			if (!r.it.MoveNext()) { r.done = true; m_Routines.Remove(r); return; }
			WaitForSeconds w = r.it.Current as WaitForSeconds;
			// Only WaitForSeconds delays a routine here; any other yielded value, including
			// WaitForFixedUpdate, resumes it after the next frame's Update. Unity resumes after
			// WaitForFixedUpdate at the fixed step and waits out a yielded Coroutine.
			r.resumeAt = w != null ? Time.time + w.m_Seconds : 0;
		}

		public void Invoke(string methodName, float time) { m_Invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
		public void CancelInvoke() { m_Invokes.Clear(); }
	}

	/// <summary>The host's side of the engine: the scene's objects and the player loop.</summary>
	public static class Scene
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Object> s_PendingDestroy = new List<Object>();
		static bool s_Loading;
		static float s_FixedAccum;

		internal static List<GameObject> Live()
		{
			s_Objects.RemoveAll(g => g.m_Destroyed);
			return s_Objects;
		}

		/// <summary>Empties the scene and resets the clock, as a fresh launch of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject g in s_Objects)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_PendingDestroy.Clear();
			s_FixedAccum = 0;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			AndroidJavaObject.ResetActivity();
		}

		/// <summary>While loading, components are not woken: EndLoad wakes them all, like a scene load.</summary>
		public static void BeginLoad() { s_Loading = true; }
		public static void EndLoad()
		{
			s_Loading = false;
			foreach (GameObject g in Live().ToArray())
				if (g.activeInHierarchy) Wake(g);
		}

		internal static void Added(Component c)
		{
			if (!s_Loading && c.gameObject.activeInHierarchy) WakeOne(c as MonoBehaviour);
		}

		static void Wake(GameObject g) { foreach (Component c in g.m_Components.ToArray()) WakeOne(c as MonoBehaviour); }
		static void WakeOne(MonoBehaviour b)
		{
			if (b == null || b.m_Awoken) return;
			b.m_Awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.m_Destroyed) Call(b, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject g, bool was)
		{
			if (s_Loading) return;
			bool now = g.activeInHierarchy;
			if (now == was) return;
			foreach (Component c in g.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (now && !b.m_Awoken) WakeOne(b);
				else if (now && b.enabled) Call(b, "OnEnable", null);
				else if (!now) b.StopAllCoroutines();
			}
		}

		static Dictionary<(Type, string), (MethodInfo, int)> s_Methods = new Dictionary<(Type, string), (MethodInfo, int)>();

		static (MethodInfo, int) Method(Type type, string method)
		{
			(MethodInfo, int) found;
			if (s_Methods.TryGetValue((type, method), out found)) return found;
			for (Type t = type; t != null && t != typeof(Object) && found.Item1 == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length <= 1) { found = (m, m.GetParameters().Length); break; }
			s_Methods[(type, method)] = found;
			return found;
		}

		internal static object Call(object target, string method, object arg)
		{
			(MethodInfo m, int args) = Method(target.GetType(), method);
			if (m == null) return null;
			try { return m.Invoke(target, args == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e)
			{
				// As the engine does, a script's exception is logged and the frame goes on.
				Debug.Log("[exception] " + e.InnerException);
				return null;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in Live())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.m_Components)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.m_Destroyed && b.m_Awoken) l.Add(b);
				}
			}
			return l;
		}

		static void Each(List<MonoBehaviour> all, string message)
		{
			foreach (MonoBehaviour b in all)
			{
				if (b.m_Destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.m_Started) { b.m_Started = true; Call(b, "Start", null); }
				if (b.enabled && !b.m_Destroyed) Call(b, message, null);
			}
		}

		/// <summary>One frame of the player loop, <paramref name="dt"/> seconds of real time.</summary>
		public static void Step(float dt)
		{
			List<MonoBehaviour> all = Behaviours();
			float scaled = dt * Time.timeScale;
			s_FixedAccum += scaled;
			while (s_FixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				s_FixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each(all, "FixedUpdate");
			}
			Time.deltaTime = scaled;
			Time.time += scaled;
			Each(all, "Update");
			foreach (MonoBehaviour b in all)
			{
				if (b.m_Routines.Count == 0 || b.m_Destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (MonoBehaviour.Routine r in b.m_Routines.ToArray())
					if (!r.done && Time.time >= r.resumeAt) b.Advance(r);
			}
			foreach (MonoBehaviour b in all)
			{
				if (b.m_Invokes.Count == 0 || b.m_Destroyed || !b.gameObject.activeInHierarchy) continue;
				List<KeyValuePair<string, float>> due = b.m_Invokes.FindAll(p => p.Value <= Time.time);
				foreach (KeyValuePair<string, float> p in due)
				{
					if (!b.m_Invokes.Remove(p)) continue;
					Call(b, p.Key, null);
				}
			}
			Each(all, "LateUpdate");
			foreach (Object o in s_PendingDestroy.ToArray()) DestroyNow(o);
			s_PendingDestroy.Clear();
			Input.EndFrame();
		}

		/// <summary>The editor's gizmo pass: OnDrawGizmos on every active behaviour.</summary>
		public static void DrawGizmos(bool selected)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, selected ? "OnDrawGizmosSelected" : "OnDrawGizmos", null);
		}

		/// <summary>
		/// Destroying here sends no OnDisable or OnDestroy to the affected behaviours, unlike
		/// Unity, which calls OnDestroy on behaviours that were awoken.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform c in g.transform.m_Children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
				g.m_Destroyed = true;
				if (g.transform.m_Parent != null) g.transform.m_Parent.m_Children.Remove(g.transform);
				return;
			}
			Component comp = o as Component;
			// Here a Transform takes its whole game object with it. Unity refuses to destroy a
			// Transform component and logs an error asking for the game object to be destroyed
			// instead.
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			comp.m_Destroyed = true;
			comp.gameObject.m_Components.Remove(comp);
		}

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Value is Component) Remap(p.Value, map);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			copy.name = src.name + "(Clone)";
			if (!s_Loading)
				foreach (Object o in map.Values)
				{
					GameObject g = o as GameObject;
					if (g != null && g.activeInHierarchy) Wake(g);
				}
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			g.tag = src.tag; g.layer = src.layer; g.m_ActiveSelf = src.m_ActiveSelf;
			Transform t = g.transform;
			map[src.transform] = t;
			t.m_LocalPosition = src.transform.m_LocalPosition;
			t.m_LocalRotation = src.transform.m_LocalRotation;
			t.m_LocalScale = src.transform.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, including private unserialized ones, and the
				// clone shares arrays, lists and other reference objects with the source. Unity's
				// Instantiate copies only serialized fields and gives the clone its own arrays and
				// lists.
				Component n = (Component)c.ShallowCopy();
				MonoBehaviour b = n as MonoBehaviour;
				if (b != null)
				{
					b.m_Awoken = b.m_Started = false;
					b.m_Routines = new List<MonoBehaviour.Routine>();
					b.m_Invokes = new List<KeyValuePair<string, float>>();
				}
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.m_Children) CopyTree(ch.gameObject, t, map);
			return g;
		}

		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					Object o = v as Object;
					if (o != null && map.ContainsKey(o)) f.SetValue(target, map[o]);
				}
			}
		}
	}
}
