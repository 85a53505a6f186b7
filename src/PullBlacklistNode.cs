/// <summary>
/// Decodes one blacklist entry from a Cache in the same field order as the friend records: an int
/// id, a string name, three bytes, two shorts, an int faction id and a string faction.
/// </summary>
public class PullBlacklistNode
{
    public int nRoleId;
    public string m_strName;
    public byte nJob;
    public byte nFlag;
    public byte nOnLine;
    public short nLevel;
    public short nVipLevel;
    public int nFactionId;
    public string nFaction;

    public PullBlacklistNode()
    {
    }

    public void Read(Cache cache)
    {
        nRoleId = cache.ReadInt();
        m_strName = cache.ReadString();
        nJob = cache.ReadByte();
        nFlag = cache.ReadByte();
        nOnLine = cache.ReadByte();
        nLevel = cache.ReadShort();
        nVipLevel = cache.ReadShort();
        nFactionId = cache.ReadInt();
        nFaction = cache.ReadString();
    }
}
