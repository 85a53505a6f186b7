/*
 * Drives the client side of the guild lesson. ReceiveData maps the states raised by
 * SchoolLessonMessage onto the UISchoolLesson component on the anchor: the image state starts the
 * lesson, buff states add halos after a delay, and the end state clears everything.
 * StartSchoolLesson launches a one-second countdown and a 0.1-second range check that reports
 * entering and leaving through SchoolLessonHandle. A second later it builds the mirror model,
 * which starts a five-second label cycle. Each repeating coroutine restarts itself by its string
 * name, so StopCoroutine with that name ends the chain, and ClearSchoolLesson stops them and
 * destroys the spawned objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;



/// <summary>
/// 养心课镜像
/// </summary>
public class UISchoolLesson : MonoBehaviour {
    /// <summary>
    /// Halo effect name. ClearBuffEffect finds halos by this substring, which instantiated clones
    /// keep in their names.
    /// </summary>
    private const string STR_EFFECT = "effect_16001"; //光环

    GameSocket m_GameSocket;
    bool isEntered;

    //养心课镜像
    Transform m_transfrom;
    private Transform m_SchoolLessonPanel;
    private GameObject Image;
    /// <summary>
    /// Scene point where the mirror model is placed and from which the range check measures.
    /// </summary>
    private Vector3 central = new Vector3(611, 4751, -2150);
    /// <summary>
    /// Radius in scene units used for both the enter check and the exit check.
    /// </summary>
    private int DISTANCE = 450;
    /// <summary>
    /// One-based index of the next yxk entry that UpdateLabel shows.
    /// </summary>
    int labelCount = 1;
    //常量值
    private Vector3 m_vModelScal = new Vector3(220, 220, 220);
    /// <summary>
    /// Remaining seconds for the countdown. 500 is used until SetSurTime copies the server's value.
    /// </summary>
    public int surTime = 500;

    void Awake() {
    }

    void Start() {
        m_GameSocket = MainScript.m_GameSocket;
       
    }
    private GameObject surTimePanel;
    private UILabel surTimeLabel;
    IEnumerator StartSurTime() {
        // The half-second wait gives the main window time to load. While the window is still
        // missing, the coroutine starts itself again, so it keeps retrying every half second.
        yield return new WaitForSeconds(0.5f);
       GameObject mainPanel=  MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow;
        if(mainPanel!=null){

            Transform middleRight = mainPanel.transform.FindChild("WorldBossTopRight");
            // The time panel is loaded only once. After ClearSchoolLesson destroys it, Unity's
            // null comparison treats it as null, so it is loaded anew.
            if (surTimePanel == null) {
                surTimePanel = LoadResources.GetResourceObject("Windows/School/SchoolLessonTime",middleRight);
                surTimeLabel = surTimePanel.transform.FindChild("surtime").GetComponent<UILabel>();
            
            }
        }else{
            Debug.LogError("界面还没加载完成");
            StartCoroutine(StartSurTime());   
        }
    }

    IEnumerator UpdateSurTimeIE() {
        UpdateSurTime();
        yield return new WaitForSeconds(1);
        StartCoroutine("UpdateSurTimeIE");
    }

    public void UpdateSurTime() {
        // Shows minutes and seconds, then counts down: surTime 125 prints 02:05 and becomes 124.
        // The value is clamped at 0, so the label stays at 00:00 once time runs out.
        string information= " 倒计时：[ffe600]"+string.Format("{0:00}:{1:00}",surTime/60,surTime%60);
        if(surTimeLabel!=null){
            surTimeLabel.text = information;
        }
        surTime--;
        if (surTime < 0) {
            surTime = 0;
        }
    }

    /// <summary>
    /// 开始养心课
    /// </summary>
    public void StartSchoolLesson() {
        labelCount = 1;
        isEntered = false;
        StartCoroutine(StartSurTime());
        // Stopping before starting keeps a repeated StartSchoolLesson from running two copies of
        // each loop.
        StopCoroutine("EnteredIe");
        StopCoroutine("UpdateSurTimeIE");
        StartCoroutine("EnteredIe");
        StartCoroutine("UpdateSurTimeIE");
        // The mirror is built one second later, from whatever SchoolLessonJingxiang holds at that
        // moment.
        Invoke("CreatImage", 1);
    }

    /// <summary>
    /// 设置总的时间
    /// </summary>
    public void SetSurTime() {
        SchoolLessonTime time = m_GameSocket.m_schoolLessonMessage.schoolLessonTime;
        surTime = time.surTime;
    }


    /// <summary>
    /// 清理养心课镜像
    /// </summary>
    public void ClearSchoolLesson() {
        Debug.LogWarning("清理养心课内容");
        StopCoroutine("UpdateLabelIE");
        StopCoroutine("EnteredIe");
        StopCoroutine("UpdateSurTimeIE");
        if(surTimePanel!=null){
          Destroy(surTimePanel);
        }

        // Image is the mirror model itself, so this also removes its name panel and its light.
        if (Image != null) {
            Destroy(Image);
        }
        // Resetting isEntered makes the next lesson report entry again; no exit flag is sent here.
        isEntered = false;
        ClearBuffEffect();
        LoadResources.UnloadUnusedAssets();
    }

    public void CreatImage() {
        SchoolLessonJingxiang jx = m_GameSocket.m_schoolLessonMessage.schoolLessonJingxiang;
        // Only one mirror exists at a time. A destroyed one compares equal to null in Unity, so a
        // later lesson can create a new one.
        if (Image != null) {
            Debug.LogError("已经创建了镜像");
            return;
        }
       
       RoleCreat(jx.career, jx.clotheId, jx.weaponId, jx.name);


        StopCoroutine("UpdateLabelIE");
        StartCoroutine("UpdateLabelIE");
    }

    IEnumerator UpdateLabelIE() {
        UpdateLabel();
        yield return new WaitForSeconds(5);
        StartCoroutine("UpdateLabelIE");
    }

    public void UpdateLabel() {
        // Cycles labelCount from 1 up to yxk.Count: with a count of 3, the entries shown are 1, 2,
        // 3, 1 and so on.
        if (labelCount > MainScript.GetDataBase.yxk.Count) {
            labelCount = 1;
        }
        if (m_schoolLessonLabel != null) {
            m_schoolLessonLabel.text = ConversionState.GetTextWithNewLine(MainScript.GetDataBase.yxk[labelCount].m_nContent);
        } else {
            // Without the label set by RoleCreat, the loop stops itself.
            StopCoroutine("UpdateLabelIE");
            Debug.LogError("找不到m_schoolLessonLabel");
        }

        labelCount++;
    }

    private UILabel m_schoolLessonLabel;

    public void RoleCreat(int job, int clotheId, int weaponId, string name) {
        Debug.LogWarning("创建镜像");


        Transform root = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
        m_transfrom = root;
        GameRoleInfoHandle m_roleInfo = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>();


        // The default model path comes from the job, so job 2 gives role2001. A non-zero clotheId
        // found in clothes replaces it with that entry's model; an unknown one is logged and the
        // default is kept.
        string roleModelPath = "role" + job + "001";
        int curClothe = clotheId;
        if (curClothe != 0) {
            if (MainScript.GetDataBase.clothes.ContainsKey(curClothe)) {
                roleModelPath = MainScript.GetDataBase.clothes[curClothe].m_model;
            } else {
                Debug.LogError("找不到该时装" + curClothe);
            }
        }
        // Placed at central with the fixed 220 scale and a 330-degree tilt on x.
        GameObject model = LoadResources.GetResourceObject("Model/" + roleModelPath, m_transfrom,
                                                           central,
                                                           m_vModelScal, new Vector3(330, 0, 0));
        m_roleInfo.LoadWeapon(job,weaponId, model, 0);
        // SetRoleShadow returns the object to keep using, so model is reassigned before the name
        // panel is looked up.
        model = m_roleInfo.SetRoleShadow(model, false);
        m_SchoolLessonPanel = model.transform.FindChild("HeadName(Clone)/schoolLesson");

        m_SchoolLessonPanel.gameObject.SetActive(true);
        m_schoolLessonLabel = m_SchoolLessonPanel.FindChild("Label").GetComponent<UILabel>();
        model.transform.FindChild("Role").localEulerAngles = new Vector3(0, 200, 0);
        // The Role component goes on the model itself, so role.gameObject, stored in Image, is the
        // whole mirror.
        Role role = model.AddComponent<Role>();
        m_GameSocket.m_sceneMessage.sceneMosterList.Add(role);
        role.m_sName = "[f39800]" + name + "[-]";
        role.m_type = RoleType.NONE;
        role.m_Animation = model.transform.FindChild("Role").GetComponent<Animation>();
        GameObject light = LoadResources.GetResourceObject("Effects/suyg/effect_16003", role.transform,new Vector3(23,26.5f,0), new Vector3(1.4f,0.4f,1.4f),new Vector3(0,0,0));
        light.transform.localEulerAngles = new Vector3(0, 0, 0);



        Image = role.gameObject;
    }





    //进入范围检测
    IEnumerator EnteredIe() {
        EnteredHandle();
        yield return new WaitForSeconds(0.1f);
        // Runs every 0.1 seconds until StartSchoolLesson or ClearSchoolLesson stops it by name.
        StartCoroutine("EnteredIe");
    }

    private void EnteredHandle() {
        Vector3 m_vLocalPosition = Vector3.zero;
        // While the player object is missing, no check happens; the loop keeps running and tries
        // again.
        if (MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine != null) {
            m_vLocalPosition = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.position;
        } else {
            Debug.LogError("人物还没加载出来");
            return;
        }



        // isEntered makes each crossing send exactly one message: 0 when the distance drops to 450
        // or less, and 1 when it rises above 450. Vector2.Distance uses only x and y, so a player
        // at (611, 5051, z) is 300 away for any z and counts as inside.
        if (isEntered == false) {
            if (Mathf.Abs(Vector2.Distance(m_vLocalPosition, central)) <= DISTANCE) {
                Debug.LogWarning("进入范围");
                MainScript.GetAnchor.GetComponent<SchoolLessonHandle>().SendEnterAndExitSchoolLensson(0);
                isEntered = true;
            }
        } else {
            if (Mathf.Abs(Vector2.Distance(m_vLocalPosition, central)) > DISTANCE) {
                MainScript.GetAnchor.GetComponent<SchoolLessonHandle>().SendEnterAndExitSchoolLensson(1);
                Debug.LogWarning("走出范围");
                isEntered = false;
            }
        }
    }

    #region buff效果

    /// <summary>
    /// 3秒后更新buff特效 等待蛋疼动作 
    /// </summary>
    public void UpdateBuffEffectWait() {
        // Each call schedules one UpdateBuffEffect, and each of those takes one queued buff.
        Invoke("UpdateBuffEffect", 3f);
    }

    /// <summary>
    /// buff说有人的光环 产生给自己和队员进行赋值
    /// </summary>
    public void UpdateBuffEffect() {
        // Old halos are removed first, so only the players in the newest buff carry one.
        ClearBuffEffect();

        GameObject effect = Resources.Load("Effects/suyg/" + STR_EFFECT) as GameObject;

        // Each call removes one queued buff; if the queue is empty, Dequeue throws.
        SchoolLessonBuff b = m_GameSocket.m_schoolLessonMessage.schoolLessonBuffQueue.Dequeue();
        int[] playerid = b.playerId;
        int idNow = m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID;
        Dictionary<int, Role> otherList = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().m_otherList;
        for (int i = 0; i < b.playerLen; i++) {
            // The local player's id attaches the halo to PlayerMine. Other ids are looked up in
            // m_otherList and skipped when absent.
            if (playerid[i] == idNow) {
                GameObject clone = Instantiate(effect) as GameObject;
                clone.transform.parent = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform;
                clone.transform.localPosition=Vector3.zero;
                clone.transform.localScale = new Vector3(1,1,1);
   
            } else {
                if(otherList.ContainsKey(playerid[i])){
                    
                    GameObject clone = Instantiate(effect) as GameObject;
                    clone.transform.parent=otherList[playerid[i]].transform;
                    clone.transform.localPosition = Vector3.zero;
                    clone.transform.localScale = new Vector3(1,1,1);
                }
            }
        }
    }

    /// <summary>
    /// 清除光环提示
    /// </summary>
    public void ClearBuffEffect() {
        Transform sceneroot = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
        if (sceneroot != null) {
            // Only direct children of each top-level object under SceneRoot are scanned. Matches
            // are all gathered before any Destroy call.
            List<Transform> m_list = new List<Transform>();
            foreach (Transform player in sceneroot) {
                int count = player.childCount;
                for (int i = 0; i < count; i++) {
                    Transform child = player.GetChild(i);
                    if (child != null) {
                        if (child.name.Contains(STR_EFFECT)) {
                            m_list.Add(child);
                        }
                    }
                }
            }

            foreach (Transform t in m_list) {
                Destroy(t.gameObject);
            }
        }
    }

    #endregion

    #region 开启养心课图标显示

    /// <summary>
    /// 养心课精彩继续按钮
    /// </summary>
    /// <returns>是否在养心课地图</returns>
    public bool IsSchoolLessonMap() {
        int curScene = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        // True only when the current scene id equals SceneLESSONNode.SECNCELESSION.
        if (m_GameSocket != null && curScene == (int)SceneLESSONNode.SECNCELESSION) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 养心课状态图标 提示确认是否参加条
    /// </summary>
    public void SchoolLessonStateIcon() {
        SchoolLessonState node = m_GameSocket.m_schoolLessonMessage.schoolLessonState;
        int state = node.state;

        // A state of 0 runs SchoolLessonBegin_Event; any other value calls HideSchoolLesson_Event.
        if (state == 0) {
            StartCoroutine(SchoolLessonBegin_Event());
        } else {
            HideSchoolLesson_Event();
        }
    }

    /// <summary>
    /// 状态为0 开启养心课
    /// </summary>
    /// <returns>The lesson begin_ event.</returns>
    IEnumerator SchoolLessonBegin_Event() {
yield break;
    }

    /// <summary>
    /// 状态为1 关闭养心课
    /// </summary>
    public void HideSchoolLesson_Event() {
    
    }




    #endregion

    #region 显示系统提示

    /// <summary>
    /// 得到宝箱失败提示
    /// </summary>
    public void GetBoxFailTips() {
        // Shown only when the box reply carries result 1.
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("采集失败", new Vector3(0.0f, 0.0f, -1.0f),Color.yellow);
    }

    #endregion

    public void ReceiveData(ReceiveState state) {
        // Each case calls through the UISchoolLesson component found on the anchor rather than
        // this instance, so the work happens on that component.
        switch (state) {
            case ReceiveState.SchoolLessonImage:
                MainScript.GetAnchor.GetComponent<UISchoolLesson>().StartSchoolLesson();
                break;
            case ReceiveState.SchoolLessonBuff:
                MainScript.GetAnchor.GetComponent<UISchoolLesson>().UpdateBuffEffectWait();
                break;
            case ReceiveState.SchoolLessonEnd:
                MainScript.GetAnchor.GetComponent<UISchoolLesson>().ClearSchoolLesson();
                break;
            case ReceiveState.SchoolLessonBox:
                MainScript.GetAnchor.GetComponent<UISchoolLesson>().GetBoxFailTips();
                break;
            case ReceiveState.SchoolLessonState:
                MainScript.GetAnchor.GetComponent<UISchoolLesson>().SchoolLessonStateIcon();
                break;
            case ReceiveState.SchoolLessonSurTime:
                MainScript.GetAnchor.GetComponent<UISchoolLesson>().SetSurTime();
                break;
        }
    }
}
