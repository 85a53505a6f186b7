// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public partial class Object
	{
		[NonSerialized] internal string m_Name = "";
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] int m_Id = ++s_Ids;
		static int s_Ids;
		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		static bool Dead(Object o) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && m_Destroyed; }
		public override int GetHashCode() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.s_Destroys.Add(new KeyValuePair<Object, double>(obj, Engine.s_Time + t)); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		/// <summary>
		/// The allowAssets flag is ignored in this stub; Unity refuses to destroy an asset unless
		/// it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowAssets = false) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (g) g.transform.root.gameObject.m_Keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		internal Object CloneShallow() { Object o = (Object)MemberwiseClone(); o.m_Id = ++s_Ids; return o; }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject g in Engine.s_All.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) r.Add(g);
				foreach (Component c in g.m_Comps) if (t.IsInstanceOfType(c) && c) r.Add(c);
			}
			return r.ToArray();
		}
	}

	public sealed partial class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_Comps = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal bool m_Active = true, m_Blank, m_InScene, m_Live, m_Keep;
		string m_Tag = "Untagged";
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, !Engine.s_MakingAsset)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			m_Name = name; m_InScene = inScene;
			m_Transform = new Transform(); m_Transform.m_GameObject = this; m_Comps.Add(m_Transform);
			if (inScene) { Engine.s_All.Add(this); m_Live = true; }
		}
		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted in this stub, while Unity throws a UnityException when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		/// <summary>
		/// Takes any int in this stub, while Unity accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { if (m_Active == value) return; m_Active = value; Engine.Refresh(this); }
		public void SetActiveRecursively(bool state) { m_Active = state; foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>(true)) t.gameObject.m_Active = state; Engine.Refresh(this); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (!rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0, false) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.m_GameObject = this;
			m_Comps.Add(c);
			if (m_Live && c is Behaviour) Engine.Wake((Behaviour)c);
			return c;
		}
		internal Component GetComponent(Type t, bool blank)
		{
			foreach (Component c in m_Comps) if (t.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			// On a blank placeholder object, a missing component type defined by these stubs is
			// added, marked blank and returned; Unity returns null when no such component exists.
			if (blank && m_Blank && Engine.IsStubType(t) && !t.IsAbstract && typeof(Component).IsAssignableFrom(t)) { Component c = AddComponent(t); c.m_Blank = true; return c; }
			return null;
		}
		public Component GetComponent(Type type) { return GetComponent(type, true); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T), true); }
		public Component GetComponent(string type) { return m_Comps.FirstOrDefault(c => c.GetType().Name == type && !c.m_Destroyed); }
		public Component[] GetComponents(Type t) { return m_Comps.Where(c => t.IsInstanceOfType(c) && !c.m_Destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		internal IEnumerable<GameObject> Tree(bool inactive)
		{
			if (!inactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in m_Transform.m_Children.ToArray()) foreach (GameObject g in c.gameObject.Tree(inactive)) yield return g;
		}
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.GetComponents(t)).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		// On a blank object a missing stand-in type is made on the object itself, as GetComponent does.
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t).FirstOrDefault() ?? (activeInHierarchy ? GetComponent(t, true) : null); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInParent(Type t, bool includeInactive = false)
		{
			List<Component> r = new List<Component>();
			for (Transform p = m_Transform; p != null; p = p.m_Parent) if (includeInactive || p.gameObject.activeInHierarchy) r.AddRange(p.gameObject.GetComponents(t));
			return r.ToArray();
		}
		public Component GetComponentInParent(Type t) { return GetComponentsInParent(t).FirstOrDefault(); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(new[] { this }, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(new[] { this }, methodName, value, true, options); }
		IEnumerable<GameObject> Up() { for (Transform p = m_Transform; p != null; p = p.m_Parent) yield return p.gameObject; }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.Send(Up(), methodName, null, false, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(Up(), methodName, value, true, options); }

		// A plain name: any active object. A path "a/b" names b under an object a anywhere; "/a/b" starts at a root.
		// The first pass finds what exists; the second lets a blank object on the way make the missing rest.
		public static GameObject Find(string name)
		{
			string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
			// Unity compares a name with the path char by char, so an object named "A/B" is found by "A/B".
			if (p.Length > 1) foreach (GameObject g in Engine.s_All.ToArray()) if (g.m_Name == name && !g.m_Destroyed && g.activeInHierarchy) return g;
			for (int pass = 0; pass < p.Length; pass++)
				foreach (GameObject g in name.StartsWith("/") ? Engine.Roots() : Engine.s_All.ToArray())
				{
					if (g.m_Name != p[0] || g.m_Destroyed || !g.activeInHierarchy) continue;
					Transform t = p.Length > 1 ? g.m_Transform.Find(p[1], pass == 1) : g.m_Transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.s_All.Where(g => g.m_Tag == tag && !g.m_Destroyed && g.activeInHierarchy).ToArray(); }
	}

	public partial class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Blank;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		/// <summary>
		/// Read-only in this stub, while Unity's Component.tag also has a setter that changes the
		/// object's tag.
		/// </summary>
		public string tag { get { return m_GameObject.tag; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public partial class Behaviour : Component
	{
		[NonSerialized] internal bool m_Enabled = true, m_Awoken, m_Started;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Awoken && m_GameObject.m_Live && !m_Destroyed) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { Engine.s_Invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.s_Time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.s_Invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.s_Time + time, rate = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.s_Invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.Call(this, methodName, value, value != null);
			if (r is IEnumerator) return Engine.StartCoroutine(this, (IEnumerator)r, methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.m_Owner == this && c.m_Method == methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(c => c.m_Owner == this); }
	}

	public partial class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();
		[NonSerialized] internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
		[NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Transform() { }
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == null) p = null;
			if (p == m_Parent) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Divide(ws.x, ps.x), Divide(ws.y, ps.y), Divide(ws.z, ps.z));
			}
			Engine.Refresh(m_GameObject);
		}
		static float Divide(float a, float b) { return b == 0 ? a : a / b; }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, whereas
		/// Unity throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
		// Path with '/'; under a blank object a missing name makes a blank child (never a "(Clone)").
		public Transform Find(string name) { return Find(name, true); }
		internal Transform Find(string name, bool make)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform c = t.m_Children.FirstOrDefault(x => x.m_GameObject.m_Name == part && !x.m_Destroyed);
				if (c == null)
				{
					if (!make || !t.m_GameObject.m_Blank || part.EndsWith("(Clone)")) return null;
					GameObject g = new GameObject(part, t.m_GameObject.m_InScene) { m_Blank = true, layer = t.m_GameObject.layer };
					g.m_Live = false; c = g.m_Transform; c.SetParent(t, false);
				}
				t = c;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
			set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
			set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; } }
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent != null ? m_Parent.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * ((m_Parent != null ? m_Parent.InverseTransformPoint(p) : p) - m_LocalPosition);
			return new Vector3(Divide(v.x, m_LocalScale.x), Divide(v.y, m_LocalScale.y), Divide(v.z, m_LocalScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Translate(Vector3 t, Space relativeTo = Space.Self) { position += relativeTo == Space.World ? t : TransformDirection(t); }
		public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q; else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }
	}
}
