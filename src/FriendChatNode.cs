/// <summary>
/// Decodes a friend record plus a chat line from a Cache. The first nine fields come in the same
/// order as the other friend records, followed by one extra string.
/// </summary>
public class FriendChatNode
{
    public int m_nFriendId;
    public string m_FriendName;
    public byte m_bFriendJob;
    public byte m_bType;
    public byte m_bOnLine;
    public short m_sFriendLevel;
    public short m_sVipLevel;
    public int m_FactionId;
    public string m_Faction;
    public string m_Chat;

    public FriendChatNode()
    {

    }

    public void Read(Cache cache)
    {
        m_nFriendId = cache.ReadInt();
        m_FriendName = cache.ReadString();
        m_bFriendJob = cache.ReadByte();
        m_bType = cache.ReadByte();
        m_bOnLine = cache.ReadByte();
        m_sFriendLevel = cache.ReadShort();
        m_sVipLevel = cache.ReadShort();
        m_FactionId = cache.ReadInt();
        m_Faction = cache.ReadString();
        // The chat text comes after the faction name, so it is read last.
        m_Chat = cache.ReadString();
    }
}
