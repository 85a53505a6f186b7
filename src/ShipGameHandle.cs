/*
 * Sends and receives the client messages for the ship task. ShipGameHandle is a MonoBehaviour
 * whose five send methods write the current role ID into the GameSocket's shared send cache and
 * then send it; the methods differ only in the sub-code, which runs from 1 to 5. ShipGameMessage
 * handles the replies. OnMessage routes a sub-code to a handler, which reads fields from the
 * socket's receive cache in a fixed order and copies them into one shared ShipInfoType. The
 * handler then calls ReceiveTest.LockMsgMethod with a matching ReceiveState.
 */
using UnityEngine;

public class ShipGameHandle : MonoBehaviour {
    /// <summary>
    /// Copied from MainScript.m_GameSocket in Start, so none of the send methods may run before
    /// Start has been called on this component.
    /// </summary>
    private GameSocket m_GameSocket = null;
    public ShipGameHandle() { }

    void Start() {
        m_GameSocket=MainScript.m_GameSocket;
    }
    //打开漕运押镖界面的信息请求
    public void SendOpenShip() {
        Debug.Log("发送打开漕运任务界面信息");
        // Only the last BeginWrite argument changes between the send methods. The payload is
        // always just the role ID, and EndWrite closes the message before Send transmits the
        // cache.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 35, 1);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //发送开始漕运请求
    public void SendShipRun() {
        Debug.Log("发送开始漕运请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 35, 3);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //发送祭拜请求 
    public void SendHeShen() {
        Debug.Log("发送祭拜河神请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 35, 2);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //花费钻石完成漕运任务 
    public void SendShipFinishRun() {
        Debug.Log("发送花费钻石完成漕运请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 35, 4);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //发送刷新倍数请求
    public void SendShipRaeshTime() {
        Debug.Log("发送刷新倍数请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 35, 5);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
}



public class ShipGameMessage
{
    /// <summary>
    /// Public and not set by this class, so the owner must assign it before calling OnMessage,
    /// because every handler reads from its m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket=null;
    /// <summary>
    /// Created once in the constructor and updated in place by the handlers. Anyone holding this
    /// reference sees each reply, and a field that a handler does not touch keeps its last value.
    /// </summary>
    public ShipInfoType shipInfo = null;
    public ShipGameMessage() 
    {
        shipInfo = new ShipInfoType() ;
    }

    //信息接收
    public void OnMessage(int nSub) {
        Debug.Log("ShipGameMessage:" + nSub);
        // Handles sub-codes 1 to 6 and ignores any other value apart from the log line above.
        switch (nSub) {
            case 1:
                ShipInfo_Event();
                break;
            case 2:
                ShipHeShen_Event();
                break;
            case 3:
                ShipRun_Event();
                break;
            case 4:
                ShipFastRun_Event();
                break;
            case 5:
                ShipReashTime_Event();
                break;
            case 6:
                ShipFinish_Event();
                break;
            default:
                break;
        }
    }
    ///打开漕运约镖界面信息接收
    private void ShipInfo_Event()
    {
        Debug.Log("ShipInfo_Event  ");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }
        shipInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.ShipInfo);
    }
    ///祭拜河神
    private void ShipHeShen_Event()
    {
        Debug.Log("ShipHeShen_Event  ");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        // All three values are read before result is checked, so the cache advances the same way
        // on success and on failure. A result of 0 sets ifBaiJi to 1; any other result leaves it
        // unchanged.
        byte result = m_GameSocket.m_RecvCache.ReadByte();
        short jibaiNum=m_GameSocket.m_RecvCache.ReadShort();
        int addSilver= m_GameSocket.m_RecvCache.ReadInt();
        if (result == 0) {
            shipInfo.ifBaiJi = 1;
        }

        shipInfo.nJiBaiCount = jibaiNum;
        shipInfo.addSilver = addSilver;
        Debug.Log("result"+result+"jibaiNum"+jibaiNum+"addSilver"+addSilver);

        // LockMsgMethod is called only after shipInfo is updated, so whatever reacts to that state
        // reads the new values.
        ReceiveTest.LockMsgMethod(ReceiveState.ShipHeShen);
    }

    ///开始漕运
    private void ShipRun_Event()
    {
        Debug.Log("ShipRun_Event  ");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        // All four fields are read every time to keep the cache position aligned, but they are
        // copied into shipInfo only when result is 0.
        int result = m_GameSocket.m_RecvCache.ReadByte();
        int surTime = m_GameSocket.m_RecvCache.ReadInt();
        short ifRun = m_GameSocket.m_RecvCache.ReadShort();
        short count = m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("result:"+result+"surTime"+surTime+"ifRun"+ifRun+"count"+count);
        if (result == 0) {
            shipInfo.surTime = surTime;
            shipInfo.ifRun = ifRun;
            shipInfo.count = count;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.ShipRun);
    }
    ///花费钻石结束漕运任务
    private void ShipFastRun_Event()
    {
        Debug.Log("ShipFastRun_Event  ");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        // On a non-zero result nothing after this byte is read, and shipInfo is left as it was.
        byte result = m_GameSocket.m_RecvCache.ReadByte();
        if ( result == 0 )
        {
            // This short is read only to move past it. ifRun is then set from isRun, which is 0.
            short ifRun = m_GameSocket.m_RecvCache.ReadShort();
            short isRun = 0;
            byte rewMultiple = m_GameSocket.m_RecvCache.ReadByte();
            int rewSilver = m_GameSocket.m_RecvCache.ReadInt();
            int rewExp = m_GameSocket.m_RecvCache.ReadInt();
            Debug.Log("result:" + result + "ifRun " + isRun + "rewMultiple:" + rewMultiple + "rewSilver:" + rewSilver + "rewExp:" + rewExp);
            shipInfo.ifRun = isRun;
            shipInfo.rewMultiple = rewMultiple;
            shipInfo.rewSilver = rewSilver;
            shipInfo.rewExp = rewExp;
        }
        ReceiveTest.LockMsgMethod( ReceiveState.ShipFastRun );
    }

    //刷新漕运倍数
    private void ShipReashTime_Event()
    {
        Debug.Log("ShipReashTime_Event  ");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        // The multiple, reward and extra-experience values are always stored. The tingzhang list
        // that follows is present only when the multiple is 6.
        byte count = m_GameSocket.m_RecvCache.ReadByte();
        int rewExp = m_GameSocket.m_RecvCache.ReadInt();
        int rewSilver = m_GameSocket.m_RecvCache.ReadInt();
        int addExp = m_GameSocket.m_RecvCache.ReadInt();
        Debug.Log("count:" + count + "rewExp:" + rewExp + "rewSilver:" + rewSilver + "addExp:" + addExp);
        shipInfo.rewMultiple = count;
        shipInfo.rewExp = rewExp;
        shipInfo.rewSilver = rewSilver;
        shipInfo.addExp = addExp;

        // For example, count 6 with tingzhangNum 2 reads two entries, each made of a short length,
        // a string of that length and a short career. With any other count, the previous tingzhang
        // array and tingzhangNum are kept.
        if ( count == 6 )
        {
            short tingzhangNum = m_GameSocket.m_RecvCache.ReadShort();
            Debug.Log("tingzhangNum:" + tingzhangNum);
            shipInfo.tingzhangNum = tingzhangNum;
            shipInfo.tingzhang = new ShipInfoType.TingZhang[tingzhangNum];
            for ( int i = 0 ; i < tingzhangNum ; i++ )
            {
                shipInfo.tingzhang[i] = new ShipInfoType.TingZhang();
                short len = m_GameSocket.m_RecvCache.ReadShort();
                Debug.Log("len" + len);
                shipInfo.tingzhang[i].name = m_GameSocket.m_RecvCache.ReadString( len );
                shipInfo.tingzhang[i].career = m_GameSocket.m_RecvCache.ReadShort();
                Debug.Log (" name" + shipInfo.tingzhang[i].name+"career"+ shipInfo.tingzhang[i].career);
            }

        }
        ReceiveTest.LockMsgMethod(ReceiveState.ShipReashTime);
    }

    //漕运完成
    private void ShipFinish_Event()
    {
        Debug.Log("ShipFinish_Event  ");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        // No send method in ShipGameHandle uses sub-code 6. Its payload is a single short that
        // overwrites ifRun.
        short isRun = m_GameSocket.m_RecvCache.ReadShort();
        shipInfo.ifRun = isRun;
        Debug.Log(isRun);
        ReceiveTest.LockMsgMethod(ReceiveState.ShipFinish);
    }

}
