// The start: does the host's part and no more. It points the login address at this machine (the
// LOGIN_SERVER_IP environment variable, or 127.0.0.1), creates the first scene's object carrying
// Main, and runs the Unity stand-in's player on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		LoginSocket.m_szIp = Environment.GetEnvironmentVariable("LOGIN_SERVER_IP") ?? "127.0.0.1";
		new GameObject("Main").AddComponent<Main>();
		Player.Run(Console.In);
		Environment.Exit(0);
	}
}
