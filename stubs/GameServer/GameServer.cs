// Stand-in for the game's login server and game server: listens on 127.0.0.1, prints every packet a
// client sends, and answers only from the script file it is given (it holds no answer of its own).
//
// Script lines (# starts a comment):
//   on connect login|game          packets below go out when a client connects to that port
//   on login|game MAIN SUB [once]  packets below go out when the client sends MAIN/SUB on that port
//                                  (with "once": only the first time)
//   send MAIN SUB [type:value ...] one packet; types as Cache reads them: int short byte long float string
//                                  (string:"two words" keeps spaces; float is sent as Cache's WriteFloatNew, x100)
//   close                          closes the connection (after the packets above it)
// Usage: GameServer.exe SCRIPT [SCRIPT...]   (the scripts are read as one; login port 4321, game port 7777)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class GameServer
{
	class Rule { public string Server, Key; public bool Once, Done; public List<string> Actions = new List<string>(); }
	static readonly List<Rule> rules = new List<Rule>();
	static readonly object printLock = new object();

	public static int Main(string[] args)
	{
		if (args.Length < 1) { Console.Error.WriteLine("usage: GameServer.exe SCRIPT [SCRIPT...]"); return 2; }
		Start(args.SelectMany(File.ReadAllLines), 4321, 7777);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	/// <summary>Every packet the clients sent, as "server main sub payload-hex" (tests read it).</summary>
	public static readonly List<string> Received = new List<string>();
	static readonly List<TcpListener> listeners = new List<TcpListener>();
	static readonly Dictionary<string, Socket> lastClient = new Dictionary<string, Socket>();

	public static void Start(IEnumerable<string> script, int loginPort, int gamePort)
	{
		Rule cur = null;
		foreach (string raw in script)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w[0] == "on")
			{
				cur = new Rule { Server = w[1] == "connect" ? w[2] : w[1], Key = w[1] == "connect" ? "connect" : w[2] + " " + w[3], Once = w[w.Length - 1] == "once" };
				rules.Add(cur);
			}
			else if (cur == null) throw new InvalidDataException("an action before any 'on' line: " + line);
			else { Encode(line); cur.Actions.Add(line); }
		}
		Listen("login", loginPort);
		Listen("game", gamePort);
		Print("listening on 127.0.0.1: login " + loginPort + ", game " + gamePort);
	}

	/// <summary>Closes the ports and the connections and forgets the script.</summary>
	public static void Stop()
	{
		lock (listeners) { foreach (var l in listeners) l.Stop(); listeners.Clear(); }
		lock (lastClient) { foreach (var s in lastClient.Values) s.Close(); lastClient.Clear(); }
		lock (rules) rules.Clear();
		lock (Received) Received.Clear();
	}

	/// <summary>Sends one action line ("send MAIN SUB ..." or "close") to the newest client of a server.</summary>
	public static void Push(string server, string action)
	{
		Socket s;
		lock (lastClient) lastClient.TryGetValue(server, out s);
		if (s != null) Act(server, action, s);
	}

	static void Print(string s) { lock (printLock) Console.WriteLine("[server] " + s); }

	static void Listen(string server, int port)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		listener.Start();
		lock (listeners) listeners.Add(listener);
		new Thread(() =>
		{
			try { while (true) { Socket s = listener.AcceptSocket(); lock (lastClient) lastClient[server] = s; new Thread(() => Serve(server, s)) { IsBackground = true }.Start(); } }
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}) { IsBackground = true }.Start();
	}

	static void Serve(string server, Socket s)
	{
		Print(server + ": client connected");
		try
		{
			if (!Answer(server, "connect", s)) return;
			var buf = new List<byte>();
			var chunk = new byte[65536];
			while (true)
			{
				int n = s.Receive(chunk);
				if (n <= 0) break;
				for (int i = 0; i < n; i++) buf.Add(chunk[i]);
				while (buf.Count >= 12)
				{
					int len = ReadInt(buf, 0);
					if (len > buf.Count && s.Poll(300000, SelectMode.SelectRead) && s.Available > 0) break; // wait for the rest
					if (len < 12 || len > buf.Count)
					{
						Print(server + ": declared length " + len + " but " + buf.Count + " bytes came; taking them as one packet");
						len = buf.Count;
					}
					int main = ReadInt(buf, 4), sub = ReadInt(buf, 8);
					string hex = BitConverter.ToString(buf.GetRange(12, len - 12).ToArray());
					lock (Received) Received.Add(server + " " + main + " " + sub + " " + hex);
					Print(server + ": recv main=" + main + " sub=" + sub + " payload=" + hex);
					buf.RemoveRange(0, len);
					if (!Answer(server, main + " " + sub, s)) return;
				}
			}
		}
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
		Print(server + ": client gone");
	}

	static int ReadInt(List<byte> b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

	// Sends what the matching rules say; false once a rule closed the connection.
	static bool Answer(string server, string key, Socket s)
	{
		List<Rule> hits;
		lock (rules) { hits = rules.FindAll(r => r.Server == server && r.Key == key && !r.Done); hits.ForEach(r => r.Done = r.Once); }
		foreach (Rule r in hits)
			foreach (string a in r.Actions)
				if (!Act(server, a, s)) return false;
		return true;
	}

	static bool Act(string server, string a, Socket s)
	{
		if (a == "close") { Print(server + ": closing"); s.Close(); return false; }
		lock (s) s.Send(Encode(a));
		Print(server + ": sent " + a);
		return true;
	}

	static byte[] Encode(string action)
	{
		if (action == "close") return null;
		List<string> w = Tokens(action);
		if (w[0] != "send" || w.Count < 3) throw new InvalidDataException("not an action: " + action);
		var body = new MemoryStream();
		for (int i = 3; i < w.Count; i++)
		{
			int c = w[i].IndexOf(':');
			string type = w[i].Substring(0, c), v = w[i].Substring(c + 1);
			switch (type)
			{
				case "int": Put(body, IPAddress.HostToNetworkOrder(int.Parse(v))); break;
				case "float": Put(body, IPAddress.HostToNetworkOrder((int)(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) * 100))); break;
				case "short": body.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(short.Parse(v))), 0, 2); break;
				case "byte": body.WriteByte(byte.Parse(v)); break;
				case "long": body.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(long.Parse(v))), 0, 8); break;
				case "string":
					byte[] t = Encoding.UTF8.GetBytes(v);
					body.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)t.Length)), 0, 2);
					body.Write(t, 0, t.Length);
					break;
				default: throw new InvalidDataException("unknown field type: " + w[i]);
			}
		}
		var packet = new MemoryStream();
		Put(packet, IPAddress.HostToNetworkOrder(12 + (int)body.Length));
		Put(packet, IPAddress.HostToNetworkOrder(int.Parse(w[1])));
		Put(packet, IPAddress.HostToNetworkOrder(int.Parse(w[2])));
		body.WriteTo(packet);
		return packet.ToArray();
	}

	static void Put(Stream s, int networkOrder) { s.Write(BitConverter.GetBytes(networkOrder), 0, 4); }

	// Splits on blanks, keeping "quoted text" (after a type:) as one token without its quotes.
	static List<string> Tokens(string line)
	{
		var list = new List<string>();
		var sb = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char ch in line)
		{
			if (ch == '"') { quoted = !quoted; any = true; }
			else if (!quoted && (ch == ' ' || ch == '\t')) { if (any) list.Add(sb.ToString()); sb.Clear(); any = false; }
			else { sb.Append(ch); any = true; }
		}
		if (any) list.Add(sb.ToString());
		return list;
	}
}
