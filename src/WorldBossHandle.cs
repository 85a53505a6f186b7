/*
 * Builds and sends world-boss requests over the shared game socket, each under MSG_ACTIVITY with
 * its own sub-ID, and reports whether the player is on the world-boss map.
 */
using UnityEngine;

public class WorldBossHandle : MonoBehaviour
{
    public GameSocket m_GameSocket;

    // Use this for initialization
    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }


    public void SendWorldBossInto(int bossId)
    {
        Debug.Log("进入世界BOSS请求");
        // GetByteLenght gets 1 here, where one int follows the header, and 0 in the other senders,
        // which write nothing between BeginWrite and EndWrite.
        int len = m_GameSocket.GetByteLenght(1);
        m_GameSocket.m_SendCache.BeginWrite(len, (int)MsgID.MSG_ACTIVITY, (int)MsgSubID.WorldBossInto);
        m_GameSocket.m_SendCache.WriteInt(bossId);
        
        m_GameSocket.m_SendCache.EndWrite();
        
        // Send follows EndWrite, so the message is complete before it leaves.
        m_GameSocket.Send();
    }


    public void SendWorldBossBattleEnd()
    {
        Debug.Log("世界BOSS战斗结束");
        int len = m_GameSocket.GetByteLenght(0);
        m_GameSocket.m_SendCache.BeginWrite(len, (int)MsgID.MSG_ACTIVITY, (int)MsgSubID.WorldBossBattleEnd);
        m_GameSocket.m_SendCache.EndWrite();
        
        m_GameSocket.Send();
    }

    public void SendWorldBossBonuses()
    {
        Debug.Log("世界boss全属性加成");
        int len = m_GameSocket.GetByteLenght(0);
        m_GameSocket.m_SendCache.BeginWrite(len, (int)MsgID.MSG_ACTIVITY, (int)MsgSubID.WorldBossBonuses);
        m_GameSocket.m_SendCache.EndWrite();
        
        m_GameSocket.Send();
    }

    public bool IsWorldBossMap()
    {
        // Before Start runs, m_GameSocket is null and the answer is false.
        if(null == m_GameSocket)
        {
            return false;
        }
        // The world-boss map is scene id 19.
        if(m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID == 19)
        {
            return true;
        }
        return false;

    }
}
