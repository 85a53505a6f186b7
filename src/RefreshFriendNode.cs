/// <summary>
/// Decodes one updated friend record from a Cache. Its layout matches COkChanelAddFriendNode and
/// FriendNode.CRequestFriend field for field.
/// </summary>
public class RefreshFriendNode
{
    public int m_nFriendID;
    public string m_FriendName;
    public byte m_bJob;
    public byte m_bType;
    public byte m_bOnLine;
    public short m_sFriendLevel;
    public short m_sFriendVipLevel;
    public int m_nFactionId;
    public string m_Faction;

    public RefreshFriendNode()
    {

    }

    /// <summary>
    /// Each call overwrites every field, so one instance can be reused for each message.
    /// </summary>
    public void Read(Cache cache)
    {
        m_nFriendID = cache.ReadInt();
        m_FriendName = cache.ReadString();
        m_bJob = cache.ReadByte();
        m_bType = cache.ReadByte();
        m_bOnLine = cache.ReadByte();
        m_sFriendLevel = cache.ReadShort();
        m_sFriendVipLevel = cache.ReadShort();
        m_nFactionId = cache.ReadInt();
        m_Faction = cache.ReadString();
    }
}
