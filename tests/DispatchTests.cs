using System;
using System.Collections;
using System.Reflection;
using Xunit;

[Collection("engine")]
public class DispatchTests
{
	[Fact]
	public void PacketsReachTheirFeatureByMainCommandAndAnUnknownOneIsSkippedWhole()
	{
		GameSocket socket = new GameSocket();
		socket.Create();
		ReceiveTest.m_stateQueue = new Queue();
		Cache c = socket.m_RecvCache;
		// The unknown packet must be skipped by its full 16-byte length, or the next packet's
		// header would be read from its body.
		c.BeginWrite(12 + 4, 99, 1);    // no feature has main command 99
		c.WriteInt(123);
		// Length is the header, a 1-byte entry count and three bytes for the single entry.
		c.BeginWrite(12 + 1 + 3, (int)GAMEMESSAGE.GAMEMAINCMD.SECRETMESSAGE, (int)GAMEMESSAGE.SECRETMESSAGE.OPEN); // one entry
		c.WriteByte(1);
		// Per the asserts below, the first byte is bId and the third bState.
		c.WriteByte(5); c.WriteByte(2); c.WriteByte(1);
		// Dispose is non-public, so it is reached by reflection; the asserts show it dispatches
		// both queued packets.
		typeof(GameSocket).GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(socket, null);
		Assert.Equal((byte)5, socket.m_secretMessage.m_SecretNode.m_SecretList[0].bId);
		Assert.Equal((byte)1, socket.m_secretMessage.m_SecretNode.m_SecretList[0].bState);
		Assert.Equal(ReceiveState.SecretOpen, (ReceiveState)ReceiveTest.m_stateQueue.Dequeue());
		// Both packets, the skipped one included, are consumed.
		Assert.Equal(0, c.m_nCount);
	}
}
