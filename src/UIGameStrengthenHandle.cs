/*
 * Runs the equipment enhancement window: raising an item's rank, raising its refine level, opening
 * gem holes, setting and removing gems, converting gems and combining gems. Each action writes a
 * request into the shared game socket's send cache. The reply comes back through ReceiveData,
 * which passes it to a matching *_Return handler that reads its node from m_strengthenMessage. The
 * cached equipInitNode is the shared state: success handlers patch it locally, then redraw through
 * SetStrengthenPanel, setEquipPanel, SetInlayPanel and SetGemList. While a request is pending,
 * SetAllButtonState and SetAllGemState turn colliders off; a failure reply or the end of a success
 * animation turns them back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One component serves every tab of the window. The window can be destroyed and re-created while
/// this component lives on, so the child references below are looked up again on every open.
/// </summary>
public class UIGameStrengthenHandle : MonoBehaviour
{
    /// <summary>
    /// Taken from MainScript in Start. Every request and every reply node goes through this socket.
    /// </summary>
    private GameSocket m_GameSocket;

    /// <summary>
    /// The loaded window instance. It is set to null on close, which makes EquipInitRequest load a
    /// fresh one and makes SetAllButtonState and PressAddLess do nothing while the window is
    /// closed.
    /// </summary>
    public GameObject m_StrengthenWindow;

    /// <summary>
    /// Static, so other code can read it without a reference to this component. It is true only
    /// while the conversion or combine tab is showing; every other tab handler and the close
    /// handler set it back to false.
    /// </summary>
    public static bool m_GemState = false;

    /// <summary>
    /// Tab code that Gem_Click_Event switches on: 1 is strengthen, 2 is gem setting, 3 is
    /// conversion and 4 is combining. Gem clicks on tab 1 do nothing.
    /// </summary>
    private int m_nCurrentPanel;

    /// <summary>
    /// The slot index (sEquipIndex, not the item id) of the selected equipment. Close resets it to
    /// 0, so the next open selects slot 0.
    /// </summary>
    private int m_nStrengthenEquipIndex;

    /// <summary>
    /// Hole number, 0 to 3, that dig, punch and the success animations work on. SetGemOut, a hole
    /// click or an inlay request sets it.
    /// </summary>
    private int m_nEquipGemChange;

    /// <summary>
    /// Gem template id chosen on the conversion or combine tab. A value of 0 means nothing is
    /// chosen, and the conversion button then does nothing.
    /// </summary>
    private int m_nCurrentGemId;

    /// <summary>
    /// Number of filled combine frames: 0 when empty, otherwise 2 to 5. The add, minus and combine
    /// handlers divide by it or check it for zero.
    /// </summary>
    private int m_nGemCount;

    /// <summary>
    /// How many combines of the current size to request. The add and minus handlers keep it between
    /// 1 and gemTotal / m_nGemCount by wrapping around.
    /// </summary>
    private int m_nGemComposeCount;

    private Transform m_MyTransform;

    /// <summary>
    /// Local position of the gem-removal button, saved by Dig_Sucess before it animates and
    /// restored by PlayGemOutEffectContinue.
    /// </summary>
    private Vector3 gemOutPos;


    /// <summary>
    /// Local position of the refine preview clone, saved by ShowRefineEffect and restored by
    /// Refine_Sucess when the tween chain ends.
    /// </summary>
    private Vector3 equipRifinePso;

    /// <summary>
    /// Static data tables (refine, item, equipAttr, coefficient tables). Every icon, name and
    /// attribute formula is looked up in them by id.
    /// </summary>
    private DataBase m_DataBase;

    /// <summary>
    /// Panel and tab references. GetAllChild fills them after each window load; they go stale when
    /// the window is destroyed.
    /// </summary>
    private GameObject GemPanel;

    private GameObject EquipPanel;

    private GameObject Equip;

    private GameObject Inlay;

    private GameObject Strengthen;

    private GameObject GemCompose;

    private GameObject GemTrans;

    private GameObject GemMove;

    private GameObject EquipGemMove;

    private GameObject ChangeButton;

    /// <summary>
    /// Effect instances. Each is created on first use by LoadEffect, kept, and restarted by
    /// PlayEffect on later uses.
    /// </summary>
    private GameObject m_StrengthenEffect;

    private GameObject m_RefineEffect1;

    private GameObject m_RefineEffect2;

    private GameObject m_MosaicEffect;

    private GameObject m_OpenHoleEffect;

    private GameObject m_GemOutEffect;

    private GameObject m_GemConvertEffect1;

    private GameObject m_GemConvertEffect2;

    private GameObject m_GemMixPublicEffect;

    private GameObject m_GemMixSuccessEffect;

    private GameObject m_GemMixFailedEffect;

    private GameObject m_GemMixAddEffect;


    /// <summary>
    /// Cursor overlay loaded once in Start. It is shown while the window is open and hidden on
    /// close.
    /// </summary>
    private GameObject m_MouseWindow;


    /// <summary>
    /// Reference point for ComputePos when it tests whether the pointer has moved.
    /// </summary>
    private Vector3 m_nItemDragPos = Vector3.zero;

    private float m_nItemDragStartTime;

    private int m_nGemListIndex;

    /// <summary>
    /// Gem template id that GemDrag_Event sends when a dragged gem is dropped on an empty hole.
    /// </summary>
    private int m_nGemListId;

    /// <summary>
    /// Tags that GemDrag_Event compares: the source must be "Move" and the drop target must be
    /// "Mosaic".
    /// </summary>
    private string srcTag;

    private string targetTag;

    /// <summary>
    /// Total count of each gem template id in the bag, rebuilt by every SetGemList call. The
    /// combine methods read counts from it, so it reflects the bag as of the last list refresh.
    /// </summary>
    private Hashtable gemHash;

    public GameObject m_newEquipPanel;

    /// <summary>
    /// Hold flags set by Gem_AddPress_Event and Gem_MinusPress_Event. PressAddLess steps the
    /// combine count while either flag is set.
    /// </summary>
    public bool m_addPress;

    public bool m_minusPress;

    /// <summary>
    /// Set while a conversion request or its animation is in flight, so Gem_TransBt_Event cannot
    /// send a second one.
    /// </summary>
    private bool m_isTraningGem;

    /// <summary>
    /// Marks that an EQUIP_INIT reply should open the window. ReceiveData clears it after handling
    /// one reply.
    /// </summary>
    public bool m_openWindow;

    public UISprite m_MouseUISprite;

    /// <summary>
    /// Tab to show when the window opens: 0 strengthen, 1 conversion, 2 gem setting.
    /// </summary>
    public int openIndex;

    /// <summary>
    /// Attribute-code, color and cost tables, filled once in Start.
    /// </summary>
    private Hashtable AttributeHash = new Hashtable();

    public Hashtable ColorHash = new Hashtable();

    private Hashtable costHash = new Hashtable();




    private void Awake()
    {

        // Starts at once and repeats every 0.2 s for the component's lifetime. Holding add or
        // minus therefore steps the combine count five times a second.
        InvokeRepeating("PressAddLess", 0f, 0.2f);
    }
    private void Start()
    {
        // Start fills the three tables with Hashtable.Add, which throws on a duplicate key. Each
        // table can be filled only once per component.
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
        initAttribute();
        initColor();
        initCostCoefficient();
        // Scaled 1.4 in x and y so the cursor sprite matches the window's scale.
        m_MouseWindow = LoadResources.GetResourceObject("Windows/MousePanel", MainScript.GetAnchor.transform);
        m_MouseWindow.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
        // The path depends on Unity naming the loaded instance "MousePanel(Clone)" under the
        // anchor.
        GameObject current = MainScript.GetAnchor.transform.FindChild("MousePanel(Clone)/Current").gameObject;
        m_MouseUISprite = current.GetComponent<UISprite>();
        // The cursor is tied to the camera that draws this object's layer, so it follows the
        // pointer in that camera's space.
        current.GetComponent<UICursor>().uiCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
    }

    private void LoadGemItem(Transform parent)
    {
        // Clones persist under the parent until the window is destroyed. This guard stops repeated
        // tab switches from adding another 90 items.
        if (parent.childCount > 0)
        {
            return;
        }
        // All clones and their direct children go on layer 8. Deeper descendants keep the
        // template's layer.
        int layer = 8;
        GameObject gemItemTemplate = m_StrengthenWindow.transform.FindChild("GemItem").gameObject;
        // 90 matches the length every SetGemList and ClearGemList call passes, so children "Item0"
        // to "Item89" must all exist.
        for (int i = 0; i < 90; i++)
        {
            GameObject gemItem = UnityEngine.Object.Instantiate(gemItemTemplate) as GameObject;
            gemItem.layer = layer;
            gemItem.name = "Item" + i;
            // Here index is the slot position. SetGemList later overwrites it with the gem
            // template id for occupied slots, so clicks report a gem id.
            gemItem.GetComponent<UIGameButtonMessage>().index = i;
            for (int j = 0; j < gemItem.transform.childCount; j++)
            {
                gemItem.transform.GetChild(j).gameObject.layer = layer;
            }
            gemItem.transform.parent = parent;
            // Slots sit 90 units apart on one row: Item0 at x -6, Item1 at 84, Item89 at 8004. The
            // draggable panel scrolls through them.
            gemItem.transform.localPosition = new Vector3((float)(-6 + 90 * i), -217f, 0f);
            gemItem.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Scrolls back to the start now that the panel's content has changed size.
        parent.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    private void PressAddLess()
    {
        // The hold flags alone do not step the count; the left button must still be down. The
        // window check keeps this repeating call idle while the window is closed.
        if (Input.GetMouseButton(0) && m_StrengthenWindow != null)
        {
            if (m_addPress)
            {
                // Looked up again on every tick, because the window and its label can be replaced
                // between ticks.
                GameObject gemComposeLabel = GemCompose.transform.FindChild("GemComposeLabel").gameObject;
                GemAdd_Event(gemComposeLabel);
            }
            if (m_minusPress)
            {
                Debug.Log("m_minusPress  is   " + m_minusPress);
                GameObject gemComposeLabel2 = GemCompose.transform.FindChild("GemComposeLabel").gameObject;
                GemMinus_Event(gemComposeLabel2);
            }
        }
    }

    private bool ComputePos(Vector3 currentPos)
    {
        // A move of under 3 units on both axes counts as no move. With a start at (100, 50), (102,
        // 48) returns true and (104, 50) returns false.
        if (Math.Abs(m_nItemDragPos.x - currentPos.x) < 3f && Math.Abs(m_nItemDragPos.y - currentPos.y) < 3f)
        {
            return true;
        }
        return false;
    }

    private GameObject GetGameObject(string childName)
    {
        // Unity reports a destroyed Transform as equal to null. After the window is destroyed and
        // loaded again, this lookup runs again and finds the new clone.
        if (m_MyTransform == null)
        {
            m_MyTransform = MainScript.GetAnchor.transform.FindChild("StrengthenPanel(Clone)");
        }
        // FindChild returns null for a missing name, so reading .gameObject throws if the window
        // lacks the child.
        return m_MyTransform.FindChild(childName).gameObject;
    }

    private void GetAllChild()
    {
        // Must run after the window exists and before any tab or panel method uses these fields.
        // ReturnStrengthenWindow calls it on every open.
        GemPanel = GetGameObject("GemPanel");
        EquipPanel = GetGameObject("EquipPanel");
        ChangeButton = GetGameObject("ChangeButton");
        Equip = EquipPanel.transform.FindChild("Equip").gameObject;
        Inlay = EquipPanel.transform.FindChild("Inlay").gameObject;
        Strengthen = EquipPanel.transform.FindChild("Strengthen").gameObject;
        GemCompose = GemPanel.transform.FindChild("GemCompose").gameObject;
        GemTrans = GemPanel.transform.FindChild("GemTrans").gameObject;
        GemMove = GemPanel.transform.FindChild("GemMove").gameObject;
        // The gem-setting tab has its own gem list, separate from the GemPanel list used by
        // conversion and combining.
        EquipGemMove = Inlay.transform.FindChild("GemMove").gameObject;
    }

    public void initAttribute()
    {
        // Keys are the attribute codes read from fields 0 and 3 of the Formula output, 0 through
        // 18. Codes 15 and 16 map to empty text, so their labels show only the value.
        AttributeHash.Add(0, "体质");
        AttributeHash.Add(1, "魔力");
        AttributeHash.Add(2, "威力");
        AttributeHash.Add(3, "坚韧");
        AttributeHash.Add(4, "灵巧");
        AttributeHash.Add(5, "当前生命");
        AttributeHash.Add(6, "生命");
        AttributeHash.Add(7, "当前魔法");
        AttributeHash.Add(8, "魔法");
        AttributeHash.Add(9, "攻击");
        AttributeHash.Add(10, "防御");
        AttributeHash.Add(11, "命中");
        AttributeHash.Add(12, "闪避");
        AttributeHash.Add(13, "暴击");
        AttributeHash.Add(14, "格挡");
        AttributeHash.Add(15, string.Empty);
        AttributeHash.Add(16, string.Empty);
        AttributeHash.Add(17, "穿透");
        AttributeHash.Add(18, "坚韧");
    }

    private void initColor()
    {
        // NGUI inline color tags keyed by refine level (relv). Levels 6 to 10 share one color. The
        // refine preview reads relv + 1 only while relv < 10, so lookups never go past key 10.
        ColorHash.Add(1, "[ffffff]");
        ColorHash.Add(2, "[32b432]");
        ColorHash.Add(3, "[00dfff]");
        ColorHash.Add(4, "[fb95ff]");
        ColorHash.Add(5, "[f39800]");
        ColorHash.Add(6, "[ffe600]");
        ColorHash.Add(7, "[ffe600]");
        ColorHash.Add(8, "[ffe600]");
        ColorHash.Add(9, "[ffe600]");
        ColorHash.Add(10, "[ffe600]");
    }

    private void initCostCoefficient()
    {
        // Each entry holds four '|'-separated coefficients for returnStrengthenCost. The key is
        // the equipment slot index, so only slots 0 to 7 have a cost; any other slot gets null,
        // and ToString throws.
        costHash.Add(0, "1300|20|-150|-1000");
        costHash.Add(1, "1300|15|-150|-1000");
        costHash.Add(2, "1200|20|-150|-1000");
        costHash.Add(3, "1200|15|-150|-1000");
        costHash.Add(4, "1300|20|-150|-1000");
        costHash.Add(5, "1200|15|-150|-1000");
        costHash.Add(6, "1200|15|-150|-1000");
        costHash.Add(7, "1300|20|-150|-1000");
    }

    public void OpenStrengthenWindow(int index)
    {
        Debug.Log("点击了初始化强化界面按钮");
        // The flag makes ReceiveData treat the next EQUIP_INIT reply as the opening of this
        // window.
        m_openWindow = true;
        openIndex = index;
        EquipInitRequest();
    }
    //初始化装备
    public void EquipInitRequest()
    {
        // Reuses the loaded window if it is still there. After a close it has been destroyed and
        // set to null, so it is loaded again.
        if (null == m_StrengthenWindow)
        {
            m_StrengthenWindow = LoadResources.GetResourceObject("Windows/StrengthenPanel/StrengthenPanel", MainScript.GetAnchor.transform);
        }
        m_StrengthenWindow.transform.localPosition = new Vector3(0f, 0f, 0f);
        MainScript.SetCurOpenUI(m_StrengthenWindow);
        // The request has an empty body. The equipment list arrives later through ReceiveData as
        // EQUIP_INIT, and that is when the window is filled.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.equipInit);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //初始化装备数据接收返回处理函数
    public void ReturnStrengthenWindow()
    {
        Debug.Log("返回打开强化面板");
        m_MouseWindow.SetActive(true);
        // Must come before the tab handling below, because those handlers move panels found here.
        GetAllChild();
        // openIndex 0 only ticks the strengthen tab; panels keep their loaded positions. Indexes 1
        // and 2 also run their tab handlers, which move panels and build the gem lists.
        if (openIndex == 0)
        {
            ChangeButton.transform.FindChild("StrengthenButton").GetComponent<UICheckbox>().isChecked = true;
        }
        else if (openIndex == 1)
        {
            ChangeButton.transform.FindChild("GemCounvertButton").GetComponent<UICheckbox>().isChecked = true;
            Gem_ConvertPanelBt_Event(openIndex);
        }
        else if (openIndex == 2)
        {
            ChangeButton.transform.FindChild("MosaicButton").GetComponent<UICheckbox>().isChecked = true;
            Strengthen_MosaicPanelBt_Event(openIndex);
        }
        // Places the gem buttons from whatever hole sprites show right now. Select_Equip_Event
        // calls it again after the holes are redrawn; with no equipment, this call is the only
        // one.
        SetGemOut();
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        // With no equipment, the slots keep their loaded look and nothing is selected.
        if (equipInitNode.sLen == 0)
        {
            return;
        }
        // StartCoroutine runs setEquipPanel at once up to its only yield, so slot icons are set
        // before Select_Equip_Event tests for "icon_blank".
        StartCoroutine(setEquipPanel());
        // On a first open the index is 0. If slot 0 is empty, Select_Equip_Event returns early and
        // only the checkbox below is ticked.
        Select_Equip_Event(m_nStrengthenEquipIndex);
        Equip.transform.FindChild(m_nStrengthenEquipIndex.ToString()).GetComponent<UICheckbox>().isChecked = true;
    }
    //初始化装备列表
    public IEnumerator setEquipPanel()
    {
        // Fills one slot per equipment entry. The slot is the child named by sEquipIndex, so
        // entries may come in any order.
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        if (equipInitNode.sLen == 0)
        {
            yield break;
        }
        int allCoins = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
        int i = 0;
        while (i < equipInitNode.sLen)
        {
            int eachId = equipInitNode.equipList[i].sEquipId;
            Debug.Log("装备id ：  " + eachId);
            int eachRank = equipInitNode.equipList[i].sRank;
            int eachRelv = equipInitNode.equipList[i].sRelv;
            int eachIndex = equipInitNode.equipList[i].sEquipIndex;
            Debug.Log("装备的索引  ：  " + eachIndex);
            // Refine table key made by joining decimal digits: equipment id 1001 at relv 3 gives
            // "1001" + "2" = 10012. Level 1 uses suffix 0.
            int refineId = int.Parse(eachId.ToString() + (eachRelv - 1).ToString());
            GameObject eachEquip = Equip.transform.FindChild(eachIndex.ToString()).gameObject;
            eachEquip.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.refine[refineId].m_strIcon;
            // Rank 0 shows no suffix; rank 5 shows "+5".
            string level = eachRank == 0 ? string.Empty : "+" + eachRank;
            // relv must be a ColorHash key (1 to 10). Otherwise the lookup returns null and
            // ToString throws.
            eachEquip.transform.FindChild("Label").GetComponent<UILabel>().text = ColorHash[eachRelv].ToString() + m_DataBase.refine[refineId].m_strName + level;
            eachEquip.transform.FindChild("Up").gameObject.SetActive(true);
            eachEquip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btnl_02";
            // Only filled slots get their collider turned on. Empty slots keep whatever state they
            // were loaded with.
            eachEquip.GetComponent<BoxCollider>().enabled = true;
            // The "Up" marker stays visible when the item can gain a rank or a refine level now,
            // judged by canUp and canRefine.
            bool willUp = this.canUp(eachIndex, eachRank);
            bool willRefine = this.canRefine(eachIndex, eachRelv, equipInitNode.equipList[i].sOneNum, equipInitNode.equipList[i].sTwoNum, equipInitNode.equipList[i].sOneId, equipInitNode.equipList[i].sTwoId);
            if (!willUp && !willRefine)
            {
                eachEquip.transform.FindChild("Up").gameObject.SetActive(false);
            }
            else
            {
                eachEquip.transform.FindChild("Up").gameObject.SetActive(true);
            }
            i++;
        }
        // All the work above finishes before this single yield.
        yield return null;
    }

    private string[] Formula(int index, int relv, int rank)
    {
        // Takes the equipment id of the last entry whose slot matches, or 0 if none matches. The
        // relv and rank parameters do not affect the result.
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        string[] result = new string[6];
        int id = 0;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (index == equipInitNode.equipList[i].sEquipIndex)
            {
                id = equipInitNode.equipList[i].sEquipId;
            }
        }
        Debug.Log("通过id取得公式的参数   id为   ： " + id);
        string attributeText = m_DataBase.equipAttr[id].m_strAttribute;
        // The three replaces flatten the grouped attribute text. "[{9，100，50}，{10，80，40}]" becomes
        // "9，100，50，10，80，40".
        attributeText = attributeText.Replace("[{", string.Empty);
        attributeText = attributeText.Replace("}]", string.Empty);
        attributeText = attributeText.Replace("}，{", "，");
        Debug.Log("attribute 分解之后为：   " + attributeText);
        // Split on the full-width comma. Callers read fields 0 to 5, so the data must hold exactly
        // two groups of three: code, base value and factor.
        result = attributeText.Split(new char[]
        {
            '，'
        });
        return result;
    }

    public int ReturenAttribute(int attrindex, int baseValue, int otherValue, int relv, int rank)
    {
        float attributeValue = 0f;
        Debug.Log("通过4个参数返回时 ， rank ： " + rank);
        // Tables are indexed by rank, refine level and attribute code. An id with no table entry
        // makes these lookups fail.
        float rankCoefficient = (float)m_DataBase.equipCoeff[rank].m_nCoefficient;
        float refineCoefficient = (float)m_DataBase.equipRecoeff[relv].m_nRecoefficient;
        float attributeAdd = (float)m_DataBase.equipAdd[attrindex].m_nAdd;
        float otherFactor = (float)otherValue;
        // Base plus the product of the four factors over 1000, truncated toward zero. Base 100,
        // coefficients 2 and 3, add 5, factor 50 gives 100 + 1500 / 1000 = 101.5, so 101 is
        // returned.
        attributeValue = (float)baseValue + rankCoefficient * refineCoefficient * attributeAdd * otherFactor / 1000f;
        return (int)attributeValue;
    }

    private int returnStrengthenCost(int index, int rank)
    {
        // Bumped so the price is for reaching the next rank: with current rank r, the formula uses
        // n = r + 1.
        rank++;
        int result;
        string[] coefficients = costHash[index].ToString().Split(new char[]
        {
            '|'
        });
        result = (int)(float.Parse(coefficients[0]) * float.Parse(coefficients[1]) + float.Parse(coefficients[2]) * float.Parse(coefficients[1]) * (float)(rank - 1) * (float)(rank - 1) * (float)(rank - 1));
        // Price = c0·1.1^(n−1) + c1·n² + c2·n + c3. Slot 0 ("1300|20|-150|-1000") at rank 0 gives
        // n = 1: 1300 + 20 − 150 − 1000 = 170. At rank 9 (n = 10) it is about 3065.3 + 2000 − 1500
        // − 1000 = 2565.
        result = (int)( float.Parse(coefficients[0]) * Math.Pow(1.1d, rank - 1) + float.Parse(coefficients[1]) * Math.Pow((double)rank, 2)+float.Parse(coefficients[2]) * rank + float.Parse(coefficients[3]));
        return result;
    }

    public void Strengthen_CloseBt_Event(int index)
    {
        // So the next open starts on slot 0.
        m_nStrengthenEquipIndex = 0;//选中装备索引初始化为 0 
        // Destroy takes effect at frame end. After that, the cached panel fields read as null
        // until GetAllChild runs on the next open.
        UnityEngine.Object.Destroy(m_StrengthenWindow);
        m_StrengthenWindow = null;
        // Frees assets that only the destroyed window used.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        m_MouseWindow.SetActive(false);
        // Clears the static gem-tab flag, because no gem tab is open any more.
        m_GemState = false;
        //播放界面关闭音效
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1f);
    }
    //切换至宝石镶嵌面板
    public void Strengthen_MosaicPanelBt_Event(int index)
    {
        // Builds the inlay gem slots on the first visit only. SetGemList below does nothing on a
        // parent with no children.
        LoadGemItem(EquipPanel.transform.FindChild("Inlay/GemMove"));//继续加载宝石位置
        ChangeButton.transform.FindChild("MosaicButton").GetComponent<UICheckbox>().isChecked = true;
        // Tabs are switched by moving panels 2000 units out of view instead of turning them off,
        // so their children keep their state.
        EquipPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        GemPanel.transform.localPosition = new Vector3(-2000f, 0f, 0f);
        Inlay.transform.localPosition = new Vector3(0f, 0f, 0f);
        Strengthen.transform.localPosition = new Vector3(0f, 2000f, 0f);
        // Gem clicks on this tab go to InlayGem_Event.
        m_nCurrentPanel = 2;
        GameObject gemMove = Inlay.transform.FindChild("GemMove").gameObject;
        gemMove.GetComponent<UIDraggablePanel>().ResetPosition();
        SetGemList(90, gemMove);
        m_GemState = false;
    }

    public void Strengthen_StrengthenPanelBt_Event(int index)
    {
        ChangeButton.transform.FindChild("StrengthenButton").GetComponent<UICheckbox>().isChecked = true;
        EquipPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        GemPanel.transform.localPosition = new Vector3(-2000f, 0f, 0f);
        Inlay.transform.localPosition = new Vector3(0f, 2000f, 0f);
        Strengthen.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_nCurrentPanel = 1;
        m_GemState = false;
    }

    public void Gem_ConvertPanelBt_Event(int index)
    {
        // Builds the shared gem list slots on the first visit; conversion and combining both use
        // them.
        LoadGemItem(GemPanel.transform.FindChild("GemMove"));
        ChangeButton.transform.FindChild("GemCounvertButton").GetComponent<UICheckbox>().isChecked = true;
        EquipPanel.transform.localPosition = new Vector3(-2000f, 0f, 0f);
        GemPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        GemPanel.transform.FindChild("GemMove").GetComponent<UIDraggablePanel>().ResetPosition();
        GemTrans.transform.localPosition = new Vector3(0f, 0f, 0f);
        GemCompose.transform.localPosition = new Vector3(0f, 2000f, 0f);
        // Clears any chosen gem. m_nCurrentGemId and the counters are shared with the combine tab
        // and would otherwise carry over.
        GemTransInitialize();
        m_nCurrentPanel = 3;
        // Gem clicks now go to Gem_Trans_Set.
        m_GemState = true;
        SetGemList(90, GemMove);
    }

    private void GemTransInitialize()
    {
        GemTrans.transform.FindChild("CurrentTransGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
        GemTrans.transform.FindChild("CurrentTransGem/Name").GetComponent<UILabel>().text = string.Empty;
        GemTrans.transform.FindChild("CurrentTransGem/Attribute").GetComponent<UILabel>().text = string.Empty;
        GemTrans.transform.FindChild("FinishConvertGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
        GemTrans.transform.FindChild("FinishConvertGem/Name").GetComponent<UILabel>().text = string.Empty;
        GemTrans.transform.FindChild("FinishConvertGem/Attribute").GetComponent<UILabel>().text = string.Empty;
        GemTrans.transform.FindChild("cost").GetComponent<UILabel>().text = string.Empty;
        // Resets the selection state shared with the combine tab.
        m_nCurrentGemId = 0;
        m_nGemCount = 0;
        m_nGemComposeCount = 0;
    }

    public void Gem_MixPanelBt_Event(int index)
    {
        LoadGemItem(GemPanel.transform.FindChild("GemMove"));
        ChangeButton.transform.FindChild("GemMixButton").GetComponent<UICheckbox>().isChecked = true;
        EquipPanel.transform.localPosition = new Vector3(-2000f, 0f, 0f);
        GemPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        GemPanel.transform.FindChild("GemMove").GetComponent<UIDraggablePanel>().ResetPosition();
        GemTrans.transform.localPosition = new Vector3(0f, 2000f, 0f);
        GemCompose.transform.localPosition = new Vector3(0f, 0f, 0f);
        // Clears the frames and the selected gem left from a previous visit or a previous combine.
        GemPanelComposeFrameInitialize();
        // Gem clicks now go to Gem_Compose_Set.
        m_nCurrentPanel = 4;
        m_GemState = true;
        SetGemList(90, GemMove);
    }

    private void GemPanelComposeFrameInitialize()
    {
        // The combine area always has five frame slots, "Item0" to "Item4".
        for (int i = 0; i < 5; i++)
        {
            GemCompose.transform.FindChild("ComproseFrame/Item" + i + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
        }
        GemCompose.transform.FindChild("Probability/Add1Probability").GetComponent<UILabel>().text = string.Empty;
        GemCompose.transform.FindChild("Probability/Add2Probability").GetComponent<UILabel>().text = string.Empty;
        GemCompose.transform.FindChild("GemComposeLabel/GemComposeCountValue").GetComponent<UILabel>().text = string.Empty;
        GemCompose.transform.FindChild("CurrentGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
        GemCompose.transform.FindChild("CurrentGem/name").GetComponent<UILabel>().text = string.Empty;
        GemCompose.transform.FindChild("CurrentGem/des").GetComponent<UILabel>().text = string.Empty;
        m_nCurrentGemId = 0;
        m_nGemCount = 0;
        m_nGemComposeCount = 0;
    }

    private void SetAllButtonState(bool state)
    {
        // Network replies and coroutine endings can arrive after the window is closed, so nothing
        // runs without a window.
        if (m_StrengthenWindow != null)
        {
            BoxCollider[] foundEquipColliders = Equip.GetComponentsInChildren<BoxCollider>();
            BoxCollider[] equipColliders = foundEquipColliders;
            for (int i = 0; i < equipColliders.Length; i++)
            {
                BoxCollider equipCollider = equipColliders[i];
                // Empty slots are skipped, so turning colliders back on never makes an empty slot
                // clickable.
                if (equipCollider.gameObject.transform.FindChild("Icon").GetComponent<UISprite>().spriteName == "icon_blank")
                {
                    continue;
                }
                equipCollider.enabled = state;
            }
            BoxCollider[] foundTabColliders = ChangeButton.GetComponentsInChildren<BoxCollider>();
            BoxCollider[] tabColliders = foundTabColliders;
            for (int j = 0; j < tabColliders.Length; j++)
            {
                BoxCollider tabCollider = tabColliders[j];
                // The close button stays usable while a request is pending.
                if (tabCollider.gameObject.transform.name == "CloseButton")
                {
                    continue;
                }
                tabCollider.enabled = state;
            }
        }
    }

    private void SetAllGemState(bool state)
    {
        // Turns every gem-related collider on or off: the shared gem list, the inlay gem list, the
        // holes and the combine buttons. Unlike SetAllButtonState it has no window check, so the
        // panel fields must be live.
        BoxCollider[] foundGemListColliders = GemMove.GetComponentsInChildren<BoxCollider>();
        BoxCollider[] gemListColliders = foundGemListColliders;
        for (int i = 0; i < gemListColliders.Length; i++)
        {
            BoxCollider gemListCollider = gemListColliders[i];
            gemListCollider.enabled = state;
        }
        BoxCollider[] foundInlayGemColliders = Inlay.transform.FindChild("GemMove").GetComponentsInChildren<BoxCollider>();
        BoxCollider[] inlayGemColliders = foundInlayGemColliders;
        for (int j = 0; j < inlayGemColliders.Length; j++)
        {
            BoxCollider inlayGemCollider = inlayGemColliders[j];
            inlayGemCollider.enabled = state;
        }
        BoxCollider[] foundHoleColliders = Inlay.transform.FindChild("InlayEquip/Hole").GetComponentsInChildren<BoxCollider>();
        BoxCollider[] holeColliders = foundHoleColliders;
        for (int k = 0; k < holeColliders.Length; k++)
        {
            BoxCollider holeCollider = holeColliders[k];
            holeCollider.enabled = state;
        }
        BoxCollider[] foundComposeButtonColliders = GemCompose.transform.FindChild("Button").GetComponentsInChildren<BoxCollider>();
        BoxCollider[] composeButtonColliders = foundComposeButtonColliders;
        for (int l = 0; l < composeButtonColliders.Length; l++)
        {
            BoxCollider composeButtonCollider = composeButtonColliders[l];
            composeButtonCollider.enabled = state;
        }
    }

    public void Select_Equip_Event(int index)
    {
        // A blank icon means the slot holds no equipment, so the selection does not change.
        if (Equip.transform.FindChild(index.ToString() + "/Icon").GetComponent<UISprite>().spriteName == "icon_blank")
        {
            Debug.Log("无此装备！");
            return;
        }
        Equip.transform.FindChild(index.ToString()).GetComponent<UICheckbox>().isChecked = true;
        m_nStrengthenEquipIndex = index;
        // The coroutine runs to its only yield at once, so the strengthen view is filled before
        // the inlay view is.
        StartCoroutine(SetStrengthenPanel(m_nStrengthenEquipIndex));
        SetInlayPanel(m_nStrengthenEquipIndex);
        // Runs after SetInlayPanel so it reads the holes just drawn for this item.
        SetGemOut();
    }

    private void SetGemOut()
    {
        // Chooses the first hole that holds a gem. SetInlayPanel sets hole sprites to "icon_blank"
        // for an open empty hole, "icon_lock" for a hole that can be punched and "icon_freeze" for
        // one the player's level has not reached.
        bool foundGem = false;
        for (int i = 0; i < 4; i++)
        {
            UISprite holeSprite = Inlay.transform.FindChild("InlayEquip/Hole/" + i).GetComponentInChildren<UISprite>();
            if (holeSprite.spriteName != "icon_blank" && holeSprite.spriteName != "icon_lock" && holeSprite.spriteName != "icon_freeze")
            {
                // Moves the dig and swap buttons next to this hole and records it as the hole to
                // act on.
                Strengthen_InlayGemChange_Event(i);
                m_nEquipGemChange = i;
                foundGem = true;
                break;
            }
        }
        if (!foundGem)
        {
            Debug.Log("不包含宝石");
            // With no gem anywhere, both buttons move 2000 units out of view.
            Inlay.transform.FindChild("InlayEquip/Hole/GemOut").localPosition = new Vector3(0f, 2000f, 0f);
            Inlay.transform.FindChild("InlayEquip/Hole/GemChange").localPosition = new Vector3(0f, 2000f, 0f);
            m_nEquipGemChange = 0;
        }
    }
    //初始化强化界面中央部分
    public IEnumerator SetStrengthenPanel(int index)
    {
        Debug.Log("开始初始化主面板信息");
        Debug.Log("当前选择的装备index为   ： " + index);
        // Uses the last entry whose slot matches index. If none matches, id and relv stay 0 and
        // the lookups below use those values.
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int id = 0;
        int rank = 0;
        int relv = 0;
        int oneId = 0;
        int twoId = 0;
        int oneNum = 0;
        int twoNum = 0;
        int Ingot = 0;
        int Stone = 0;
        int i = 0;
        while (i < equipInitNode.sLen)
        {
            if (index == equipInitNode.equipList[i].sEquipIndex)
            {
                id = equipInitNode.equipList[i].sEquipId;
                rank = equipInitNode.equipList[i].sRank;
                relv = equipInitNode.equipList[i].sRelv;
                oneId = equipInitNode.equipList[i].sOneId;
                twoId = equipInitNode.equipList[i].sTwoId;
                oneNum = equipInitNode.equipList[i].sOneNum;
                twoNum = equipInitNode.equipList[i].sTwoNum;
            }
            i++;
        }
        // strengthenId is the current refine-level entry and refineId the next one. For id 1001 at
        // relv 3 they are 10012 and 10013.
        int strengthenId = int.Parse(id.ToString() + (relv - 1).ToString());
        Debug.Log("当前强化装备的id  ：  " + strengthenId);
        int refineId = int.Parse(id.ToString() + relv.ToString());
        Debug.Log("当前精练装备的id  ：  " + refineId);
        string[] result = this.Formula(index, relv, rank);
        GameObject CurrentStrengthenEquip = Strengthen.transform.FindChild("Strengthen/CurrentStrengthenEquip").gameObject;
        GameObject CurrentRefineEquip = Strengthen.transform.FindChild("Refine/CurrentRefineEquip").gameObject;
        GameObject StrBg = Strengthen.transform.FindChild("Strengthen/Bg").gameObject;
        CurrentStrengthenEquip.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.refine[strengthenId].m_strIcon;
        string level = (rank == 0) ? string.Empty : " [ffe600]+" + rank;
        CurrentStrengthenEquip.transform.FindChild("NameStrengthenGrade").GetComponent<UILabel>().text = ColorHash[relv].ToString() + m_DataBase.refine[strengthenId].m_strName + level;
        // The use level shown is 1 at relv 1 and otherwise (relv − 1) × 10; relv 3 shows 20.
        CurrentStrengthenEquip.transform.FindChild("UseGradeValue").GetComponent<UILabel>().text = ((relv == 1) ? "[ffffff]使用等级: [ffe600]1" : ("[ffffff]使用等级: [ffe600]" + ((relv - 1) * 10).ToString()));
        // The first attribute uses Formula fields 0 to 2 and the second uses fields 3 to 5.
        CurrentStrengthenEquip.transform.FindChild("Attribute/att1").GetComponent<UILabel>().text = "[ffffff]" + AttributeHash[int.Parse(result[0])] + " [ffe600]+" + this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv, rank);
        CurrentStrengthenEquip.transform.FindChild("Attribute/att2").GetComponent<UILabel>().text = "[ffffff]" + AttributeHash[int.Parse(result[3])] + " [ffe600]+" + this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv, rank);
        // The gain shown is value(rank + 1) − value(rank), and it appears only while rank is below
        // the player's level.
        if (rank < roleInfoNode.sLevel)
        {
            CurrentStrengthenEquip.transform.FindChild("Attribute/att1up").GetComponent<UILabel>().text = (this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv, rank + 1) - this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv, rank)).ToString();
            CurrentStrengthenEquip.transform.FindChild("Attribute/att2up").GetComponent<UILabel>().text = (this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv, rank + 1) - this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv, rank)).ToString();
            StrBg.transform.FindChild("Up_1").gameObject.SetActive(true);
            StrBg.transform.FindChild("Up_2").gameObject.SetActive(true);
        }
        else
        {
            CurrentStrengthenEquip.transform.FindChild("Attribute/att1up").GetComponent<UILabel>().text = string.Empty;
            CurrentStrengthenEquip.transform.FindChild("Attribute/att2up").GetComponent<UILabel>().text = string.Empty;
            StrBg.transform.FindChild("Up_1").gameObject.SetActive(false);
            StrBg.transform.FindChild("Up_2").gameObject.SetActive(false);
        }
        int allCoins = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
        int costCoins = this.returnStrengthenCost(index, rank);
        string finalcost = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(costCoins);
        // Red when the price is more than the coins held, yellow otherwise. RegularizationValue
        // formats the number.
        Strengthen.transform.FindChild("Strengthen/StrengthenPriceValue").GetComponent<UILabel>().text = ((costCoins > allCoins) ? "[ff0000]" : "[ffe600]") + finalcost;
        // Relv 10 is the last level with a refine preview: below it the refine section shows, at
        // 10 the prompt takes its place.
        if (relv < 10)
        {
            Strengthen.transform.FindChild("Prompt").gameObject.transform.localPosition = new Vector3(0f, 2000f, 0f);
            Strengthen.transform.FindChild("Refine").gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

            CurrentRefineEquip.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.refine[refineId].m_strIcon;
            CurrentRefineEquip.transform.FindChild("Clone").GetComponent<UISprite>().spriteName = m_DataBase.refine[refineId].m_strIcon;
            // Named and colored as the next refine level but with the current rank suffix, since
            // refining keeps the rank.
            CurrentRefineEquip.transform.FindChild("NameStrengthenGrade").GetComponent<UILabel>().text = ColorHash[relv + 1].ToString() + m_DataBase.refine[refineId].m_strName + level;
            // The next level needs player level relv × 10, so relv 3 needs 30. The number turns
            // red while the player is below it.
            CurrentRefineEquip.transform.FindChild("UseGradeValue").GetComponent<UILabel>().text = ((roleInfoNode.sLevel >= relv * 10) ? ("[ffffff]使用等级: [ffe600]" + (relv * 10).ToString()) : ("[ffffff]使用等级: [ff0000]" + (relv * 10).ToString()));
            // Preview values are computed at relv + 1 with the same rank, and the gain is the
            // difference from the current level.
            CurrentRefineEquip.transform.FindChild("Attribute/att1").GetComponent<UILabel>().text = "[ffffff]" + AttributeHash[int.Parse(result[0])] + " [ffe600]+" + this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv + 1, rank);
            CurrentRefineEquip.transform.FindChild("Attribute/att2").GetComponent<UILabel>().text = "[ffffff]" + AttributeHash[int.Parse(result[3])] + " [ffe600]+" + this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv + 1, rank);
            CurrentRefineEquip.transform.FindChild("Attribute/att1up").GetComponent<UILabel>().text = (this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv + 1, rank) - this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv, rank)).ToString();
            CurrentRefineEquip.transform.FindChild("Attribute/att2up").GetComponent<UILabel>().text = (this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv + 1, rank) - this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv, rank)).ToString();
            // Material counts are read only inside this branch. At relv 10 both stay 0.
            Ingot = bagInfoNode.GetItemNumByTid(oneId);
            Stone = bagInfoNode.GetItemNumByTid(twoId);
            // Shown as "have/need", yellow when enough and red when short.
            string IngotDemand = (Ingot >= oneNum) ? ("[ffe600]" + Ingot + "/" + oneNum) : ("[ff0000]" + Ingot + "/" + oneNum);
            string StoneDemand = (Stone >= twoNum) ? ("[ffe600]" + Stone + "/" + twoNum) : ("[ff0000]" + Stone + "/" + twoNum);
            Strengthen.transform.FindChild("Refine/LabelVale/IngotDemand").GetComponent<UILabel>().text = IngotDemand;
            Strengthen.transform.FindChild("Refine/LabelVale/StoneDemand").GetComponent<UILabel>().text = StoneDemand;
        }
        else
        {
            Strengthen.transform.FindChild("Prompt").gameObject.transform.localPosition = new Vector3(-75f, -108f, 0f);
            Strengthen.transform.FindChild("Refine").gameObject.transform.localPosition = new Vector3(0f, 2000f, 0f);
        }
        ChangeButton.transform.FindChild("Bg/SilverCount").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(allCoins);
        // Strengthen button state, based on rank, player level, price and coins.
        this.SetStrengthenBtn(rank, roleInfoNode.sLevel, costCoins, allCoins);
        // The refine button follows the same rule as canRefine: level reached and both materials
        // held in the needed amounts.
        if (relv * 10 <= roleInfoNode.sLevel && twoNum <= Stone && oneNum <= Ingot)
        {
            Strengthen.transform.FindChild("Refine/RefineButton").GetComponent<BoxCollider>().enabled = true;
            Strengthen.transform.FindChild("Refine/RefineButton/Background").GetComponent<UISprite>().spriteName = "btn_01";
        }
        else
        {
            Strengthen.transform.FindChild("Refine/RefineButton").GetComponent<BoxCollider>().enabled = false;
            Strengthen.transform.FindChild("Refine/RefineButton/Background").GetComponent<UISprite>().spriteName = "btn_02";
        }
        // All panel updates are done before this yield, so callers that yield on this coroutine
        // wait for exactly one step.
        yield return null;
    }

    private bool canUp(int index, int rank)
    {
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        bool result = false;
        int allCoins = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
        int costCoins = this.returnStrengthenCost(index, rank);
        // Both tests are strict. Rank 20 at player level 20 fails, and a price of 170 with exactly
        // 170 coins also fails.
        if (rank < roleInfoNode.sLevel && costCoins < allCoins)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    private bool canRefine(int index, int relv, int oneNum, int twoNum, int oneId, int twoId)
    {
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        bool result = false;
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        int oneOwned = 0;
        int twoOwned = 0;
        // Adds up every bag stack with the matching template id, because one material can fill
        // several stacks.
        for (int i = 0; i < bagInfoNode.sItemNum; i++)
        {
            if (bagInfoNode.itemArr[i].nTemplateID == oneId)
            {
                oneOwned += (int)bagInfoNode.itemArr[i].sNum;
            }
            if (bagInfoNode.itemArr[i].nTemplateID == twoId)
            {
                twoOwned += (int)bagInfoNode.itemArr[i].sNum;
            }
        }
        // Needs player level ≥ relv × 10 and enough of both materials. For example, relv 2 needs
        // level 20.
        if (relv * 10 <= roleInfoNode.sLevel && twoNum <= twoOwned && oneNum <= oneOwned)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    public string[] caculateEquipAttribute(int index)
    {
        // Only elements 0 and 1 are filled; element 2 stays null. The values come from the last
        // cached entry whose slot matches.
        string[] attributes = new string[3];
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        int rank = 0;
        int relv = 0;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (index == equipInitNode.equipList[i].sEquipIndex && equipInitNode.equipList[i].sEquipIndex == index)
            {
                rank = equipInitNode.equipList[i].sRank;
                relv = equipInitNode.equipList[i].sRelv;
            }
        }
        string[] formulaFields = this.Formula(index, relv, rank);
        string att1Value = " +" + this.ReturenAttribute(int.Parse(formulaFields[0]), int.Parse(formulaFields[1]), int.Parse(formulaFields[2]), relv, rank).ToString();
        string att2Value = " +" + this.ReturenAttribute(int.Parse(formulaFields[3]), int.Parse(formulaFields[4]), int.Parse(formulaFields[5]), relv, rank).ToString();
        // "[-]" ends the previous NGUI color so the name takes the surrounding color. The value is
        // wrapped in yellow by GameColor.GetColorStr.
        attributes[0] = "[-]" + this.AttributeHash[int.Parse(formulaFields[0])] + GameColor.GetColorStr(att1Value, GameColor.YELLOW);
        attributes[1] = "[-]" + this.AttributeHash[int.Parse(formulaFields[3])] + GameColor.GetColorStr(att2Value, GameColor.YELLOW);
        return attributes;
    }

    public string[] caculateOtherEquipAttribute(EquipInfoNode otherEquip)
    {
        // For a null argument, an array of three nulls is returned.
        string[] attributes = new string[3];
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        int rank = 0;
        int relv = 0;
        if (otherEquip != null)
        {
            rank = otherEquip.sRank;
            relv = otherEquip.sRelv;
            // Parses attributes from the given node's own id, so the equipment need not be in the
            // cached list.
            string[] formulaFields = this.FormulaOther(otherEquip, relv, rank);
            string att1Value = " +" + this.ReturenAttribute(int.Parse(formulaFields[0]), int.Parse(formulaFields[1]), int.Parse(formulaFields[2]), relv, rank).ToString();
            string att2Value = " +" + this.ReturenAttribute(int.Parse(formulaFields[3]), int.Parse(formulaFields[4]), int.Parse(formulaFields[5]), relv, rank).ToString();
            attributes[0] = "[-]" + this.AttributeHash[int.Parse(formulaFields[0])] + GameColor.GetColorStr(att1Value, GameColor.YELLOW);
            attributes[1] = "[-]" + this.AttributeHash[int.Parse(formulaFields[3])] + GameColor.GetColorStr(att2Value, GameColor.YELLOW);
        }
        return attributes;
    }

    private string[] FormulaOther(EquipInfoNode otherEquip, int relv, int rank)
    {
        // The same flattening and full-width-comma split as Formula, but keyed directly by the
        // node's equipment id.
        string[] result = new string[6];
        int sEquipId = otherEquip.sEquipId;
        string attributeText = m_DataBase.equipAttr[sEquipId].m_strAttribute;
        attributeText = attributeText.Replace("[{", string.Empty);
        attributeText = attributeText.Replace("}]", string.Empty);
        attributeText = attributeText.Replace("}，{", "，");
        Debug.Log("attribute 分解之后为：   " + attributeText);
        result = attributeText.Split(new char[]
        {
            '，'
        });
        return result;
    }

    public void SetInlayPanel(int index)
    {
        // Reads the slot's hole count and its four gem ids from the last matching cached entry.
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        int sLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
        int id = 0;
        int rank = 0;
        int relv = 0;
        int holeCount = 0;
        int gemOneId = 0;
        int gemTwoId = 0;
        int gemThreeId = 0;
        int gemFourId = 0;
        int j = 0;
        while (j < equipInitNode.sLen)
        {
            if (index == equipInitNode.equipList[j].sEquipIndex && equipInitNode.equipList[j].sEquipIndex == index)
            {
                id = equipInitNode.equipList[j].sEquipId;
                rank = equipInitNode.equipList[j].sRank;
                relv = equipInitNode.equipList[j].sRelv;
                holeCount = equipInitNode.equipList[j].sGemNum;
                gemOneId = equipInitNode.equipList[j].sGemOneId;
                gemTwoId = equipInitNode.equipList[j].sGemTwoId;
                gemThreeId = equipInitNode.equipList[j].sGemThreeId;
                gemFourId = equipInitNode.equipList[j].sGemFourId;
            }
            j++;
        }
        // The current refine-level entry, keyed the same way as in setEquipPanel.
        int refineId = int.Parse(id.ToString() + (relv - 1).ToString());
        string[] result = this.Formula(index, relv, rank);
        ArrayList gemIds = new ArrayList();
        gemIds.Add(gemOneId);
        gemIds.Add(gemTwoId);
        gemIds.Add(gemThreeId);
        gemIds.Add(gemFourId);
        GameObject currentInlayEquip = Inlay.transform.FindChild("InlayEquip/CurrentInlayEquip").gameObject;
        currentInlayEquip.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.refine[refineId].m_strIcon;
        // Same name, rank suffix and use-level rules as the strengthen view, so both views match.
        string level = (rank == 0) ? string.Empty : " [ffe600]+" + rank;
        currentInlayEquip.transform.FindChild("NameStrengthenGrade").GetComponent<UILabel>().text = ColorHash[relv].ToString() + m_DataBase.refine[refineId].m_strName + level;
        currentInlayEquip.transform.FindChild("UseGradeValue").GetComponent<UILabel>().text = ((relv == 1) ? "[ffffff]使用等级: [ffe600]1" : ("[ffffff]使用等级: [ffe600]" + ((relv - 1) * 10).ToString()));
        currentInlayEquip.transform.FindChild("Attribute/att1").GetComponent<UILabel>().text = "[ffffff]" + AttributeHash[int.Parse(result[0])] + " [ffe600]+" + this.ReturenAttribute(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), relv, rank);
        currentInlayEquip.transform.FindChild("Attribute/att2").GetComponent<UILabel>().text = "[ffffff]" + AttributeHash[int.Parse(result[3])] + " [ffe600]+" + this.ReturenAttribute(int.Parse(result[3]), int.Parse(result[4]), int.Parse(result[5]), relv, rank);
        GameObject holes = Inlay.transform.FindChild("InlayEquip/Hole").gameObject;
        Debug.Log("这件装备的开孔数量为：  " + holeCount);
        // Hole states for player level 25 with one open hole: hole 0 is open; hole 1 (needs 20) is
        // "icon_lock"; holes 2 and 3 (need 30 and 40) are "icon_freeze".
        for (int i = 0; i < 4; i++)
        {
            if (holeCount != 0 && i < holeCount)
            {
                // A gem id of 0 marks an open but empty hole, which shows as blank and can take a
                // gem.
                if ((int)gemIds[i] != 0)
                {
                    Debug.Log(string.Concat(new object[]
                    {
                        "第 ",
                        i,
                        " 个空的宝石id为   ：  ",
                        (int)gemIds[i]
                    }));
                    holes.transform.FindChild(i + "/icon").GetComponent<UISprite>().spriteName = m_DataBase.item[(int)gemIds[i]].m_strIcon;
                    holes.transform.FindChild(i + "/Attribute").GetComponent<UILabel>().text = m_DataBase.item[(int)gemIds[i]].m_strTips1;
                }
                else
                {
                    holes.transform.FindChild(i + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
                    holes.transform.FindChild(i + "/Attribute").GetComponent<UILabel>().text = "可镶嵌";
                }
            }
            else if (sLevel < (i + 1) * 10)
            {
                holes.transform.FindChild(i + "/icon").GetComponent<UISprite>().spriteName = "icon_freeze";
                holes.transform.FindChild(i + "/Attribute").GetComponent<UILabel>().text = (i + 1) * 10 + "级开放";
            }
            else
            {
                // "icon_lock" marks a hole that can be punched now.
                // Strengthen_InlayGemChange_Event and Strengthen_GemOpen_Event look for this exact
                // sprite.
                holes.transform.FindChild(i + "/icon").GetComponent<UISprite>().spriteName = "icon_lock";
                holes.transform.FindChild(i + "/Attribute").GetComponent<UILabel>().text = "单击打孔";
            }
        }
        GameObject inlayGemMove = Inlay.transform.FindChild("GemMove").gameObject;
        // Refreshes the inlay gem list, since bag contents may have changed.
        SetGemList(90, inlayGemMove);
    }

    public void SetGemList(int length, GameObject gemMove)
    {

        // A list whose slots have not been built is left alone. The tab handlers call LoadGemItem
        // first.
        if (gemMove.transform.childCount <= 0)
        {
            return;
        }
        // All slots are blanked first, so slots past the new number of gem types end up empty.
        this.ClearGemList(length, gemMove);
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        List<ItemInfoNode> gemList = bagInfoNode.GetGemList();
        gemList.Sort(new ItemInfoNode());
        int slotLimit = 0;
        // A new table on every call. Gem_Compose_Set and the add and minus handlers read counts
        // from it, so they need a list built after the last bag change.
        this.gemHash = new Hashtable();
        for (int i = 0; i < gemList.Count; i++)
        {
            if (!this.gemHash.ContainsKey(gemList[i].nTemplateID))
            {
                this.gemHash.Add(gemList[i].nTemplateID, gemList[i].sNum);
            }
            else
            {
                // Counts are kept as short, so a total above 32767 wraps.
                this.gemHash[gemList[i].nTemplateID] = (short)((short)this.gemHash[gemList[i].nTemplateID] + gemList[i].sNum);
            }
        }
        ArrayList gemIds = new ArrayList(this.gemHash.Keys);
        gemIds.Sort();
        // At most min(length, distinct gem types) slots are filled. With 90 slots and 12 types,
        // the limit is 12.
        if (length <= this.gemHash.Count)
        {
            slotLimit = length;
        }
        else
        {
            slotLimit = this.gemHash.Count;
        }
        Debug.Log("初始化宝石列表    列表长度为   ： " + slotLimit);
        int typeIndex = 0;
        int emptyTypes = 0;
        foreach (int key in gemIds)
        {
            // Types whose total is zero take no slot. emptyTypes counts them so later gems shift left
            // and stay contiguous.
            if ((short)this.gemHash[key] == 0)
            {
                emptyTypes++;
            }
            else
            {
                // typeIndex counts zero-total types as well. Returning here also skips the coin
                // label update below.
                if (typeIndex > slotLimit - 1)
                {
                    return;
                }
                // With ids 3001 (2 gems), 3002 (0) and 3003 (5), 3001 goes to Item0, 3002 is
                // skipped, and 3003 goes to Item(2 − 1) = Item1.
                gemMove.transform.FindChild("Item" + (typeIndex - emptyTypes) + "/icon").GetComponent<UISprite>().spriteName = this.m_DataBase.item[key].m_strIcon;
                gemMove.transform.FindChild("Item" + (typeIndex - emptyTypes) + "/count").GetComponent<UILabel>().text = this.gemHash[key].ToString();
                gemMove.transform.FindChild("Item" + (typeIndex - emptyTypes) + "/name").GetComponent<UILabel>().text = this.m_DataBase.item[key].m_strName;
                // The slot's index becomes the gem template id, so Gem_Click_Event receives ids
                // rather than positions.
                gemMove.transform.FindChild("Item" + (typeIndex - emptyTypes)).GetComponent<UIGameButtonMessage>().index = key;
            }
            typeIndex++;
        }
        // The coin label is refreshed here because gem actions can change the coin total.
        int allCoins = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
        ChangeButton.transform.FindChild("Bg/SilverCount").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(allCoins);

    }

    public void ClearGemList(int lenght, GameObject gemMove)
    {
        if (gemMove.transform.childCount > 0)
        {
            // Children "Item0" to "Item{lenght−1}" must exist, or FindChild returns null and the
            // access throws.
            for (int i = 0; i < lenght; i++)
            {
                gemMove.transform.FindChild("Item" + i + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
                gemMove.transform.FindChild("Item" + i + "/count").GetComponent<UILabel>().text = string.Empty;
                gemMove.transform.FindChild("Item" + i + "/name").GetComponent<UILabel>().text = string.Empty;
            }
        }

    }

    public int findId(int index)
    {
        // Last matching slot wins; 0 if no entry matches. Every request sends this value as the
        // equipment id.
        int result = 0;
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (index == equipInitNode.equipList[i].sEquipIndex)
            {
                result = equipInitNode.equipList[i].sEquipId;
            }
        }
        return result;
    }

    private GameObject LoadEffect(string effectName, string fatherObj)
    {
        // Loaded from Resources under "Effects/suyg/". On failure an error is logged and null is
        // returned, which PlayEffect ignores.
        GameObject effectPrefab = Resources.Load("Effects/suyg/" + effectName) as GameObject;
        if (null == effectPrefab)
        {
            Debug.LogError("特效加载失败: " + effectName);
            return null;
        }
        GameObject effect = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
        // GameObject.Find sees only active objects with that name, so the named anchor must be
        // active or .transform throws.
        effect.transform.parent = GameObject.Find(fatherObj).transform;
        // Local z of -20 puts the effect in front of the window's sprites.
        effect.transform.localPosition = new Vector3(0f, 0f, -20f);
        effect.transform.localScale = new Vector3(1f, 1f, 1f);
        // The root and its direct children go on the UI layer so the UI camera draws them.
        effect.layer = LayerMask.NameToLayer("UI");
        for (int i = 0; i < effect.transform.childCount; i++)
        {
            effect.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("UI");
        }
        return effect;
    }

    public void PlayEffect(GameObject effectObj)
    {
        if (effectObj != null)
        {
            // Turning the object off and on again restarts it each time, even when it is already
            // showing.
            effectObj.SetActive(false);
            effectObj.SetActive(true);
        }
    }

    public void Strengthen_StrengthenBt_Event()
    {
        // Stops a success coroutine still running from the last strengthen. It is started by name,
        // so stopping it by name works.
        StopCoroutine("Strengthen_Sucess");
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int sLevel = roleInfoNode.sLevel;
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        int rank = 0;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                rank = equipInitNode.equipList[i].sRank;
            }
        }
        Debug.LogWarning("角色等级： " + sLevel + "  强化等级 ： " + rank);
        // The request goes out only when the selected item's rank is not above the player's level.
        if (rank <= sLevel)
        {
            // Both action buttons, the slots and the tabs are turned off before sending, so no
            // second request can go out until the reply.
            Strengthen.transform.FindChild("Strengthen/StrengthenButton").GetComponent<BoxCollider>().enabled = false;
            Strengthen.transform.FindChild("Refine/RefineButton").GetComponent<BoxCollider>().enabled = false;
            SetAllButtonState(false);
            // Body: int equipment id, then short slot index.
            m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.strengthen);
            m_GameSocket.m_SendCache.WriteInt(findId(m_nStrengthenEquipIndex));//发送装备id
            Debug.Log("发送的装备id ： " + findId(m_nStrengthenEquipIndex));
            m_GameSocket.m_SendCache.WriteShort((short)m_nStrengthenEquipIndex);//发送装备索引
            Debug.Log("发送的装备index ： " + (short)m_nStrengthenEquipIndex);
            m_GameSocket.m_SendCache.EndWrite();
            m_GameSocket.Send();
            Debug.Log("数据发送成功");
        }
        else
        {
            Debug.Log("人物等级未到");
        }
    }

    public void Strengthen_Return()
    {
        EquipStrengthenNode equipStrengthenNode = m_GameSocket.m_strengthenMessage.m_equipStrengthenNode;
        short sState = equipStrengthenNode.sState;
        Debug.Log("接收数据   state : " + sState);
        // On any result other than success the buttons come back at once. On success they stay off
        // until Strengthen_Sucess ends.
        if (sState != 1)
        {
            SetAllButtonState(true);
        }
        switch (sState)
        {
            case 0:
                Debug.Log("失败");
                return;
            case 1:
                Debug.Log("成功");
                // Started by name so the button handler's StopCoroutine call can cancel it.
                StartCoroutine("Strengthen_Sucess");
                return;
            case 2:
                Debug.Log("物品不存在");
                return;
            case 3:
                Debug.Log("金币不够");
                return;
            default:
                return;
        }
    }

    public IEnumerator Strengthen_Sucess()
    {
        // Kept off for the whole animation, so neither action can be sent again partway through.
        Strengthen.transform.FindChild("Strengthen/StrengthenButton").GetComponent<BoxCollider>().enabled = false;
        Strengthen.transform.FindChild("Refine/RefineButton").GetComponent<BoxCollider>().enabled = false;
        Debug.Log("播放强化特效");
        if (null == this.m_StrengthenEffect)
        {
            this.m_StrengthenEffect = this.LoadEffect("effect_40011", "StrengthenEffect");
        }
        PlayEffect(m_StrengthenEffect);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50017", false, 1f);
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        EquipStrengthenNode equipStrengthenNode = m_GameSocket.m_strengthenMessage.m_equipStrengthenNode;
        // With a missing node, the coroutine ends here and nothing turns the slots and tabs back
        // on.
        if (equipInitNode == null || equipStrengthenNode == null)
        {
            yield break;
        }
        // Lets the effect play before the panels redraw.
        yield return new WaitForSeconds(0.3f);
        Debug.Log("强化成功刷新面板");
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                // Only the rank from the reply is copied into the cached entry; the other fields
                // keep their cached values.
                equipInitNode.equipList[i].sRank = equipStrengthenNode.sRank;
            }
        }
        // Yielding on StartCoroutine waits for each nested redraw before the next one starts.
        yield return StartCoroutine(this.SetStrengthenPanel(m_nStrengthenEquipIndex));
        yield return StartCoroutine(setEquipPanel());
        this.SetInlayPanel(m_nStrengthenEquipIndex);
        // After a further 0.5 s the slots and tabs come back. The strengthen and refine buttons
        // were already set by SetStrengthenPanel.
        yield return new WaitForSeconds(0.5f);
        this.SetAllButtonState(true);
        yield break;
    }

    public void Strengthen_RefineBt_Event()
    {
        Debug.Log("点击了精练按钮");
        // Everything is turned off before the level check below.
        Strengthen.transform.FindChild("Strengthen/StrengthenButton").GetComponent<BoxCollider>().enabled = false;
        Strengthen.transform.FindChild("Refine/RefineButton").GetComponent<BoxCollider>().enabled = false;
        this.SetAllButtonState(false);
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int sLevel = roleInfoNode.sLevel;
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        int relv = 0;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                relv = equipInitNode.equipList[i].sRelv;
            }
        }
        // Relv 3 requires player level 30 before the request is sent.
        if (relv * 10 <= sLevel)
        {
            // Same body as strengthen: int equipment id, then short slot index.
            m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.refine);
            m_GameSocket.m_SendCache.WriteInt(this.findId(m_nStrengthenEquipIndex));
            Debug.Log("精练   发送的id为  ： " + this.findId(m_nStrengthenEquipIndex));
            m_GameSocket.m_SendCache.WriteShort((short)m_nStrengthenEquipIndex);
            m_GameSocket.m_SendCache.EndWrite();
            m_GameSocket.Send();
            Debug.Log("数据发送成功");
        }
        else
        {
            Debug.Log("人物等级未到");
        }
    }

    public void Refine_Return()
    {
        EquipRefiningNode equipRefiningNode = m_GameSocket.m_strengthenMessage.m_equipRefiningNode;
        short sState = equipRefiningNode.sState;
        Debug.Log("接收数据   state : " + sState);
        // As with strengthen, only a failure re-enables at once. Success waits for the whole tween
        // chain.
        if (sState != 1)
        {
            this.SetAllButtonState(true);
        }
        switch (sState)
        {
            case 0:
                Debug.Log("失败");
                return;
            case 1:
                Debug.Log("成功");
                this.ShowRefineEffect();
                return;
            case 2:
                Debug.Log("物品不存在");
                return;
            case 3:
                Debug.Log("物品不够");
                return;
            default:
                return;
        }
    }

    public IEnumerator Refine_Sucess()
    {
        // The last step of the chain ShowRefineEffect → RefineEffectContinue → this method.
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        EquipRefiningNode equipRefiningNode = m_GameSocket.m_strengthenMessage.m_equipRefiningNode;
        if (equipInitNode == null || equipRefiningNode == null)
        {
            yield break;
        }
        GameObject refineClone = Strengthen.transform.FindChild("Refine/CurrentRefineEquip/Clone").gameObject;
        // Hides the clone and puts it back where ShowRefineEffect found it, ready for the next
        // refine.
        refineClone.SetActive(false);
        refineClone.transform.localPosition = equipRifinePso;
        Debug.Log("精练成功刷新面板");
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                // Copies the new refine level and the material counts needed for the next refine
                // into the cached entry.
                equipInitNode.equipList[i].sRelv = equipRefiningNode.sRelv;
                Debug.Log("物品1 需要的数量  ： " + equipRefiningNode.sOneNum);
                equipInitNode.equipList[i].sOneNum = equipRefiningNode.sOneNum;
                Debug.Log("物品2 需要的数量  ： " + equipRefiningNode.sTwoNum);
                equipInitNode.equipList[i].sTwoNum = equipRefiningNode.sTwoNum;
            }
        }
        yield return StartCoroutine(this.SetStrengthenPanel(m_nStrengthenEquipIndex));
        this.SetInlayPanel(m_nStrengthenEquipIndex);
        yield return StartCoroutine(setEquipPanel());
        // The slots and tabs come back only after all redraws are done.
        this.SetAllButtonState(true);
        yield break;
    }

    public void ShowRefineEffect()
    {
        Strengthen.transform.FindChild("Strengthen/StrengthenButton").GetComponent<BoxCollider>().enabled = false;
        Strengthen.transform.FindChild("Refine/RefineButton").GetComponent<BoxCollider>().enabled = false;
        if (null == this.m_RefineEffect1)
        {
            // The effect is created once; later refines reuse it.
            this.m_RefineEffect1 = this.LoadEffect("ZhuangBeiJingLian", "RefineEffect1");
            if (m_RefineEffect1 != null)
                this.m_RefineEffect1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        PlayEffect(m_RefineEffect1);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50009", false, 1f);
        GameObject refineClone = Strengthen.transform.FindChild("Refine/CurrentRefineEquip/Clone").gameObject;
        refineClone.SetActive(true);
        // Saved so Refine_Sucess can put the clone back after it has moved.
        equipRifinePso = refineClone.transform.localPosition;
        Vector3 targetPos = new Vector3(0f, -37f, 0f);
        // iTween's "position" is in world space unless told otherwise, so the local offset is
        // converted through this object's transform.
        targetPos = base.transform.TransformPoint(targetPos);
        // Grows the clone to 1.4 times its size over 0.4 s.
        iTween.ScaleBy(refineClone, iTween.Hash(new object[]
        {
            "x",
            1.4,
            "y",
            1.4,
            "time",
            0.4
        }));
        // Moves it over 0.5 s, then calls RefineEffectContinue on this object.
        iTween.MoveTo(refineClone, iTween.Hash(new object[]
        {
            "position",
            targetPos,
            "time",
            0.5,
            "onComplete",
            "RefineEffectContinue",
            "onCompleteTarget",
            base.gameObject
        }));
        // The real icon is blanked while the clone animates. SetStrengthenPanel sets it again
        // during the redraw.
        Strengthen.transform.FindChild("Refine/CurrentRefineEquip/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
    }

    private void RefineEffectContinue()
    {
        if (null == this.m_RefineEffect2)
        {
            this.m_RefineEffect2 = this.LoadEffect("effect_40020", "RefineEffect2");
        }
        PlayEffect(m_RefineEffect2);
        GameObject refineClone = Strengthen.transform.FindChild("Refine/CurrentRefineEquip/Clone").gameObject;
        Vector3 targetPos = new Vector3(-85f, 58f, 0f);
        targetPos = base.transform.TransformPoint(targetPos);
        // 0.7143 is about 1 / 1.4, so the two scalings leave the clone near its first size (1.4 ×
        // 0.7143 ≈ 1.00002). The 1 s delay lets the second effect play first.
        iTween.ScaleBy(refineClone, iTween.Hash(new object[]
        {
            "x",
            0.7143,
            "y",
            0.7143,
            "delay",
            1,
            "time",
            0.4
        }));
        // After the delay and the 0.5 s move, Refine_Sucess redraws the panels.
        iTween.MoveTo(refineClone, iTween.Hash(new object[]
        {
            "position",
            targetPos,
            "delay",
            1,
            "time",
            0.5,
            "onComplete",
            "Refine_Sucess",
            "onCompleteTarget",
            base.gameObject
        }));
    }

    public void Strengthen_InlayGemChange_Event(int index)
    {
        // The hole's first child sprite is treated as its icon.
        UISprite holeSprite = Inlay.transform.FindChild("InlayEquip/Hole/" + index).GetComponentInChildren<UISprite>();
        if (holeSprite.spriteName != "icon_blank" && holeSprite.spriteName != "icon_lock" && holeSprite.spriteName != "icon_freeze")
        {
            GameObject gemOut = Inlay.transform.FindChild("InlayEquip/Hole/GemOut").gameObject;
            // Hole rows are 74 units apart: hole 0 is at y 122 and hole 3 at 122 − 222 = −100.
            gemOut.transform.localPosition = new Vector3(323f, 122f - 74 * index, 0f);
            Inlay.transform.FindChild("InlayEquip/Hole/GemChange").localPosition = new Vector3(94f, 122f - 74 * index, 0f);
            m_nEquipGemChange = index;
        }
        else if (holeSprite.spriteName == "icon_lock")
        {
            // Clicking a lock hole goes to the punch prompt; clicks on frozen or empty holes do
            // nothing.
            Strengthen_GemOpen_Event(index);
        }
    }

    public void GemDrag_Event()
    {
        targetTag = UICamera.lastHit.collider.gameObject.tag;
        // A drop counts only on a "Mosaic"-tagged object with a blank sprite, from a drag source
        // tagged "Move".
        if (targetTag != null && targetTag != "UnTagged" && targetTag == "Mosaic" && srcTag == "Move" && UICamera.lastHit.transform.GetComponent<UISprite>().spriteName == "icon_blank")
        {
            Debug.Log("拖动宝石的index为   ： " + m_nGemListIndex);
            Debug.Log("触发镶嵌宝石事件");
            int gemId = m_nGemListId;
            Debug.Log("拖动宝石的id为  ： " + gemId);
            // Hole objects are named by their number, so the parent's name parses to the hole
            // index.
            this.GemInlay_Request(int.Parse(UICamera.lastHit.collider.gameObject.transform.parent.name), gemId);
            m_nEquipGemChange = int.Parse(UICamera.lastHit.collider.gameObject.transform.parent.name);
        }
        // The drag cursor is cleared whether or not the drop was accepted.
        UICursor.Clear();
    }

    public void InlayGem_Event(int id)
    {
        Debug.Log("当前点击的宝石的id为 ： " + id);
        Debug.Log("当前装备的index为 ： " + m_nStrengthenEquipIndex);
        GameObject holes = Inlay.transform.FindChild("InlayEquip/Hole").gameObject;
        // −1 means no hole found. Frozen and lock holes are not blank, so the first open empty
        // hole is chosen.
        int emptyHole = -1;
        for (int i = 0; i < 4; i++)
        {
            GameObject holeIcon = holes.transform.FindChild(i + "/icon").gameObject;
            if (holeIcon.GetComponent<UISprite>().spriteName == "icon_blank")
            {
                emptyHole = i;
                break;
            }
        }
        if (emptyHole != -1)
        {
            GemInlay_Request(emptyHole, id);
            // Recorded so Inlay_Sucess places its effect on this hole's row.
            m_nEquipGemChange = emptyHole;
        }
        else
        {
            Debug.Log("没有孔可以镶嵌了");
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("没有能够镶嵌的位置", new Vector3(0f, 0f, -1f));
        }
    }

    public void GemInlay_Request(int index, int id)
    {
        // Turns everything off until EquipInlay_Return or a success routine turns it back on.
        SetAllButtonState(false);
        SetAllGemState(false);
        Debug.Log("宝石镶嵌发送数据");
        // Punch (1), inlay (2) and dig (3) share this request. Body: short operation, int
        // equipment id, short slot index, short hole, int gem id.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(3, 2, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.mosaic);
        m_GameSocket.m_SendCache.WriteShort(2);
        m_GameSocket.m_SendCache.WriteInt(findId(m_nStrengthenEquipIndex));
        Debug.Log("装备的id    为    ：  " + findId(m_nStrengthenEquipIndex));
        m_GameSocket.m_SendCache.WriteShort((short)m_nStrengthenEquipIndex);
        Debug.Log("装备的index  为   ：  " + (short)m_nStrengthenEquipIndex);
        m_GameSocket.m_SendCache.WriteShort((short)index);
        Debug.Log("装备的第   ：  " + (short)index + "个孔中");
        m_GameSocket.m_SendCache.WriteInt(id);
        Debug.Log("宝石的id  为：  " + id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    public void Strengthen_GemOpen_Event(int index)
    {
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int sLevel = roleInfoNode.sLevel;
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        int holeCount = 0;
        // No equipment means no punch prompt.
        if (equipInitNode.sLen == 0)
        {
            return;
        }
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (m_nStrengthenEquipIndex == equipInitNode.equipList[i].sEquipIndex)
            {
                Debug.Log("当先选中装备的index为：  " + m_nStrengthenEquipIndex);
                Debug.Log("列表中装备的index为：  " + equipInitNode.equipList[i].sEquipIndex);
                holeCount = equipInitNode.equipList[i].sGemNum;
                Debug.Log("循环中   宝石数量为：" + holeCount);
                Debug.Log("装备的id   ： " + equipInitNode.equipList[i].sEquipId);
            }
        }
        Debug.Log("index  is  : " +index+ "   holeNum is  :  " +holeCount);
        // && binds before ||, so the novice guide skips both the sprite and level checks.
        // Otherwise hole 2 needs player level (2 + 1) × 10 = 30.
        if (UICamera.lastHit.transform.GetComponent<UISprite>().spriteName == "icon_lock" && (index + 1) * 10 <= sLevel || UIGameNoviceGuide.isInNoviceGuide)
        {
            // The punch targets hole holeCount, the next unopened one in order, whatever hole was
            // clicked. With one open hole, the punch goes to hole 1 and the prompt asks for 2
            // items.
            m_nEquipGemChange = holeCount;
            // GemPunch_Request is passed by name and runs when the player confirms.
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("打孔需要消耗 ： " + (holeCount + 1).ToString() + " 个金刚钻！", "GemPunch_Request", false);
        }
    }
    //打孔
    public void GemPunch_Request()
    {
        SetAllButtonState(false);
        SetAllGemState(false);
        Debug.Log("宝石打孔发送数据");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(3, 2, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.mosaic);
        // Operation 1 with gem id 0: only the hole number matters.
        m_GameSocket.m_SendCache.WriteShort(1);
        m_GameSocket.m_SendCache.WriteInt(findId(m_nStrengthenEquipIndex));

        m_GameSocket.m_SendCache.WriteShort((short)m_nStrengthenEquipIndex);
        m_GameSocket.m_SendCache.WriteShort((short)m_nEquipGemChange);
        m_GameSocket.m_SendCache.WriteInt(0);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    public void Strengthen_GemOut_Event()
    {
        // Acts on the hole last chosen by SetGemOut or a hole click, and only if it holds a gem.
        UISprite holeSprite = Inlay.transform.FindChild("InlayEquip/Hole/" + m_nEquipGemChange).GetComponentInChildren<UISprite>();
        if (holeSprite.spriteName != "icon_blank" && holeSprite.spriteName != "icon_lock" && holeSprite.spriteName != "icon_freeze")
        {
            EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
            int gemId = 0;
            Debug.Log("装备信息节点   长度为   ：  " + equipInitNode.sLen);
            for (int i = 0; i < equipInitNode.sLen; i++)
            {
                if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
                {
                    // Hole numbers 0 to 3 map to the entry's four gem fields.
                    switch (m_nEquipGemChange)
                    {
                        case 0:
                            gemId = equipInitNode.equipList[i].sGemOneId;
                            break;
                        case 1:
                            gemId = equipInitNode.equipList[i].sGemTwoId;
                            break;
                        case 2:
                            gemId = equipInitNode.equipList[i].sGemThreeId;
                            break;
                        case 3:
                            gemId = equipInitNode.equipList[i].sGemFourId;
                            break;
                    }
                }
            }
            Debug.Log("挖出的宝石id为  ：  " + gemId);
            Debug.Log("挖出宝石的位置  ：  " + m_nEquipGemChange);
            this.Gemdig_Request(m_nEquipGemChange, gemId);
        }
    }

    public void Gemdig_Request(int index, int id)
    {
        SetAllButtonState(false);
        SetAllGemState(false);
        Debug.Log("宝石挖出发送数据");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(3, 2, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.mosaic);
        // Operation 3. The body carries the hole and the gem being removed.
        m_GameSocket.m_SendCache.WriteShort(3);
        m_GameSocket.m_SendCache.WriteInt(findId(m_nStrengthenEquipIndex));
        m_GameSocket.m_SendCache.WriteShort((short)m_nStrengthenEquipIndex);
        m_GameSocket.m_SendCache.WriteShort((short)index);
        m_GameSocket.m_SendCache.WriteInt(id);
        Debug.Log("挖出的时候  宝石的id为： " + id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    public void EquipInlay_Return()
    {
        EquipInlayNode equipInlayNode = m_GameSocket.m_strengthenMessage.m_equipInlayNode;
        // A missing reply node is ignored and the controls stay off.
        if (equipInlayNode == null)
        {
            return;
        }
        short sState = equipInlayNode.sState;
        short sOperation = equipInlayNode.sOperation;
        Debug.Log("接收数据   state : " + sState);
        // A failed punch or inlay re-places the gem buttons. Dig results skip this step.
        if (sState != 1 && sOperation != 3)
        {
            this.SetGemOut();
        }
        if (sState != 1)
        {
            this.SetAllButtonState(true);
            this.SetAllGemState(true);
        }
        switch (sState)
        {
            case 0:
                Debug.Log("失败");
                return;
            case 1:
                Debug.Log("成功");
                this.EquipInlay_Sucess((int)sOperation);
                return;
            case 2:
                Debug.Log("物品不存在");
                return;
            case 3:
                Debug.Log("金币不够");
                return;
            default:
                return;
        }
    }

    private void EquipInlay_Sucess(int operation)
    {
        Debug.Log("镶嵌系列请求，  操作为  ： " + operation);
        // Punch and inlay run delayed coroutines. Dig starts a tween whose end does the update.
        switch (operation)
        {
            case 1:
                StartCoroutine(this.Punch_Sucess());
                return;
            case 2:
                StartCoroutine(this.Inlay_Sucess());
                return;
            case 3:
                this.Dig_Sucess();
                return;
            default:
                return;
        }
    }

    private IEnumerator Punch_Sucess()
    {
        // The effect goes on the target hole's row: y = 167 − 74 × hole.
        Inlay.transform.FindChild("GemOpenEffect").localPosition = new Vector3(203f, 167f - 74 * m_nEquipGemChange, 0f);
        if (null == this.m_OpenHoleEffect)
        {
            this.m_OpenHoleEffect = this.LoadEffect("BaoShiDaKong", "GemOpenEffect");
        }
        PlayEffect(m_OpenHoleEffect);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50017", false, 1f);
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        EquipInlayNode equipInlayNode = m_GameSocket.m_strengthenMessage.m_equipInlayNode;
        if (equipInitNode == null || equipInlayNode == null)
        {
            yield break;
        }
        // Waits 0.8 s for the effect before the redraw.
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                // The hole count is raised locally by one; the count is not read from the reply.
                equipInitNode.equipList[i].sGemNum++;
            }
        }
        SetInlayPanel(m_nStrengthenEquipIndex);
        SetGemOut();
        SetAllButtonState(true);
        SetAllGemState(true);
        yield break;
    }

    private IEnumerator Inlay_Sucess()
    {
        // The effect goes on the target hole's row: y = 123 − 74 × hole.
        Inlay.transform.FindChild("GemMosaicEffect").localPosition = new Vector3(95f, 123f - 74 * m_nEquipGemChange, 0f);
        if (null == this.m_MosaicEffect)
        {
            this.m_MosaicEffect = this.LoadEffect("BaoShiXiangQian", "GemMosaicEffect");
        }
        PlayEffect(m_MosaicEffect);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_500171", false, 1f);
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        EquipInlayNode equipInlayNode = m_GameSocket.m_strengthenMessage.m_equipInlayNode;
        if (equipInitNode == null || equipInlayNode == null)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.8f);
        // The hole and gem id come from the reply, not from local state.
        int index = equipInlayNode.sIndex;
        int id = equipInlayNode.sId;
        int i = 0;
        while (i < equipInitNode.sLen)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                switch (index)
                {
                    case 0:
                        equipInitNode.equipList[i].sGemOneId = id;
                        break;
                    case 1:
                        equipInitNode.equipList[i].sGemTwoId = id;
                        break;
                    case 2:
                        equipInitNode.equipList[i].sGemThreeId = id;
                        break;
                    case 3:
                        equipInitNode.equipList[i].sGemFourId = id;
                        break;
                }
            }
            i++;
        }
        SetInlayPanel(m_nStrengthenEquipIndex);
        SetGemOut();
        SetAllButtonState(true);
        SetAllGemState(true);
        yield break;
    }

    public void Dig_Sucess()
    {
        Vector3 targetPos = new Vector3(205f, 167f - 74 * m_nEquipGemChange, 0f);
        targetPos = base.transform.TransformPoint(targetPos);
        GameObject gemOut = Inlay.transform.FindChild("InlayEquip/Hole/GemOut").gameObject;
        // The button is turned off so it cannot send a second dig during its 1 s slide.
        gemOut.GetComponent<BoxCollider>().enabled = false;
        // Saved so PlayGemOutEffectContinue can put the button back.
        gemOutPos = gemOut.transform.localPosition;
        // Slides the button to world x 0 over 1 s, then calls PlayGemOutEffectContinue.
        iTween.MoveTo(gemOut, iTween.Hash(new object[]
        {
            "x",
            0,
            "time",
            1,
            "onComplete",
            "PlayGemOutEffectContinue",
            "onCompleteTarget",
            base.gameObject
        }));

    }

    private void PlayGemOutEffectContinue()
    {
        // The effect goes on the emptied hole's row, like the inlay effect.
        Inlay.transform.FindChild("GemOutEffect").localPosition = new Vector3(95f, 123f - 74 * m_nEquipGemChange, 0f);
        if (null == this.m_GemOutEffect)
        {
            this.m_GemOutEffect = this.LoadEffect("effect_40016", "GemOutEffect");
        }
        PlayEffect(this.m_GemOutEffect);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_500172", false, 1f);
        GameObject gemOut = Inlay.transform.FindChild("InlayEquip/Hole/GemOut").gameObject;
        gemOut.transform.localPosition = gemOutPos;
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        EquipInlayNode equipInlayNode = m_GameSocket.m_strengthenMessage.m_equipInlayNode;
        if (equipInitNode == null || equipInlayNode == null)
        {
            return;
        }
        // The hole to clear comes from the reply.
        int index = equipInlayNode.sIndex;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == m_nStrengthenEquipIndex)
            {
                switch (index)
                {
                    case 0:
                        equipInitNode.equipList[i].sGemOneId = 0;
                        break;
                    case 1:
                        equipInitNode.equipList[i].sGemTwoId = 0;
                        break;
                    case 2:
                        equipInitNode.equipList[i].sGemThreeId = 0;
                        break;
                    case 3:
                        equipInitNode.equipList[i].sGemFourId = 0;
                        break;
                }
            }
        }
        this.SetInlayPanel(m_nStrengthenEquipIndex);
        // Selects the next hole if it still holds a gem. After hole 3, "Hole/4" does not exist,
        // FindChild returns null, and the test skips.
        Transform nextHole = Inlay.transform.FindChild("InlayEquip/Hole/" + (m_nEquipGemChange + 1));
        if (nextHole != null && nextHole.GetComponentInChildren<UISprite>().spriteName != "icon_blank" && nextHole.GetComponentInChildren<UISprite>().spriteName != "icon_lock")
        {
            this.Strengthen_InlayGemChange_Event(this.m_nEquipGemChange + 1);
        }
        gemOut.GetComponent<BoxCollider>().enabled = true;
        this.SetGemOut();
        this.SetAllButtonState(true);
        this.SetAllGemState(true);
    }

    public void Gem_Click_Event(int id)
    {
        // Clicks on empty list slots are ignored.
        if (UICamera.lastHit.transform.GetComponentInChildren<UISprite>().spriteName != "icon_blank")
        {
            Debug.Log("m_nCurrentPanel  is  : " + m_nCurrentPanel);
            // The tab code set by the tab handlers picks the action; strengthen (1) has none.
            switch (m_nCurrentPanel)
            {
                case 2:
                    InlayGem_Event(id);
                    break;
                case 3:
                    Gem_Trans_Set(id);
                    break;
                case 4:
                    Gem_Compose_Set(id);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.Log("点击了空");
            
        }
    }

    public void Gem_Trans_Set(int id)
    {
        GameObject currentTrans = GemTrans.transform.FindChild("CurrentTransGem").gameObject;
        GameObject finalTrans = GemTrans.transform.FindChild("FinishConvertGem").gameObject;
        int gemId = id;
        currentTrans.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.item[gemId].m_strIcon;
        currentTrans.transform.FindChild("Attribute").GetComponent<UILabel>().text = m_DataBase.item[gemId].m_strTips1;
        currentTrans.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.item[gemId].m_strName;
        finalTrans.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "icon_1";
        m_nCurrentGemId = gemId;
        // Price is 300 + 100 × (gem level − 1): level 1 costs 300 and level 5 costs 700.
        GemTrans.transform.FindChild("cost").GetComponent<UILabel>().text = (300 + 100 * (m_DataBase.item[gemId].m_nValueLv - 1)).ToString();
        GemTrans.transform.FindChild("FinishConvertGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
        GemTrans.transform.FindChild("FinishConvertGem/Name").GetComponent<UILabel>().text = string.Empty;
        GemTrans.transform.FindChild("FinishConvertGem/Attribute").GetComponent<UILabel>().text = string.Empty;
    }

    public void Gem_TransBt_Event()
    {
        // Needs a chosen gem and no conversion already in flight.
        if (m_nCurrentGemId != 0 && !m_isTraningGem)
        {
            SetAllButtonState(false);
            SetAllGemState(false);
            Debug.Log("宝石转换送数据");
            // Body: a single int, the gem template id.
            m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.gemTrans);
            m_GameSocket.m_SendCache.WriteInt(m_nCurrentGemId);
            Debug.Log("宝石转换，发送的宝石id为：  " + m_nCurrentGemId);
            m_GameSocket.m_SendCache.EndWrite();
            m_GameSocket.Send();
            Debug.Log("数据发送成功");
            GemTrans.transform.FindChild("FinishConvertGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
            GemTrans.transform.FindChild("FinishConvertGem/Name").GetComponent<UILabel>().text = string.Empty;
            GemTrans.transform.FindChild("FinishConvertGem/Attribute").GetComponent<UILabel>().text = string.Empty;
            m_isTraningGem = true;
        }
        else
        {
            Debug.Log("没有点到宝石，转换无用~~");
        }
    }
    //宝石转换数据接收
    public void GemTrans_Return()
    {
        // Failure clears the in-flight flag and turns controls back on. Success keeps them off
        // until GemTrans_SetPanel.
        GemTransNode gemTransNode = m_GameSocket.m_strengthenMessage.m_gemTransNode;
        int sState = gemTransNode.sState;
        if (sState != 1)
        {
            SetAllButtonState(true);
            SetAllGemState(true);
        }
        switch (sState)
        {
            case 0:
                Debug.Log("失败");
                m_isTraningGem = false;
                break;
            case 1:
                Debug.Log("成功");
                GemTrans.transform.FindChild("TransButton").GetComponent<BoxCollider>().enabled = false;
                GemTrans_Sucess();
                break;
            case 2:
                Debug.Log("物品不存在");
                m_isTraningGem = false;
                break;
            case 3:
                Debug.Log("背包不足");
                m_isTraningGem = false;
                break;
            case 4:
                Debug.Log("金币不够");
                m_isTraningGem = false;
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("金币不足", new Vector3(0f, 0f, -1f));
                break;
            default:
                break;
        }
    }

    public void GemTrans_Sucess()
    {
        Debug.Log("宝石转换成功！   进行特效处理");
        if (null == m_GemConvertEffect1)
        {
            m_GemConvertEffect1 = LoadEffect("BaoShiZhuangHuang_01", "GemConvertEffect1");
            // The rotation is applied once when the effect is created.
            if (m_GemConvertEffect1 != null)
                m_GemConvertEffect1.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
        }
        PlayEffect(m_GemConvertEffect1);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50020", false, 1f);
        GameObject finishIcon = GemTrans.transform.FindChild("FinishConvertGem/Icon").gameObject;
        // The result icon is set to scale 100, then scaled by 0.6 over 1.2 s, ending at 60.
        finishIcon.transform.localScale = new Vector3(100f, 100f, 1f);
        if (null == this.m_GemConvertEffect2)
        {
            this.m_GemConvertEffect2 = this.LoadEffect("BaoShiZhuangHuang_02", "GemConvertEffect2");
        }
        PlayEffect(this.m_GemConvertEffect2);
        // When the scaling ends, GemTrans_SetPanel shows the result.
        iTween.ScaleBy(finishIcon, iTween.Hash(new object[]
        {
            "x",
            0.6d,
            "y",
            0.6d,
            "time",
            1.2,
            "onComplete",
            "GemTrans_SetPanel",
            "onCompleteTarget",
            base.gameObject
        }));
    }

    public void GemTrans_SetPanel()
    {
        GemTransNode gemTransNode = m_GameSocket.m_strengthenMessage.m_gemTransNode;
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        if (gemTransNode == null)
        {
            return;
        }
        GameObject finalTrans = GemTrans.transform.FindChild("FinishConvertGem").gameObject;
        //宝石转换得到的宝石
        int gemId = gemTransNode.sGemId;
        Debug.Log("转换得到的宝石id为  ： " + gemId);
        // A gem id of 0 shows nothing. Returning here also skips the flag and control reset at the
        // end.
        if (gemId == 0)
        {
            return;
        }
        finalTrans.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.item[gemId].m_strIcon;
        finalTrans.transform.FindChild("Attribute").GetComponent<UILabel>().text = m_DataBase.item[gemId].m_strTips1;
        finalTrans.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.item[gemId].m_strName;
        // Refreshes the list and gemHash from the bag after the conversion.
        SetGemList(90, GemMove);
        // If no stack of the source gem is left, its display and m_nCurrentGemId are cleared, so
        // the button sends nothing further.
        if (bagInfoNode.GetItemInfoByTid(m_nCurrentGemId) == null)
        {
            GemTrans.transform.FindChild("CurrentTransGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
            GemTrans.transform.FindChild("CurrentTransGem/Name").GetComponent<UILabel>().text = string.Empty;
            GemTrans.transform.FindChild("CurrentTransGem/Attribute").GetComponent<UILabel>().text = string.Empty;
            GemTrans.transform.FindChild("cost").GetComponent<UILabel>().text = string.Empty;
            m_nCurrentGemId = 0;
        }
        m_isTraningGem = false;
        GemTrans.transform.FindChild("TransButton").GetComponent<BoxCollider>().enabled = true;
        SetAllButtonState(true);
        SetAllGemState(true);
    }

    public void Gem_Compose_Set(int id)
    {
        int gemLevel = m_DataBase.item[id].m_nValueLv;
        // Level 10 is the top, so such gems cannot be combined.
        if (gemLevel >= 10)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("10级宝石为满级宝石，不能继续合成！", new Vector3(0f, 0f, -0.1f));
            return;
        }
        GameObject composeFrame = GemCompose.transform.FindChild("ComproseFrame").gameObject;
        GameObject gemComposeLabel = GemCompose.transform.FindChild("GemComposeLabel").gameObject;
        for (int i = 0; i < 5; i++)
        {
            composeFrame.transform.FindChild("Item" + i + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
            m_nGemCount = 0;
        }
        // The count comes from gemHash, so SetGemList must already have run with this id in the
        // bag.
        int gemTotal = (short)this.gemHash[id];
        int gemId = id;
        m_nCurrentGemId = gemId;
        int frameCount = 0;
        // At least two gems are needed; with fewer, the count label and m_nGemComposeCount go back
        // to empty and 0.
        if (gemTotal < 2)
        {
            Debug.Log("要合成的宝石数量不足");
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("至少要两个宝石才能合成！", new Vector3(0f, 0f, -0.1f));
            gemComposeLabel.transform.FindChild("GemComposeCountValue").GetComponent<UILabel>().text = string.Empty;
            m_nGemComposeCount = 0;
            return;
        }
        // Frames filled = min(total, 5): 3 gems fill 3 frames and 8 fill 5.
        if (gemTotal < 5)
        {
            frameCount = gemTotal;
        }
        else
        {
            frameCount = 5;
        }
        m_nGemCount = frameCount;
        GemCompose.transform.FindChild("CurrentGem/Icon").GetComponent<UISprite>().spriteName = m_DataBase.item[m_nCurrentGemId].m_strIcon;
        GemCompose.transform.FindChild("CurrentGem/name").GetComponent<UILabel>().text = m_DataBase.item[m_nCurrentGemId].m_strName;
        GemCompose.transform.FindChild("CurrentGem/des").GetComponent<UILabel>().text = m_DataBase.item[m_nCurrentGemId].m_strTips1;
        for (int j = 0; j < frameCount; j++)
        {
            composeFrame.transform.FindChild("Item" + j + "/icon").GetComponent<UISprite>().spriteName = m_DataBase.item[gemId].m_strIcon;
        }
        // Each new selection starts at one combine.
        gemComposeLabel.transform.FindChild("GemComposeCountValue").GetComponent<UILabel>().text = "1";
        m_nGemComposeCount = 1;
        this.caculateProbability(frameCount, gemLevel);
        m_nCurrentGemId = gemId;
    }

    public void caculateProbability(int count, int level)
    {
        GameObject probability = GemCompose.transform.FindChild("Probability").gameObject;
        UILabel add1Label = probability.transform.FindChild("Add1Probability").GetComponent<UILabel>();
        UILabel add2Label = probability.transform.FindChild("Add2Probability").GetComponent<UILabel>();
        // Counts other than 0 and 2 to 5, and levels above 9, leave the labels as they are.
        switch (count)
        {
            case 0:
                add1Label.text = string.Empty;
                add2Label.text = string.Empty;
                break;
            case 2:
                // For levels below 9 both next levels are shown; at level 9 only level 10 is
                // shown.
                if (level < 9)
                {
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]50%";
                    add2Label.text = "[ffffff]合成至 " + (level + 2) + " 几率: [-]0%";
                }
                else if (level == 9)
                {
                    GameObject add1Probability = GemCompose.transform.FindChild("Probability/Add1Probability").gameObject;
                    add1Probability.GetComponent<UILabel>().text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]50%";
                    add2Label.text = string.Empty;
                }
                break;
            case 3:
                if (level < 9)
                {
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]75%";
                    add2Label.text = "[ffffff]合成至 " + (level + 2) + " 几率: [-]0%";
                }
                else if (level == 9)
                {
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]75%";
                    add2Label.text = string.Empty;
                }
                break;
            case 4:
                if (level < 9)
                {
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]100%";
                    add2Label.text = "[ffffff]合成至 " + (level + 2) + " 几率: [-]0%";
                }
                else if (level == 9)
                {
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]100%";
                    add2Label.text = string.Empty;
                }
                break;
            case 5:
                if (level < 9)
                {
                    // Five gems below level 9 give 90% for one level up and 10% for two.
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]90%";
                    add2Label.text = "[ffffff]合成至 " + (level + 2) + " 几率: [-]10%";
                }
                else if (level == 9)
                {
                    add1Label.text = "[ffffff]合成至 " + (level + 1) + " 几率: [-]100%";
                    add2Label.text = string.Empty;
                }
                break;
        }
    }

    public void Gem_ComposeFrame_Event(int index)
    {
        // Clicking an empty frame does nothing.
        if (UICamera.lastHit.transform.GetComponent<UISprite>().spriteName == "icon_blank")
        {
            Debug.Log("点击了空");
            return;
        }
        GameObject composeFrame = GemCompose.transform.FindChild("ComproseFrame").gameObject;
        GameObject gemComposeLabel = GemCompose.transform.FindChild("GemComposeLabel").gameObject;
        if (UICamera.lastHit.transform.GetComponent<UISprite>().spriteName != "icon_blank")
        {
            // Two is the minimum, so removing one more clears all frames and the chosen gem's
            // display. m_nCurrentGemId keeps its value.
            if (m_nGemCount == 2)
            {
                m_nGemCount = 0;
                composeFrame.transform.FindChild("Item" + index + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
                for (int i = 0; i < 5; i++)
                {
                    if (composeFrame.transform.FindChild("Item" + i + "/icon").GetComponent<UISprite>().spriteName != "icon_blank")
                    {
                        composeFrame.transform.FindChild("Item" + i + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
                    }
                }
                gemComposeLabel.transform.FindChild("GemComposeCountValue").GetComponent<UILabel>().text = string.Empty;
                m_nGemComposeCount = 0;
                GemCompose.transform.FindChild("CurrentGem/Icon").GetComponent<UISprite>().spriteName = "icon_blank";
                GemCompose.transform.FindChild("CurrentGem/name").GetComponent<UILabel>().text = string.Empty;
                GemCompose.transform.FindChild("CurrentGem/des").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                // Otherwise one frame empties: 5 filled becomes 4.
                m_nGemCount--;
                composeFrame.transform.FindChild("Item" + index + "/icon").GetComponent<UISprite>().spriteName = "icon_blank";
            }
        }
        // Probabilities are recomputed for the new frame count; at 0 both labels clear.
        caculateProbability(m_nGemCount, m_DataBase.item[m_nCurrentGemId].m_nValueLv);
    }

    public void Gem_AddLessBt_Event(int index)
    {
        GameObject gemComposeLabel = GemCompose.transform.FindChild("GemComposeLabel").gameObject;
        // The guard keeps the add and minus handlers from dividing by a zero frame count.
        if (m_nGemCount != 0)
        {
            switch (index)
            {
                case 0:
                    GemMinus_Event(gemComposeLabel);
                    break;
                case 1:
                    GemAdd_Event(gemComposeLabel);
                    break;
            }
        }
        else
        {
            Debug.Log("列表上没有宝石，不能增减宝石");
        }
    }
    //合成宝石界面中间部分：减
    private void GemMinus_Event(GameObject GemComposeLabel)
    {
        // Max combines = total / frames, so 12 gems in 5 frames allow 2. Stepping down from 1
        // wraps to 2.
        int gemTotal = (short)this.gemHash[m_nCurrentGemId];
        //最多可以合成的个数
        int maxCompose = gemTotal / m_nGemCount;
        Debug.Log("最多可以合成   ： " + maxCompose);
        this.m_nGemComposeCount--;
        if (this.m_nGemComposeCount < 1)
        {
            this.m_nGemComposeCount = maxCompose;
        }
        GemComposeLabel.transform.FindChild("GemComposeCountValue").GetComponent<UILabel>().text = this.m_nGemComposeCount.ToString();
        Debug.Log("宝石减1    当前宝石个数为  ： " + m_nGemComposeCount);
    }
    //合成宝石界面中间部分：加
    private void GemAdd_Event(GameObject GemComposeLabel)
    {
        // Same limit as minus; stepping above it wraps back to 1.
        int gemTotal = (short)this.gemHash[m_nCurrentGemId];
        int maxCompose = gemTotal / m_nGemCount;
        Debug.Log("最多可以合成   ： " + maxCompose);
        this.m_nGemComposeCount++;
        if (this.m_nGemComposeCount > maxCompose)
        {
            this.m_nGemComposeCount = 1;//必须保证最小合成数量在合成宝石至少2个的情况下有1个，而最大合成数量则为maxCompose
        }
        GemComposeLabel.transform.FindChild("GemComposeCountValue").GetComponent<UILabel>().text = this.m_nGemComposeCount.ToString();
        Debug.Log("宝石加1    当前宝石个数为  ： " + this.m_nGemComposeCount);
    }

    public void Gem_AddPress_Event(bool isPress)
    {
        // Sets or clears the hold flag that PressAddLess reads. With no frames filled the flag is
        // left unchanged.
        if (m_nGemCount != 0)
        {
            if (isPress)
            {
                this.m_addPress = true;
                Debug.Log("开始连续增加宝石！");
            }
            else
            {
                this.m_addPress = false;
                Debug.Log("停止连续增加宝石！");
            }
        }
        else
        {
            Debug.Log("列表上没有宝石，不能增减宝石");
        }
    }

    public void Gem_MinusPress_Event(bool isPress)
    {
        if (m_nGemCount != 0)
        {
            if (isPress)
            {
                this.m_minusPress = true;
                Debug.Log("开始连续减少宝石！");
            }
            else
            {
                this.m_minusPress = false;
                Debug.Log("停止连续减少宝石！");
            }
        }
        else
        {
            Debug.Log("列表上没有宝石，不能增减宝石");
        }
    }

    public void Gem_ComposeBt_Event()
    {
        if (m_nGemCount != 0)
        {
            SetAllButtonState(false);
            SetAllGemState(false);
            Debug.Log("宝石合成发送数据");
            // Body: int gem id, short gems per combine (the frame count), short number of
            // combines.
            m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2, 1, new object[0]), REQUEST_LIST.EQUIP, SEND_LIST.gemComp);
            m_GameSocket.m_SendCache.WriteInt(m_nCurrentGemId);
            m_GameSocket.m_SendCache.WriteShort((short)m_nGemCount);
            m_GameSocket.m_SendCache.WriteShort((short)m_nGemComposeCount);
            m_GameSocket.m_SendCache.EndWrite();
            m_GameSocket.Send();
            Debug.Log("数据发送成功");
        }
        else
        {
            Debug.Log("列表上没有宝石，不能合成~~");
        }
    }

    public void GemCompose_Return()
    {
        GemComposeNode gemComposeNode = m_GameSocket.m_strengthenMessage.m_gemComposeNode;
        int sState = gemComposeNode.sState;
        // Any non-success result turns controls back on now. Success keeps them off until
        // ShowGemMix ends.
        if (sState != 1)
        {
            SetAllButtonState(true);
            SetAllGemState(true);
        }
        switch (sState)
        {
            case 0:
                Debug.Log("失败");
                break;
            case 1:
                Debug.Log("成功");
                // The combine button stays off until ShowGemMix ends.
                GemCompose.transform.FindChild("Button/MixButton").GetComponent<BoxCollider>().enabled = false;
                GemCompose_Sucess();
                break;
            case 2:
                Debug.Log("物品不存在");
                GemTrans_Sucess();
                break;
            case 3:
                Debug.Log("背包不足");
                break;
            case 4:
                Debug.Log("宝石是满级");
                break;
            case 5:
                Debug.Log("放入的数目不对");
                break;
        }
    }

    public void GemCompose_Sucess()
    {
        PlayGemMixEffect();
    }

    public void PlayGemMixEffect()
    {
        GameObject composeFrame = GemCompose.transform.FindChild("ComproseFrame").gameObject;
        if (null == this.m_GemMixPublicEffect)
        {
            this.m_GemMixPublicEffect = this.LoadEffect("effect_40010_1", "GemMixPublicEffect");
        }
        PlayEffect(m_GemMixPublicEffect);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50019", false, 1f);
        // Turns the frame to z 0 over 1.3 s while the shared effect plays, then calls ShowGemMix
        // on this object.
        iTween.RotateTo(composeFrame, iTween.Hash(new object[]
        {
            "z",
            0,
            "time",
            1.3f,
            "onComplete",
            "ShowGemMix",
            "onCompleteTarget",
            base.gameObject
        }));
    }

    private IEnumerator ShowGemMix()
    {
        GemComposeNode gemCompose = m_GameSocket.m_strengthenMessage.m_gemComposeNode;
        if (gemCompose == null)
        {
            yield return null;
        }
        // The three result counts (failed, up one level, up two levels) are shown one after
        // another. A count of zero skips its effect and label.
        int faildCount = gemCompose.sFaildNum;
        Debug.Log("失败的个数 ： " + faildCount);
        int oneCount = gemCompose.sOneNum;
        Debug.Log("1的个数 ： " + oneCount);
        int twoCount = gemCompose.sTwoNum;//幸运的个数
        Debug.Log("2的个数 ： " + twoCount);
        GameObject currentObj = GemCompose.transform.FindChild("Count").gameObject;
        if (faildCount > 0)
        {
            if (null == this.m_GemMixFailedEffect)
            {
                this.m_GemMixFailedEffect = this.LoadEffect("effect_40013", "GemMixFaildEffect");
            }
            PlayEffect(m_GemMixFailedEffect);
            // Each phase plays its effect, waits 0.5 s, shows the count for 0.2 s, then moves the
            // label out of view.
            yield return new WaitForSeconds(0.5f);
            GemMixCountShow(faildCount, currentObj);
            yield return new WaitForSeconds(0.2f);
            ShowGemMixInitialize(currentObj);
        }
        if (oneCount > 0)
        {
            if (null == this.m_GemMixSuccessEffect)
            {
                this.m_GemMixSuccessEffect = this.LoadEffect("effect_40011", "GemMixSuccessEffect");
            }
            PlayEffect(m_GemMixSuccessEffect);
            yield return new WaitForSeconds(0.5f);
            GemMixCountShow(oneCount, currentObj);
            yield return new WaitForSeconds(0.2f);
            this.ShowGemMixInitialize(currentObj);
        }
        if (twoCount > 0)
        {
            if (null == this.m_GemMixAddEffect)
            {
                this.m_GemMixAddEffect = this.LoadEffect("effect_40012", "GemMixAddEffect");
            }
            PlayEffect(m_GemMixAddEffect);
            yield return new WaitForSeconds(0.5f);
            GemMixCountShow(twoCount, currentObj);
            yield return new WaitForSeconds(0.2f);
            ShowGemMixInitialize(currentObj);
        }
        // Clears the frames and selection, turns the combine button back on, and rebuilds the list
        // from the new bag contents.
        m_nGemCount = 0;
        GemPanelComposeFrameInitialize();
        GemCompose.transform.FindChild("Button/MixButton").GetComponent<BoxCollider>().enabled = true;
        SetGemList(90, GemMove);
        SetAllButtonState(true);
        SetAllGemState(true);
        yield break;
    }

    private void ShowGemMixInitialize(GameObject currentObj)
    {
        // The count label is hidden by moving it 2000 units up.
        currentObj.transform.localPosition = new Vector3(0f, 2000f, 0f);
    }

    private void GemMixCountShow(int count, GameObject currentObj)
    {
        // Moves the count label into view next to the frames.
        currentObj.transform.localPosition = new Vector3(-130f, -35f, -10f);
        currentObj.GetComponent<UILabel>().text = count.ToString();
    }
    //receive new equip and show it
    public void NewEquip_Event()
    {
        // The prompt is loaded on first use and reused while it exists.
        if (null == m_newEquipPanel)
        {
            m_newEquipPanel = LoadResources.GetResourceObject("Windows/TipPanel/NewEquipPrompt", MainScript.GetAnchor.transform);
        }
        m_newEquipPanel.transform.localPosition = new Vector3(0f, 0f, -20f);
        EquipDressNode equipDressNode = m_GameSocket.m_strengthenMessage.m_equipDressNode;
        int sId = equipDressNode.sId;
        // The id with "0" appended is the level-1 refine entry: id 1001 gives 10010, the same key
        // setEquipPanel builds for relv 1.
        m_newEquipPanel.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.refine[int.Parse(sId.ToString() + "0")].m_strIcon;
        m_newEquipPanel.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.refine[int.Parse(sId.ToString() + "0")].m_strName;
    }

    public void EquipPanel_Ok_Event()
    {
        Debug.Log("关闭新装备提示窗口");
        if (null != m_newEquipPanel)
        {
            // Moved out of view before Destroy, which only takes effect at frame end.
            m_newEquipPanel.transform.localPosition = new Vector3(20000f, 0f, 0f);
            UnityEngine.Object.Destroy(m_newEquipPanel);
            m_newEquipPanel = null;
        }
    }

    public EquipInfoNode GetEquipByIndex(int index)
    {
        // Returns the first matching entry as a new node, so changes by the caller do not touch
        // the cache. Returns null if no slot matches.
        EquipInitNode equipInitNode = m_GameSocket.m_strengthenMessage.m_equipInitNode;
        for (int i = 0; i < equipInitNode.sLen; i++)
        {
            if (equipInitNode.equipList[i].sEquipIndex == index)
            {
                return new EquipInfoNode
                {
                    sEquipId = equipInitNode.equipList[i].sEquipId,
                    sEquipIndex = equipInitNode.equipList[i].sEquipIndex,
                    sRank = equipInitNode.equipList[i].sRank,
                    sRelv = equipInitNode.equipList[i].sRelv,
                    sGemNum = equipInitNode.equipList[i].sGemNum,
                    sGemOneId = equipInitNode.equipList[i].sGemOneId,
                    sGemTwoId = equipInitNode.equipList[i].sGemTwoId,
                    sGemThreeId = equipInitNode.equipList[i].sGemThreeId,
                    sGemFourId = equipInitNode.equipList[i].sGemFourId,
                    sOneId = equipInitNode.equipList[i].sOneId,
                    sOneNum = equipInitNode.equipList[i].sOneNum,
                    sTwoId = equipInitNode.equipList[i].sTwoId,
                    sTwoNum = equipInitNode.equipList[i].sTwoNum
                };
            }
        }
        return null;
    }

    public void Strengthen_TipBt_Event(int id)
    {
        Debug.Log("当前点击物品的id为  " + id);
        string itemName = m_DataBase.item[id].m_strName;
        string itemIcon = m_DataBase.item[id].m_strIcon;
        // Tip text lists use level, effect, source and sale price, with NGUI color tags.
        string itemTip = "[-]使用等级：[ffe600]" + m_DataBase.item[id].m_nUseLv + "\n[-]道具效果：[-]" + m_DataBase.item[id].m_strTips1 + "\n[-]道具获得：[-]" + m_DataBase.item[id].m_strTips2 + "\n[-]出售价格：[ffe600]" + m_DataBase.item[id].m_nSalep;
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(itemName, itemIcon, itemTip);
    }

    private void SetStrengthenBtn(int lev, int playerLev, int costGold, int haveGold)
    {
        // Paths are relative to the window root, so a window must be loaded.
        BoxCollider buttonCollider = m_StrengthenWindow.transform.Find("EquipPanel/Strengthen/Strengthen/StrengthenButton").GetComponent<BoxCollider>();
        UISprite buttonBackground = m_StrengthenWindow.transform.Find("EquipPanel/Strengthen/Strengthen/StrengthenButton/Background").GetComponent<UISprite>();
        UILabel buttonLabel = m_StrengthenWindow.transform.Find("EquipPanel/Strengthen/Strengthen/StrengthenButton/Label").GetComponent<UILabel>();
        // Rank 100 or more turns the button off and shows the full-level label.
        if (lev >= 100)
        {
            buttonCollider.enabled = false;
            buttonBackground.spriteName = "btn_02";
            buttonLabel.text = "满级";
        }
        else
        {
            // Otherwise the button is on only when rank is below the player's level and the price
            // is under the coins held.
            if (lev < playerLev && costGold < haveGold)
            {
                buttonCollider.enabled = true;
                buttonBackground.spriteName = "btn_01";
                buttonLabel.text = "强化";
            }
            else
            {
                buttonCollider.enabled = false;
                buttonBackground.spriteName = "btn_02";
                buttonLabel.text = "强化";
            }
        }
    }

    public void ReceiveData(ReceiveState state)
    {
        // Each reply type goes to its own handler.
        switch (state)
        {
            case ReceiveState.GEM_TRANS:
                GemTrans_Return();
                break;
            case ReceiveState.GEM_COMPOSE:
                GemCompose_Return();
                break;
            case ReceiveState.EQUIP_DRESS:
                // Dress replies are not handled here.
                break;
            case ReceiveState.EQUIP_STRENGTHEN:
                Strengthen_Return();
                break;
            case ReceiveState.EQUIP_REFINING:
                Refine_Return();
                break;
            case ReceiveState.EQUIP_INIT:
                //打开强化界面初始化，初始化装备强化信息
                if (m_openWindow)
                {
                    ReturnStrengthenWindow();
                    // The role's properties are refreshed after the window is filled.
                    MainScript.GetAnchor.GetComponent<RolePropertyHandle>().UpdatePropertyInfo();
                    m_openWindow = false;
                }
                break;
            case ReceiveState.EQUIP_INLAY:
                EquipInlay_Return();
                break;
            case ReceiveState.NewEquip:
                NewEquip_Event();
                break;
        }
    }
}
