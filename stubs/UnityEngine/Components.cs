// Stand-in for the Unity engine: cameras, physics (none), renderers, assets, animation, audio, navigation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public sealed partial class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		float m_Aspect = -1;
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : pixelWidth / (float)pixelHeight; } set { m_Aspect = value; } }
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return Engine.s_All.Where(g => g.m_Live).SelectMany(g => g.m_Comps.OfType<Camera>()).Where(c => c.enabled && !c.m_Destroyed).ToArray(); } }
		// Plain projection: camera space has +z forward; z of a screen point is the distance from the camera.
		Vector3 Half(float z) { float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); return new Vector3(h * aspect, h, 1); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { Vector3 h = Half(v.z); return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z); }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position), h = Half(c.z);
			return new Vector3(h.x == 0 ? 0.5f : (c.x / h.x + 1) / 2, h.y == 0 ? 0.5f : (c.y / h.y + 1) / 2, c.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 a = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), b = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1));
			return new Ray(a, b - a);
		}
	}
	public enum RenderingPath { UsePlayerSettings = -1 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2 }

	// No physics world: rays hit nothing.
	public static partial class Physics
	{
		/// <summary>
		/// Every overload returns false with a default hit, whatever the ray, distance or mask.
		/// Unity tests the ray against the colliders in the scene and fills hitInfo when one is
		/// struck.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = -1) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = -1) { hitInfo = new RaycastHit(); return false; }
	}
	public partial class Collider : Component
	{
		public bool enabled = true;
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}
	public partial class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
	}

	public partial class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials = new Material[0];
		bool m_Own;
		// A blank renderer has one default material.
		Material[] Mats { get { if (m_Materials.Length == 0 && (m_Blank || m_GameObject.m_Blank)) m_Materials = new[] { new Material((Shader)null) { name = "Default" } }; return m_Materials; } }
		public Material[] sharedMaterials { set { m_Materials = value ?? new Material[0]; m_Own = false; } }
		public Material sharedMaterial { get { return Mats.Length > 0 ? m_Materials[0] : null; } set { sharedMaterials = new[] { value }; } }
		// The first use of material/materials gives this renderer its own copies.
		public Material[] materials { get { if (!m_Own) { m_Materials = Mats.Select(m => m != null ? Instantiate(m) : null).ToArray(); m_Own = true; } return m_Materials; } }
		public Material material { get { return materials.Length > 0 ? m_Materials[0] : null; } }
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { }

	public partial class Shader : Object
	{
		/// <summary>
		/// Any name, known or not, gives a new shader that carries that name. Unity's Shader.Find
		/// returns null when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { m_Name = name }; }
	}
	public partial class Material : Object
	{
		Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Texture mainTexture { set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture t) { m_Props[name] = t; }
		public void SetTextureScale(string name, Vector2 scale) { m_Props[name + "/scale"] = scale; }
		public void SetTextureOffset(string name, Vector2 offset) { m_Props[name + "/offset"] = offset; }
	}
	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }
	public partial class RenderTexture : Texture
	{
		/// <summary>
		/// The size, depth and format are dropped, so the texture keeps none of them. Unity's
		/// RenderTexture is created with these values.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default) { }
	}
	public enum RenderTextureReadWrite { Default, sRGB }
	public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 5 }
	public sealed partial class AnimationEvent
	{
		public string functionName = "", stringParameter = "";
		public float floatParameter, time;
		public int intParameter;
	}
	public sealed partial class AnimationClip : Object
	{
		internal List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; set; }
		public WrapMode wrapMode { get; }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
	}
	public sealed partial class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		/// <summary>
		/// This has no setter and is never set, so every state sits on layer 0. Play with
		/// StopSameLayer therefore stops all other states, whereas Unity lets states on other
		/// layers go on.
		/// </summary>
		public int layer { get; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0; } }
		public AnimationState() { speed = 1; }
	}
	// Legacy animation: states keep their time and stop at the end of a clip that does not loop; events fire as time passes.
	public sealed partial class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		List<KeyValuePair<string, AnimationState>> m_Queue = new List<KeyValuePair<string, AnimationState>>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_States.FirstOrDefault(x => x.name == name);
				// On a blank object, an unknown name makes a new empty state and returns it.
				// Unity's indexer gives null for a name that has no state.
				if (s == null && m_GameObject.m_Blank && name != null) s = AddClip(new AnimationClip { m_Name = name }, name);
				return s;
			}
		}
		public bool isPlaying { get { return m_States.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = m_States.FirstOrDefault(x => x.name == name); return s != null && s.enabled; }
		public AnimationClip GetClip(string name) { AnimationState s = m_States.FirstOrDefault(x => x.name == name); return s != null ? s.clip : null; }
		public AnimationState AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState s = new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode };
			m_States.Add(s);
			return s;
		}
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (animation == null) return false;
			AnimationState s = this[animation];
			if (s == null && clip != null && clip.name == animation) s = AddClip(clip, animation);
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// There is no blending: the state starts at once, as with Play, and fadeLength is ignored.
		/// Unity fades the weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode); else m_Queue.Add(new KeyValuePair<string, AnimationState>(animation, s));
			return s;
		}
		public void Stop() { m_Queue.Clear(); foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0; } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
		void Start() { if (playAutomatically && clip != null) Play(); }
		void Update()
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.enabled) continue;
				float from = s.time, len = s.length;
				s.time += Time.deltaTime * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				bool loops = w == WrapMode.Loop || w == WrapMode.PingPong;
				if (s.clip != null)
					foreach (AnimationEvent e in s.clip.m_Events)
					{
						float et = e.time;
						bool hit = loops && len > 0 ? Passed(from, s.time, et, len) : from < et && et <= s.time || from == 0 && et == 0;
						if (hit) FireEvent(e);
					}
				if (!loops && w != WrapMode.ClampForever && s.time >= len) { s.enabled = false; s.time = 0; }
			}
			if (m_Queue.Count > 0 && !isPlaying) { KeyValuePair<string, AnimationState> q = m_Queue[0]; m_Queue.RemoveAt(0); Play(q.Key); }
		}
		static bool Passed(float from, float to, float t, float len)
		{
			for (float k = (float)Math.Floor(from / len) * len; k <= to; k += len) if (from < k + t && k + t <= to || from == 0 && k + t == 0) return true;
			return false;
		}
		void FireEvent(AnimationEvent e)
		{
			object arg = null; bool has = true;
			foreach (Component c in m_GameObject.m_Comps.ToArray())
			{
				System.Reflection.MethodInfo m = Engine.Methods(c.GetType(), e.functionName).FirstOrDefault();
				if (m == null) continue;
				Type pt = m.GetParameters().Length > 0 ? m.GetParameters()[0].ParameterType : null;
				arg = pt == null ? null : pt == typeof(string) ? e.stringParameter : pt == typeof(float) ? e.floatParameter : pt == typeof(int) ? (object)e.intParameter : (object)e;
				Engine.Call(c, e.functionName, arg, pt != null);
				has = false;
			}
			if (has) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! (" + name + ")");
		}
	}

	public sealed partial class AudioClip : Object
	{
		/// <summary>
		/// This has no setter and is never set, so it is always 0. A played clip therefore stops on
		/// the source's next Update (time &gt;= 0), even with loop on, because looping needs a
		/// length above 0. In Unity this is the clip's duration.
		/// </summary>
		public float length { get; }
	}
	// Keeps the playing state on the clock: a clip that does not loop stops when its length has passed.
	public sealed partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, playOnAwake = true;
		bool m_Playing;
		public void Play() { m_Playing = clip != null; time = 0; }
		public void Stop() { m_Playing = false; time = 0; }
		/// <summary>
		/// The body is empty: nothing is played and no state changes. Unity plays the clip once at
		/// the source's volume times volumeScale, alongside the source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
		void Awake() { if (playOnAwake && clip != null) Play(); }
		void Update()
		{
			if (!m_Playing) return;
			time += Time.deltaTime * pitch;
			if (time >= clip.length) { if (loop && clip.length > 0) time %= clip.length; else { m_Playing = false; time = 0; } }
		}
	}

	// Moves in a straight line toward the destination at its speed.
	public sealed partial class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance;
		public bool updateRotation = true;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		Vector3 m_Destination; bool m_HasPath;
		public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }
		public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0; } }
		void Update()
		{
			if (!m_HasPath) return;
			Vector3 p = transform.position, d = m_Destination - p;
			if (d.magnitude <= Math.Max(stoppingDistance, 1e-4f)) { m_HasPath = false; return; }
			// The agent moves at full speed from the first frame and turns to face its move at
			// once. Acceleration and angularSpeed are never read, whereas Unity's agent speeds up
			// by acceleration and turns at angularSpeed.
			transform.position = Vector3.MoveTowards(p, m_Destination, speed * Time.deltaTime);
			Vector3 flat = new Vector3(d.x, 0, d.z);
			if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, HighQualityObstacleAvoidance }

	// Nothing is drawn: gizmos and immediate-mode GUI keep only their state.
	public static partial class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
	public static partial class GUI
	{
		public static void Label(Rect position, string text) { }
	}
}
