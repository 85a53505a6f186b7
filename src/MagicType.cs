/*
 * Holds one citta level and time, plus fixed arrays of 12 spirit and 5 physique levels, all zero
 * at construction. Read fills them from a reply whose spirit and physique parts are lists of index
 * and level pairs. ReadTest fills fixed values without reading anything.
 */
using UnityEngine;

public class MagicType{
	public short m_nCittaLevel;
	public int m_nCittaTime;
	public short[] m_nSpiritLevel; //慧根 12
	public short[] m_nPhysiqueLevel;  //练体 5
    public MagicType()
    {
        m_nSpiritLevel = new short[12];
        m_nPhysiqueLevel = new short[5];
        for (int i = 0; i < m_nSpiritLevel.Length; i++)
        {
            m_nSpiritLevel[i] = 0;
        }
        for (int i = 0; i < m_nPhysiqueLevel.Length; i++)
        {
            m_nPhysiqueLevel[i] = 0;
        }
    }
	public void Read( Cache cache ) {        
        //心法
        m_nCittaLevel = cache.ReadShort();
        m_nCittaTime = cache.ReadInt();
		Debug.Log("m_nCittaLevel:" + m_nCittaLevel + "m_nCittaTime:" + m_nCittaTime);
        //慧根

        int SpiritLen = cache.ReadShort();
		Debug.Log("SpiritLen:" + SpiritLen);
        string temp = string.Empty;
        for (int i = 0; i < SpiritLen; i++)
        {
            short nIndex = cache.ReadShort();
            short nHGLevel = cache.ReadShort();
            if (nIndex >= 0 && nIndex < m_nSpiritLevel.Length)
            {
                m_nSpiritLevel[nIndex] = nHGLevel;
            }

            temp = temp + nIndex + ":" + nHGLevel;
        }
        Debug.Log("慧根等级:" + temp);
        //练体

        int PhysiqueLen = cache.ReadShort();
        for (int i = 0; i < PhysiqueLen; i++)
        {
            short nIndex = cache.ReadShort();
            short nLTLevel = cache.ReadShort();
            if (nIndex >= 0 && nIndex < m_nPhysiqueLevel.Length)
            {
                m_nPhysiqueLevel[nIndex] = nLTLevel;
            }
            temp = temp + nIndex + ":" + nLTLevel + "--";
        }
        Debug.Log("练体等级:" + temp);
    }
	public void ReadTest(){
		// Fixed values: citta level 50, time 0 and every slot 1.
		m_nCittaLevel = 50;
		m_nCittaTime = 0;
		for(int i = 0 ; i < m_nSpiritLevel.Length ; i++){
			m_nSpiritLevel[i] = 1;
		}
		for(int i = 0 ; i < m_nPhysiqueLevel.Length; i++){
			m_nPhysiqueLevel[i] = 1;
		}
	}
}
