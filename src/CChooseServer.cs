/// <summary>
/// Holds the short result code read from a choose-server reply; it stays -1 until Read runs.
/// </summary>
public class CChooseServer
{
	public CChooseServer()
	{
		m_sChooseReturn = -1;
	}
	
	public void Read( Cache cache )
	{
		this.m_sChooseReturn = cache.ReadShort();
	}

	
	public short m_sChooseReturn;
}
