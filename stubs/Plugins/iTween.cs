// Replaces the iTween package, from its callers in src/: moves, scales and rotates an object over time, then sends its completion message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public string type, method;
	public bool isRunning;
	Hashtable args;
	float time, delay, clock;
	bool local;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, "scale", "by"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
	// Stops and removes every tween of the object.
	public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Kill(); }

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[((string)e.Key).ToLowerInvariant()] = e.Value;
		// A new tween of a kind replaces the running one of that kind.
		foreach (iTween t in target.GetComponents<iTween>()) if (t.type == type) t.Kill();
		iTween n = target.AddComponent<iTween>();
		n.type = type; n.method = method; n.args = a;
		n.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		n.delay = a.Contains("delay") ? Convert.ToSingle(a["delay"]) : 0f;
		n.local = a.Contains("islocal") && (bool)a["islocal"];
	}
	void Kill() { isRunning = false; enabled = false; Destroy(this); }

	Vector3 Value
	{
		get { return type == "move" ? (local ? transform.localPosition : transform.position) : type == "scale" ? transform.localScale : local || method == "add" ? transform.localEulerAngles : transform.eulerAngles; }
		set
		{
			if (type == "move") { if (local) transform.localPosition = value; else transform.position = value; }
			else if (type == "scale") transform.localScale = value;
			else if (local || method == "add") transform.localEulerAngles = value; else transform.eulerAngles = value;
		}
	}
	// The end value from the args: a whole vector (position, scale, rotation, amount) or single axes x, y, z.
	void Begin()
	{
		isRunning = true;
		from = Value;
		string key = type == "move" ? "position" : type == "scale" ? "scale" : method == "add" ? "amount" : "rotation";
		Vector3 v = method == "by" ? Vector3.one : method == "add" ? Vector3.zero : from;
		if (args.Contains(key)) v = args[key] is Transform ? ((Transform)args[key]).position : (Vector3)args[key];
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++) if (args.Contains(axes[i])) v[i] = Convert.ToSingle(args[axes[i]]);
		to = method == "by" ? Vector3.Scale(from, v) : method == "add" ? from + v : v;
	}

	void Update()
	{
		clock += Time.deltaTime;
		if (clock < delay - 1e-5f) return;
		if (!isRunning) Begin();
		float p = time > 0f ? (clock - delay) / time : 1f;
		// Easing is fixed in this stub: every tween follows the easeOutExpo curve below and plays
		// once, whatever its easetype or looptype args say, unlike iTween, which honours both.
		if (p < 1f - 1e-5f)
		{
			// iTween's default ease: fast out, slowing at the end.
			Value = Vector3.LerpUnclamped(from, to, 1f - Mathf.Pow(2f, -10f * p));
			return;
		}
		Value = to;
		Kill();
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
