// Stand-in for the Unity engine: the player loop (life cycle, coroutines, invokes, destroys, scenes) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public static partial class Time
	{
		public static float time { get { return (float)Engine.s_Time; } }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)Engine.s_RealTime; } }
		public static float timeScale { get; set; }
		public static int frameCount { get; internal set; }
		static Time() { timeScale = 1; }
	}

	public partial class YieldInstruction { }
	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner; internal IEnumerator m_Routine; internal string m_Method;
		internal bool m_Done, m_Stopped, m_EndOfFrame; internal int m_Frame; internal double m_Until; internal object m_Wait;
	}
	public sealed partial class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is 0 until the operation is done and then 1. Unity reports values in between
		/// while a load runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	internal static class Engine
	{
		internal const float Step = 0.02f;
		internal static List<GameObject> s_All = new List<GameObject>();
		internal static List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		internal class Invocation { public MonoBehaviour owner; public string name; public double at; public float rate; }
		internal static List<Invocation> s_Invokes = new List<Invocation>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static double s_Time, s_RealTime;
		internal static bool s_MakingAsset, s_Quit, s_InEndPhase;
		internal static AsyncOperation s_LevelOp;

		internal static IEnumerable<GameObject> Roots() { return s_All.Where(g => g.m_Transform.m_Parent == null && !g.m_Destroyed).ToArray(); }

		// Reflection calls by name, private methods and base classes included.
		static Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
		internal static MethodInfo[] Methods(Type t, string name)
		{
			KeyValuePair<Type, string> k = new KeyValuePair<Type, string>(t, name); MethodInfo[] r;
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue(k, out r)) return r;
				List<MethodInfo> l = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component); b = b.BaseType)
					l.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				return s_Methods[k] = l.ToArray();
			}
		}
		internal static bool Has(object target, string name) { return Methods(target.GetType(), name).Length > 0; }
		internal static object Call(object target, string name) { return Call(target, name, null, false); }
		internal static readonly object NoReceiver = new object();
		// Calls the method that fits the argument; an exception is printed and the caller goes on, as in Unity.
		internal static object Call(object target, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(target.GetType(), name);
			MethodInfo m = null; object[] args = null;
			foreach (MethodInfo c in ms)
			{
				ParameterInfo[] ps = c.GetParameters();
				if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { m = c; args = new[] { arg }; break; }
				if (ps.Length == 0 && m == null) { m = c; args = new object[0]; }
			}
			if (m == null && !hasArg) foreach (MethodInfo c in ms) if (c.GetParameters().Length == 1 && !c.GetParameters()[0].ParameterType.IsValueType) { m = c; args = new object[1]; }
			if (m == null) return NoReceiver;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
		// As Call; a returned IEnumerator is started as a coroutine (as Unity does for Start and messages).
		static object CallRun(Behaviour b, string name, object arg = null, bool hasArg = false)
		{
			object r = Call(b, name, arg, hasArg);
			if (r is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)r, name);
			return r;
		}
		internal static void Send(IEnumerable<GameObject> targets, string name, object arg, bool hasArg, SendMessageOptions o)
		{
			bool got = false; GameObject first = null;
			foreach (GameObject g in targets.ToArray())
			{
				if (first == null) first = g;
				if (g.m_Destroyed) continue;
				foreach (Component c in g.m_Comps.ToArray())
					if (!c.m_Destroyed && (c is Behaviour ? CallRun((Behaviour)c, name, arg, hasArg) : Call(c, name, arg, hasArg)) != NoReceiver) got = true;
			}
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!" + (first != null ? " (" + first.m_Name + ")" : ""));
		}

		// Life cycle.
		internal static void Wake(Behaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; CallRun(b, "Awake"); }
			if (b.m_Enabled && b.m_GameObject.m_Live && !b.m_Destroyed) CallRun(b, "OnEnable");
		}
		// Recomputes whether each object of the tree runs, calling Awake/OnEnable/OnDisable on a change.
		internal static void Refresh(GameObject g)
		{
			if (g == null || g.m_Destroyed) return;
			bool live = g.m_InScene && g.activeInHierarchy;
			if (live != g.m_Live)
			{
				g.m_Live = live;
				foreach (Component c in g.m_Comps.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.m_Destroyed || g.m_Live != live) continue;
					if (live) Wake(b);
					else
					{
						if (b.m_Awoken && b.m_Enabled) CallRun(b, "OnDisable");
						StopCoroutines(x => x.m_Owner == b);
					}
				}
			}
			foreach (Transform t in g.m_Transform.m_Children.ToArray()) Refresh(t.m_GameObject);
		}
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead."); return; }
			GameObject g = o as GameObject;
			if (g != null)
			{
				GameObject[] tree = g.Tree(true).ToArray();
				foreach (GameObject x in tree) foreach (Component c in x.m_Comps.ToArray()) if (c is Behaviour && x.m_Live && ((Behaviour)c).m_Awoken && ((Behaviour)c).m_Enabled && !c.m_Destroyed) CallRun((Behaviour)c, "OnDisable");
				foreach (GameObject x in tree) foreach (Component c in x.m_Comps.ToArray()) if (c is Behaviour && ((Behaviour)c).m_Awoken && !c.m_Destroyed) CallRun((Behaviour)c, "OnDestroy");
				if (g.m_Transform.m_Parent != null) g.m_Transform.m_Parent.m_Children.Remove(g.m_Transform);
				foreach (GameObject x in tree)
				{
					x.m_Destroyed = true; x.m_Live = false; s_All.Remove(x);
					foreach (Component c in x.m_Comps) Forget(c);
				}
				return;
			}
			Component k = o as Component;
			if (k != null)
			{
				Behaviour b = k as Behaviour;
				if (b != null && b.m_Awoken)
				{
					if (b.m_Enabled && k.m_GameObject.m_Live) CallRun(b, "OnDisable");
					CallRun(b, "OnDestroy");
				}
				k.m_GameObject.m_Comps.Remove(k);
				Forget(k);
				return;
			}
			o.m_Destroyed = true;
		}
		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour) { s_Invokes.RemoveAll(i => i.owner == c); StopCoroutines(x => x.m_Owner == c); }
		}

		// Coroutines.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
			if (routine == null) { c.m_Done = true; return c; }
			if (!owner.m_GameObject.m_Live) { Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"); c.m_Done = true; return c; }
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(Predicate<Coroutine> p) { foreach (Coroutine c in s_Coroutines) if (p(c)) c.m_Done = c.m_Stopped = true; }
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				// As in Unity, a coroutine waiting on this one goes on at once, in the same frame.
				c.m_Done = true;
				foreach (Coroutine w in s_Coroutines.ToArray()) if (!w.m_Done && w.m_Wait == c) Advance(w);
				return;
			}
			object y = c.m_Routine.Current;
			c.m_Frame = Time.frameCount + 1; c.m_Until = 0; c.m_Wait = null; c.m_EndOfFrame = false;
			if (y is WaitForSeconds) c.m_Until = s_Time + ((WaitForSeconds)y).m_Seconds - 1e-6;
			else if (y is WaitForEndOfFrame) { c.m_EndOfFrame = true; c.m_Frame = s_InEndPhase ? Time.frameCount + 1 : Time.frameCount; }
			else if (y is IEnumerator) c.m_Wait = StartCoroutine(c.m_Owner, (IEnumerator)y, null);
			else if (y is Coroutine || y is AsyncOperation) c.m_Wait = y;
		}
		static bool Ready(Coroutine c, bool endPhase)
		{
			if (c.m_Done || c.m_EndOfFrame != endPhase || Time.frameCount < c.m_Frame || s_Time < c.m_Until) return false;
			if (c.m_Wait is Coroutine) return ((Coroutine)c.m_Wait).m_Done && !((Coroutine)c.m_Wait).m_Stopped; // a stopped one never lets its waiter go on
			if (c.m_Wait is AsyncOperation) return ((AsyncOperation)c.m_Wait).isDone;
			return true;
		}
		static void RunCoroutines(bool endPhase)
		{
			s_InEndPhase = endPhase;
			foreach (Coroutine c in s_Coroutines.ToArray()) if (Ready(c, endPhase)) Advance(c);
			s_Coroutines.RemoveAll(c => c.m_Done);
			s_InEndPhase = false;
		}

		// One frame of the player loop.
		internal static void Frame()
		{
			Time.frameCount++;
			// Each frame counts a fixed 0.02 seconds times timeScale, whatever time really passed;
			// Unity measures the real length of the frame. For example, timeScale 0.5 gives a
			// deltaTime of 0.01 on every frame.
			Time.deltaTime = Step * Time.timeScale;
			// realtimeSinceStartup also advances by a fixed 0.02 per frame, ignoring timeScale,
			// rather than following the wall clock as in Unity. Player.Wait(1) therefore runs
			// exactly 50 frames: the end is 1 - 1e-6 ahead, and 50 steps of 0.02 reach it.
			s_Time += Time.deltaTime; s_RealTime += Step;
			Func<Behaviour, bool> runs = b => !b.m_Destroyed && b.m_Enabled && b.m_GameObject.m_Live;
			// As Unity's delayed start: what was added before this point (by Update or a coroutine too) starts before it runs.
			Func<List<Behaviour>> start = () =>
			{
				List<Behaviour> l = new List<Behaviour>();
				foreach (GameObject g in s_All.ToArray()) if (g.m_Live) foreach (Component c in g.m_Comps) if (c is Behaviour) l.Add((Behaviour)c);
				foreach (Behaviour b in l) if (!b.m_Started && runs(b)) { b.m_Started = true; CallRun(b, "Start"); }
				return l;
			};
			List<Behaviour> list = start();
			// FixedUpdate runs exactly once per frame, just before Update, over the same list.
			// Unity calls it on its own fixed timestep, which can mean zero or several calls in
			// one frame.
			foreach (string m in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in list) if (b.m_Started && runs(b) && Has(b, m)) Call(b, m);
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.at > s_Time + 1e-6 || !s_Invokes.Contains(i)) continue;
				if (i.rate >= 0) i.at += Math.Max(i.rate, Step); else s_Invokes.Remove(i);
				if (i.owner) Call(i.owner, i.name);
			}
			RunCoroutines(false);
			list = start();
			foreach (Behaviour b in list) if (b.m_Started && runs(b) && Has(b, "LateUpdate")) Call(b, "LateUpdate");
			RunCoroutines(true);
			for (int n = 0; n < 100; n++)
			{
				KeyValuePair<Object, double>[] due = s_Destroys.Where(d => d.Value <= s_Time + 1e-6).ToArray();
				if (due.Length == 0) break;
				s_Destroys.RemoveAll(d => d.Value <= s_Time + 1e-6);
				foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
			}
			if (s_LevelOp != null) LoadLevelNow();
		}
		static void LoadLevelNow()
		{
			AsyncOperation op = s_LevelOp; s_LevelOp = null;
			foreach (GameObject r in Roots()) if (!r.m_Keep) DestroyNow(r);
			// After a load, only the kept roots remain, plus one new blank object named Scene.
			// Unity would build the objects stored in the scene it was asked to load.
			new GameObject("Scene") { m_Blank = true };
			op.isDone = true;
		}
		internal static AsyncOperation LoadLevel() { return s_LevelOp = new AsyncOperation(); }
		internal static void Reset()
		{
			foreach (GameObject r in Roots()) DestroyNow(r);
			s_All.Clear(); s_Destroys.Clear(); s_Invokes.Clear(); s_Coroutines.Clear();
			s_Time = s_RealTime = 0; Time.frameCount = 0; Time.timeScale = 1; Time.deltaTime = 0;
			s_Quit = false; s_LevelOp = null;
			// Each Reset gives the generator the same fixed seed. Unity's Random starts from a
			// seed that differs between runs.
			Random.s_Rng = new System.Random(12345); Resources.s_Cache.Clear(); Resources.s_Dir = null;
		}

		// Instantiate: a deep copy of the tree; fields that Unity serializes are copied, references inside the tree remapped.
		internal static Object Clone(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
			Dictionary<object, object> map = new Dictionary<object, object>();
			if (src == null) { Object o = original.CloneShallow(); CopyFields(original, o, o.GetType(), map, 0); o.m_Name = original.m_Name + "(Clone)"; return o; }
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
			copy.m_Name = src.m_Name + "(Clone)";
			Transform t = copy.m_Transform;
			t.m_LocalPosition = src.m_Transform.position; t.m_LocalRotation = src.m_Transform.rotation;
			if (src.m_Transform.m_Parent != null) t.m_LocalScale = src.m_Transform.lossyScale;
			foreach (GameObject g in copy.Tree(true)) { g.m_InScene = true; s_All.Add(g); }
			Refresh(copy);
			return (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.m_Name, false) { m_Active = src.m_Active, m_Blank = src.m_Blank, layer = src.layer, tag = src.tag };
			map[src] = g; map[src.m_Transform] = g.m_Transform;
			g.m_Transform.m_LocalPosition = src.m_Transform.m_LocalPosition; g.m_Transform.m_LocalRotation = src.m_Transform.m_LocalRotation; g.m_Transform.m_LocalScale = src.m_Transform.m_LocalScale;
			foreach (Component c in src.m_Comps)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = g; n.m_Blank = c.m_Blank; g.m_Comps.Add(n); map[c] = n;
				if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform ch in src.m_Transform.m_Children)
			{
				if (ch.m_Destroyed) continue;
				GameObject cc = CloneTree(ch.m_GameObject, map, pairs);
				cc.m_Transform.m_Parent = g.m_Transform; g.m_Transform.m_Children.Add(cc.m_Transform);
			}
			return g;
		}
		static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		// A component type by short name: src's Assembly-CSharp first, then the stand-ins, then the rest.
		internal static Type FindType(string name)
		{
			lock (s_Types)
			{
				Type r;
				if (s_Types.TryGetValue(name, out r)) return r;
				try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : IsStubAssembly(a) ? 1 : 2))
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
					r = ts.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
					if (r != null) break;
				}
				return s_Types[name] = r;
			}
		}
		static bool IsStubAssembly(Assembly a) { string n = a.GetName().Name; return n == "UnityEngine" || n == "Assembly-CSharp-firstpass"; }
		internal static bool IsStubType(Type t) { return IsStubAssembly(t.Assembly); }
		static readonly object Skip = new object();
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool stub = IsStubType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!stub && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					object v = CopyValue(f.GetValue(from), f.FieldType, map, stub, depth);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}
		// What Unity serializes: primitives, strings, enums, engine structs, Object references, arrays/lists of these, [Serializable] classes.
		static object CopyValue(object v, Type ft, Dictionary<object, object> map, bool stub, int depth)
		{
			if (v == null) return ft.IsValueType ? Skip : null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (depth > 7) return Skip;
			if (t.IsArray)
			{
				Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), t.GetElementType(), map, stub, depth + 1); if (e == Skip) return Skip; r.SetValue(e, i); }
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t), s = (IList)v;
				foreach (object x in s) { object e = CopyValue(x, t.GetGenericArguments()[0], map, stub, depth + 1); if (e == Skip) return Skip; l.Add(e); }
				return l;
			}
			if (stub && v is IDictionary) return Activator.CreateInstance(t, v);
			bool own = IsStubType(t) || t.IsSerializable && t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System");
			if (own && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, t, map, depth + 1);
				return n;
			}
			return stub ? v : Skip;
		}
	}

	// The player: runs frames and the commands of a run (click, send, type, wait, dump, quit).
	public static partial class Player
	{
		public static void Frame() { Engine.Frame(); }
		public static void Wait(float seconds)
		{
			double end = Engine.s_RealTime + seconds - 1e-6;
			while (Engine.s_RealTime < end && !Engine.s_Quit) { Engine.Frame(); System.Threading.Thread.Sleep(2); }
		}
		public static void Reset() { Engine.Reset(); }
		public static void Run(System.IO.TextReader input)
		{
			Engine.Frame();
			string line;
			while (!Engine.s_Quit && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				if (!Execute(line)) break;
				Wait(0.1f);
			}
		}
		// Runs one command line; false once the run is to end.
		public static bool Execute(string commandLine)
		{
			string line = commandLine.Trim();
			Debug.Log("> " + line);
			string[] w = line.Split(new[] { ' ' }, 2);
			string cmd = w[0], rest = w.Length > 1 ? w[1].Trim() : "";
			GameObject g;
			switch (cmd)
			{
				case "quit": Engine.s_Quit = true; return false;
				case "wait":
					float s;
					if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) Wait(s); else Debug.Log("wait: bad number '" + rest + "'");
					break;
				case "click": if ((g = Obj(rest)) != null && Hit(g)) g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); break;
				case "send":
					string[] a = rest.Split(new[] { ' ' }, 3);
					if (a.Length < 2) { Debug.Log("send: usage send PATH METHOD [ARG]"); break; }
					if ((g = Obj(a[0])) == null) break;
					if (a.Length > 2) g.SendMessage(a[1], a[2]); else g.SendMessage(a[1]);
					break;
				case "type":
					string[] b = rest.Split(new[] { ' ' }, 2);
					if ((g = Obj(b[0])) == null) break;
					Component inp = g.GetComponent("UIInput");
					if (inp == null) { Debug.Log("type: no UIInput on " + b[0]); break; }
					SetMember(inp, "text", b.Length > 1 ? b[1] : "");
					break;
				case "dump":
					if (rest.Length == 0) foreach (GameObject r in Engine.Roots()) Dump(r, 0);
					else if ((g = Obj(rest)) != null) Dump(g, 0);
					break;
				default: Debug.Log("unknown command: " + cmd); break;
			}
			return !Engine.s_Quit;
		}
		// As NGUI's camera does before OnClick: UICamera.lastHit holds the hit of its ray on the object's collider;
		// a disabled collider takes no hit, so no click.
		static bool Hit(GameObject g)
		{
			Type t = Engine.FindType("UICamera");
			Collider c = g.GetComponent<Collider>() ?? g.GetComponent<BoxCollider>();
			if (c != null && !c.enabled) { Debug.Log("click: the collider of '" + g.name + "' is disabled; no click"); return false; }
			if (t != null && c != null) t.GetField("lastHit").SetValue(null, new RaycastHit { collider = c });
			return true;
		}
		static GameObject Obj(string path)
		{
			GameObject g = path.Length > 0 ? GameObject.Find(path) : null;
			if (g == null) Debug.Log("no active object at path '" + path + "'");
			return g;
		}
		static void SetMember(object o, string name, object v)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(o, v, null); return; }
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(o, v); return; }
			}
		}
		static object GetMember(object o, string name)
		{
			PropertyInfo p = o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) return p.GetValue(o, null);
			FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public);
			return f != null ? f.GetValue(o) : null;
		}
		static void Dump(GameObject g, int depth)
		{
			if (!g.activeInHierarchy) return;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(new string(' ', depth * 2) + g.name);
			foreach (Component c in g.m_Comps)
				foreach (string m in new[] { "text", "spriteName" })
				{
					object v = null;
					try { if (!(c is Transform)) v = GetMember(c, m); } catch (Exception) { }
					if (v != null) sb.Append(" [" + c.GetType().Name + " " + m + "=\"" + v + "\"]");
				}
			Debug.Log(sb.ToString());
			foreach (Transform t in g.m_Transform.m_Children.ToArray()) Dump(t.m_GameObject, depth + 1);
		}
	}
}
