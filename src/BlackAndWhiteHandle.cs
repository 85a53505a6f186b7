/*
 * Builds and sends the client's requests for the black-and-white event over the shared GameSocket.
 * Every method follows the same order: BeginWrite with a length from GetByteLenght, the main code
 * and a sub-code, then any payload writes, then EndWrite and Send. Writes made outside that
 * bracket would not belong to the message.
 */
using UnityEngine;
using Client;
public class BlackAndWhiteHandle : MonoBehaviour {
    public GameSocket m_GameSocket;
    /// <summary>
    /// The socket is copied from MainScript only when Unity runs Start, so the send methods need
    /// Start to have run first or the field to be set by hand.
    /// </summary>
    void Start() {
        m_GameSocket = MainScript.m_GameSocket;
    }
    //发送进入黑白决请求
    public void SendBlackAndWhiteInto() {
        Debug.Log("发送进入黑白决请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)Code.BlackAndWhite, (int)BlackAndWhiteMessageCode.BlackAndWhiteInto);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //改变阵营请求
    public void SendBlackAndWhiteChange(short flag) {
        Debug.LogWarning("flag++++++++++++++++++++++++++++++++++++++++++++" + flag);
        Debug.Log("黑白决改变出战状态请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), (int)Code.BlackAndWhite, (int)BlackAndWhiteMessageCode.BlackAndWhiteChange);
        m_GameSocket.m_SendCache.WriteShort(flag);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //发送黑白决挑战请求
    public void SendBlackAndWhiteXuanzhan(int id) {
        Debug.Log("发送黑白决挑战请求");
        // The sub-code here is the literal 5 instead of an enum member, and the target id follows
        // as one int.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)Code.BlackAndWhite, 5);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //发送黑白决退出请求
    public void SendBlackAndWhiteExit() {
        Debug.Log("退出活动");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)Code.BlackAndWhite, (int)BlackAndWhiteMessageCode.BlackAndWhiteExit);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //发送黑白决战斗结束请求
    public void SendBlackAndWhiteBattleEnd() {
        Debug.Log("黑白决战斗结束黑白决战斗结束黑白决战斗结束黑白决战斗结束黑白决战斗结束黑白决战斗结束");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)Code.BlackAndWhite, (int)BlackAndWhiteMessageCode.BlackAndWhiteBattleEnd);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

}
