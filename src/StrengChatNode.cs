/// <summary>
/// Decodes a short count followed by that many pairs of an int id and an online byte from a Cache.
/// The array is rebuilt on each read.
/// </summary>
public class StrengChatNode
{
    public short m_sLen;
    public StrengState[] m_StrengState;

    public StrengChatNode()
    {

    }

    public void Read(Cache cache)
    {
        m_sLen = cache.ReadShort();
        m_StrengState = new StrengState[m_sLen];
        for (int i = 0; i < m_sLen; i++)
        {
            m_StrengState[i] = new StrengState();
            m_StrengState[i].m_nStrendId = cache.ReadInt();
            m_StrengState[i].m_bOnLine = cache.ReadByte();
        }
    }
    
    public class StrengState
    {
        public int m_nStrendId;
        public byte m_bOnLine;
    }
}
