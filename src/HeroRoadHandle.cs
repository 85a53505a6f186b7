/*
 * Builds and sends the growth-fund buy and per-level claim requests over the shared game socket.
 * It then turns the server's reply into a floating tip and refreshes the fund page. Replies are
 * read from the HeroRoadMessage held in m_GameSocket.m_heroRoadMsg.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 英雄之路(成长基金): 购买与领取请求, 返回后刷新开服活动界面的成长基金页
/// </summary>
public class HeroRoadHandle : MonoBehaviour
{
    private GameSocket m_GameSocket;

    void Start()
    {
        // The socket is taken here, so the Send methods work only once Start has run.
        m_GameSocket = MainScript.m_GameSocket;
    }

    //购买成长基金
    public void SendHeroRoadBuy()
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.HERO_ROAD_MSG, (int)HERO_ROAD_MSG.BUY);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //领取某一等级的奖励
    public void SendHeroRoadGetReward(short level)
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), (int)GAMEMAINCMD.HERO_ROAD_MSG, (int)HERO_ROAD_MSG.REWARD);
        m_GameSocket.m_SendCache.WriteShort(level);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    private void ShowTip(string str)
    {
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(str, new Vector3(0, 0, -1));
    }

    public void ReceiveData(ReceiveState state)
    {
        HeroRoadMessage msg = m_GameSocket.m_heroRoadMsg;
        switch (state)
        {
            case ReceiveState.HeroRoadBuy:
                // 0成功 1钻石不足 2已经购买
                ShowTip(msg.m_bBuyResult == 0 ? "购买成功" : (msg.m_bBuyResult == 1 ? "钻石不足" : "已经购买"));
                break;
            case ReceiveState.HeroRoadGetReward:
                ShowTip(msg.m_bRewardResult == 0 ? "领取成功" : "领取失败");
                break;
        }
        // The page is refreshed for every state passed in, including ones the switch ignores. The
        // main-screen tip is only switched on here, never off.
        MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().UpdateHeroRoad();
        // 有可领取的奖励时提示主界面
        if (msg.m_infoNode.State() == 1)
        {
            MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowNewBeginTips(true);
        }
    }
}
