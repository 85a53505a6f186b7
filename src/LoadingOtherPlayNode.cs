/*
 * Decodes scene-sync messages from a Cache reader into plain holder objects for players, monsters
 * and treasure boxes entering or leaving the scene, plus single-event records such as cloth,
 * school, title, horse, position and monster-state changes. Each Read pulls its fields in a fixed
 * order, so that order must match the sender's byte layout exactly. LoadingOtherPlayNode.Read
 * walks six count-prefixed sections one after another and hands each box entry to
 * HuntingAddBox.Read.
 */
using UnityEngine;

/// <summary>
///  @brief	玩家信息
/// </summary>
public class LoadingOtherPlayNode
{
	/// <summary>
	/// Player entries that came into view; replaced with a new array on every Read.
	/// </summary>
	public PlayerInfoNode[] m_szPlayerArr;

	/// <summary>
	/// Players that left, each read as a user id followed by a scene id.
	/// </summary>
	public RemoveUser[] m_RemoveList;

	public MonsterInfoNode[] m_szMonsterArr;

	public int[] m_MonsterRemoveList;

	public HuntingAddBox[] m_szBoxArr;

	public int[] m_BoxRemoveList;

	public struct RemoveUser
	{
		public int m_nUserID;

		public int m_nScencID;
	};

	public LoadingOtherPlayNode()
	{

	}

	/// <summary>
	/// Reads six sections in this order: players added, players removed, monsters added, monsters
	/// removed, boxes added and boxes removed. Each section starts with a short count. A count of 0
	/// gives an empty array and consumes nothing more for that section, so the next count follows
	/// directly.
	/// </summary>
	public void Read(Cache cache)
	{
		int playerArrLen=cache.ReadShort();
		m_szPlayerArr = new PlayerInfoNode[playerArrLen];
		for (int i = 0; i < playerArrLen; i++)
		{
			m_szPlayerArr[i] = new PlayerInfoNode();
			// Player positions are three floats, while monster and box positions are two shorts
			// each.
			m_szPlayerArr[i].sPosX = cache.ReadFloatNew();//.现在改为float类型
			m_szPlayerArr[i].sPosY = cache.ReadFloatNew();
			m_szPlayerArr[i].sPosZ = cache.ReadFloatNew();
			m_szPlayerArr[i].nPlayerID = cache.ReadInt();
			m_szPlayerArr[i].sServerNo = cache.ReadShort();
			m_szPlayerArr[i].sLevel = cache.ReadShort();
            m_szPlayerArr[i].sJob = cache.ReadShort();
			// Strings sit between numeric fields here, so reading any field out of order shifts
			// every later field and every later section.
			m_szPlayerArr[i].strName = cache.ReadString();
			m_szPlayerArr[i].nWeaponID = cache.ReadInt();
            m_szPlayerArr[i].sState = cache.ReadShort();
			m_szPlayerArr[i].nTitleID = cache.ReadInt();
			m_szPlayerArr[i].nSceneID = cache.ReadInt();
			m_szPlayerArr[i].nClothID = cache.ReadInt();
            m_szPlayerArr[i].schoolName = cache.ReadString();
            m_szPlayerArr[i].position = cache.ReadShort();
            m_szPlayerArr[i].positionName = cache.ReadString();
            m_szPlayerArr[i].HorseId = cache.ReadInt();
            m_szPlayerArr[i].HorseSpeed = cache.ReadInt();
		}

		
		int removeLen=cache.ReadShort();
		m_RemoveList = new RemoveUser[removeLen];
		for (int i = 0; i < removeLen; i++)
		{
			m_RemoveList[i] = new RemoveUser();
			m_RemoveList[i].m_nUserID = cache.ReadInt();
			m_RemoveList[i].m_nScencID = cache.ReadInt();
		}

        // The monster count is read only after both player sections have been fully consumed.
        int nMonsterLen = cache.ReadShort();
        Debug.LogWarning("nMonsterLen怪物数量:"+nMonsterLen);
        m_szMonsterArr = new MonsterInfoNode[nMonsterLen];
        for (int j = 0; j < nMonsterLen; j++)
        {
            m_szMonsterArr[j] = new MonsterInfoNode();
            // Monsters carry only x and y, read as shorts.
            m_szMonsterArr[j].sPosX = cache.ReadShort();
            m_szMonsterArr[j].sPosY = cache.ReadShort();
            m_szMonsterArr[j].nUniqueID = cache.ReadInt();
            m_szMonsterArr[j].nMonsterID = cache.ReadInt();
            m_szMonsterArr[j].nHp = cache.ReadInt();
            m_szMonsterArr[j].nMp = cache.ReadInt();
            m_szMonsterArr[j].nHpLim = cache.ReadInt();
            m_szMonsterArr[j].nMpLim = cache.ReadInt();
            m_szMonsterArr[j].sLevel = cache.ReadShort();
        }

        // Monsters to remove are given as bare int ids rather than full entries.
        int nMonsterRemove = cache.ReadShort();
        m_MonsterRemoveList = new int[nMonsterRemove];
        Debug.Log("移处的怪物数量"+ nMonsterRemove);
        for (int j = 0; j < nMonsterRemove; j++)
        {
            m_MonsterRemoveList[j] = 0;
            m_MonsterRemoveList[j] = cache.ReadInt();
            Debug.Log("移除的怪物流水ID"+m_MonsterRemoveList[j]);
        }

        int nBoxNum = cache.ReadShort();
        Debug.Log("nBoxNum:"+nBoxNum);
        m_szBoxArr = new HuntingAddBox[nBoxNum];
        for (int j = 0; j < nBoxNum; j++)
        {
            m_szBoxArr[j] = new HuntingAddBox();
            // The layout of this section is defined by HuntingAddBox.Read, so changing that method
            // changes this message too.
            m_szBoxArr[j].Read(cache);
        }

        // The box removal section is the last one, so nothing is read after these ints.
        int nBoxRemove = cache.ReadShort();
        m_BoxRemoveList = new int[nBoxRemove];
        Debug.Log("移处的箱子数量"+ nBoxRemove);
        for (int j = 0; j < nBoxRemove; j++)
        {
            m_BoxRemoveList[j] = 0;
            m_BoxRemoveList[j] = cache.ReadInt();
            Debug.Log("移除的箱子流水ID"+m_BoxRemoveList[j]);
        }
	}





}


//怪物离开小节点
public class MonsterLeaveNode
{
    /// <summary>
    /// Read as a single int, with no count prefix.
    /// </summary>
    public int nUniqueID;   //怪物唯一id

    public MonsterLeaveNode()
    {
        nUniqueID = 0;
    }

    public void Read(Cache cache)
    {
        nUniqueID = cache.ReadInt();

        Debug.Log("怪物移除 id:" + nUniqueID);
    }
}

//当前场景添加宝箱信息节点
public class HuntingAddBox
{
    public int nBoxID;         //宝箱唯一ID
    public int nTemplateID;    //宝箱模板id
    public string strName;     //宝箱名
    public short sPosX;        //宝箱x坐标
    public short sPosY;        //宝箱y坐标

    public HuntingAddBox()
    {
        nBoxID = 0;
        nTemplateID = 0;
        strName = string.Empty;
        sPosX = 0;
        sPosY = 0;
    }

    /// <summary>
    /// Reads the id and template id as ints, then the name, then x and y as shorts. The same method
    /// is used for standalone messages and for the box section of LoadingOtherPlayNode.
    /// </summary>
    public void Read(Cache cache)
    {
        nBoxID = cache.ReadInt();
        nTemplateID = cache.ReadInt();
        strName = cache.ReadString();
        sPosX = cache.ReadShort();
        sPosY = cache.ReadShort();

        Debug.Log("添加宝箱 id:" + nBoxID +
            " itemid:" + nTemplateID +
            " x:" + sPosX +
            " y:" + sPosY +
            " name : " + strName);
    }
}

//场景删除宝箱信息节点
public class HuntingDeleteBox
{
    public int nBoxID;					//宝箱唯一ID

    public HuntingDeleteBox()
    {
        nBoxID = 0;
    }

    public void Read(Cache cache)
    {
        nBoxID = cache.ReadInt();

        Debug.Log("删除宝箱id:" + nBoxID);
    }
}
//怪物状态
public class MonsterStateNode
{
    public int nMonsterId;
    /// <summary>
    /// The state is a single byte here, whereas player entries carry sState as a short.
    /// </summary>
    public byte bState;

    public MonsterStateNode()
    {
        
    }

    public void Read(Cache cache)
    {
        nMonsterId = cache.ReadInt();
        bState = cache.ReadByte();
    }
}
//玩家位置
public class PlayerLocateNode
{
    public int nUserID;//玩家自己的id
    public short sPosX;//出生点  横坐标
    public short sPosY;//出生点  纵坐标
    /// <summary>
    /// Read last, after the two short coordinates.
    /// </summary>
    public int nSceneId;//当前场景id


    public PlayerLocateNode() 
    {
        nUserID = 0;
        sPosX = 0;
        sPosY = 0;
        nSceneId = 0;
    }

    public void Read(Cache cache)
    {
        nUserID = cache.ReadInt();
        sPosX = cache.ReadShort();
        sPosY = cache.ReadShort();
        nSceneId = cache.ReadInt();

        Debug.LogWarning("nUserID" + nUserID + "sPosX" + sPosX + "sPosY" + sPosY + "nSceneId" + nSceneId);
    }

}



//玩家换装
public class PlayerChangeClothNode
{
    public int PlayerId;
    public int ClothId;
    /// <summary>
    /// Job is read as one byte here, though player entries read sJob as a short.
    /// </summary>
    public byte nJob;
    public PlayerChangeClothNode() 
    {
        PlayerId = 0;
        ClothId = 0;
        nJob = 0; 
    }

    public void Read(Cache cache)
    {
        PlayerId = cache.ReadInt();
        ClothId = cache.ReadInt();
        nJob =cache.ReadByte();
        Debug.LogWarning("PlayerId" + PlayerId + "ClothId" + ClothId + "nJob" + nJob);
    }
}

//玩家所属门派发生变化：
public class PlayerSchoolChange
{
    public int PlayerId;
    public string schoolName;
    /// <summary>
    /// The short is read between the two strings, so the field order is int, string, short, string.
    /// </summary>
    public short positon;
    public string positionName;

    public PlayerSchoolChange() { }

    public void Read(Cache cache)
    {
        PlayerId = cache.ReadInt();
        schoolName = cache.ReadString();
        positon = cache.ReadShort();
        positionName = cache.ReadString();
    }

}


public class TitleChangeNode
{
    public int m_nTitleID;
    public TitleChangeNode()
    {
        m_nTitleID = 0;
    }

    public void Read(Cache cache)
    {
        // Only the title id is read; the message carries no player id.
        m_nTitleID = cache.ReadInt();
        Debug.Log("titleChange:" + m_nTitleID);
    }   
}

//玩家坐骑
public class PlayerHorseNode
{
    public int playerId;
    public int HorseId;
    public int Speed;
    public PlayerHorseNode() { }

    /// <summary>
    /// Reads player id, horse id and speed as three ints, matching the HorseId and HorseSpeed tail
    /// of a player entry.
    /// </summary>
    public void Read(Cache cache)
    {
        playerId = cache.ReadInt();
        HorseId = cache.ReadInt();
        Speed = cache.ReadInt();

    }
}
