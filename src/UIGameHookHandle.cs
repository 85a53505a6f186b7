/*
 * Drives the offline reward window. OpenHookWindow loads the HookPanel prefab once and keeps it in
 * m_HookWindow. ShowHookPanelData then fills the experience and culture amounts from the socket's
 * hook info and sets up the reward button for VIP or non-VIP players. A reward click either opens
 * the pay chooser or sends a multiplier refresh request. PlayEffect rolls the dice model, turns it
 * to the face for m_nAddDouble and then sends the claim request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class UIGameHookHandle : MonoBehaviour
{
    private GameSocket  m_GameSocket = null;
    private Camera      m_SceneCamera = null;
    private Camera      m_UICamera = null;

    public GameObject  m_HookWindow    = null;
    public int         m_nFirstLogin   = 0;
    // Use this for initialization
	void Start ()
    {
        // Every send and every read of role or hook data below goes through this cached socket, so
        // those calls depend on Start having run first.
        m_GameSocket = MainScript.m_GameSocket;
	}
    /// <summary>
    /// Polls every 0.2 seconds until the main panel's top-right anchor exists, then has the main
    /// interface reposition its top buttons. Each retry starts a new coroutine and the current one
    /// then ends, so one call keeps one poll alive.
    /// </summary>
    public IEnumerator HookLogoShow()
    {
        
        if (MainScript.GetAnchor.transform.Find("MainPanel(Clone)/M_TopRight") != null)
        {
            Transform tran = MainScript.GetAnchor.transform.Find("MainPanel(Clone)/M_TopRight");
            MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SetButtonTopPosition();
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HookLogoShow());
    }

    /// <summary>
    /// Returns null after logging when the prefab is missing under Effects/suyg/. The copy is
    /// placed under fatherObj at local (0, 0, -1) with unit scale. Only the root and its direct
    /// children are moved to the UI layer.
    /// </summary>
    GameObject LoadEffect(String effectName, Transform fatherObj)
    {
        GameObject effect = Resources.Load("Effects/suyg/" + effectName) as GameObject;
        if (null == effect)
        {
            Debug.LogError("特效加载失败: " + effectName);
            return null;
        }

        GameObject effectObj = Instantiate(effect) as GameObject;
        effectObj.transform.parent = fatherObj.transform;
        effectObj.transform.localPosition = new Vector3(0, 0, -1);
        effectObj.transform.localScale = new Vector3(1f, 1f, 1f);
        effectObj.layer = LayerMask.NameToLayer("UI");
        for (int i = 0; i < effectObj.transform.childCount; i++)
        {
            effectObj.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("UI");
        }
        
        return effectObj;
    }

    public void HookLogoHide()
    {
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SetButtonTopPosition();
    }
    public void OpenHookWindow()
    {
        // The window is loaded and registered as the current UI only when none is cached, so later
        // opens reuse it. Moving it to the local origin brings it into view.
        if (null == m_HookWindow)
        {
            m_HookWindow = LoadResources.GetResourceObject("Windows/HookPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_HookWindow);
        }
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel > 0)
        {
            m_HookWindow.transform.Find("HookPanel_Button/GetRewardButton").gameObject.SetActive(false);
        }
            ShowHookPanelData();
        m_HookWindow.transform.localPosition = new Vector3(0, 0, 0f);

    }
    public void ShowHookPanelData()
    {
        Transform variable = m_HookWindow.transform.Find("HookPanel_Variable");
        variable.Find("Exp").GetComponent<UILabel>().text = "经验 [ffe600]" + m_GameSocket.m_roleMessage.m_hookInfo.m_nExp;
        variable.Find("Culture").GetComponent<UILabel>().text = "魔素 [ffe600]" + m_GameSocket.m_roleMessage.m_hookInfo.m_nCultrue;

        GameObject button = m_HookWindow.transform.Find("HookPanel_Button/HookPanel_GetRewardButton/").gameObject;
        GameObject recharge = button.transform.Find("chongzhi").gameObject;
        GameObject mention = button.transform.Find("lingqu").gameObject;

        // For non-VIP players, index 1 on the button message makes Hook_GetRewardBt_Event open the
        // pay chooser instead of claiming.
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel > 0)
        {
            mention.SetActive(true);
            variable.Find("Reward_Prompt").GetComponent<UILabel>().text = "";
        }
        else
        {
            recharge.SetActive(true);
            button.GetComponent<UIGameButtonMessage>().index = 1;
            variable.Find("Reward_Prompt").GetComponent<UILabel>().text = "成为VIP可以领取多倍奖励";
        }
    }

    //****************挂机事件处理开始*****************//
    public void Hook_CloseBt_Event(int index)
    {
        // Clearing the field after destroying the window makes the next OpenHookWindow load a
        // fresh one.
        LoadResources.DestoryObject(m_HookWindow);
        m_HookWindow = null;
        HookLogoHide();
    }
    public void Hook_GetRewardBt_Event(int index)
    {
            // Any index other than 1 starts the dice request and disables the button's collider,
            // so this window cannot send that request twice.
            if (index == 1)
            {
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
                Debug.Log("充值");
            }
            else
            {
                Hook_DiceBt_Event(1);
                m_HookWindow.transform.Find("HookPanel_Button/HookPanel_GetRewardButton").GetComponent<BoxCollider>().enabled = false;

            }
    }
    public void Hook_DiceBt_Event(int index)
    {
        HookRefreshmultiple();
    }
    /// <summary>
    /// 离线数据
    /// </summary>
    private void HookRefreshmultiple()
    {
        Debug.Log("发送刷新离线奖励倍数");
        // Sends a message with no body using codes 13 and 12, closed with EndWrite before Send.
        // SendHookRew follows the same sequence with 13 and 13.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(TYPE.NONE), 13, 12);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();

    }
    private void SendHookRew()
    {
        Debug.Log("领取离线奖励");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(TYPE.NONE), 13, 13);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    public void PlayDiceEffect()
    {
        StartCoroutine(PlayEffect());
    }
    /// <summary>
    /// One rotation for each of the six dice faces. PlayEffect indexes this array with m_nAddDouble
    /// - 1, so that value has to lie between 1 and 6.
    /// </summary>
    Vector3[] vSaiZiPos = new Vector3[6] { new Vector3(35, 100, 190),
        new Vector3(-8, 180, 140), new Vector3(36, 90, -85), new Vector3(8, 4, 140),
        new Vector3(43, -260, 105), new Vector3(45, -100, 160)};

    IEnumerator PlayEffect()
    {
        GameObject effect = GameObject.Find("HookPanel/moxing");
        effect.GetComponentInChildren<NcCurveAnimation>().enabled = true;
        GameObject.Find("HookPanel/Effect").GetComponent<EffectHandler>().enabled = true;
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50005", false, 1f);

        // The claim request goes out about three seconds after the call: 2.01 seconds for the
        // roll, then 1 more second.
        yield return new WaitForSeconds(2.01f);
        effect.transform.localEulerAngles = vSaiZiPos[m_GameSocket.m_roleMessage.m_hookInfo.m_nAddDouble - 1];
        GameObject.Find("HookPanel/Effect").GetComponent<EffectHandler>().enabled = false;
        yield return new WaitForSeconds(1f);
        SendHookRew();
    }
}
