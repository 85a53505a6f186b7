// Stand-in for the Unity engine: Resources (text assets, plain prefab descriptions, blank placeholders).
// A plain prefab description, Resources/<path>.prefab, is one line an object or component, indented two
// spaces a level ('#' starts a comment): "Name" is an object (the first line the root, "~Name" starts
// inactive), "+Type field=value ..." a component on the object above. A value is parsed for the field's
// type: a Resources path for an asset, "@a/b" the object a/b inside the prefab (or its component), and
// a,b,c for a list or an array.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { string s = System.Text.Encoding.UTF8.GetString(m_Bytes); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
		public override string ToString() { return text; }
	}

	public static partial class Resources
	{
		internal static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static string s_Dir;
		static readonly string[] TextExts = { ".txt", ".csv", ".xml", ".bytes", ".json", ".htm", ".html", ".yaml", ".fnt", ".tsv" };
		// UNITY_RESOURCES, else the first folder "Resources" walking up from the current directory, then from this assembly's.
		internal static string Folder
		{
			get
			{
				if (s_Dir != null) return s_Dir;
				string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return s_Dir = env;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(typeof(Resources).Assembly.Location) })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return s_Dir = Path.Combine(d.FullName, "Resources");
				return s_Dir = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}
		// Finds Resources/<path>.<ext>, matching names without regard to case, as Unity does.
		static string FindFile(string path)
		{
			string dir = Folder;
			string[] parts = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string p = parts[i];
				if (i < parts.Length - 1) { dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), p, StringComparison.OrdinalIgnoreCase)); if (dir == null) return null; }
				else return Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), p, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta")).OrderBy(f => f.EndsWith(".prefab") ? 0 : 1).FirstOrDefault();
			}
			return null;
		}
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = type.FullName + ":" + path.ToLowerInvariant();
			Object o;
			if (s_Cache.TryGetValue(key, out o) && o) return o;
			o = LoadNew(path, type);
			if (o != null) s_Cache[key] = o;
			return o;
		}
		static Object LoadNew(string path, Type type)
		{
			string file = FindFile(path), ext = file != null ? Path.GetExtension(file).ToLowerInvariant() : "";
			string last = path.Substring(path.LastIndexOf('/') + 1);
			bool text = TextExts.Contains(ext);
			if (text && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { m_Name = last, m_Bytes = File.ReadAllBytes(file) };
			if (type.IsAssignableFrom(typeof(GameObject))) return text ? null : LoadGameObject(path, file);
			if (typeof(Component).IsAssignableFrom(type)) { GameObject g = Load<GameObject>(path); return g != null ? g.GetComponent(type) : null; }
			if (type == typeof(TextAsset) || type.IsAbstract) return null;
			Object a = (Object)Activator.CreateInstance(type, true);
			a.m_Name = last;
			return a;
		}
		static GameObject LoadGameObject(string path, string file)
		{
			bool was = Engine.s_MakingAsset; Engine.s_MakingAsset = true;
			try
			{
				if (file == null || !file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
					return new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { m_Blank = true };
				return ParsePrefab(path, File.ReadAllLines(file));
			}
			finally { Engine.s_MakingAsset = was; }
		}
		static GameObject ParsePrefab(string path, string[] lines)
		{
			List<GameObject> stack = new List<GameObject>();
			List<Action> refs = new List<Action>();
			foreach (string raw in lines)
			{
				string s = raw.Trim();
				if (s.Length == 0 || s[0] == '#') continue;
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				if (depth > stack.Count || (s[0] == '+' ? depth == 0 : depth == 0 && stack.Count > 0)) { Debug.LogWarning(path + ".prefab: misplaced line '" + s + "'"); continue; }
				if (s[0] == '+')
				{
					string[] w = s.Substring(1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					Type t = Engine.FindType(w[0]);
					if (t == null) { Debug.LogWarning(path + ".prefab: no component type '" + w[0] + "'"); continue; }
					Component c = stack[depth - 1].AddComponent(t);
					// As Unity's serializer does, a described component's public lists and arrays are never null.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
						if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
							f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
					// A value "@a/b" is a reference inside the prefab (as Unity serializes one): the object a/b under the root, or a component of it.
					foreach (string kv in w.Skip(1)) { int i = kv.IndexOf('='); GameObject root = stack[0]; if (i > 0 && kv.Substring(i + 1).StartsWith("@")) refs.Add(() => SetField(c, kv.Substring(0, i), kv.Substring(i + 1), path, root)); else if (i > 0) SetField(c, kv.Substring(0, i), kv.Substring(i + 1), path, root); }
					continue;
				}
				bool off = s[0] == '~';
				GameObject g = new GameObject(off ? s.Substring(1) : s) { m_Blank = true, m_Active = !off };
				if (depth > 0) g.m_Transform.SetParent(stack[depth - 1].m_Transform, false);
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(g);
			}
			refs.ForEach(a => a());
			return stack.Count > 0 ? stack[0] : new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { m_Blank = true };
		}
		static void SetField(object c, string name, string value, string path, GameObject root)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo f = t.GetField(name, bf);
				PropertyInfo p = f == null ? t.GetProperty(name, bf) : null;
				if (f == null && (p == null || !p.CanWrite)) continue;
				Type ft = f != null ? f.FieldType : p.PropertyType;
				// A list or an array of objects takes its values separated by commas.
				Type et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				object v = et == null || !typeof(Object).IsAssignableFrom(et) ? Value(value, ft, root) : null;
				if (v == null) { System.Collections.IList l = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et)); foreach (string e in value.Split(',')) l.Add(Value(e, et, root)); v = ft.IsArray ? l.GetType().GetMethod("ToArray").Invoke(l, null) : l; }
				if (f != null) f.SetValue(c, v); else p.SetValue(c, v, null);
				return;
			}
			Debug.LogWarning(path + ".prefab: no field '" + name + "' on " + c.GetType().Name);
		}
		static object Value(string value, Type ft, GameObject root)
		{
			Transform r = value.StartsWith("@") && typeof(Object).IsAssignableFrom(ft) ? root.m_Transform.Find(value.Substring(1)) : null;
			return r != null ? (ft == typeof(GameObject) ? r.gameObject : (object)r.gameObject.GetComponent(ft)) : typeof(Object).IsAssignableFrom(ft) ? Load(value, ft) : ft.IsEnum ? Enum.Parse(ft, value, true) : Convert.ChangeType(value, ft, CultureInfo.InvariantCulture);
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}
}
