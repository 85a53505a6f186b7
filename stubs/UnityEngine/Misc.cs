// Stand-in for the Unity engine: Debug, Application, Input, Screen, PlayerPrefs, enums and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
namespace UnityEngine
{
	public static partial class Debug
	{
		static readonly object s_Lock = new object();
		internal static void Write(string s) { lock (s_Lock) { Console.Out.WriteLine(s); Console.Out.Flush(); } }
		static string Str(object m) { return m == null ? "Null" : m.ToString(); }
		/// <summary>
		/// Prints the text to standard output under a lock, adding Warning and Error prefixes for
		/// those levels; Unity sends it to its own console and log instead.
		/// </summary>
		public static void Log(object message) { Write(Str(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Str(message)); }
		public static void LogError(object message) { Write("Error: " + Str(message)); }
		public static void LogException(Exception exception)
		{
			Write("Exception: " + string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("(wrapper managed-to-native)") && !l.Contains(" UnityEngine.Engine.")).ToArray()));
		}
	}

	public static partial class Application
	{
		/// <summary>
		/// Fixed at LinuxPlayer in this stub, unlike Unity, which reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void Quit() { Engine.s_Quit = true; }
		/// <summary>
		/// Only prints the address here, whereas Unity opens it with the system's handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Write("OpenURL " + url); }
		public static string persistentDataPath
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("UNITY_DATA");
				if (string.IsNullOrEmpty(d)) d = Path.Combine(Directory.GetCurrentDirectory(), ".unitydata");
				Directory.CreateDirectory(d);
				return d;
			}
		}
		/// <summary>
		/// The level name is ignored in this stub; Unity loads the named level.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLevel(); }
	}

	// No input device: nothing is pressed, the pointer rests at the origin.
	public static partial class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0; }
	}

	public static partial class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// Fixed at 960 by 640 here, unlike Unity, which reports the real screen or window size.
		/// </summary>
		static Screen() { width = 960; height = 640; }
	}
	public static partial class SleepTimeout { public const int NeverSleep = -1; }

	// Kept in a plain file (key, type, value per line) under persistentDataPath, written at each change.
	public static partial class PlayerPrefs
	{
		static Dictionary<string, object> s_Prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_Prefs != null) return s_Prefs;
				s_Prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string l in File.ReadAllLines(FilePath))
					{
						string[] p = l.Split(new[] { '\t' }, 3);
						if (p.Length < 3) continue;
						string k = Unescape(p[0]), v = Unescape(p[2]);
						s_Prefs[k] = p[1] == "i" ? (object)int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return s_Prefs;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(s[i]);
			return b.ToString();
		}
		static void Set(string key, object v) { lock (typeof(PlayerPrefs)) { Prefs[key] = v; Save(); } }
		static T Get<T>(string key, T def) { lock (typeof(PlayerPrefs)) { object v; return Prefs.TryGetValue(key, out v) && v is T ? (T)v : def; } }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void Save()
		{
			lock (typeof(PlayerPrefs))
				File.WriteAllLines(FilePath, Prefs.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
					Escape(kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).ToArray());
		}
	}

	public partial class ScriptableObject : Object { }

	public partial class UnityException : Exception { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
namespace UnityEngine.UI { internal static class Namespace { } }
