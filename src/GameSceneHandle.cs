/*
 * Drives the client side of scene changes. It sends scene requests over the shared GameSocket,
 * loads the Unity level named by the role's current scene ID, and then rebuilds the UI, player,
 * NPCs and tasks on top of that level. SendLoadScene and SendSwitchScene raise the static
 * s_isLoadingMap flag, and LoadAllData clears it once ReturnLoadMap has finished the level load.
 * While the flag is up, the loading panel's progress chain keeps ticking. isFirstLoading separates
 * the first entry into the game from later scene changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoDll;

public class GameSceneHandle : MonoBehaviour
{
    public GameSocket m_GameSocket; // GameSocket对象
	public GameObject m_LoadingWindow=null;
	public float loadingProcess=0;
	public Transform SceneRoot=null;
	public Transform StartPosition=null;
	public bool m_isInRaid=false;//角色是否进入副本
    private int[] m_Pid;
    public bool isLoadingPanel = false;
    public bool isFirstLoading = true;
	/// <summary>
	/// Pool of loading-screen hints; OpenLoadingPanel shows one picked at random each time it opens
	/// the panel.
	/// </summary>
	private string[] TipsList = new string[]{"伙伴出战后伙伴的属性会直接增加在主角身上","可通过培养来提高伙伴属性","战斗中召唤伙伴可扭转战局","战斗中召唤伙伴后，下一回合便会来救场","在战斗中，伙伴冷却后才可继续召唤","VIP6可开启高级培养，属性只增不减",
		"同时只能有5个伙伴出战","离线后依然可获得经验与魔素","每天9:00-11:00修炼天赋，等待时间减半","修炼天赋需要消耗魔素，竞技场可获得大量魔素","提升灵能可获得更多天赋属性","灵能提升有成功率，失败后会降至第0重",
		"排行榜每小时刷新一次","VIP等级越高，可使用的开场与胜利秀越多","装备全部升阶至某一个颜色可获得额外的属性加成","VIP越高，可获得的特权也越多","亲，记得每天来领取登陆奖励哦","许愿树中可获得大量金币",
		"精炼装备需要消耗秘银与星钻","使用金刚钻可给装备打孔","装备打孔后可镶嵌宝石，提升战力","勇闯魔城中可获得宝石与金刚钻","每天21:00可领取竞技场的排名奖励"};

    /// <summary>
    /// m_GameSocket is assigned here from MainScript, and the send methods and LoadAllData
    /// dereference it, so they need Start to have run first.
    /// </summary>
    void Start()
    {
		initTips ();
        InitParameter();
        m_GameSocket = MainScript.m_GameSocket;
	}
	private void initTips()
	{
	}

	// 初始化参数
	void InitParameter()
	{
        Debug.LogWarning("初始化场景变量  m_isInRaid ：  " + m_isInRaid);
        m_isInRaid = false;
    }

    /// <summary>
    /// Static, so every instance and the SetLoading chain share one flag: true from the moment a
    /// scene request is sent until the new level has finished loading.
    /// </summary>
    public static bool s_isLoadingMap = false;

    /// <summary>
    /// Each yield return StartCoroutine waits for the inner step to finish. This keeps the order
    /// fixed: the level exists before objects are looked up in it, and the player is loaded before
    /// NPCs and other players.
    /// </summary>
    public IEnumerator LoadAllData()
    {
        // Only later scene changes show the loading panel; on first entry, the login screen's
        // progress in GameLoginHandle.rate is what the user sees.
        if (isFirstLoading == false)
        {
            OpenLoadingPanel();
        }
        yield return null;
        // Cleared so nothing keeps pointing at a Player transform from the level being replaced;
        // it is set again below only for scenes of type 1.
        SceneRoot = null;
        MainScript.GetAnchor.GetComponent<UiMap>().CloseMapPanelHandler();
        yield return StartCoroutine(ReturnLoadMap());
        GameLoginHandle.rate = 0.7f;
        // Lowering the flag here makes the next SetLoading run fill the slider to 1 and end its
        // chain.
        s_isLoadingMap = false;
        Debug.LogWarning("地图加载完毕！！！！！！！！！！！！！");
        
        if (isFirstLoading)
        {
            yield return StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().LoadMainPlane());
        }
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().MainPanelChange();
        
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        BaseSceneTemplate bt = MainScript.GetDataBase.scene[node.nScenceID];
        // Only scenes whose template type is 1 get a start position, player root, player, NPCs and
        // task lookup; any other type just ends first loading.
        if (bt.m_type == 1)
        {
            if (!isFirstLoading)
            {
                MainScript.GetAnchor.GetComponent<TaskHandle>().SendTaskInfo();
            }
            // These paths must exist in the loaded level. GameObject.Find returns null otherwise,
            // and reading .transform then throws, which stops the coroutine before isFirstLoading
            // is cleared.
            StartPosition = GameObject.Find("Scene/Logic/startPosition").transform;
            SceneRoot = GameObject.Find("Scene/Logic/Player").transform;
            yield return StartCoroutine(MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadPlayer());
            yield return StartCoroutine(MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadNpc());
            GameLoginHandle.rate = 0.8f;
            if (isFirstLoading == true)
            {
                MainScript.GetAnchor.GetComponent<GameLoginHandle>().IntoGameInfo();
            }
            MainScript.GetAnchor.GetComponent<TaskHandle>().ChageSceneTaskFind();
            MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadOtherPlayer();
        }
        isFirstLoading = false;
    }
	
	/// <summary>
	/// Fields go into the send cache in a fixed order, x, y, z as floats and then the scene ID as
	/// an int, between BeginWrite and EndWrite and before Send.
	/// </summary>
	public void SendRoleMove(Vector3 pos,int scenceID)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 4), (ushort)MAIN_CMD.GAME, (ushort)GAME_SCENE_SERVICE.PLAYERMOVE);
		
		m_GameSocket.m_SendCache.WriteFloatNew(pos.x);
		m_GameSocket.m_SendCache.WriteFloatNew(pos.y);
		m_GameSocket.m_SendCache.WriteFloatNew(pos.z);
		m_GameSocket.m_SendCache.WriteInt(scenceID);
		
		m_GameSocket.m_SendCache.EndWrite();
		
		m_GameSocket.Send();
	}
	
	/// <summary>
	/// The payload is empty. The flag is raised before sending, so a loading panel opened
	/// afterwards animates until LoadAllData clears it.
	/// </summary>
	public void SendLoadScene()
	{
        s_isLoadingMap = true;
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 0), (ushort)MAIN_CMD.GAME, (ushort)GAME_SCENE_SERVICE.LOADSCENE);
		
		m_GameSocket.m_SendCache.EndWrite();

		m_GameSocket.Send();
	}
	
	public void SendSwitchScene(int routeID)
	{
        s_isLoadingMap = true;
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (ushort)MAIN_CMD.GAME, (ushort)GAME_SCENE_SERVICE.SWITCHSCENE);
        m_GameSocket.m_SendCache.WriteInt(routeID);
		m_GameSocket.m_SendCache.EndWrite();
		
		m_GameSocket.Send();
	}
    //副本中 传送回到迷雾森林
    public void ReturnConversionMap()
    {
        // Copies the scene ID from the last switch-scene reply into the role info, which is where
        // ReturnLoadMap reads the scene to load; an ID missing from the scene table only logs an
        // error.
        SwitchSceneNode node = MainScript.m_GameSocket.m_sceneMessage.m_switchSceneNode;
        if (MainScript.GetDataBase.scene.ContainsKey(node.nSceneID))
        {
            m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID = node.nSceneID;

            BaseSceneTemplate bt = MainScript.GetDataBase.scene[node.nSceneID];
        }
        else
        {
            Debug.LogError("找不到该地图");
        }
    }
    /// <summary>
    /// An unknown scene ID ends the coroutine at once, with no level load and no music; otherwise
    /// the scene's music starts looping after the level is done.
    /// </summary>
    public IEnumerator ReturnLoadMap()
    {
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int sceneId = node.nScenceID;
        Debug.LogWarning("场景id为  ： " + sceneId);
        if (!MainScript.GetDataBase.scene.ContainsKey(sceneId))
        {
            Debug.LogWarning("没有该地图:"+sceneId);
            yield break;
        }

        BaseSceneTemplate map = MainScript.GetDataBase.scene[sceneId];
        AsyncOperation async = Application.LoadLevelAsync(map.m_sceneName);
        float p = 0;
        while (!async.isDone)
        {
            // p counts frames but stops at 7, so the rate climbs 0.1, 0.2, and so on, and holds at
            // 0.7. A load that finishes in three frames leaves it at 0.3 until LoadAllData sets
            // 0.7.
            if (p < 7)
            {
                p++;
            }
            GameLoginHandle.rate = 0.1f * p;
            yield return null;
        }
        MainScript.GetAnchor.GetComponent<MusicManager>().Play(map.m_strMusic, true);
        GameSocket.m_IsLinkScenc = true;
        yield return null;
    }

	public void HandleSceneDta()
	{
		StartCoroutine(LoadAllData());
	}



    #region loading
    public void OpenLoadingPanel()
    {
        // The panel is created once and reused; CloseLoadingPanel destroys it and nulls the field,
        // so the next open builds a fresh one.
        if (m_LoadingWindow == null)
        {   //窗口还没有创建  创建
            m_LoadingWindow = LoadResources.GetResourceObject("Windows/Loading/LoadingPanel", MainScript.GetAnchor.transform);
        }
        m_LoadingWindow.transform.localPosition = new Vector3(0, 0, -600);
        isLoadingPanel = true;
		// Random.Range with int bounds excludes the upper bound, so index stays between 0 and
		// TipsList.Length - 1.
		int index = UnityEngine.Random.Range(0,TipsList.Length);
		string stt = TipsList[index];
		m_LoadingWindow.transform.FindChild("Label").GetComponent<UILabel>().text = "本地资源加载中...";
		m_LoadingWindow.transform.FindChild("des").GetComponent<UILabel>().text = "萌萌哒提示: " + stt;
        StartCoroutine("SetLoading");
    }
	/// <summary>
	/// Advances the bar every 0.1 s by starting a fresh copy of itself at the end of each run.
	/// While loading, it shows loadingProcess and then adds 0.1 capped at 0.9, so the bar reads 0,
	/// 0.1 and so on up to 0.9. When the flag drops it jumps to 1 and stops, and a destroyed window
	/// also ends the chain.
	/// </summary>
	public IEnumerator SetLoading()
	{
		if (m_LoadingWindow== null){
			yield break;
		}
        if (s_isLoadingMap == false)
        {
            m_LoadingWindow.transform.FindChild("Loading").GetComponent<UISlider>().sliderValue = 1.0f;
            yield return new WaitForSeconds(0.1f);
            yield break;
        }
            m_LoadingWindow.transform.FindChild("Loading").GetComponent<UISlider>().sliderValue =
                loadingProcess / 1.0f; 
         loadingProcess += 0.1f;
         if (loadingProcess >= 0.9f)
         {
             loadingProcess = 0.9f;
         }
         yield return new WaitForSeconds(0.1f);
        StartCoroutine("SetLoading"); 

    }
    public void CloseLoadingPanel()
    {
        if (m_LoadingWindow != null)
        {
            // Resetting here makes the next panel start its bar at 0.
            loadingProcess = 0;
            LoadResources.DestoryObject(m_LoadingWindow);
            m_LoadingWindow = null;
        }
        isLoadingPanel = false;
    }

    #endregion


}
