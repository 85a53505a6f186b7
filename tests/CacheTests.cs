/*
 * Checks the packet buffer: fields written after BeginWrite read back in order, and IsPacket holds
 * only once all the declared bytes are in.
 */
using Xunit;

public class CacheTests
{
	[Fact]
	public void PacketWrittenWholeIsFoundAndReadsBackFieldByField()
	{
		var c = new Cache(256);
		c.BeginWrite(12 + 4 + 2 + 1 + 8 + 2 + 6, 13, 31);
		c.WriteInt(-7);
		c.WriteShort(300);
		c.WriteByte(9);
		c.WriteLong(1L << 40);
		c.WriteString("héllo", 6);
		c.EndWrite();
		Assert.True(c.IsPacket());

		c.BeginRead(out int main, out int sub, out int length);
		Assert.Equal((13, 31, 12 + 4 + 2 + 1 + 8 + 2 + 6), (main, sub, length));
		Assert.Equal(-7, c.ReadInt());
		Assert.Equal(300, c.ReadShort());
		Assert.Equal(9, c.ReadByte());
		Assert.Equal(1L << 40, c.ReadLong());
		Assert.Equal("héllo", c.ReadString());
	}

	[Fact]
	public void PartialPacketIsNotTaken()
	{
		var c = new Cache(256);
		// Length 20 is the 12 header bytes plus two ints: false after one, true after both.
		c.BeginWrite(12 + 8, 10, 1);
		c.WriteInt(1);
		Assert.False(c.IsPacket());
		c.WriteInt(2);
		Assert.True(c.IsPacket());
	}
}
