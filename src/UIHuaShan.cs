/*
 * Drives the HuaShan ranking panel. HuaShan_OpenHandler sends an open request. When ReceiveData
 * gets the HuaSHanInfo reply, UpdateData rebuilds the panel from the huaShanInfo node held by the
 * game socket: top players, opponents shown as 3D models through a render texture, reward state,
 * rank, battle records, remaining challenges and gold. Later replies refresh only parts: reward
 * state, remaining count and gold, or a randomly chosen battle scene. Challenge, extra-attempt,
 * reward and player-detail actions send requests through handler components on MainScript's
 * anchor. HuaShan_CloseHandler tears down the panel and the model root that UpdateData creates.
 */
using Client;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHuaShan : MonoBehaviour
{
    /// <summary>
    /// Root of the loaded panel, set by InitView on each UpdateData and destroyed in
    /// HuaShan_CloseHandler.
    /// </summary>
    private GameObject m_View;
    private GameObject m_objRecord;
    private Material m_matRole;
    /// <summary>
    /// Rebuilt from scratch in UpdateData, with one line per battle record.
    /// </summary>
    private string strRecord;
    private int m_nPageCurrent;
    /// <summary>
    /// Cached in Start. The methods that use this field rather than MainScript.m_GameSocket need
    /// Start to have run first.
    /// </summary>
    private GameSocket m_GameSocket;
    /// <summary>
    /// Parent of the opponent models and the role camera. It is created once and reused across
    /// refreshes until close destroys it.
    /// </summary>
    private GameObject _showPostion;
    private Transform m_HuashanRank;
    private Transform m_HuashanTop;
    private Transform RewLogo;
    /// <summary>
    /// Cap on addTime for each VIP level, indexed by the level itself, so the level must lie in
    /// 0–10. Level 0 is turned away before the lookup.
    /// </summary>
    private int[] nChallengeTimes = new int[] { 0, 2, 5, 10, 15, 20, 25, 30, 35, 40, 45 };

    private void Start()
    {
        this.m_GameSocket = MainScript.m_GameSocket;
    }

    /// <summary>
    /// 打开华山论剑，发送打开请求
    /// </summary>
    public void HuaShan_OpenHandler()
    {
        // Only requests data. The panel is built later, when the reply arrives as
        // ReceiveState.HuaSHanInfo and ReceiveData calls UpdateData.
        MainScript.GetAnchor.GetComponent<HuaShanHandle>().SendOpenHuaShan();

        MainScript.GetAnchor.GetComponent<ConnectUI>().OpenUI();
    }

    /// <summary>
    /// Each call loads a new panel instance under the anchor and caches its child transforms.
    /// UpdateRew and UpdateSurTime rely on these cached transforms.
    /// </summary>
    private void InitView()
    {
        UnityEngine.Debug.Log("打开华山论剑");

        //加载界面
        this.m_View = LoadResources.GetResourceObject(@"Windows/HuaShanPanel", MainScript.GetAnchor.transform);

        MainScript.SetCurOpenUI(this.m_View);

        this.m_HuashanRank = this.m_View.transform.Find("HuaSHanRank");

        this.m_HuashanTop = this.m_View.transform.Find("HuaShanTop");

        this.RewLogo = this.m_View.transform.Find("RewLogo");
        //设置储存记录的obj
        this.m_objRecord = this.m_View.transform.Find("HuaShanPanel_Label_record").gameObject;

        this.m_View.transform.localPosition = Vector3.zero;
    }

    //1.更新界面
    public void UpdateData()
    {
        this.InitView();

        HuaShanNode huaShanInfo = MainScript.m_GameSocket.m_huaShanMessage.huaShanInfo;

        //1.华山顶峰四个人数据
        for (int i = 0; i < huaShanInfo.topPlayerLen; i++)
        {
            // career is 1-based in the data and shifted to 0-based for JobToHeadName. Slot names
            // are 1-based, so player i fills topHead(i + 1) and topInfo(i + 1).
            this.m_HuashanTop.Find("topHead" + (i + 1)).GetComponent<UISprite>().spriteName = StaticTool.JobToHeadName(huaShanInfo.topPlayer[i].career - 1);
            this.m_HuashanTop.Find("topInfo" + (i + 1)).GetComponent<UILabel>().text = huaShanInfo.topPlayer[i].name + "\n[eff600]LV." + huaShanInfo.topPlayer[i].level;
        }

        // Created only if missing, so repeated refreshes add models under the same root.
        if (_showPostion == null)
        {
            _showPostion = new GameObject("ShowPostion");
        }
        //2.当前对手显示
        for (int i = 0; i < huaShanInfo.emenyPlayerLen; i++)
        {
            Transform mTransform = m_HuashanRank.Find("Rank" + (i + 1));
            mTransform.Find("RankLabel").GetComponent<UILabel>().text = "[eff600]" + huaShanInfo.emenyPlayer[i].rank + "[-]名";
            mTransform.Find("RankName").GetComponent<UILabel>().text = huaShanInfo.emenyPlayer[i].name + "[eff600]LV." + huaShanInfo.emenyPlayer[i].level;
            // The look button is optional per slot. When present, it is shown and given the
            // opponent's player id as its index.
            if (mTransform.Find("lookBtnPanel") != null && mTransform.Find("lookBtnPanel").Find("lookBtn") != null)
            {
                mTransform.Find("lookBtnPanel").Find("lookBtn").gameObject.SetActive(true);
                mTransform.Find("lookBtnPanel").Find("lookBtn").GetComponent<UIGameButtonMessage>().index = huaShanInfo.emenyPlayer[i].playerId;
            }
            string path = MainScript.GetAnchor.GetComponent<RolePropertyHandle>().modelPath(huaShanInfo.emenyPlayer[i].clothId);

            // Opponents are spaced 0.8 units apart starting at x -1.6, so i = 0, 1, 2 give -1.6,
            // -0.8 and 0.0. They sit at y 100, below the role camera placed at y 101.46.
            GameObject mGameObject = LoadResources.GetResourceObject(path, _showPostion.transform, new Vector3(-1.6f + 0.8f * i, 100, 0), new Vector3(0.3f, 1f, 1f), new Vector3(0f, 180f, 0f));

            mGameObject.name = "Rank" + huaShanInfo.emenyPlayer[i].rank;
            mTransform.Find("button").GetComponent<BoxCollider>().enabled = true;

            int weaponId = huaShanInfo.emenyPlayer[i].weaponId;

            // A weapon id of 0 falls back to the career's default from CheckWeapon. A career
            // outside 1–4 still yields 0.
            if (weaponId == 0)
            {
                weaponId = CheckWeapon(huaShanInfo.emenyPlayer[i].career);
            }
            //武器模型
            MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadWeapon(huaShanInfo.emenyPlayer[i].career, weaponId, mGameObject, 8);

            PlayerShowQueued(mGameObject, "ATK1", "idle01");
            //重定UI3d位置
            StaticTool.SetLayerRecursively(mGameObject, LayerMask.NameToLayer("UI3d"));

        }

        #region 角色相机
        // Each UpdateData creates a new 1024x512 render texture and a new camera, then points the
        // ShowChars texture at it. The camera is parented to the model root, so closing the panel
        // destroys it with the models.
        RenderTexture mRenderTexture = new RenderTexture(1024, 512, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        GameObject m_parent = new GameObject("roleCamera");
        Camera mCamera = m_parent.AddComponent<Camera>();
        // The position is set while the camera object is still at the scene root, so it becomes
        // the world position, and parenting to the root at the origin keeps it: 1.46 above the
        // models and 5 in front of them.
        mCamera.transform.localPosition = new Vector3(0, 101.46F, -5);
        mCamera.transform.parent = this._showPostion.transform;
        mCamera.orthographic = true;
        mCamera.orthographicSize = 2f;
        mCamera.farClipPlane = 10f;
        // cullingMask is a layer bitmask. This value has a single bit set, so the camera draws
        // just one layer.
        mCamera.cullingMask = 512;
        mCamera.clearFlags = CameraClearFlags.SolidColor;
        mCamera.targetTexture = mRenderTexture;
        m_View.transform.Find("ShowChars").GetComponent<UITexture>().material.mainTexture = mRenderTexture;
        mCamera.depth = 1;
        mCamera.aspect = 1f;
        mCamera.renderingPath = RenderingPath.UsePlayerSettings;
        // A solid clear colour with a transparent background leaves the area around the models
        // empty in the texture.
        mCamera.backgroundColor = Color.clear;
        #endregion
        //3.当前奖励荣誉币
        this.m_View.transform.Find("HuaShanPanel_cur_Label").GetComponent<UILabel>().text = huaShanInfo.culRew.ToString();

        //银币
        if (huaShanInfo.sliverRew > 0)
        {
            // A silver reward of 0 or less leaves the label as it was loaded.
            this.m_View.transform.Find("HuaShanPanel_label_silver").GetComponent<UILabel>().text = "[ffe600]" + huaShanInfo.sliverRew.ToString();
        }
        //4.我战胜的排名
        if (huaShanInfo.rank > 2000)
        {
            // Ranks above 2000 show a fixed unranked text instead of the number. Rank 2000 itself
            // is still shown.
            this.m_View.transform.Find("HuaShanBg/HuaSHanMyRank").GetComponent<UILabel>().text = "当前排名[eff000] 未进榜";
        }
        else
        {
            this.m_View.transform.Find("HuaShanBg/HuaSHanMyRank").GetComponent<UILabel>().text = "当前排名[eff000] " + huaShanInfo.rank;
        }

        //5.
        this.UpdateRew();

        //设置每日战报
        this.strRecord = string.Empty;
        // Each record becomes one white line. For example, two records give a white first line, a
        // line break, then a white second line and a trailing break.
        for (int i = 0; i < huaShanInfo.recordLen; i++)
        {
            this.strRecord += "[ffffff]" + this.HuaShanRecordHandle(huaShanInfo, i) + "\n";
        }

        //剩余挑战次数
        this.m_View.transform.Find("HuaShanPanel_Label_Surplus").GetComponent<UILabel>().text = "剩余挑战次数:[ffe000] " + huaShanInfo.surTime;

        //4.玩家拥有的钻石数量
        this.m_View.transform.Find("HuaShanPanel_Gold").GetComponent<UILabel>().text = MainScript.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD].ToString();

        //设置战报
        this.m_View.transform.Find("HuaShanPanel_Label_record").GetComponent<UILabel>().text = this.strRecord;
    }
    private void PlayerShowQueued(GameObject model, string action1, string action2)
    {
        // Only the second clip is played, set to loop.
        Animation animation = model.GetComponent<Animation>();
        animation.Play(action2);
        animation[action2].wrapMode = WrapMode.Loop;
    }
    //按职业获取默认武器
    public int CheckWeapon(byte career)
    {
        int weaponId = 0;

        switch (career)
        {
            case 1:
                weaponId = 110009;
                break;
            case 2:
                weaponId = 120009;
                break;
            case 3:
                weaponId = 130009;
                break;
            case 4:
                weaponId = 140009;
                break;
            default:
                break;
        }
        return weaponId;
    }
    //2.更新奖励
    public void UpdateRew()
    {
        // If ifRew is 0, the box shows its claimable state: sprite box_02, a clickable collider,
        // the effect and a rank caption, with the logo raised to y 10. Any other value shows
        // box_03, disables the collider, shows the tip and lowers the logo to y 0. RewLogo comes
        // from InitView, so UpdateData must have run first.
        HuaShanNode huaShanInfo = MainScript.m_GameSocket.m_huaShanMessage.huaShanInfo;

        if (huaShanInfo.ifRew == 0)
        {
            this.RewLogo.Find("rewBox").GetComponent<UISprite>().spriteName = "box_02";
            this.RewLogo.Find("rewBox").GetComponent<BoxCollider>().enabled = true;
            this.RewLogo.Find("rewTip").gameObject.SetActive(false);
            this.RewLogo.Find("effect_40042").gameObject.SetActive(true);
            this.RewLogo.Find("RewRank").gameObject.SetActive(true);

            this.RewLogo.Find("RewRank").GetComponent<UILabel>().text = "排名[ffe600]" + huaShanInfo.rewRank + "[ffffff]的奖励";

            this.RewLogo.localPosition = new Vector3(0, 10, -2);
        }
        else
        {
            this.RewLogo.Find("rewBox").GetComponent<UISprite>().spriteName = "box_03";
            this.RewLogo.Find("rewBox").GetComponent<BoxCollider>().enabled = false;
            this.RewLogo.Find("rewTip").gameObject.SetActive(true);
            this.RewLogo.Find("effect_40042").gameObject.SetActive(false);
            this.RewLogo.Find("RewRank").gameObject.SetActive(false);

            this.RewLogo.localPosition = new Vector3(0, 0, -2);
        }
    }

    //3.更改剩余次数
    public void UpdateSurTime()
    {
        // Rewrites only the count and gold labels on the panel from the last UpdateData.
        HuaShanNode huaShanInfo = MainScript.m_GameSocket.m_huaShanMessage.huaShanInfo;

        //剩余挑战次数
        this.m_View.transform.Find("HuaShanPanel_Label_Surplus").GetComponent<UILabel>().text = "剩余挑战次数:[ffe000] " + huaShanInfo.surTime;

        //玩家拥有的钻石数量
        this.m_View.transform.Find("HuaShanPanel_Gold").GetComponent<UILabel>().text = MainScript.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD].ToString();
    }
    //更改战斗场景
    public void ChangeBattleScene()
    {
        //设置战场场景ID
        Dictionary<int, BaseSceneTemplate> scene = MainScript.GetDataBase.scene;

        // Collects the id of every scene whose m_type is 4 and sends a raid entry for one of them
        // picked at random. The list must hold at least one id for the lookup below.
        List<int> mList = new List<int>();
        foreach (var item in scene)
        {
            if (item.Value.m_type == 4)
            {
                mList.Add(item.Value.m_nId);
            }
        }

        // NGUITools.RandomRange includes its upper bound, so passing Count - 1 covers every index.
        // For example, three scenes give 0, 1 or 2.
        int index = NGUITools.RandomRange(0, mList.Count - 1);

        MainScript.GetAnchor.GetComponent<BattleHandle>().SendEnterRaid(mList[index]);
    }

    //华山每日战报，公用
    private string HuaShanRecordHandle(HuaShanNode huaShanInfo, int i)
    {
        string teamStr = string.Empty;
        string state = string.Empty;
        // warType 0 is a challenge the player made, with the rank change worked out by
        // paimingChange. Any other type is a challenge against the player: a loss reports warAfter
        // and a win reports no change. result 0 is a loss either way.
        if (huaShanInfo.batRecord[i].warType == 0)
        {
            if (huaShanInfo.batRecord[i].result == 0)
            {
                state = "[ff3232]你战败了!  ";
            }
            else
            {
                state = "[32b432]你战胜了! ";
            }
            string posStr = paimingChange(huaShanInfo, i);


            teamStr = "你挑战[eff600]" + huaShanInfo.batRecord[i].name + " ，" + state + posStr;
        }
        else
        {
            if (huaShanInfo.batRecord[i].result == 0)
            {
                state = "[ff3232]你战败了! [ffffff]排名降至 " + huaShanInfo.batRecord[i].warAfter;
            }
            else
            {
                state = "[32b432]你战胜了! [ffffff]排名不变";
            }
            teamStr = "[eff600]" + huaShanInfo.batRecord[i].name + "[ffffff]挑战你，" + state;
        }
        return teamStr;

    }
    private string paimingChange(HuaShanNode huaShanInfo, int i)
    {
        string posStr = string.Empty;
        // A lower number is a better rank. For example, with warBefore 50, a warAfter of 30 gives
        // the rise text with 30, and 60 gives the fall text with 60. Equal values give the
        // unchanged text.
        if (huaShanInfo.batRecord[i].warAfter == huaShanInfo.batRecord[i].warBefore)
        {
            posStr = "[ffffff]排名不变 ";
        }
        else if (huaShanInfo.batRecord[i].warAfter < huaShanInfo.batRecord[i].warBefore)
        {
            posStr = "[ffffff]排名升至 " + huaShanInfo.batRecord[i].warAfter;
        }
        else
        {
            posStr = "[ffffff]排名降至 " + huaShanInfo.batRecord[i].warAfter;
        }
        return posStr;
    }

    //关闭华山界面
    public void HuaShan_CloseHandler()
    {
        // Destroys the panel and the model root, together with its camera and models, and drops
        // the cached references. It then unloads unused assets and forces a collection so the
        // released models and textures can be freed, and finally plays a sound.
        GameObject.Destroy(this.m_View);
        this.m_View = null;
        GameObject.Destroy(this.m_matRole);
        this.m_objRecord = null;
        GameObject.Destroy(this._showPostion);
        this._showPostion = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();

        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1f);
    }
    //发送战斗请求
    private void HuaShanBattleRequestHandle(int nIndex)
    {
        HuaShanNode huaShanInfo = MainScript.m_GameSocket.m_huaShanMessage.huaShanInfo;

        // With no attempts left, only a prompt is shown and no request is sent.
        if (huaShanInfo.surTime <= 0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("挑战剩余次数为 0", null, null);
            return;
        }
        // nIndex is 1-based, matching the Rank1… slot names, so slot 1 maps to emenyPlayer[0]. The
        // request carries the opponent's rank, and BattleHandle.m_targetId stores the same rank.
        MainScript.GetAnchor.GetComponent<HuaShanHandle>().SendHuaShanAskBattle(huaShanInfo.emenyPlayer[nIndex - 1].rank);

        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.HUASHANLUNJIAN;

        BattleHandle.m_targetId = huaShanInfo.emenyPlayer[nIndex - 1].rank;
    }

    //增加挑战次数
    public void HuaShanPanel_AddTImeHandler()
    {
        // vipLevel indexes nChallengeTimes, so it must lie in 0–10.
        int vipLevel = this.m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
        if (vipLevel == 0)
        {
            //v0玩家提示去充值
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("提升VIP等级获得\n更多次数", null, null);
            return;
        }
        HuaShanNode huaShanInfo = MainScript.m_GameSocket.m_huaShanMessage.huaShanInfo;

        if (huaShanInfo.addTime < nChallengeTimes[vipLevel])
        {
            int costGold = 0;
            // The price depends on purchases already made. addTime 0–9 costs (addTime + 1) * 2, so
            // 3 gives 8 and 9 gives 20. addTime 10–29 costs 20, and 30 or more costs 30.
            if (huaShanInfo.addTime <= 9)
            {
                costGold = (huaShanInfo.addTime + 1) * 2;
            }
            else if (huaShanInfo.addTime >= 10 && huaShanInfo.addTime <= 29)
            {
                costGold = 20;
            }
            else
            {
                costGold = 30;
            }
            int gold = this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];

            // Without enough gold, the payment choice opens. Otherwise a confirm prompt calls
            // HuaShanPanel_AddCountHandler, which requests one extra attempt.
            if (costGold > gold)
            {
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
            }
            else
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("花费" + costGold + "钻石,增加一次挑战次数?", "确定", HuaShanPanel_AddCountHandler);
            }
        }
        else
        {
            // At the cap, levels below 10 get a prompt whose confirm option names ChongzhiJieMian.
            // Level 10, the top of nChallengeTimes, only gets a notice.
            if (vipLevel != 10)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("增加次数已用完，提升VIP继续挑战", "ChongzhiJieMian", "充值", "取消");
            }
            else
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("增加次数已用完", null, null);
            }
        }
    }
    //充值界面
    public void ChongzhiJieMian()
    {
        MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
    }
    //增加挑战次数
    public void HuaShanPanel_AddCountHandler()
    {
        MainScript.GetAnchor.GetComponent<HuaShanHandle>().SendHuaShanAddTime(1);
    }

    //获取奖励
    public void HuaShanPanel_GetRewardHandler()
    {
        MainScript.GetAnchor.GetComponent<HuaShanHandle>().SendHuaShanRew();
    }

    //战斗后的处理
    public void HuaShanAfterBattleHandle()
    {
        //重开界面
        MainScript.GetAnchor.GetComponent<UIHuaShan>().HuaShan_OpenHandler();
        // Reopening only sends the open request, so the panel is rebuilt when the reply reaches
        // ReceiveData. The battle source is reset to NONE right away.
        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.NONE;
    }

    //观看玩家信息
    public void showHuaShanPlayerDetail(int nid)
    {
        // The send cache must be used in this order: BeginWrite, the int player id, EndWrite, then
        // Send.
        this.m_GameSocket.m_SendCache.BeginWrite((int)this.m_GameSocket.GetByteLenght(1, new object[0]), 13, 30);
        this.m_GameSocket.m_SendCache.WriteInt(nid);
        this.m_GameSocket.m_SendCache.EndWrite();
        this.m_GameSocket.Send();
    }

    //接受数据处理
    public void ReceiveData(ReceiveState state)
    {
        // Routes each reply state to its refresh, called on the UIHuaShan component of the anchor
        // rather than on this instance. States not listed are ignored.
        switch (state)
        {
            case ReceiveState.HuaSHanInfo:
                MainScript.GetAnchor.GetComponent<UIHuaShan>().UpdateData();
                break;
            case ReceiveState.HuaSHanBattle:
                MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.NONE;
                break;
            case ReceiveState.HuaShanRew:
                MainScript.GetAnchor.GetComponent<UIHuaShan>().UpdateRew();
                break;
            case ReceiveState.HuaShanAddTime:
                MainScript.GetAnchor.GetComponent<UIHuaShan>().UpdateSurTime();
                break;
            case ReceiveState.HuaShanAskBattle:
                MainScript.GetAnchor.GetComponent<UIHuaShan>().ChangeBattleScene();
                break;
        }
    }

}
