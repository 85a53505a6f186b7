// Test helper: runs the program as example/ starts it, against the server stand-in run in this process
// with example/start.script and a test's own lines, and drives it with the player's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

static class Game
{
	public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
	const string Anchor = "System/UICamera/Anchor";

	static string FindRoot(string dir)
	{
		while (!File.Exists(Path.Combine(dir, "example", "start.script"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	/// <summary>Starts the server with the start script plus extra lines (or those alone), and the client up to its login panel.</summary>
	public static void Start(string extraScript = "", bool alone = false)
	{
		Stop();
		MainScript.m_GameSocket = null; GameSocket.m_IsLinkScenc = false; // as a new process starts: the last run's closed socket is not this run's lost connection
		string[] start = alone ? new string[0] : File.ReadAllLines(Path.Combine(Root, "example", "start.script"));
		GameServer.Start(start.Concat(extraScript.Split('\n')), 4321, 7777);
		LoginSocket.m_szIp = "127.0.0.1";
		new GameObject("Main").AddComponent<Main>();
		Player.Wait(1f);
	}

	/// <summary>Ends the previous program as a process exit would: its sockets close through the program's own
	/// Close (so their threads end without reporting a lost connection), its objects go, the server stops.</summary>
	static void Stop()
	{
		foreach (Action close in new Action[] { () => MainScript.m_GameSocket.Close(), () => MainScript.m_LoginSocket.Close() })
			try { close(); } catch (NullReferenceException) { }
		Player.Reset();
		// A new process starts with the scripts' static fields fresh: defaults, then their static initializers.
		foreach (Type type in typeof(MainScript).Assembly.GetTypes().Concat(typeof(UILabel).Assembly.GetTypes()))
		{
			if (type.ContainsGenericParameters) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
		}
		GameServer.Stop();
		System.Threading.Thread.Sleep(50);
	}

	public static void Run(params string[] commands)
	{
		foreach (string c in commands) Player.Execute(c.Replace("ANCHOR", Anchor));
	}

	public static void LogIn(string account = "alice", string password = "123456")
	{
		Run("type ANCHOR/LoginPanel/Login_Register/Acc_Input " + account, "type ANCHOR/LoginPanel/Login_Register/Pass_Input " + password,
			"send ANCHOR SendLongin", "wait 1");
	}

	/// <summary>Runs example/start.cmds: logs in, chooses the first server, creates a role with a random name
	/// and enters the game; the server runs example/start.script with a job's script (example/jobs/NAME.script) or lines.</summary>
	public static void EnterGame(string jobScript = "")
	{
		string file = Path.Combine(Root, "example", "jobs", jobScript + ".script");
		Start(jobScript.Length > 0 && File.Exists(file) ? File.ReadAllText(file) : jobScript);
		Run(File.ReadAllLines(Path.Combine(Root, "example", "start.cmds")));
	}

	/// <summary>The server pushes one packet ("send MAIN SUB fields...") to the game client; the client runs a while.</summary>
	public static void Push(string action, float seconds = 1f)
	{
		GameServer.Push("game", action);
		Player.Wait(seconds);
	}

	public static GameObject Find(string path) { return GameObject.Find(path.Replace("ANCHOR", Anchor)); }

	public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	public static T Handle<T>() where T : Component { return GameObject.Find(Anchor).GetComponent<T>(); }

	/// <summary>The payloads (hex) of what the client sent under main/sub.</summary>
	public static string[] Sent(int main, int sub)
	{
		lock (GameServer.Received)
			return GameServer.Received.Select(r => r.Split(' ')).Where(w => w[1] == main.ToString() && w[2] == sub.ToString()).Select(w => w[3]).ToArray();
	}
}
