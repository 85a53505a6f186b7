/*
 * Runs the settings window. OpenSettingWindow loads the panel prefab under the anchor once and
 * keeps it, while InitInfo runs on every open: it finds the four info panels, selects the system
 * tab, applies the stored show-players and show-names choices, and fills the two volume sliders
 * and the update notice. Choices persist through StoringInformation as strings under the menu_
 * keys. An empty string means the default, which is true for the toggles and 1 for the volumes.
 * Tabs switch by moving panels out to x = 3000 instead of deactivating them, and
 * Menu_CloseWnd_Event destroys the window so the next open rebuilds it.
 */
using UnityEngine;
using System;

/// <summary>
/// 游戏系统设置
/// </summary>
public class UIGameSettingHandle : MonoBehaviour {
    /// <summary>
    /// Keys under which StoringInformation keeps each setting as a string.
    /// </summary>
    private const string SHOW_AROUND = "menu_showAround";
    private const string SHOW_NAME = "menu_showName";
    private const string MUSIC_BG = "menu_musicBG";
    private const string MUSIC_EFFECT = "menu_musicEffect";
    /// <summary>
    /// Sprite names for a selected and an unselected tab button; the turn_ pair is used for the two
    /// toggles.
    /// </summary>
    private const string BTN_ON = "mbtnbg_01";
    private const string BTN_OFF = "mbtnbg_02";
    private const string BTN_TURN_ON = "turn_on";
    private const string BTN_TURN_OFF = "turn_off";

    public GameSocket m_GameSocket;
    private GameObject m_settingWnd;
    private Transform m_infoSystem;
    private Transform m_infoContact;
    private Transform m_infoPPCenter;
    private Transform m_infoUpdateAnc;
    private Transform m_playerAround;
    private Transform m_playerName;
    private Transform m_musicBgSlider;
    private Transform m_musicEffectSlider;

    [HideInInspector]
    public bool m_isShowAround; //默认设置显示玩家 减清楚玩家情况
    private LoginSocket m_loginsocket;

    /// <summary>
    /// Both sockets come from MainScript here. InitInfo reads m_loginsocket, so it depends on Start
    /// having run.
    /// </summary>
    void Start() {
        m_GameSocket = MainScript.m_GameSocket;
        m_loginsocket = MainScript.m_LoginSocket;
    }
    /// <summary>
    /// 打开系统设置界面
    /// </summary>
    public void OpenSettingWindow() {
        // The window is created only on the first open, or after Menu_CloseWnd_Event has cleared
        // the field; InitInfo still runs on every open.
        if (m_settingWnd == null) {
            m_settingWnd = LoadResources.GetResourceObject("Windows/SettingPanel/SettingPanel", MainScript.GetAnchor.transform);
            m_settingWnd.transform.localPosition = Vector3.zero;

            MainScript.SetCurOpenUI(m_settingWnd);
        }

        InitInfo();
    }

    private void InitInfo() {
        //按钮
        m_infoSystem = m_settingWnd.transform.FindChild("InfoSystem");
        // These four lookups must come before Menu_LeftBtn_Event, which repositions all four
        // panels.
        m_infoContact = m_settingWnd.transform.FindChild("InfoContact");
        m_infoPPCenter = m_settingWnd.transform.FindChild("InfoPPCenter");
        m_infoUpdateAnc = m_settingWnd.transform.FindChild("InfoUpdateAnc");

        Menu_LeftBtn_Event((int) MENU_LEFT_BTN.SYSTEM);
        // UpdatePlayerAround and UpdatePlayerName search under m_infoSystem, so that field has to
        // be set first.
        UpdatePlayerAround();
        UpdatePlayerName();
        float value = GetMusicBgValue();
        m_musicBgSlider = m_infoSystem.FindChild("MusicBGSlider");
        // Slider events are sent to the anchor object rather than to the slider's own object.
        m_musicBgSlider.GetComponent<UISlider>().eventReceiver = MainScript.GetAnchor;
        m_musicBgSlider.GetComponent<UISlider>().sliderValue = value;

        value = GetMusicEffectValue();
        m_musicEffectSlider = m_infoSystem.FindChild("MusicEffectSlider");
        m_musicEffectSlider.GetComponent<UISlider>().eventReceiver = MainScript.GetAnchor;
        m_musicEffectSlider.GetComponent<UISlider>().sliderValue = value;


        //更新公告
        UpdateAncNode node = m_loginsocket.m_LoginMessage.m_UpdateAncNode;
        // A missing notice node and a notice with empty content both show the same placeholder
        // text.
        if (node != null) {
            string content = node.sContent;
            Debug.Log("有更新公告  content " + content);
            if (content != string.Empty) {
                m_infoUpdateAnc.transform.FindChild("ContentPanel").GetComponentInChildren<UILabel>().text =
                    ConversionState.GetTextWithNewLine(content);
            } else {
                m_infoUpdateAnc.transform.FindChild("ContentPanel").GetComponentInChildren<UILabel>().text = "暂无更新公告";
            }
        }
        else {
            Debug.Log("没有更新公告");
            m_infoUpdateAnc.transform.FindChild("ContentPanel").GetComponentInChildren<UILabel>().text = "暂无更新公告";
        }
    }

    //更新显示玩家场景
    private void UpdatePlayerAround() {
        bool isShow = IsShowPlayerAround();
        m_playerAround = m_infoSystem.FindChild("MenuShowPlayerAround");
        // The one stored value drives both the toggle sprite and, through SetOtherPlayModel, the
        // scene itself, so this single call keeps the two in step.
        m_playerAround.GetComponent<UISprite>().spriteName = isShow ? BTN_TURN_ON : BTN_TURN_OFF;

        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SetOtherPlayModel(isShow);

    }

    //更新显示玩家名字
    private void UpdatePlayerName() {
        bool isShow = IsShowPlayerName();
        m_playerName = m_infoSystem.FindChild("MenuShowPlayerName");
        m_playerName.GetComponent<UISprite>().spriteName = isShow ? BTN_TURN_ON : BTN_TURN_OFF;
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SetOtherPlayName(isShow);
    }

    /// <summary>
    /// 设置界面左按钮事件
    /// </summary>
    /// <param name="index">0 系统设置  1 客户服务 2 PP中心 3 更新公告</param>
    public void Menu_LeftBtn_Event(int index) {
        if (m_settingWnd == null) {
            return;
        }
        // Each branch marks one tab button on and the other three off, puts the matching panel at
        // the origin and parks the other three 3000 units to the right. For example, CONNECT gives
        // ConnectBtn the BTN_ON sprite and moves m_infoContact to zero. An index matching no
        // MENU_LEFT_BTN value changes nothing.
        Transform anc = m_settingWnd.transform.FindChild("LeftBtnPanel");
        if (index == (int) MENU_LEFT_BTN.SYSTEM) {
            SetLeftBtn(anc, "System", true);
            SetLeftBtn(anc, "Connect", false);
            SetLeftBtn(anc, "PPCenter", false);
            SetLeftBtn(anc, "UpdateAnc", false);

            m_infoSystem.localPosition = Vector3.zero;
            m_infoContact.localPosition = new Vector3(3000, 0, 0);
            m_infoPPCenter.localPosition = new Vector3(3000, 0, 0);
            m_infoUpdateAnc.localPosition = new Vector3(3000, 0, 0);
        } else if (index == (int) MENU_LEFT_BTN.CONNECT) {
            SetLeftBtn(anc, "System", false);
            SetLeftBtn(anc, "Connect", true);
            SetLeftBtn(anc, "PPCenter", false);
            SetLeftBtn(anc, "UpdateAnc", false);

            m_infoSystem.localPosition = new Vector3(3000, 0, 0);
            m_infoContact.localPosition = Vector3.zero;
            m_infoPPCenter.localPosition = new Vector3(3000, 0, 0);
            m_infoUpdateAnc.localPosition = new Vector3(3000, 0, 0);
        } else if (index == (int) MENU_LEFT_BTN.PP_CENTER) {
            SetLeftBtn(anc, "System", false);
            SetLeftBtn(anc, "Connect", false);
            SetLeftBtn(anc, "PPCenter", true);
            SetLeftBtn(anc, "UpdateAnc", false);

            m_infoSystem.localPosition = new Vector3(3000, 0, 0);
            m_infoContact.localPosition = new Vector3(3000, 0, 0);
            m_infoPPCenter.localPosition = Vector3.zero;
            m_infoUpdateAnc.localPosition = new Vector3(3000, 0, 0);
            Debug.Log("PP中心");
        } else if (index == (int) MENU_LEFT_BTN.UPDATE_ANC) {
            SetLeftBtn(anc, "System", false);
            SetLeftBtn(anc, "Connect", false);
            SetLeftBtn(anc, "PPCenter", false);
            SetLeftBtn(anc, "UpdateAnc", true);

            m_infoSystem.localPosition = new Vector3(3000, 0, 0);
            m_infoContact.localPosition = new Vector3(3000, 0, 0);
            m_infoPPCenter.localPosition = new Vector3(3000, 0, 0);
            m_infoUpdateAnc.localPosition = Vector3.zero;
        }
    }

    private void SetLeftBtn(Transform parent, string infoName, bool enable) {
        // Button children are named after the tab plus Btn, so System finds SystemBtn. A null
        // parent or an empty name does nothing.
        if (parent == null || infoName.Length == 0) {
            return;
        }
        Transform btn = parent.FindChild(infoName + "Btn");
        btn.GetComponent<UISprite>().spriteName = enable ? BTN_ON : BTN_OFF;
    }
    /// <summary>
    /// 返回登录选择角色
    /// </summary>
    public void Menu_BackToLogin_Event() {
        Debug.Log("返回登录");

		MainScript.GetInstance.ReturnLoginUI ();
    }

    public void Menu_CloseWnd_Event() {
        if (m_settingWnd) {
            DestroyObject(m_settingWnd);
            // Clearing the field after Destroy makes the next OpenSettingWindow load a new panel.
            m_settingWnd = null;
        }
        // Unloading unused assets and collecting garbage release what the destroyed panel held.
        // The close sound plays even when no window was open.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1);
    }

    /// <summary>
    /// 音效大小改变
    /// </summary>
    /// <param name="value"></param>
    public void OnEffectSliderChange(float value) {
        // The value is applied to MusicManager at once and also saved as text, which
        // GetMusicEffectValue parses back on the next open.
        StoringInformation.SetString(MUSIC_EFFECT, value.ToString());
        MainScript.GetAnchor.GetComponent<MusicManager>().SetMusicEffectValue(value);
    }

    /// <summary>
    /// 背景音量大小改变
    /// </summary>
    /// <param name="value"></param>
    public void OnBgSliderChange(float value) {
        StoringInformation.SetString(MUSIC_BG, value.ToString());

        MainScript.GetAnchor.GetComponent<MusicManager>().SetMusicValue(value);
    }

    /// <summary>
    /// 点击设置是否显示其他玩家
    /// </summary>
    /// <param name="index"></param>
    public void Menu_PlayerAround_Event(int index) {
        // The index argument is not used. The stored value is flipped and saved first, then
        // UpdatePlayerAround reads it back. For example, with nothing stored the current value is
        // true, so a click saves False and passes false to SetOtherPlayModel.
        bool isShow = IsShowPlayerAround();
        isShow = !isShow;
        StoringInformation.SetString(SHOW_AROUND, isShow.ToString());
        UpdatePlayerAround();
    }

    /// <summary>
    /// 点击设置是否显示名字
    /// </summary>
    /// <param name="index"></param>

    public void Menu_PlayerName_Event(int index) {
        // Uses the same flip, save and reapply order as Menu_PlayerAround_Event, here for player
        // names.
        bool isShow = IsShowPlayerName();
        isShow = !isShow;
        StoringInformation.SetString(SHOW_NAME, isShow.ToString());
        UpdatePlayerName();
    }

    /// <summary>
    /// 是否显示其他玩家场景
    /// </summary>
    /// <returns></returns>
    public bool IsShowPlayerAround() {
        string isShowStr = StoringInformation.GetString(SHOW_AROUND);

        // An empty string, meaning nothing has been saved yet, counts as true. Saved text that
        // bool.Parse does not accept makes it throw.
        bool isShowBool = isShowStr.Length == 0 ? true : bool.Parse(isShowStr);
        return isShowBool;
    }

    /// <summary>
    /// 是否显示其他玩家名字
    /// </summary>
    /// <returns></returns>
    public bool IsShowPlayerName() {
        string isShow = StoringInformation.GetString(SHOW_NAME);
        bool result = isShow.Length == 0 ? true : bool.Parse(isShow);
        return result;
    }

    private float GetMusicBgValue() {
        string value = StoringInformation.GetString(MUSIC_BG);
        // Nothing saved gives full volume 1f; otherwise the text written by OnBgSliderChange is
        // parsed back.
        float result = value.Length == 0 ? 1f : float.Parse(value);
        return result;
    }

    private float GetMusicEffectValue() {
        string value = StoringInformation.GetString(MUSIC_EFFECT);
        float result = value.Length == 0 ? 1f : float.Parse(value);
        return result;
    }

    public void Setting_OpenURL_Event(int index) {
        // Index 0 and index 1 each open one fixed site address; any other index does nothing.
        if (index == 0) {
            Application.OpenURL("http://www.game.example/");
        } else if (index == 1) {
            Application.OpenURL("http://bbs.game.example/");
        }
    }
}
