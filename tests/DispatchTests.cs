/*
 * Tests the packet path below the features. One test writes packets straight into a game socket's
 * receive cache, then invokes the nonpublic Dispose to hand them out by main command. It checks
 * that a packet with an unknown main command is skipped whole and the cache ends empty. The other
 * runs two loopback servers that each send one packet split after its first two bytes, checking
 * that both the login and the game socket reassemble it.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

[Collection("engine")]
public class DispatchTests
{
	[Fact]
	public void PacketsReachTheirFeatureByMainCommandAndAnUnknownOneIsSkippedWhole()
	{
		GameSocket socket = new GameSocket();
		socket.Create();
		// A fresh static state queue, so the Dequeue below sees only this test's state.
		ReceiveTest.m_stateQueue = new Queue();
		Cache c = socket.m_RecvCache;
		// The length is 12 beyond the payload, here a 4-byte int; the parse below only works if
		// this whole packet is skipped.
		c.BeginWrite(12 + 4, 99, 1);    // no feature has main command 99
		c.WriteInt(123);
		c.BeginWrite(12 + 1 + 3, (int)GAMEMESSAGE.GAMEMAINCMD.SECRETMESSAGE, (int)GAMEMESSAGE.SECRETMESSAGE.OPEN); // one entry
		c.WriteByte(1);
		c.WriteByte(5); c.WriteByte(2); c.WriteByte(1);
		// Dispose is nonpublic, so reflection calls it; the asserts expect the secret entry
		// parsed, its state queued and the cache count back at 0.
		typeof(GameSocket).GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(socket, null);
		Assert.Equal((byte)5, socket.m_secretMessage.m_SecretNode.m_SecretList[0].bId);
		Assert.Equal((byte)1, socket.m_secretMessage.m_SecretNode.m_SecretList[0].bState);
		Assert.Equal(ReceiveState.SecretOpen, (ReceiveState)ReceiveTest.m_stateQueue.Dequeue());
		Assert.Equal(0, c.m_nCount);
	}

	// A server on the port that sends one packet: its first two bytes, a pause, then the rest.
	static TcpListener SendInTwoParts(int port, int main, int sub, int value)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		// ReuseAddress lets a later test bind the same port while the previous socket is still
		// closing.
		listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		listener.Start();
		new Thread(() =>
		{
			Socket s = listener.AcceptSocket();
			var c = new Cache(64);
			c.BeginWrite(16, main, sub);
			c.WriteInt(value);
			// Only 2 of the 16 bytes go first, so the reader sees a partial packet and must wait
			// 300 ms for the other 14.
			s.Send(c.m_Buffer, 0, 2, SocketFlags.None);
			Thread.Sleep(300);
			s.Send(c.m_Buffer, 2, 14, SocketFlags.None);
		}) { IsBackground = true }.Start();
		return listener;
	}

	[Fact]
	public void BothSocketsTakeAPacketWhoseLengthArrivesInTwoParts()
	{
		// Stops the in-process server so its login port 4321 is free for this test's own listener;
		// the sleep gives the port time to close.
		GameServer.Stop();
		Thread.Sleep(300);
		ReceiveTest.m_stateQueue = new Queue();
		TcpListener loginServer = SendInTwoParts(4321, 10, 1, 7), gameServer = SendInTwoParts(7790, (int)GAMEMESSAGE.GAMEMAINCMD.SECRETMESSAGE, (int)GAMEMESSAGE.SECRETMESSAGE.OPEN, 0x01050201);
		LoginSocket login = new LoginSocket();
		login.m_LoginMessage.m_LoginSocket = login;
		GameSocket.m_szIp = "127.0.0.1";
		GameSocket.m_nPort = 7790;
		GameSocket game = new GameSocket();
		game.Create();
		game.LoginConnect();
		// One second outlasts the servers' 300 ms pause, so both packets have arrived before the
		// sockets close.
		Thread.Sleep(1000);
		login.Close();
		game.Close();
		loginServer.Stop();
		gameServer.Stop();
		Assert.Equal(7, login.m_LoginMessage.m_CUserLoginVerify.m_nVerifyResults);
		Assert.Equal((byte)5, game.m_secretMessage.m_SecretNode.m_SecretList[0].bId);
	}
}
