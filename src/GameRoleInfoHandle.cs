/*
 * Builds and maintains the role objects of the current scene: the local player, other players,
 * scene NPCs and treasure boxes. Input comes from nodes that GameSocket has stored in
 * m_sceneMessage and m_roleMessage. ReceiveData dispatches each received state to a handler, and
 * most handlers dequeue one node and then create, move, relocate, restyle or destroy the matching
 * Role. Each role built by LoadPlayer, LoadOtherPlayer, CreateRole, AddNpc or AddBox is wrapped by
 * a SetRoleShadow overload into a root that carries the Role component, with the model as child
 * "Role" and a head label as child "HeadName(Clone)", and later lookups rely on those child names.
 * The local player lives in PlayerMine/play, other players in m_otherList, NPCs in m_NPCList and
 * boxes in m_BoxList, and the clearing methods destroy the objects before emptying these
 * collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Other code reaches this component through
/// MainScript.GetAnchor.GetComponent&lt;GameRoleInfoHandle&gt;(). Start must run before any
/// handler, because it binds m_GameSocket.
/// </summary>
public class GameRoleInfoHandle : MonoBehaviour
{
    /// <summary>
    /// Kind of the object last clicked, stored with clickId, clickObject and clickTarget; NONE is
    /// the default value of clickType.
    /// </summary>
    public enum ClickType
    {
        NONE,
        NPC,
        MONSTER
    }

    /// <summary>
    /// Fixed description of one selectable job: its job number, model resource path and head icon
    /// name, filled in by InitPlayInfo.
    /// </summary>
    public class Player
    {
        public int m_nJob;

        public string m_sPath;

        public string m_Icon;
    }

    public GameObject[] m_PlayerRole;

    public string m_urPlayState = "idle01";

    /// <summary>
    /// Four entries built in Start, where the entry for job n sits at index n - 1.
    /// </summary>
    public Player[] m_RoleInfo;

    public Camera m_mainCamaera;

    public Camera m_UICamaera;

    public Vector3 m_target = Vector3.zero;

    public static string m_weaponBackSocket = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/SK_Back";

    /// <summary>
    /// Bone path from the model root to the right-hand attachment point; FindChild follows the
    /// slash-separated hierarchy down to it.
    /// </summary>
    public static string m_weaponHandSocket1 = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/SK_RHand";

    public static string m_weaponHandSocket2 = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/SK_LHand";

    public GameObject PlayerMine;

    /// <summary>
    /// Treasure boxes spawned by AddBox; each one is identified by the box id encoded in its object
    /// name, which GetBoxID reads back.
    /// </summary>
    public List<Role> m_BoxList = new List<Role>();

    /// <summary>
    /// NPC roles added by AddNpc and emptied by RemoveNPCList, including when the map changes.
    /// </summary>
    public List<Role> m_NPCList = new List<Role>();

    /// <summary>
    /// Server node of each other player created, kept beside m_otherList so the display settings
    /// can walk them. Only ClearOtherPlayer empties it, which is why the walks check m_otherList
    /// first.
    /// </summary>
    public List<PlayerInfoNode> m_otherRoleList = new List<PlayerInfoNode>();

    /// <summary>
    /// Other players' Role components keyed by player id; used to skip repeated creations and to
    /// find the target of move, locate, clothes and school messages.
    /// </summary>
    public Dictionary<int, Role> m_otherList = new Dictionary<int, Role>();

    /// <summary>
    /// The local player's Role, added to the PlayerMine root by LoadPlayer; several handlers
    /// compare incoming ids with play.m_nID.
    /// </summary>
    public Role play;

    public bool m_bTaskRoute;

    public GameObject m_moveEffect;

    /// <summary>
    /// Uniform scale of 1 applied to each character model load.
    /// </summary>
    private Vector3 m_vModelScal = new Vector3(1f, 1f, 1f);

    private float m_fPosZ = -2000f;

    public bool battleChangeScene;

    public bool battleLocateFlag;

    public Vector3 battleLocatePos = Vector3.zero;

    public GameSocket m_GameSocket;

    /// <summary>
    /// True until the first ReturnGetRoleInfo after Start, which runs the login-only branch and
    /// then clears the flag.
    /// </summary>
    public static bool s_bIsLogin = true;

    /// <summary>
    /// Back weapon socket for each job, indexed by job - 1: jobs 1 and 4 use the pelvis socket and
    /// jobs 2 and 3 the Spine1 socket. A job outside 1..4 makes the weapon methods throw
    /// IndexOutOfRangeException. A second weapon part goes to the same path with "01" appended.
    /// </summary>
    private static string[] backsocket = new string[4] { "Bip01/Bip01 Pelvis/SK_Back", "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/SK_Back", "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/SK_Back", "Bip01/Bip01 Pelvis/SK_Back" };

    /// <summary>
    /// Position saved by ChangeMyClothModel before the player model is rebuilt. SetPlayerPostion
    /// uses it once, while _isChangeClothes is set, instead of the server position.
    /// </summary>
    private Vector3 _changeClothesV3;

    private bool _isChangeClothes;

    /// <summary>
    /// Scene NPC anchors keyed by SceneNpc.m_npcId, rebuilt by LoadNpc from the children of
    /// Scene/Logic/Npc.
    /// </summary>
    public Dictionary<int, GameObject> m_dicNpcGo = new Dictionary<int, GameObject>();

    /// <summary>
    /// Limit on other players: LoadOtherPlayer loads at most this many, and CreateRole discards its
    /// whole pending queue once m_otherList holds more.
    /// </summary>
    private int MaxPlayCount = 25;

    /// <summary>
    /// Target positions of the players built by LoadOtherPlayer. SetOtherPlayerPos applies and
    /// clears them after every model of the batch exists.
    /// </summary>
    private Dictionary<GameObject, Vector3> dicOtherPos = new Dictionary<GameObject, Vector3>();

    public ClickType clickType;

    public int clickId;

    public GameObject clickObject;

    public Vector3 clickTarget = Vector3.zero;

    /// <summary>
    /// Binds the cameras, the job table and the shared socket. It also resets the login flag, so
    /// the next role-info reply is treated as the first one. The move-effect prefab is loaded from
    /// Resources only when none was assigned in the inspector.
    /// </summary>
    private void Start()
    {
        m_UICamaera = GameObject.Find("System/UICamera").GetComponent<Camera>();
        InitPlayInfo();
        m_GameSocket = MainScript.m_GameSocket;
        s_bIsLogin = true;
        if (m_moveEffect == null)
        {
            m_moveEffect = Resources.Load("Effects/suyg/mouseEffect") as GameObject;
        }
    }

    /// <summary>
    /// Fills the job table with four fixed entries; job n sits at index n - 1 and points at model
    /// role{n}001 and icon head{n}001.
    /// </summary>
    private void InitPlayInfo()
    {
        m_RoleInfo = new Player[4];
        m_RoleInfo[0] = new Player();
        m_RoleInfo[0].m_nJob = 1;
        m_RoleInfo[0].m_Icon = "head1001";
        m_RoleInfo[0].m_sPath = "Model/role1001";
        m_RoleInfo[1] = new Player();
        m_RoleInfo[1].m_nJob = 2;
        m_RoleInfo[1].m_Icon = "head2001";
        m_RoleInfo[1].m_sPath = "Model/role2001";
        m_RoleInfo[2] = new Player();
        m_RoleInfo[2].m_nJob = 3;
        m_RoleInfo[2].m_Icon = "head3001";
        m_RoleInfo[2].m_sPath = "Model/role3001";
        m_RoleInfo[3] = new Player();
        m_RoleInfo[3].m_nJob = 4;
        m_RoleInfo[3].m_Icon = "head4001";
        m_RoleInfo[3].m_sPath = "Model/role4001";
    }

    /// <summary>
    /// Starts the local player's move and reports the destination and current scene id to the
    /// server through GameSceneHandle. A click effect is spawned at dest, and DestroyMoveEffect
    /// removes it after one second. play must already exist, or the first line throws.
    /// </summary>
    public void PlayerMove(Vector3 dest, int targetId = 0)
    {
        play.StartMove(dest, targetId);
        MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendRoleMove(dest, play.m_nscencID);
        GameObject obj = ShowMoveEffectNew(dest);
        StartCoroutine(DestroyMoveEffect(obj));
    }

    /// <summary>
    /// Sends a request with codes 13 and 1 and no payload; ReturnGetRoleInfo handles the reply.
    /// BeginWrite gets GetByteLenght(0) here, while the clothes requests that write one int pass 1.
    /// </summary>
    public void SendGetRoleInfo()
    {
        Debug.Log("请求玩家信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 13, 1);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Handles the role-info reply in two modes. The first call after Start only continues the
    /// login chain: it requests the bag, asks for the scene load and copies buySpiritCount into the
    /// shop data, because no player model exists yet. Later calls refresh the main UI, the
    /// properties, the weapon, the head name and the title from the same node.
    /// </summary>
    public void ReturnGetRoleInfo()
    {
        if (s_bIsLogin)
        {
            MainScript.GetAnchor.GetComponent<UIGameBagHandle>().SendGetBagInfo();
            MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendLoadScene();
            m_GameSocket.m_shopMessage.m_buySpiritCount = m_GameSocket.m_roleMessage.m_roleInfoNode.buySpiritCount;
            s_bIsLogin = false;
            return;
        }
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        Debug.Log("更新人物信息  name ： " + node.sRoleName);
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().UpdateRoleInfo();
        MainScript.GetAnchor.GetComponent<RolePropertyHandle>().PropertyValue(node);
        // RoleMessage.s_bWeaponChange is a one-shot flag; it is cleared before the reload, so the
        // weapon is swapped once per change.
        if (RoleMessage.s_bWeaponChange)
        {
            RoleMessage.s_bWeaponChange = false;
            if ((bool)MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().play)
            {
                int job = node.sProfession;
                int nWeaponID = node.nWeaponID;
                GameObject playerMine = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().play.gameObject;
                // The weapon sockets sit under the model child "Role" created by SetRoleShadow,
                // not under the root that holds the Role component.
                GameObject obj = playerMine.transform.FindChild("Role").gameObject;
                MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadNewWeapon(obj, nWeaponID, job);
            }
        }
        if (PlayerMine == null)
        {
            Debug.LogError("PlayerMine is null");
        }
        else
        {
            Role component = PlayerMine.GetComponent<Role>();
            // Wraps the name in an NGUI color tag closed by [-], the same form LoadPlayer writes.
            component.m_sName = "[00dfff]" + node.sRoleName + "[-]";
            PlayerMine.transform.transform.FindChild("HeadName(Clone)/name").GetComponent<UILabel>().text = component.m_sName;
        }
        SetMyTitle();
    }

    private void SetRoleHorse(GameObject obj, Role role, int horseId, int speed)
    {
        if (!BattleHandle.m_bBattleState)
        {
        }
    }

    /// <summary>
    /// Coroutine that spawns the local player from the stored role-info node. It stops at once
    /// while PlayerMine is set, which is why ChangeMyClothModel and ClearScenceNpcPlayer null it
    /// first. The model comes from the clothes table by nClothID, which must be nonzero and
    /// present. The weapon is attached to the bare model before wrapping, because the socket paths
    /// start at the model root. SetPlayerPostion runs last, once PlayerMine and play are both set.
    /// </summary>
    public IEnumerator LoadPlayer()
    {
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        if (PlayerMine != null)
        {
            yield break;
        }
        if (node.nClothID == 0 || !MainScript.GetDataBase.clothes.ContainsKey(node.nClothID))
        {
            Debug.LogError("找不到该时装:" + node.nClothID);
            yield break;
        }
        Transform t = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
        // The model spawns at the stored position under SceneRoot; SetPlayerPostion sets the final
        // world position afterwards.
        PlayerMine = LoadResources.GetResourceObject("Character/" + MainScript.GetDataBase.clothes[node.nClothID].m_model, t, new Vector3(node.sPosX, node.sPosY, node.sPosZ), m_vModelScal, Vector3.zero);
        if (PlayerMine == null)
        {
            Debug.Log("PlayerMine is null:");
            yield break;
        }
        AttachWeapon(node.sProfession, node.nWeaponID, PlayerMine);
        // The wrapper is named by role id followed by role name; for example, id 1005 and name
        // "x1" give "1005x1".
        string name = $"{node.nRoleID}{node.sRoleName}";
        // From here on, PlayerMine refers to the wrapper root and not to the loaded model.
        PlayerMine = SetRoleShadow(PlayerMine, isPlant: false, name);
        play = PlayerMine.AddComponent<Role>();
        SetPlayRoleTitle(node.nTitleID, play);
        play.m_sName = "[00dfff]" + node.sRoleName + "[-]";
        // The school tag appears only when the school name is set, the school level is at least 4
        // and isShowSchool is nonzero. With a position name the text is the color tag +
        // "[school·position][-]"; without one it is the color tag + "[school][-]".
        if (string.IsNullOrEmpty(node.schoolName) || node.schoolLv < 4 || node.isShowSchool == 0)
        {
            play.m_schoolName = string.Empty;
        }
        else if (string.IsNullOrEmpty(node.positionName))
        {
            play.m_schoolName = getSchoolColorByLv(node.schoolPosition) + "[" + node.schoolName + "][-]";
        }
        else
        {
            play.m_schoolName = $"{getSchoolColorByLv(node.schoolPosition)}[{node.schoolName}·{node.positionName}][-]";
        }
        play.m_type = RoleType.PLAY;
        play.m_nID = node.nRoleID;
        play.m_nJob = node.sProfession;
        play.m_Pos = PlayerMine.transform.localPosition;
        // A kinematic Rigidbody without gravity plus a BoxCollider of size 1 centered 0.5 up,
        // covering y 0 to 1 of the root, give the player a collider that physics does not push
        // around.
        Rigidbody bc2 = play.gameObject.AddComponent<Rigidbody>();
        bc2.useGravity = false;
        bc2.isKinematic = true;
        BoxCollider bc = play.gameObject.AddComponent<BoxCollider>();
        bc.center = new Vector3(0f, 0.5f, 0f);
        bc.size = new Vector3(1f, 1f, 1f);
        // The animation sits on the model child, so it is looked up under "Role".
        play.m_Animation = PlayerMine.transform.FindChild("Role").GetComponent<Animation>();
        // PlayerMove sends this scene id with each move.
        play.m_nscencID = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        SetPlayerPostion();
    }

    /// <summary>
    /// Places PlayerMine at the server position, which CheckInFloor may swap for the scene start
    /// point, or at the saved position after a clothes change. The rotation is copied from the
    /// scene start point in both cases. AddAgent runs last, after the position is final.
    /// </summary>
    public void SetPlayerPostion()
    {
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        Vector3 position = new Vector3(roleInfoNode.sPosX, roleInfoNode.sPosY, roleInfoNode.sPosZ);
        position = CheckInFloor(position);
        if (_isChangeClothes)
        {
            _isChangeClothes = false;
            PlayerMine.transform.position = _changeClothesV3;
        }
        else
        {
            PlayerMine.transform.position = position;
        }
        // Rotation follows GameSceneHandle.StartPosition, whatever the position source was.
        PlayerMine.transform.rotation = MainScript.GetAnchor.GetComponent<GameSceneHandle>().StartPosition.rotation;
        play.AddAgent();
    }

    /// <summary>
    /// Maps a school position to an NGUI color tag. Positions 1 and 2 each have their own color, 3
    /// and 4 share one, 5 and 6 share another, and any other value, including 0, gets the default.
    /// For example, position 4 returns the same tag as 3.
    /// </summary>
    private string getSchoolColorByLv(short position)
    {
        string empty = string.Empty;
        switch (position)
        {
            case 1:
                empty = "[ffe600]";
                break;
            case 2:
                empty = "[f39800]";
                break;
            case 3:
            case 4:
                empty = "[fb95ff]";
                break;
            case 5:
            case 6:
                empty = "[00dfff]";
                break;
            default:
                empty = "[32b432]";
                break;
        }
        return empty;
    }

    /// <summary>
    /// Destroys each child of a socket. Object.Destroy is deferred to the end of the frame, so
    /// childCount does not change during the loop and index i reaches every child; the old children
    /// stay in the hierarchy until then.
    /// </summary>
    private void ClearSocket(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Replaces the back weapon of a model root that contains the Bip01 hierarchy. weaponID 0 means
    /// no weapon and only logs a warning; an id absent from the refine table is logged as an error.
    /// In both cases the socket is left untouched. The main part is loaded into the cleared back
    /// socket of the job, and the second part into the sibling socket with "01" appended.
    /// </summary>
    public void LoadWeapon(int job, int weaponID, GameObject parent, int socket = 0)
    {
        if (weaponID == 0)
        {
            Debug.LogWarning("没有武器");
            return;
        }
        if (!MainScript.GetDataBase.refine.ContainsKey(weaponID))
        {
            Debug.LogError("配置表错误，武器id:" + weaponID);
            return;
        }
        // job must be 1 to 4 to index backsocket.
        string path = backsocket[job - 1];
        Transform transform = parent.transform.FindChild(path);
        if (transform == null)
        {
            Debug.LogError("找不到socket:" + transform);
            return;
        }
        // The socket is cleared first, so the new part replaces the old weapon instead of joining
        // it.
        ClearSocket(transform);
        BaseRefineTemplate refine = MainScript.GetDataBase.refine[weaponID];
        if (!string.IsNullOrEmpty(refine.m_strModel))
        {
            LoadResources.GetResourceObject("Weapon/" + refine.m_strModel, transform, Vector3.zero, Vector3.one, Vector3.zero);
        }
        if (!string.IsNullOrEmpty(refine.m_strModel2))
        {
            transform = parent.transform.FindChild(backsocket[job - 1] + "01");
            if (transform == null)
            {
                Debug.LogError("找不到socket:" + backsocket[job - 1] + "01");
                return;
            }
            LoadResources.GetResourceObject("Weapon/" + refine.m_strModel2, transform, Vector3.zero, Vector3.one, Vector3.zero);
        }
        StaticTool.SetLayerRecursively(transform.gameObject, LayerMask.NameToLayer("Player"));
    }

    /// <summary>
    /// Runs the same checks as LoadWeapon but uses the hand sockets: the main part goes to the
    /// right hand and the second part to the left. Both sockets must exist, or nothing is loaded.
    /// </summary>
    public void CreatRoleLoadWeapon(int job, int weaponID, GameObject parent)
    {
        if (weaponID == 0)
        {
            Debug.LogWarning("没有武器");
            return;
        }
        if (!MainScript.GetDataBase.refine.ContainsKey(weaponID))
        {
            Debug.LogError("配置表错误，武器id:" + weaponID);
            return;
        }
        Transform rightHandSocket = parent.transform.FindChild(m_weaponHandSocket1);
        Transform leftHandSocket = parent.transform.FindChild(m_weaponHandSocket2);
        if (rightHandSocket == null || leftHandSocket == null)
        {
            Debug.LogError("找不到socket:" + m_weaponHandSocket1 + "或者" + m_weaponHandSocket2);
            return;
        }
        ClearSocket(rightHandSocket);
        BaseRefineTemplate refine = MainScript.GetDataBase.refine[weaponID];
        if (!string.IsNullOrEmpty(refine.m_strModel))
        {
            LoadResources.GetResourceObject("Weapon/" + refine.m_strModel, rightHandSocket, Vector3.zero, Vector3.one, Vector3.zero);
        }
        if (!string.IsNullOrEmpty(refine.m_strModel2))
        {
            LoadResources.GetResourceObject("Weapon/" + refine.m_strModel2, leftHandSocket, Vector3.zero, Vector3.one, Vector3.zero);
        }
        StaticTool.SetLayerRecursively(rightHandSocket.gameObject, LayerMask.NameToLayer("Player"));
    }

    /// <summary>
    /// Back-socket variant used while spawning characters. Each weapon part is placed only when its
    /// model name is set; its socket is cleared first and then moved to the Player layer. The two
    /// parts are handled separately, so a weapon with only m_strModel2 still attaches to the "01"
    /// socket. A missing main socket returns before the second part is tried.
    /// </summary>
    public void AttachWeapon(int job, int weaponID, GameObject parent)
    {
        if (weaponID == 0)
        {
            Debug.LogWarning("没有武器");
            return;
        }
        if (!MainScript.GetDataBase.refine.ContainsKey(weaponID))
        {
            Debug.LogError("配置表错误，武器id:" + weaponID);
            return;
        }
        // backsocket is indexed by job - 1, so job must be 1 to 4 here as well.
        string socketPath = backsocket[job - 1];
        BaseRefineTemplate refine = MainScript.GetDataBase.refine[weaponID];
        if (!string.IsNullOrEmpty(refine.m_strModel))
        {
            Transform modelSocket = parent.transform.FindChild(socketPath);
            if (modelSocket == null)
            {
                Debug.LogError("找不到socket:" + m_weaponBackSocket);
                return;
            }
            ClearSocket(modelSocket);
            LoadResources.GetResourceObject("Weapon/" + refine.m_strModel, modelSocket, Vector3.zero, Vector3.one, Vector3.zero);
            StaticTool.SetLayerRecursively(modelSocket.gameObject, LayerMask.NameToLayer("Player"));
        }
        if (!string.IsNullOrEmpty(refine.m_strModel2))
        {
            Transform model2Socket = parent.transform.FindChild(socketPath + "01");
            if (model2Socket == null)
            {
                Debug.LogError("找不到socket:" + m_weaponBackSocket);
                return;
            }
            ClearSocket(model2Socket);
            LoadResources.GetResourceObject("Weapon/" + refine.m_strModel2, model2Socket, Vector3.zero, Vector3.one, Vector3.zero);
            StaticTool.SetLayerRecursively(model2Socket.gameObject, LayerMask.NameToLayer("Player"));
        }
    }

    /// <summary>
    /// Swaps the main back weapon of a player model: the first child of the job's back socket is
    /// removed through LoadResources.DestoryObject, and the new model is loaded into the same
    /// socket.
    /// </summary>
    public void LoadNewWeapon(GameObject parent, int weaponId, int job)
    {
        if (weaponId == 0)
        {
            Debug.LogWarning("没有武器");
            return;
        }
        if (!MainScript.GetDataBase.refine.ContainsKey(weaponId))
        {
            Debug.LogError("配置表错误，武器id:" + weaponId);
            return;
        }
        BaseRefineTemplate baseRefineTemplate = MainScript.GetDataBase.refine[weaponId];
        string path = "Weapon/" + baseRefineTemplate.m_strModel;
        // Expects at least one child on the job's back socket, because GetChild(0) throws on an empty
        // socket. Only m_strModel is loaded; a second model part is not used here.
        GameObject obj = parent.transform.FindChild(backsocket[job - 1]).GetChild(0).gameObject;
        LoadResources.DestoryObject(obj);
        // The socket is looked up again by the same path to parent the new weapon.
        GameObject resourceObject = LoadResources.GetResourceObject(path, parent.transform.FindChild(backsocket[job - 1]), Vector3.zero, Vector3.one, Vector3.zero);
    }

    /// <summary>
    /// Coroutine that rebuilds the scene NPCs after a map load. It removes the old NPCs, waits
    /// frame by frame until GameSceneHandle.s_isLoadingMap is false and Scene/Logic/Npc exists,
    /// then maps each child's SceneNpc id to that child and spawns one NPC under each. A child
    /// without SceneNpc throws, and two children with the same id make Dictionary.Add throw.
    /// </summary>
    public IEnumerator LoadNpc()
    {
        RemoveNPCList();
        while (GameSceneHandle.s_isLoadingMap)
        {
            yield return null;
        }
        GameObject GoNpcLogic = null;
        while (GoNpcLogic == null)
        {
            yield return null;
            GoNpcLogic = GameObject.Find("Scene/Logic/Npc");
        }
        // Cleared before filling, so ids left from the previous map do not collide with Add.
        m_dicNpcGo.Clear();
        for (int i = 0; i < GoNpcLogic.transform.childCount; i++)
        {
            m_dicNpcGo.Add(GoNpcLogic.transform.GetChild(i).GetComponent<SceneNpc>().m_npcId, GoNpcLogic.transform.GetChild(i).gameObject);
        }
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        // A map without NPC anchors ends here.
        if (m_dicNpcGo.Count <= 0)
        {
            yield break;
        }
        foreach (KeyValuePair<int, GameObject> item in m_dicNpcGo)
        {
            int key = item.Key;
            AddNpc(key, item.Value);
        }
    }

    /// <summary>
    /// Destroys and removes the first NPC whose Role.id equals npcID; if none matches, nothing
    /// changes. The break keeps the loop from running on over the shortened list.
    /// </summary>
    public void DeleteNpc(int npcID)
    {
        if (m_NPCList == null)
        {
            return;
        }
        for (int i = 0; i < m_NPCList.Count; i++)
        {
            Role npc = m_NPCList[i];
            Debug.Log("npcID:" + npc.id + " npcID:" + npcID);
            if (npc.id == npcID)
            {
                UnityEngine.Object.Destroy(m_NPCList[i].gameObject);
                m_NPCList.Remove(npc);
                break;
            }
        }
    }

    /// <summary>
    /// Spawns the NPC template's model under the given scene anchor. The overload that parents to
    /// the anchor at zero offset wraps it, and NPC type 1 raises the name label. An id missing from
    /// the npc table, or a model that fails to load, is logged and nothing is added.
    /// </summary>
    public void AddNpc(int npcID, GameObject parentGo)
    {
        if (!MainScript.GetDataBase.npc.ContainsKey(npcID) || m_NPCList == null)
        {
            Debug.LogError("database don't contains npc:" + npcID + " or npclist is null.");
            return;
        }
        BaseNpcTemplate baseNpcTemplate = MainScript.GetDataBase.npc[npcID];
        GameObject gameObject = null;
        gameObject = LoadResources.GetResourceObject("Character/" + baseNpcTemplate.m_strModel, parentGo.transform);
        if (gameObject == null)
        {
            Debug.LogError("npc is null:" + baseNpcTemplate.m_strModel + ", npc id" + baseNpcTemplate.m_nId);
            return;
        }
        gameObject = SetRoleShadow(gameObject, (baseNpcTemplate.m_nNpcType == 1) ? true : false, parentGo);
        gameObject.transform.localPosition = Vector3.zero;
        // The head label is turned 180 degrees about Y, and its scale is set back to one because
        // the wrapping overload shrank it.
        gameObject.transform.FindChild("HeadName(Clone)").localEulerAngles = new Vector3(0f, 180f, 0f);
        gameObject.transform.FindChild("HeadName(Clone)").localScale = Vector3.one;
        gameObject.transform.FindChild("HeadName(Clone)/achivement").gameObject.SetActive(value: false);
        // NPC objects are named by template id alone, so GetBoxID reads them as 0.
        gameObject.name = baseNpcTemplate.m_nId.ToString();
        Role role = gameObject.AddComponent<Role>();
        role.id = baseNpcTemplate.m_nId;
        role.m_type = RoleType.NPC;
        role.m_sName = "[ffe600]" + baseNpcTemplate.m_strName + "[-]";
        role.m_Animation = gameObject.transform.FindChild("Role").GetComponent<Animation>();
        BoxCollider boxCollider = (BoxCollider)gameObject.AddComponent("BoxCollider");
        // The collider spans from the feet up to 4 units high on the NPC layer, centered 2 units
        // up.
        gameObject.layer = LayerMask.NameToLayer("NPC");
        boxCollider.center = new Vector3(0f, 2f, 0f);
        boxCollider.size = new Vector3(1f, 4f, 1f);
        m_NPCList.Add(role);
    }

    /// <summary>
    /// Destroys each other player's object and then empties both player collections. The null check
    /// skips roles already destroyed elsewhere, because a destroyed Unity object compares equal to
    /// null.
    /// </summary>
    public void ClearOtherPlayer()
    {
        foreach (int key in m_otherList.Keys)
        {
            if (m_otherList[key] != null)
            {
                UnityEngine.Object.Destroy(m_otherList[key].gameObject);
            }
        }
        m_otherList.Clear();
        m_otherRoleList.Clear();
    }

    /// <summary>
    /// Rebuilds the other players and boxes from one queued scene snapshot. Existing other players
    /// are destroyed first, then boxes listed for removal go, new boxes are added and up to
    /// MaxPlayCount players are spawned. Each player is loaded at a local offset, and its real
    /// position waits in dicOtherPos. SetOtherPlayerPos applies those positions after
    /// SystemSetPlayShowType has applied the display settings.
    /// </summary>
    public void LoadOtherPlayer()
    {
        ClearOtherPlayer();
        if (m_GameSocket.m_sceneMessage.m_queueLoadOther.Count == 0)
        {
            return;
        }
        LoadingOtherPlayNode loadingOtherPlayNode = m_GameSocket.m_sceneMessage.m_queueLoadOther.Dequeue();
        for (int i = 0; i < loadingOtherPlayNode.m_BoxRemoveList.Length; i++)
        {
            for (int j = 0; j < m_BoxList.Count; j++)
            {
                Debug.Log("m_BoxList[j].name:" + m_BoxList[j].name);
                if (m_BoxList[j] && GetBoxID(m_BoxList[j].name) == loadingOtherPlayNode.m_BoxRemoveList[i])
                {
                    UnityEngine.Object.Destroy(m_BoxList[j].gameObject);
                    m_BoxList.RemoveAt(j);
                    j = 0;
                }
            }
        }
        // The box label depends on the map: hunting maps use one fixed name, school fight maps
        // another, and other maps use the name sent by the server.
        bool isHuntMap = MainScript.GetAnchor.GetComponent<UIHuntingHandle>().IsHuntingMap();
        bool isSchoolFightmap = MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightMap();
        for (int k = 0; k < loadingOtherPlayNode.m_szBoxArr.Length; k++)
        {
            HuntingAddBox hArray = loadingOtherPlayNode.m_szBoxArr[k];
            string bname = "神秘宝箱";
            if (isHuntMap)
            {
                bname = "黄金宝箱";
            }
            else if (isSchoolFightmap)
            {
                bname = "兵器";
            }
            else
            {
                bname = loadingOtherPlayNode.m_szBoxArr[k].strName;
            }
            AddBox(hArray.nBoxID, (int)hArray.sPosX, (int)hArray.sPosY, bname);
        }
        // For example, 40 players in the snapshot with MaxPlayCount 25 load the first 25, while 10
        // players load all 10.
        int playerCount = (loadingOtherPlayNode.m_szPlayerArr.Length > MaxPlayCount) ? MaxPlayCount : loadingOtherPlayNode.m_szPlayerArr.Length;
        for (int l = 0; l < playerCount; l++)
        {
            PlayerInfoNode playerInfoNode = loadingOtherPlayNode.m_szPlayerArr[l];
            // A null entry ends the method at once, so no later player is loaded and neither
            // SystemSetPlayShowType nor SetOtherPlayerPos runs.
            if (playerInfoNode == null)
            {
                Debug.LogError("PlayerInfoNode is null");
                return;
            }
            // Players already shown are skipped, so repeated snapshots do not duplicate them.
            if (!m_otherList.ContainsKey(playerInfoNode.nPlayerID))
            {
                // The default model is derived from the job; for example, sJob 3 gives "role3001".
                // A known nonzero clothes id replaces it, and an unknown one keeps the default and
                // logs an error.
                string model = "role" + playerInfoNode.sJob + "001";
                int nClothID = playerInfoNode.nClothID;
                if (nClothID != 0)
                {
                    if (MainScript.GetDataBase.clothes.ContainsKey(nClothID))
                    {
                        model = MainScript.GetDataBase.clothes[nClothID].m_model;
                    }
                    else
                    {
                        Debug.LogError("找不到该时装" + nClothID);
                    }
                }
                Transform t = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
                GameObject gameObject = LoadResources.GetResourceObject("Character/" + model, t, new Vector3(0f, 0.6f, 0f), m_vModelScal, new Vector3(0f, 0f, 0f));
                // The weapon is attached before wrapping, because the socket paths start at the
                // model root.
                AttachWeapon(playerInfoNode.sJob, loadingOtherPlayNode.m_szPlayerArr[l].nWeaponID, gameObject);
                string name = $"{playerInfoNode.nPlayerID}{playerInfoNode.strName}";
                gameObject = SetRoleShadow(gameObject, isPlant: false, name);
                // The position is kept for SetOtherPlayerPos, which checks it against the floor
                // and then calls AddAgent.
                dicOtherPos.Add(gameObject, new Vector3(playerInfoNode.sPosX, playerInfoNode.sPosY, playerInfoNode.sPosZ));
                Role role = gameObject.AddComponent<Role>();
                m_otherList.Add(playerInfoNode.nPlayerID, role);
                m_otherRoleList.Add(playerInfoNode);
                SetPlayRoleTitle(playerInfoNode.nTitleID, role);
                role.m_sName = "[00ff00]" + playerInfoNode.strName + "[-]";
                bool flag = MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightEnemy(playerInfoNode);
                // Unlike the local player, other players show their school whenever schoolName is
                // set, with no level or visibility condition.
                if (string.IsNullOrEmpty(playerInfoNode.schoolName))
                {
                    role.m_schoolName = string.Empty;
                }
                else if (string.IsNullOrEmpty(playerInfoNode.positionName))
                {
                    role.m_schoolName = getSchoolColorByLv(playerInfoNode.position) + "[" + playerInfoNode.schoolName + "][-]";
                }
                else
                {
                    role.m_schoolName = $"{getSchoolColorByLv(playerInfoNode.position)}[{playerInfoNode.schoolName}·{playerInfoNode.positionName}][-]";
                }
                role.m_Animation = gameObject.transform.FindChild("Role").GetComponent<Animation>();
                role.m_type = RoleType.OTHERPLAY;
            }
        }
        SystemSetPlayShowType();
        SetOtherPlayerPos();
    }

    /// <summary>
    /// 有玩家的移动
    /// </summary>
    public void RoleMove()
    {
        // Handles one queued move. Moves for the local player, or moves that arrive before play
        // exists, are dropped. A known other player starts moving to the sent position, and
        // unknown ids are ignored.
        if (m_GameSocket.m_sceneMessage.m_queuePlayerMove.Count == 0)
        {
            Debug.LogError("RoleMove已无玩家");
            return;
        }
        PlayerMoveNode playerMoveNode = m_GameSocket.m_sceneMessage.m_queuePlayerMove.Dequeue();
        // !play uses Unity's bool conversion, which is true when play is unassigned or destroyed.
        if (playerMoveNode == null || !play || playerMoveNode.nUserID == play.m_nID)
        {
            return;
        }
        if (m_otherList.ContainsKey(playerMoveNode.nUserID))
        {
            Vector3 dest = new Vector3(playerMoveNode.sPosX, playerMoveNode.sPosY, playerMoveNode.sPosZ);
            m_otherList[playerMoveNode.nUserID].StartMove(dest, 0);
        }
    }

    /// <summary>
    /// Teleports a role to the sent x and y while keeping its current z. During battle, the local
    /// player's target is stored in battleLocatePos with battleLocateFlag set, for a later
    /// LocateMe, which clears the flag. play must exist, because its id is read without a check.
    /// </summary>
    public void RoleLocate()
    {
        PlayerLocateNode playerLocateNode = m_GameSocket.m_sceneMessage.playerLocateNode;
        if (playerLocateNode == null)
        {
            return;
        }
        if (playerLocateNode.nUserID == play.m_nID)
        {
            Vector3 v = new Vector3(playerLocateNode.sPosX, playerLocateNode.sPosY, PlayerMine.transform.localPosition.z);
            if (!BattleHandle.m_bBattleState)
            {
                LocateMe(v);
            }
            else
            {
                battleLocatePos = v;
                battleLocateFlag = true;
            }
        }
        else if (m_otherList.ContainsKey(playerLocateNode.nUserID))
        {
            Transform transform = m_otherList[playerLocateNode.nUserID].transform;
            Vector3 localPosition = new Vector3(playerLocateNode.sPosX, playerLocateNode.sPosY, transform.localPosition.z);
            transform.localPosition = localPosition;
        }
    }

    /// <summary>
    /// Sets the local player's position and resets the scene camera. In a raid map or a guild boss
    /// area, the player is also marked alive.
    /// </summary>
    public void LocateMe(Vector3 pos)
    {
        battleLocateFlag = false;
        PlayerMine.transform.localPosition = pos;
        ConversionState.setSceneCamera();
        if (MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().IsRiadMap() || MainScript.GetAnchor.GetComponent<GuildbossHandle>().isInGuild())
        {
            Debug.Log("在副本或门派boss  人物复活！");
            PlayerMine.GetComponent<Role>().isDead = false;
            Transform transform = PlayerMine.transform.FindChild("horse");
            Role component = PlayerMine.GetComponent<Role>();
        }
    }

    /// <summary>
    /// Handles one queued clothes change; the queue must not be empty, because Dequeue on an empty
    /// Queue throws InvalidOperationException. The local player is rebuilt completely by
    /// ChangeMyClothModel. A known other player gets a new model with weapon id 0, so AttachWeapon
    /// attaches no weapon.
    /// </summary>
    public void RoleChangeCloth()
    {
        PlayerChangeClothNode playerChangeClothNode = m_GameSocket.m_sceneMessage.playerChangeClothQueue.Dequeue();
        if (playerChangeClothNode == null)
        {
            return;
        }
        int playerId = playerChangeClothNode.PlayerId;
        if (playerId == play.m_nID)
        {
            Debug.LogWarning("玩家自己换时装处理");
            ChangeMyClothModel(playerChangeClothNode.ClothId);
        }
        else if (m_otherList.ContainsKey(playerId))
        {
            ChangeRoleModel(m_otherList[playerId], playerChangeClothNode.ClothId, 0, playerChangeClothNode.nJob);
        }
    }

    /// <summary>
    /// 人物 切换门派
    /// </summary>
    public void RoleChangeSchool()
    {
        // Processes the school changes queued when the call starts; the count is read once, since
        // each Dequeue shrinks the queue. A null item stops the loop and leaves the rest queued.
        int num = m_GameSocket.m_sceneMessage.playerChangeSchoolQueue.Count;
        PlayerSchoolChange playerSchoolChange = null;
        for (int i = 0; i < num; i++)
        {
            playerSchoolChange = m_GameSocket.m_sceneMessage.playerChangeSchoolQueue.Dequeue();
            if (playerSchoolChange == null)
            {
                return;
            }
            int playerId = playerSchoolChange.PlayerId;
            Role role = null;
            if (m_otherList.ContainsKey(playerId))
            {
                role = m_otherList[playerId];
            }
            // For the local player, a nonempty position name is also written into the stored role
            // info, which LoadPlayer reads when it rebuilds the school tag; an empty one leaves
            // the stored name as it was.
            if (playerId == play.m_nID)
            {
                role = play;
                if (!string.IsNullOrEmpty(playerSchoolChange.positionName))
                {
                    m_GameSocket.m_roleMessage.m_roleInfoNode.positionName = playerSchoolChange.positionName;
                }
            }
            if (role != null)
            {
                if (string.IsNullOrEmpty(playerSchoolChange.schoolName))
                {
                    role.m_schoolName = string.Empty;
                }
                else if (string.IsNullOrEmpty(playerSchoolChange.positionName))
                {
                    role.m_schoolName = getSchoolColorByLv(playerSchoolChange.positon) + "[" + playerSchoolChange.schoolName + "][-]";
                }
                else
                {
                    role.m_schoolName = $"{getSchoolColorByLv(playerSchoolChange.positon)}[{playerSchoolChange.schoolName}·{playerSchoolChange.positionName}][-]";
                }
                // The head label's schoolName child is updated directly, because m_schoolName
                // alone does not change the shown text here.
                Transform transform = role.transform.FindChild("HeadName(Clone)/schoolName").transform;
                if (transform != null)
                {
                    UILabel component = transform.GetComponent<UILabel>();
                    component.text = role.m_schoolName;
                }
            }
        }
    }

    /// <summary>
    /// 创建其他玩家
    /// </summary>
    public void CreateRole()
    {
        // Spawns one queued player. Once m_otherList holds more than MaxPlayCount roles, the
        // pending creations are discarded instead; for example, with 26 roles shown the queue is
        // cleared. A node for the local player returns early. A node for an id already shown is
        // consumed, and only SystemSetPlayShowType still runs.
        if (m_otherList.Count > MaxPlayCount)
        {
            m_GameSocket.m_sceneMessage.m_queuePlayerInfo.Clear();
            return;
        }
        if (m_GameSocket.m_sceneMessage.m_queuePlayerInfo.Count == 0)
        {
            Debug.LogWarning("createRole已无玩家");
            return;
        }
        PlayerInfoNode playerInfoNode = m_GameSocket.m_sceneMessage.m_queuePlayerInfo.Dequeue();
        // Without a local player, the dequeued node is dropped.
        if (playerInfoNode == null || play == null)
        {
            return;
        }
        if (play.m_nID == playerInfoNode.nPlayerID)
        {
            return;
        }
        if (!m_otherList.ContainsKey(playerInfoNode.nPlayerID))
        {
            int nClothID = playerInfoNode.nClothID;
            string model = "role" + playerInfoNode.sJob + "001";
            // Unlike LoadOtherPlayer, clothes id 0 gets no special case; the model changes only if
            // the clothes table has that key.
            if (MainScript.GetDataBase.clothes.ContainsKey(nClothID))
            {
                model = MainScript.GetDataBase.clothes[nClothID].m_model;
            }
            GameObject gameObject = new GameObject("NewGameObjectCreateRole");
            Vector3 position = new Vector3(playerInfoNode.sPosX, playerInfoNode.sPosY, playerInfoNode.sPosZ);
            // Positions off the floor are replaced by the scene start point.
            position = CheckInFloor(position);
            Transform t = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
            gameObject = LoadResources.GetResourceObject("Character/" + model, t, position, m_vModelScal, new Vector3(0f, 0f, 0f));
            AttachWeapon(playerInfoNode.sJob, playerInfoNode.nWeaponID, gameObject);
            string name = $"{playerInfoNode.nPlayerID}{playerInfoNode.strName}";
            gameObject = SetRoleShadow(gameObject, isPlant: false, name);
            Role component = gameObject.AddComponent<Role>();
            m_otherList.Add(playerInfoNode.nPlayerID, component);
            m_otherRoleList.Add(playerInfoNode);
            SetPlayRoleTitle(playerInfoNode.nTitleID, component);
            // The world position is set on the wrapper right before AddAgent, so the agent starts
            // from the floor-checked point.
            component.transform.position = position;
            component.AddAgent();
            bool flag = MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightEnemy(playerInfoNode);
            component.m_sName = "[00ff00]" + playerInfoNode.strName + "[-]";
            // Names are red on hunting maps and for school fight enemies; otherwise they keep the
            // green tag set above.
            if (MainScript.GetAnchor.GetComponent<UIHuntingHandle>().IsHuntingMap() || flag)
            {
                component.m_sName = "[ff0000]" + playerInfoNode.strName + "[-]";
            }
            if (string.IsNullOrEmpty(playerInfoNode.schoolName))
            {
                component.m_schoolName = string.Empty;
            }
            else if (string.IsNullOrEmpty(playerInfoNode.positionName))
            {
                component.m_schoolName = getSchoolColorByLv(playerInfoNode.position) + "[" + playerInfoNode.schoolName + "][-]";
            }
            else
            {
                component.m_schoolName = $"{getSchoolColorByLv(playerInfoNode.position)}[{playerInfoNode.schoolName}·{playerInfoNode.positionName}][-]";
            }
            int horseId = playerInfoNode.HorseId;
            Debug.Log("该角色有没有坐骑（0表示没有坐骑）  :  " + horseId);
            // The animation comes from the model child "Role" under the wrapper.
            component.m_Animation = gameObject.transform.FindChild("Role").GetComponent<Animation>();
            SetRoleHorse(gameObject, component, horseId, playerInfoNode.HorseSpeed);
            component.m_type = RoleType.OTHERPLAY;
        }
        SystemSetPlayShowType();
    }

    /// <summary>
    /// Removes one player who left the scene: the object is destroyed through
    /// LoadResources.DestoryObject and its id is dropped from m_otherList. An unknown id only
    /// consumes the queued node.
    /// </summary>
    public void RemoveRole()
    {
        if (m_GameSocket.m_sceneMessage.m_queuePlayerLeave.Count == 0)
        {
            Debug.LogWarning("RemoveRole已无玩家");
            return;
        }
        PlayerLeaveNode playerLeaveNode = m_GameSocket.m_sceneMessage.m_queuePlayerLeave.Dequeue();
        if (m_otherList.ContainsKey(playerLeaveNode.nUserID))
        {
            LoadResources.DestoryObject(m_otherList[playerLeaveNode.nUserID].gameObject);
            m_otherList.Remove(playerLeaveNode.nUserID);
            Debug.Log("离开玩家的id为 ：" + playerLeaveNode.nUserID);
        }
    }

    /// <summary>
    /// Adds one box from the queue; on a school fight map its label is replaced by a fixed name
    /// before AddBox runs.
    /// </summary>
    public void HuntingAddBox()
    {
        if (m_GameSocket.m_sceneMessage.m_queueHuntingAddBox.Count == 0)
        {
            Debug.LogWarning("HuntingAddBox已无宝箱");
            return;
        }
        HuntingAddBox huntingAddBox = m_GameSocket.m_sceneMessage.m_queueHuntingAddBox.Dequeue();
        if (MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightMap())
        {
            huntingAddBox.strName = "兵器";
        }
        AddBox(huntingAddBox);
    }

    /// <summary>
    /// Spawns a box role unless a box with the same id is already in m_BoxList. School fight maps
    /// use a weapon model and other maps a chest model. The model is scaled 330 and tilted 330
    /// degrees about X, and the head label is turned back so it stays level. The object name
    /// "&lt;template id&gt;-&lt;boxID&gt;" is how GetBoxID finds the box again.
    /// </summary>
    public void AddBox(int boxID, int posX, int posY, string name)
    {
        Debug.LogWarning("boxID:" + boxID);
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            if (m_BoxList[i])
            {
                int boxID2 = GetBoxID(m_BoxList[i].name);
                if (boxID == boxID2)
                {
                    return;
                }
            }
        }
        // Every box uses NPC template 1060034. If the npc table lacks it, the indexer throws
        // KeyNotFoundException and no box is made.
        BaseNpcTemplate baseNpcTemplate = MainScript.GetDataBase.npc[1060034];
        Vector3 position = new Vector3(posX, posY, 0f);
        bool flag = MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightMap();
        string path = "Model/npc0030";
        if (flag)
        {
            path = "Model/weapon9000";
        }
        Transform t = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
        GameObject gameObject = LoadResources.GetResourceObject(path, t, position, new Vector3(330f, 330f, 330f), Vector3.zero);
        gameObject = SetRoleShadow(gameObject, (baseNpcTemplate.m_nNpcType == 1) ? true : false);
        flag = MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightMap();
        // The inner model gets a fixed extra turn that differs between school fight maps and other
        // maps.
        if (!flag)
        {
            gameObject.transform.FindChild("Role").Rotate(new Vector3(270f, 28f, 0f));
        }
        else
        {
            gameObject.transform.FindChild("Role").Rotate(new Vector3(270f, 230f, 0f));
        }
        gameObject.transform.localEulerAngles = new Vector3(330f, 0f, 0f);
        // The -330 degree turn cancels the root's 330 degree tilt for the head label.
        gameObject.transform.FindChild("HeadName(Clone)").localEulerAngles = new Vector3(-330f, 0f, 0f);
        gameObject.name = baseNpcTemplate.m_nId + "-" + boxID;
        Role role = gameObject.AddComponent<Role>();
        role.id = 1060034;
        role.m_type = RoleType.NPC;
        role.m_sName = "[ffe600]" + name + "[-]";
        role.transform.FindChild("HeadName(Clone)/name").localPosition = new Vector3(0f, 140f, 0f);
        role.m_Animation = gameObject.transform.FindChild("Role").GetComponent<Animation>();
        BoxCollider boxCollider = (BoxCollider)gameObject.AddComponent("BoxCollider");
        gameObject.layer = 18;
        boxCollider.center = new Vector3(5f, 40f, 4f);
        boxCollider.size = new Vector3(120f, 100.6f, 55f);
        // School fight weapons get a tall, thin collider instead of the wide chest collider.
        if (flag)
        {
            boxCollider.center = new Vector3(2f, 68f, 4f);
            boxCollider.size = new Vector3(60f, 160f, 4f);
        }
        if ((bool)role)
        {
            m_BoxList.Add(role);
        }
    }

    public void AddBox(HuntingAddBox addBox)
    {
        AddBox(addBox.nBoxID, (int)addBox.sPosX, (int)addBox.sPosY, addBox.strName);
    }

    /// <summary>
    /// Returns the number after the last '-' in an object name; for example, "1060034-17" gives 17.
    /// An empty name, a name without '-' or one whose only '-' comes first gives 0. A non-numeric
    /// suffix makes int.Parse throw FormatException.
    /// </summary>
    private int GetBoxID(string boxName)
    {
        int result = 0;
        if (boxName.Length == 0)
        {
            return result;
        }
        int num = boxName.LastIndexOf('-');
        if (num <= 0)
        {
            return result;
        }
        result = int.Parse(boxName.Substring(num + 1));
        return result;
    }

    /// <summary>
    /// Destroys and removes the first box whose name encodes the queued id; the break stops the
    /// loop from running over the shortened list. An id with no matching box only consumes the
    /// node.
    /// </summary>
    public void HuntingDeleteBox()
    {
        if (m_GameSocket.m_sceneMessage.m_queueHuntingDeleteBox.Count == 0)
        {
            Debug.LogWarning("HuntingDeleteBox已无宝箱");
            return;
        }
        HuntingDeleteBox huntingDeleteBox = m_GameSocket.m_sceneMessage.m_queueHuntingDeleteBox.Dequeue();
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            if (m_BoxList[i])
            {
                int boxID = GetBoxID(m_BoxList[i].name);
                if (boxID == huntingDeleteBox.nBoxID)
                {
                    Debug.Log("删除宝箱id:" + huntingDeleteBox.nBoxID);
                    UnityEngine.Object.Destroy(m_BoxList[i].gameObject);
                    m_BoxList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Moves the local player into another map without rebuilding it. NPCs and boxes are removed,
    /// the player is placed at the switch node position, and LoadNpc restarts as a coroutine that
    /// waits for the map load to finish. Other players are left as they are.
    /// </summary>
    public void RoleConversionMap()
    {
        RemoveNPCList();
        RemoveBoxList();
        SwitchSceneNode switchSceneNode = MainScript.m_GameSocket.m_sceneMessage.m_switchSceneNode;
        Vector3 localPosition = new Vector3(switchSceneNode.sPosX, switchSceneNode.sPosY, switchSceneNode.sPosZ);
        PlayerMine.transform.localPosition = localPosition;
        StartCoroutine(LoadNpc());
    }

    /// <summary>
    /// Wraps a loaded model in a new root under SceneRoot. The root takes the model's local
    /// position and rotation, the model becomes child "Role" at zero offset, and a HeadName
    /// instance is added beside it. The root gets the given name, or the model's old name when none
    /// is given. isPlant raises the name label to 80 units. Callers must keep the returned root,
    /// because components and child lookups start from it.
    /// </summary>
    public GameObject SetRoleShadow(GameObject obj, bool isPlant, string name = null)
    {
        GameObject roleRoot = new GameObject();
        if (name != null)
        {
            roleRoot.name = name;
        }
        else
        {
            roleRoot.name = obj.name;
        }
        Transform parent = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
        roleRoot.transform.parent = parent;
        roleRoot.transform.localPosition = obj.transform.localPosition;
        roleRoot.transform.localRotation = obj.transform.localRotation;
        obj.name = "Role";
        obj.transform.parent = roleRoot.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        // Lookups of "HeadName(Clone)" elsewhere expect this instance to carry that name.
        GameObject headName = LoadResources.GetResourceObject("Prefab/HeadName", roleRoot.transform);
        if (isPlant)
        {
            headName.transform.FindChild("name").localPosition = new Vector3(0f, 80f, 0f);
        }
        headName.transform.localScale = Vector3.one;
        return roleRoot;
    }

    /// <summary>
    /// Variant for NPCs placed under a scene anchor: the root sits at the anchor's origin with zero
    /// rotation and keeps the model's name. The head label is scaled to 1E-05, which is almost
    /// invisible, and AddNpc sets it back to one after arranging it.
    /// </summary>
    public GameObject SetRoleShadow(GameObject obj, bool isPlant, GameObject parent)
    {
        GameObject roleRoot = new GameObject();
        roleRoot.name = obj.name;
        roleRoot.transform.parent = parent.transform;
        roleRoot.transform.localPosition = Vector3.zero;
        roleRoot.transform.localEulerAngles = Vector3.zero;
        obj.name = "Role";
        obj.transform.parent = roleRoot.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        GameObject headName = LoadResources.GetResourceObject("Prefab/HeadName", roleRoot.transform);
        if (isPlant)
        {
            headName.transform.FindChild("name").localPosition = new Vector3(0f, 80f, 0f);
        }
        headName.transform.localScale = new Vector3(1E-05f, 1E-05f, 1E-05f);
        return roleRoot;
    }

    /// <summary>
    /// Variant that takes the name label height directly; for example, height 80 matches the
    /// isPlant offset of the other overloads. The head label keeps the scale it was loaded with.
    /// </summary>
    private GameObject SetRoleShadow(GameObject obj, int height)
    {
        GameObject roleRoot = new GameObject();
        roleRoot.name = obj.name;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        Transform parent = MainScript.GetAnchor.GetComponent<GameSceneHandle>().SceneRoot;
        roleRoot.transform.parent = parent;
        obj.name = "Role";
        obj.transform.parent = roleRoot.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        GameObject headName = LoadResources.GetResourceObject("Prefab/HeadName", roleRoot.transform);
        headName.transform.FindChild("name").localPosition = new Vector3(0f, height, 0f);
        return roleRoot;
    }

    /// <summary>
    /// Destroys the NPC objects, empties the list and asks LoadResources to unload unused assets;
    /// destroyed entries are skipped by the null check.
    /// </summary>
    public void RemoveNPCList()
    {
        for (int i = 0; i < m_NPCList.Count; i++)
        {
            if (m_NPCList[i] != null)
            {
                UnityEngine.Object.Destroy(m_NPCList[i].gameObject);
            }
        }
        m_NPCList.Clear();
        LoadResources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Same pattern for boxes: destroy the live ones, clear the list, then unload unused assets.
    /// </summary>
    public void RemoveBoxList()
    {
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            if ((bool)m_BoxList[i])
            {
                UnityEngine.Object.Destroy(m_BoxList[i].gameObject);
            }
        }
        m_BoxList.Clear();
        LoadResources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Hides the FindTarget marker under the head label of the last clicked object, if any.
    /// </summary>
    public void HideClickEffect()
    {
        if (clickObject != null)
        {
            clickObject.transform.FindChild("HeadName(Clone)/FindTarget").gameObject.SetActive(value: false);
        }
    }

    /// <summary>
    /// Waits one second of scaled game time before removing the effect.
    /// </summary>
    private IEnumerator DestroyMoveEffect(GameObject go)
    {
        yield return new WaitForSeconds(1f);
        UnityEngine.Object.Destroy(go);
    }

    /// <summary>
    /// Instantiates the move effect at pos and returns it, or returns null when no effect prefab is
    /// loaded.
    /// </summary>
    public GameObject ShowMoveEffectNew(Vector3 pos)
    {
        GameObject gameObject = null;
        if (m_moveEffect != null)
        {
            gameObject = (UnityEngine.Object.Instantiate(m_moveEffect) as GameObject);
            gameObject.transform.position = pos;
            gameObject.SetActive(value: true);
        }
        return gameObject;
    }

    /// <summary>
    /// Reads both player display settings and applies them to the other players currently shown.
    /// </summary>
    private void SystemSetPlayShowType()
    {
        bool isShow = MainScript.GetAnchor.GetComponent<UIGameSettingHandle>().IsShowPlayerName();
        bool flag = MainScript.GetAnchor.GetComponent<UIGameSettingHandle>().IsShowPlayerAround();
        SetOtherPlayModel(flag);
        SetOtherPlayName(isShow);
    }

    /// <summary>
    /// Shows or hides the head label of each other player listed in m_otherRoleList that still has
    /// a role in m_otherList; entries for players who have left are skipped.
    /// </summary>
    public void SetOtherPlayName(bool isShow)
    {
        for (int i = 0; i < m_otherRoleList.Count; i++)
        {
            if (m_otherList.ContainsKey(m_otherRoleList[i].nPlayerID))
            {
                m_otherList[m_otherRoleList[i].nPlayerID].transform.FindChild("HeadName(Clone)").gameObject.SetActive(isShow);
            }
        }
    }

    /// <summary>
    /// Walks the same lists for the model child "Role" and, where present, a "horse" child, so
    /// hidden players keep their head labels unless SetOtherPlayName hides them as well.
    /// </summary>
    public void SetOtherPlayModel(bool isShow)
    {
        for (int i = 0; i < m_otherRoleList.Count; i++)
        {
            if (m_otherList.ContainsKey(m_otherRoleList[i].nPlayerID))
            {
                Role role = m_otherList[m_otherRoleList[i].nPlayerID];
                role.transform.FindChild("Role").gameObject.SetActive(isShow);
                if (role.transform.FindChild("horse") != null)
                {
                    role.transform.FindChild("horse").gameObject.SetActive(isShow);
                }
            }
        }
    }

    public void SetPlayRoleTitle(int titleID, Role role)
    {
        // Title id 0 falls back to title 40001.
        if (titleID == 0)
        {
            titleID = 40001;
        }
        if (!MainScript.GetDataBase.title.ContainsKey(titleID))
        {
            Debug.Log("title  id is error ==" + titleID);
            return;
        }
        BaseTitleTemplate baseTitleTemplate = MainScript.GetDataBase.title[titleID];
        // A picture value of "0" marks a text title: the name is shown in angle brackets in the
        // achievement label, colored by value level, and the texture child is hidden. A text title
        // whose name contains "0" only disables the label. Any other picture value loads
        // AchievementTexture/<picture> into the texture child and hides the text label.
        if (baseTitleTemplate.m_strPicture == "0")
        {
            Color32 refineColor = GameColor.GetRefineColor(baseTitleTemplate.m_nValueLevel);
            if (role != null)
            {
                UILabel titleLabel = role.transform.FindChild("HeadName(Clone)/achivement").GetComponent<UILabel>();
                if (baseTitleTemplate.m_strName.Contains("0"))
                {
                    titleLabel.enabled = false;
                    return;
                }
                role.transform.FindChild("HeadName(Clone)/achivement").gameObject.SetActive(value: true);
                titleLabel.enabled = true;
                titleLabel.text = GameColor.GetColorStr("<" + baseTitleTemplate.m_strName + ">", refineColor);
                if (role.transform.FindChild("HeadName(Clone)/Texture") != null)
                {
                    role.transform.FindChild("HeadName(Clone)/Texture").gameObject.SetActive(value: false);
                }
            }
            return;
        }
        // If the loaded asset is not a Texture2D, the as cast gives null and null is assigned.
        Texture2D texture2D = LoadResources.GetResourceTexture2D("AchievementTexture/" + baseTitleTemplate.m_strPicture) as Texture2D;
        if (role != null)
        {
            role.transform.FindChild("HeadName(Clone)/Texture").gameObject.SetActive(value: true);
            UITexture titleTexture = role.transform.FindChild("HeadName(Clone)/Texture").GetComponent<UITexture>();
            titleTexture.enabled = true;
            titleTexture.mainTexture = texture2D;
            if (role.transform.FindChild("HeadName(Clone)/achivement") != null)
            {
                role.transform.FindChild("HeadName(Clone)/achivement").gameObject.SetActive(value: false);
            }
        }
    }

    /// <summary>
    /// Applies the stored title id to the local player, and does nothing while play is null.
    /// </summary>
    public void SetMyTitle()
    {
        if (play == null)
        {
            return;
        }
        int nTitleID = m_GameSocket.m_roleMessage.m_roleInfoNode.nTitleID;
        SetPlayRoleTitle(nTitleID, play);
    }

    /// <summary>
    /// Destroys every scene role, the local player included, and nulls PlayerMine so the next
    /// LoadPlayer can run.
    /// </summary>
    public void ClearScenceNpcPlayer()
    {
        ClearOtherPlayer();
        RemoveNPCList();
        RemoveBoxList();
        UnityEngine.Object.Destroy(PlayerMine);
        PlayerMine = null;
    }

    /// <summary>
    /// Handles a scene switch. battleChangeScene is cleared and all roles are destroyed. The new
    /// scene id and position are copied into the stored role info, where LoadPlayer and
    /// SetPlayerPostion read them. Then a scene load is requested.
    /// </summary>
    public void SwitchScene()
    {
        battleChangeScene = false;
        ClearScenceNpcPlayer();
        RoleInfoNode roleInfoNode = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode;
        SwitchSceneNode switchSceneNode = MainScript.m_GameSocket.m_sceneMessage.m_switchSceneNode;
        Debug.Log("switch scene : " + switchSceneNode.nSceneID);
        roleInfoNode.nScenceID = switchSceneNode.nSceneID;
        roleInfoNode.sPosX = switchSceneNode.sPosX;
        roleInfoNode.sPosY = switchSceneNode.sPosY;
        roleInfoNode.sPosZ = switchSceneNode.sPosZ;
        MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendLoadScene();
    }

    /// <summary>
    /// Request with codes 13 and 6 and no payload.
    /// </summary>
    public void SendClothesInfo()
    {
        Debug.Log("时装打开面板");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 13, 6);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Request with codes 13 and 7 carrying one int, the clothes id.
    /// </summary>
    public void SendBuyClothes(int clothesId)
    {
        Debug.LogWarning("购买时装" + clothesId);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 13, 7);
        m_GameSocket.m_SendCache.WriteInt(clothesId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Request with codes 13 and 8 carrying one int, the clothes id.
    /// </summary>
    public void SendWearClothes(int clothesId)
    {
        Debug.Log("穿时装" + clothesId);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 13, 8);
        m_GameSocket.m_SendCache.WriteInt(clothesId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Rebuilds the local player after a clothes change. The current position is saved and
    /// _isChangeClothes is set, so SetPlayerPostion restores that position instead of the server
    /// one. PlayerMine is destroyed and nulled before LoadPlayer starts, because LoadPlayer stops
    /// while PlayerMine is set. The town camera is reset, and the RolePropertyHandle show model is
    /// destroyed and cleared before ShowStartAndWin is called.
    /// </summary>
    public void ChangeMyClothModel(int clothId)
    {
        if (!(play == null))
        {
            _isChangeClothes = true;
            _changeClothesV3 = PlayerMine.transform.position;
            UnityEngine.Object.Destroy(PlayerMine);
            PlayerMine = null;
            StartCoroutine("LoadPlayer");
            GameObject.Find("CameraObject").GetComponent<TownCamera>().Reset();
            GameObject obj = GameObject.Find("RoleAction/Show");
            UnityEngine.Object.Destroy(MainScript.GetAnchor.GetComponent<RolePropertyHandle>().m_showPostion);
            MainScript.GetAnchor.GetComponent<RolePropertyHandle>().m_Show = null;
            MainScript.GetAnchor.GetComponent<RolePropertyHandle>().m_showPostion = null;
            MainScript.GetAnchor.GetComponent<RolePropertyHandle>().ShowStartAndWin();
        }
    }

    public void ChangeRoleModel(Role role, int clotheId, int WeaponId, int profession)
    {
        // That player's model, the child "Role" of its object, is rebuilt as LoadOtherPlayer builds it;
        // the local player stays.
        Transform old = role.transform.FindChild("Role");
        // The clothes indexer throws KeyNotFoundException for an unknown id; the old model is
        // still in place at that point.
        GameObject model = LoadResources.GetResourceObject("Character/" + MainScript.GetDataBase.clothes[clotheId].m_model, role.transform, Vector3.zero, m_vModelScal);
        AttachWeapon(profession, WeaponId, model);
        model.name = "Role";
        // The new model takes the old one's active state, so the show-players setting applied by
        // SetOtherPlayModel still holds.
        model.SetActive(old.gameObject.activeSelf);
        // DestroyImmediate removes the old model at once, so a later FindChild("Role") finds only
        // the new one; a deferred Destroy would leave two children named "Role" until the frame
        // ends.
        UnityEngine.Object.DestroyImmediate(old.gameObject);
        role.m_Animation = model.GetComponent<Animation>();
    }

    public void ChangeRoleGameObjectModel(GameObject role, int clotheId, int profession)
    {
    }

    /// <summary>
    /// Applies the stored positions of a LoadOtherPlayer batch: each one is floor-checked, the
    /// rotation copies the scene start point, and then AddAgent runs on the Role. The dictionary is
    /// cleared at the end, so each batch's positions are applied once.
    /// </summary>
    public void SetOtherPlayerPos()
    {
        foreach (KeyValuePair<GameObject, Vector3> item in dicOtherPos)
        {
            Vector3 vector = CheckInFloor(item.Value);
            item.Key.transform.position = vector;
            item.Key.transform.rotation = MainScript.GetAnchor.GetComponent<GameSceneHandle>().StartPosition.rotation;
            Role component = item.Key.GetComponent<Role>();
            if (component == null)
            {
                continue;
            }
            component.AddAgent();
        }
        dicOtherPos.Clear();
    }

    /// <summary>
    /// Returns the point unchanged when a Floor-layer surface lies within one unit above or below
    /// it: the ray starts 1 unit above and runs 2 units down. For example, (10, 5, 3) casts from y
    /// 6 to y 4. Without a hit, the scene start point is returned instead. The hit point is not
    /// used, so y is never snapped to the floor.
    /// </summary>
    private Vector3 CheckInFloor(Vector3 v3)
    {
        RaycastHit hitInfo = default(RaycastHit);
        LayerMask layerMask = (LayerMask)(1 << LayerMask.NameToLayer("Floor"));
        if (!Physics.Raycast(v3 + new Vector3(0f, 1f, 0f), Vector3.down, out hitInfo, 2f, layerMask))
        {
            v3 = MainScript.GetAnchor.GetComponent<GameSceneHandle>().StartPosition.position;
        }
        int nScenceID = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        // In scene 19 the start point is used whatever the floor test found.
        if (nScenceID == 19)
        {
            v3 = MainScript.GetAnchor.GetComponent<GameSceneHandle>().StartPosition.position;
        }
        return v3;
    }

    /// <summary>
    /// 根据信息载入对应的数据
    /// </summary>
    public void ReceiveData(ReceiveState state)
    {
        // Each state runs one handler. MonsterInto, MonsterRemove, SceneOtherPlayer and
        // HorseChange do nothing here, and states that are not listed fall through with no effect.
        switch (state)
        {
            case ReceiveState.LoadScene:
                MainScript.GetAnchor.GetComponent<GameSceneHandle>().HandleSceneDta();
                break;
            case ReceiveState.SceneRoleMove:
                RoleMove();
                break;
            case ReceiveState.SceneCreateRole:
                CreateRole();
                break;
            case ReceiveState.SceneRoleLeave:
                RemoveRole();
                break;
            case ReceiveState.SwitchScene:
                // The switch runs only when the anchor carries this component.
                if (MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>() != null)
                {
                    SwitchScene();
                }
                break;
            case ReceiveState.MonsterInto:
                break;
            case ReceiveState.MonsterRemove:
                break;
            case ReceiveState.SceneOtherPlayer:
                break;
            case ReceiveState.SceneRoleLocate:
                RoleLocate();
                break;
            case ReceiveState.SceneRoleChangeCloth:
                RoleChangeCloth();
                break;
            case ReceiveState.SceneRoleChangeSchool:
                RoleChangeSchool();
                break;
            case ReceiveState.TitleChange:
                SetMyTitle();
                break;
            case ReceiveState.HorseChange:
                break;
        }
    }
}
