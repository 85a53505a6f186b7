/*
 * A Unity component that runs the in-game mailbox. It sends mail requests (list, delete, read,
 * claim attachments) through the shared game socket's send cache. Replies arrive through
 * ReceiveData, which builds or refreshes the list panel and the content panel from the mail data
 * held on the socket. That mail list is shared state: this class sorts it, marks entries read,
 * strips claimed attachments and removes deleted entries. Start must run before any request, and
 * EmailListResponse must create the panel before the other UI handlers run, since they rely on the
 * panel fields it sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmailHandle : MonoBehaviour
{
    /// <summary>
    /// Assigned from MainScript in Start. It is the only route both for outgoing packets and for
    /// the received mail, read, delete and extract replies this class reads.
    /// </summary>
    private GameSocket m_GameSocket;
    private DataBase m_DataBase;

    private GameObject m_EmailPanelWindows;
    private GameObject m_EmailMainInterface;
    private GameObject m_EmailContentInterface;

    private Transform m_MyTransform;

    /// <summary>
    /// Row index of the mail last opened by Email_Read_Event, and -1 until one is opened.
    /// Email_DrawAll_Event uses it to pick the mail whose attachment is claimed.
    /// </summary>
    private int m_currentEmailIndex = -1;
    /// <summary>
    /// Number of attachment item slots for the mail on show. EmailAffixClone and SetEmailContent
    /// use it to create and fill the slots, and DeleteAllItems uses it to destroy them, so the two
    /// loops cover the same names.
    /// </summary>
    private int emailAffixCount;
    /// <summary>
    /// Mails ticked for deletion, one DeleteNode per selected id. AffirmDelete sends this list as
    /// it stands. A successful delete, closing the content view and closing the list all empty it.
    /// </summary>
    List<DeleteNode> postDel = new List<DeleteNode>();

    /// <summary>
    /// Toggle state of the select-all checkbox. Any single deselect, a successful delete and both
    /// close events reset it to false.
    /// </summary>
    bool isChooseAll;
    // Use this for initialization
    void Start () {
        // Every request and handler below dereferences these two, so nothing here works before
        // Start has run.
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
    }

    #region 发送和请求方法

    //获取邮件
    public void EmailListRequest()
    {
        Debug.Log("发送接收邮件列表请求");
        // The list request has no payload. BeginWrite opens the packet with the mail action and
        // the EGET sub-type, EndWrite closes it, and Send transmits the cache, always in that
        // order.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)AtcType.ACT_MAIL, (int)MailVoidType.EGET);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //删除邮件
    public void EmailDeleteRequest(  short nCount , List<DeleteNode> deleteList )
    {
        Debug.Log("删除邮件请求");

        // Payload is the count as a short followed by each DeleteNode serialised by its own Write.
        // The size passed to BeginWrite is computed from nCount, so nCount must match
        // deleteList.Count; AffirmDelete passes postDel.Count cast to short.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, nCount), (int)AtcType.ACT_MAIL, (int)MailVoidType.EDEL);
        m_GameSocket.m_SendCache.WriteShort(nCount);
        Debug.Log( "删除邮件的数量" + "   ：  " + nCount );

        for ( int i = 0;i < deleteList.Count;i++ )
        {
            deleteList[i].Write( m_GameSocket.m_SendCache );
        }

        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //阅读邮件
    public void EmailReadRequest( int nId )
    {
        Debug.Log("阅读、领取邮件请求");
        // Payload is the single int mail id. The server's answer is handled by EmailReadResponse
        // through ReceiveData.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)AtcType.ACT_MAIL, (int)MailVoidType.EREAD);

        m_GameSocket.m_SendCache.WriteInt( nId );
        Debug.Log("请求阅读的邮件id为" + "  ： " + nId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送完成");

    }
    //提取邮件
    public void EmailExtractRequest( int nId )
    {
        Debug.Log("领取附件请求");
        // Same layout as the read request, but with the EGETITEM sub-type. The reply is handled by
        // EmailExtractResponse.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)AtcType.ACT_MAIL, (int)MailVoidType.EGETITEM);

        m_GameSocket.m_SendCache.WriteInt( nId );

        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送完成");
    }

    #endregion


    #region 创建邮件初始化方法
    //创建邮件列表界面
    public void EmailListResponse()
    {
        // The panel is loaded only when the field is null. Email_ListClose_Event destroys the
        // panel and nulls this field, so the next list reply loads it again.
        if (m_EmailPanelWindows == null)
        {
            m_EmailPanelWindows = LoadResources.GetResourceObject("Windows/EmailPanel", MainScript.GetAnchor.transform);    //邮件组件
            MainScript.SetCurOpenUI(m_EmailPanelWindows);
        }

        // Both sub-panels are looked up again on every list reply, so they always belong to the
        // current panel instance.
        m_EmailMainInterface = GetGameObject("Main");
        m_EmailContentInterface = GetGameObject("Content");

        // The list sits at the origin while the content view is parked 2000 units above, out of
        // sight, until EmailContentUI brings it forward.
        m_EmailPanelWindows.transform.localPosition = new Vector3(0, 0, -1);
        m_EmailMainInterface.transform.localPosition = new Vector3(0, 0, 0);
        m_EmailContentInterface.transform.localPosition = new Vector3(0, 2000, 0);

        EmailListInitial();

    }
    #endregion

    /// <summary>
    /// Finds a direct child of the mail panel by name. The panel transform is found under the
    /// anchor as "EmailPanel(Clone)" and cached on first use.
    /// </summary>
    GameObject GetGameObject( string childName )
    {
        if (m_MyTransform == null)
        {
            m_MyTransform = MainScript.GetAnchor.transform.FindChild( "EmailPanel(Clone)" );
        }

        return m_MyTransform.FindChild(childName).gameObject;

    }


    #region 邮件初始化操作
    //刷新邮件列表
    public void EmailListInitial()
    {
        // The list is sorted with MailMessageNode as comparer before rows are filled. Row i always
        // shows mailList[i] in this sorted order, and the row button indexes used by
        // Email_Read_Event and Email_Choose_Event rely on that.
        MailNode mail = m_GameSocket.m_emailMessage.m_mail;


        mail.mailList.Sort(new MailMessageNode());


        // With no mail nothing is drawn. The loop below is bounded by sMailNum, not
        // mailList.Count, so the two must agree.
        if (mail.sMailNum == 0)
        {
            return;
        }


        // Missing row objects are created first, because each row below is located by name with
        // GameObject.Find.
        EmailListAdd();

        for (int i = 0; i < mail.sMailNum; i++)
        {
            GameObject target = GameObject.Find("EmailPanelMainShow" + i);

            UILabel Subject = target.transform.FindChild("Subject" + i).GetComponent<UILabel>();   //邮件标题

            Subject.text = mail.mailList[i].mTitle;

            UISprite Ffix = target.transform.FindChild("Affix" + i).GetComponent<UISprite>();       //是否有附件

            // The attachment marker shows only for NOT_EXTRACTED. HAVE and BLANK hide it, and any
            // other value leaves it as it was.
            if (mail.mailList[i].sAstate == (int)AffixState.HAVE || mail.mailList[i].sAstate == (int)AffixState.BLANK)
            {
                Ffix.enabled = false;
            }

            if (mail.mailList[i].sAstate == (int)AffixState.NOT_EXTRACTED)
            {
                Ffix.enabled = true;
            }

            UISlicedSprite Slic = target.transform.FindChild("Choose" + i + "/Background" + i).GetComponent<UISlicedSprite>();      //选择框

            // Every refresh unticks all checkboxes. Callers that refresh after a selection
            // (EmailDeleteUI, Email_ContentClose_Event) clear postDel themselves to match.
            Slic.spriteName = "sl_not";

            // Unlike the other children, the read icon's parent keeps its prefab name "Read", so
            // only the background carries the index.
            UISlicedSprite ISSlic = target.transform.FindChild("Read/Background" + i).GetComponent<UISlicedSprite>();      //已读未读

            if (mail.mailList[i].sRstate == (int)ReadState.READ)
            {
                ISSlic.spriteName = "icn_rd";
            }
            if (mail.mailList[i].sRstate == (int)ReadState.UNREAD)
            {
                ISSlic.spriteName = "icn_unrd";
            }

            // Resizes the sprite to its atlas size after the sprite name change.
            ISSlic.MakePixelPerfect();

            UILabel Sendman = target.transform.FindChild("Sendman" + i).GetComponent<UILabel>();    //邮件的发送人

            Sendman.text = mail.mailList[i].mName;

            UILabel TimeValue = target.transform.FindChild("TimeValue" + i).GetComponent<UILabel>();    //邮件的时间
            TimeValue.text = mail.mailList[i].nTime.ToString();

            target.transform.FindChild("list_pt").gameObject.SetActive( false );
            // Rows are stacked 65 units apart: row 0 at y 0, row 3 at y -195.
            target.transform.localPosition = new Vector3( 0f, -65*i, 0f );
            Debug.Log("坐标为  ： " + target.transform.localPosition.y );

        }

    }

    //刷新邮件列表
    public void EmailListAdd()
    {

        // Creates one row per mail from the EmailPanelMainShow prefab under Content/MainList,
        // skipping any index whose row already exists. Repeated refreshes therefore reuse rows,
        // and only new indices are instantiated.
        GameObject parantObj = m_EmailMainInterface.transform.FindChild("Content/MainList").gameObject;

        GameObject obj = Resources.Load("Windows/Exchange/EmailPanelMainShow") as GameObject;

        for (int i = 0; i < m_GameSocket.m_emailMessage.m_mail.sMailNum; i++)
        {
            string str = "EmailPanelMainShow" + i;

            GameObject target = GameObject.Find(str);

            if (!target)
            {

                GameObject ObjClone = GameObject.Instantiate(obj) as GameObject;

                // Setting transform.parent keeps the world scale, so the local scale is reset to 1
                // right after reparenting.
                ObjClone.transform.parent = parantObj.transform;

                ObjClone.name = "EmailPanelMainShow" + i;
                ObjClone.transform.localScale = new Vector3(1, 1, 1);


                // Each child is renamed with the row index so that lookups such as "Subject" + i
                // find it by name later.
                GameObject Subject = ObjClone.transform.FindChild("Subject").gameObject;        //邮件标题
                Subject.name = "Subject" + i;


                GameObject Affix = ObjClone.transform.FindChild("Affix").gameObject;             //是否有附件
                Affix.name = "Affix" + i;


                // This path still uses the prefab name "Choose", so it must run before Choose is
                // renamed further down. Both Background children end up named "Background" + i and
                // are told apart only by their parent path.
                GameObject Slic = ObjClone.transform.FindChild("Choose/Background").gameObject;       //选择框
                Slic.name = "Background" + i;

                GameObject ISSlic = ObjClone.transform.FindChild("Read/Background").gameObject;      //已读未读
                ISSlic.name = "Background" + i;

                GameObject Sendman = ObjClone.transform.FindChild("Sendman").gameObject;         //邮件的发送人
                Sendman.name = "Sendman" + i;


                GameObject TimeValue = ObjClone.transform.FindChild("TimeValue").gameObject;     //邮件的时间
                TimeValue.name = "TimeValue" + i;

                UIGameButtonMessage btn_ObjClone = ObjClone.GetComponent<UIGameButtonMessage>();       //点击邮件
                // The row button carries its row index, which identifies mailList[index] in the
                // sorted order.
                btn_ObjClone.index = i;

                GameObject SlicObj = ObjClone.transform.FindChild("Choose").gameObject;          //点击选择框
                SlicObj.name = "Choose" + i;

                UIGameButtonMessage btn_Slic = SlicObj.GetComponent<UIGameButtonMessage>();       //点击选择框
                btn_Slic.index = i;



            }
        }


    }

    #endregion


    #region 邮件的选择

    /// <summary>
    /// Returns true as soon as any mail has sRstate or sAstate equal to 1, and false for an empty
    /// list. Email_ListClose_Event uses the result to decide whether the mailbox icon on the main
    /// panel shows.
    /// </summary>
    public bool CheckAllEmailState()
    {

        bool isShow = false;                   //判断邮箱图标是否要显示

        int nStatusTag    = 0;                 //邮件状态 标志
        int affixStatusTag = 0;                //附件状态 标志

        MailNode mail = m_GameSocket.m_emailMessage.m_mail;

        for (int i = 0; i < mail.sMailNum; i++)
        {
            nStatusTag = mail.mailList[i].sRstate;
            affixStatusTag = mail.mailList[i].sAstate;

            Debug.LogWarning("rstate : " + nStatusTag);
            Debug.LogWarning("astate : " + affixStatusTag);
            if (nStatusTag == 1 || affixStatusTag == 1)
            {
                isShow = true;
                break;
            }

        }
        Debug.LogWarning("是否要显示邮件 " + isShow);
        return isShow;
    }

    /// <summary>
    /// Same test as CheckAllEmailState, but only over mails whose ids are in postDel. The break
    /// leaves just the inner loop, yet once isShow is true it stays true. Email_Del_Event uses the
    /// result to ask for confirmation.
    /// </summary>
    public bool CheckDelEmailState()
    {

        bool isShow = false;                   //判断邮箱图标是否要显示

        int nStatusTag = 0;                 //邮件状态 标志
        int affixStatusTag = 0;                //附件状态 标志

        MailNode mail = m_GameSocket.m_emailMessage.m_mail;

        for (int j = 0; j < postDel.Count; j++)
        {
            int id = postDel[j].nId;

            for (int i = 0; i < mail.sMailNum; i++)
            {
                if (id == mail.mailList[i].nId)
                {
                    nStatusTag = mail.mailList[i].sRstate;
                    affixStatusTag = mail.mailList[i].sAstate;

                    if (nStatusTag == 1 || affixStatusTag == 1)
                    {
                        isShow = true;
                        break;
                    }
                }
            }

        }
        return isShow;
    }

    //点击选择框
    public void Email_Choose_Event( int index )
    {

        // A missing row ends the handler before the sprite lookup or any mailList access.
        GameObject target = GameObject.Find("EmailPanelMainShow" + index);
        MailNode Mail = m_GameSocket.m_emailMessage.m_mail;
        if (target == null)
        {
            return;
        }
        UISlicedSprite Background = target.transform.FindChild("Choose" + index + "/Background" + index).GetComponent<UISlicedSprite>(); ;

        // The checkbox sprite name is the selection state. "sl_not" means unticked, so ticking
        // adds the mail id to postDel and shows the list_pt highlight.
        if (Background.spriteName == "sl_not")
        {
            Background.spriteName = "sl_yes";
            target.transform.FindChild("list_pt").gameObject.SetActive(true);
            DeleteNode dNode = new DeleteNode();
            dNode.nId = Mail.mailList[index].nId;
            postDel.Add(dNode);
        }
        else
        {
            // Unticking removes entries with this mail's id and also clears the select-all flag
            // and its sprite, since not every mail is selected any more.
            Background.spriteName = "sl_not";
            target.transform.FindChild("list_pt").gameObject.SetActive(false);

            for (int i = 0; i < postDel.Count; i++ )
            {
                if (Mail.mailList[index].nId == postDel[i].nId)
                {
                    postDel.RemoveAt(i);
                }
            }

            isChooseAll = false;
            m_EmailPanelWindows.transform.FindChild("Main/Content/SelectAll").GetComponent<UISlicedSprite>().spriteName = "sl_not";

        }
    }

    //点击选择框  全选
    public void SelectAllEmail()
    {
        // With no mail the toggle does not flip and nothing changes.
        MailNode mail = m_GameSocket.m_emailMessage.m_mail;
        if (mail.sMailNum == 0)
        {
            Debug.Log("没有邮件！");
            return;
        }

        isChooseAll = !isChooseAll;      

        GameObject selectAll = m_EmailPanelWindows.transform.FindChild("Main/Content/SelectAll").gameObject;
        int count = 0;
        if (isChooseAll)
        {
            for (int i = 0; i < mail.sMailNum; i++)
            {
                // Select-all only takes mails in state HAVE or BLANK; NOT_EXTRACTED mails are left
                // unticked. Example: states HAVE, NOT_EXTRACTED, BLANK select rows 0 and 2, so
                // count is 2 and the select-all sprite becomes "sl_yes".
                if (mail.mailList[i].sAstate == (int)AffixState.HAVE || mail.mailList[i].sAstate == (int)AffixState.BLANK)
                {
                    GameObject mailTarget = GameObject.Find("EmailPanelMainShow" + i);
                    // Only rows that are still unticked are added, so rows ticked by hand earlier
                    // are not added to postDel a second time.
                    if (mailTarget.transform.FindChild("Choose" + i + "/Background" + i).GetComponent<UISlicedSprite>().spriteName == "sl_not")
                    {
                        DeleteNode dNode = new DeleteNode();
                        dNode.nId = mail.mailList[i].nId;
                        postDel.Add(dNode);
                        mailTarget.transform.FindChild("Choose" + i + "/Background" + i).GetComponent<UISlicedSprite>().spriteName = "sl_yes";

                    }
                    mailTarget.transform.FindChild("list_pt").gameObject.SetActive( isChooseAll );
                    count++;
                }
            }

            // When no mail qualifies, the select-all sprite stays unticked but isChooseAll remains
            // true, so the next click takes the clearing branch.
            if (count > 0)
            {
                selectAll.GetComponent<UISlicedSprite>().spriteName = "sl_yes";
            }
            else
            {
                Debug.Log("没有选中邮件！");
                return;
            }
        }


        else
        {

            // Turning select-all off drops every selection, including rows ticked one by one.
            postDel.Clear();

            selectAll.GetComponent<UISlicedSprite>().spriteName = "sl_not";
            for (int i = 0; i < mail.sMailNum; i++)
            {
                GameObject mailTarget = GameObject.Find("EmailPanelMainShow" + i);
                UISlicedSprite mailBackground = mailTarget.transform.FindChild("Choose" + i + "/Background" + i).GetComponent<UISlicedSprite>();
                mailBackground.spriteName = "sl_not";

                mailTarget.transform.FindChild("list_pt").gameObject.SetActive(isChooseAll);
            }
        }
    }

    //点击删除按钮
    public void Email_Del_Event()
    {
        // If a selected mail is unread or holds an unclaimed attachment, the prompt is given the
        // name "AffirmDelete" to confirm with. Otherwise the request is sent at once.
        if ( CheckDelEmailState() )
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("您删除的邮件中还包含未领取附件 \n或者未读的邮件，\n是否确认删除?","AffirmDelete", false);  
        }
        else
        {
            AffirmDelete();
        }
    }
    private void AffirmDelete()
    {
        
        // Sends every id in postDel. An empty selection sends a count of 0.
        EmailDeleteRequest((short)postDel.Count, postDel);
    }

    public void EmailDeleteResponse()
    {

        DeleteNode deleteNode = m_GameSocket.m_emailMessage.m_delete;

        int nState = deleteNode.sState;

        // Only SUCESS changes local data or UI. Any other state leaves postDel and the list
        // untouched and shows a floating tip.
        if (nState == (int)DeleteState.SUCESS)
        {
            EmailDeleteUI();
        }
        else
        {
            Debug.LogWarning("删除邮件响应: " + "eType" + " = " + nState);
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow( "删除失败", new Vector3( 0f, 0f, -0.1f ) );   //删除失败

            Debug.Log("删除失败");
        }
    }

    public void EmailDeleteUI()
    {
        MailNode mail = m_GameSocket.m_emailMessage.m_mail;

        // Must run before sMailNum is decremented. It destroys the last postDel.Count rows by
        // index, because the remaining mails are redrawn into rows 0 to n-k-1. Example: with 5
        // mails and 2 deleted, rows 4 and 3 go and rows 0 to 2 are refilled.
        EmailDeleteClone();

        for (int j = 0; j < postDel.Count; j++)
        {
            for (int i = 0; i < mail.mailList.Count; i++)
            {

                if (mail.mailList[i].nId == postDel[j].nId)
                {
                    mail.mailList.RemoveAt(i);
                }

            }
        }


        // The count is lowered by the number of selected ids, which assumes each id matched one
        // entry in mailList.
        mail.sMailNum = (short)( mail.sMailNum - postDel.Count );
        postDel.Clear();

        isChooseAll = false;
        m_EmailPanelWindows.transform.FindChild("Main/Content/SelectAll").GetComponent<UISlicedSprite>().spriteName = "sl_not";

        // Redraws the remaining mails into the surviving rows, re-sorting them and unticking every
        // checkbox.
        EmailListInitial();
    }

    public void EmailDeleteClone()
    {
        for (int j = 0; j < postDel.Count; j++)
        {
            // Row names count down from the last index: j = 0 is row sMailNum - 1, j = 1 is the
            // row before it.
            GameObject target = GameObject.Find("EmailPanelMainShow" + (m_GameSocket.m_emailMessage.m_mail.sMailNum - 1 - j));

            if (target != null)
            {
                GameObject.Destroy(target);
                target = null;

                // After each destroyed row, unused assets are unloaded and a garbage collection is
                // forced.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }

    }
    #endregion

    //设置按钮状态
    public void SetButtonState(bool state)
    {
        // Enables or disables every BoxCollider under Main/Content. Reading a mail passes false so
        // the list behind stops taking clicks, and closing the content view passes true again.
        BoxCollider[] colls = m_EmailPanelWindows.transform.FindChild("Main/Content").GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < colls.Length; i++)
        {
            colls[i].enabled = state;
        }
    }



    //点击阅读邮件按钮
    public void Email_Read_Event( int index )
    {

        // index is a row in sorted order, so it maps to mailList[index]. It is stored for the
        // later attachment claim.
        EmailReadRequest( m_GameSocket.m_emailMessage.m_mail.mailList[index].nId );
        m_currentEmailIndex = index;
    }

    #region 阅读邮件


    public void EmailReadResponse()
    {

        MailReadNode nodeRead = m_GameSocket.m_emailMessage.m_mailRead;

        int nState = nodeRead.sState;
        // A state of 0 means failure. Any other value is taken as success.
        if (nState == 0)
        {
            Debug.Log("读取邮件失败！");
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("读取邮件失败", new Vector3(0f, 0f, -0.1f) );   //读取失败
        }
        else
        {
            Debug.Log("读取邮件成功！");
            EmailReadSucess( nodeRead );
        }
    }

    //点击阅读邮件按钮  读取邮件内容的成功
    public void EmailReadSucess( MailReadNode node )
    {
        MailNode mail = m_GameSocket.m_emailMessage.m_mail;
        for (int i = 0; i < mail.sMailNum; i++)
        {
            if (node.nId == mail.mailList[i].nId)
            {
                Debug.Log("将邮件设置为已读");
                // Marks the local copy read so the row icon shows read when the list is redrawn on
                // close.
                mail.mailList[i].sRstate = (int)ReadState.READ;
            }
        }

        EmailContentUI( node );

        SetButtonState(false);
    }


    //点击阅读邮件按钮
    public void EmailContentUI( MailReadNode node )
    {
        EmailContentInitial( node );

        // Brings the content view forward to z -10, in front of the list at z 0.
        m_EmailContentInterface.transform.localPosition = new Vector3(0, 0, -10);
        m_EmailContentInterface.SetActive( true );
    }
    #endregion


    #region  点击邮件内容界面

    public void EmailContentInitial( MailReadNode node )
    {
        MailNode mail = m_GameSocket.m_emailMessage.m_mail;

        Debug.Log("选中阅读邮件的id为" + "  ： " + node.nId);

        // The shown data comes from the matching entry in the local list, not from the read reply.
        // An id with no match leaves the view unchanged.
        for (int i = 0; i < mail.sMailNum; i++)
        {
            if (node.nId == mail.mailList[i].nId)
            {

                SetEmailContent(mail.mailList[i]);
            }
        }
    }

    //点击阅读邮件按钮
    public void SetEmailContent( MailMessageNode node )
    {
        MoneyInfoNode moneyInfo = m_GameSocket.m_itemMessage.m_moneyInfoNode;

        UILabel Sendman = m_EmailContentInterface.transform.FindChild("Matter/Sendman").GetComponent<UILabel>();
        Sendman.text = node.mName;

        UILabel Title = m_EmailContentInterface.transform.FindChild("Matter/Subject").GetComponent<UILabel>();      //邮件标题
        Title.text = node.mTitle;

        UILabel Content = m_EmailContentInterface.transform.FindChild("Matter/MatterTextList/LabelPanel/label").GetComponent<UILabel>();        //邮件内容
        Content.text = node.mContent;


        // The three resource slots are emptied first so a previous mail's values never remain. A
        // BLANK mail then stops here with the slots empty.
        ClearAllResource();

        if (node.sAstate == (int)AffixState.BLANK)
        {
            return;
        }

        if (node.sResLen != 0)
        {
            for (int i = 0; i < node.sResLen; i++)
            {
                // Only slots Item0 to Item2 exist in the panel.
                if (i > 2)//这是道具栏位的限制，邮件的资源最多不能超过3个
                {
                    return;
                }

                Debug.Log("邮件的第  " + i + "个资源");
                Debug.Log("资源类型为  ： " + node.moneyList[i].sId);
                UISprite icon = m_EmailContentInterface.transform.FindChild("Matter/Item" + i + "/Icon").GetComponent<UISprite>();  //资源图标
                icon.enabled = true;
                // The resource id sId is looked up in the money info maps for both the icon name
                // and the display name.
                icon.spriteName = moneyInfo.resourceIconMap[node.moneyList[i].sId].ToString();

                UILabel name = m_EmailContentInterface.transform.FindChild("Matter/Item" + i + "/Label").GetComponent<UILabel>();        //资源名字
                name.text = moneyInfo.resourceMap[node.moneyList[i].sId].ToString();

                UILabel value = m_EmailContentInterface.transform.FindChild("Matter/Item" + i + "/ValueLabel").GetComponent<UILabel>();   //资源数量
                value.text = node.moneyList[i].nNum.ToString();
            }
        }

        // Set before EmailAffixClone, which reads it to decide how many slot objects to create.
        // DeleteAllItems later destroys that same count.
        emailAffixCount = node.sItemLen;
        EmailAffixClone( node );

        for (int i = 0; i < emailAffixCount; i++)
        {
            GameObject matterTarget = m_EmailContentInterface.transform.FindChild("Matter/MatterList/EmailPanelContentMatterp" + i).gameObject;


            // Each slot clone has an Icon and a Label child, and these calls take the first sprite
            // and label found in it.
            UISprite matterIcon = matterTarget.GetComponentInChildren<UISprite>();                    //附件道具的图标
            Debug.Log("生成附件道具   id为  ： " + node.itemList[i].nId);
            matterIcon.spriteName = m_DataBase.item[node.itemList[i].nId].m_strIcon;


            UILabel matterValue = matterTarget.GetComponentInChildren<UILabel>();                      //附件道具的数量
            matterValue.text = node.itemList[i].sNum.ToString();

            // The slot button carries the database item id, not the slot number, so ItemClick
            // receives the id directly.
            matterTarget.GetComponent<UIGameButtonMessage>().index = node.itemList[i].nId;              //按钮点击事件
        }

    }

    //清空所有物品
    public void ClearAllResource()
    {
        // Three is the number of resource slots in the panel, matching the limit in
        // SetEmailContent.
        for (int i = 0; i < 3; i++)
        {
            UISprite icon = m_EmailContentInterface.transform.FindChild("Matter/Item" + i + "/Icon").GetComponent<UISprite>();
            icon.enabled = false;
            icon.spriteName = string.Empty;

            UILabel name = m_EmailContentInterface.transform.FindChild("Matter/Item" + i + "/Label").GetComponent<UILabel>();
            name.text = string.Empty;

            UILabel value = m_EmailContentInterface.transform.FindChild("Matter/Item" + i + "/ValueLabel").GetComponent<UILabel>();
            value.text = string.Empty;
        }

    }
    //克隆文档中附件物品的个数
    public void EmailAffixClone(MailMessageNode node)
    {

        GameObject parantObj = m_EmailContentInterface.transform.FindChild("Matter/MatterList").gameObject;

        GameObject obj = Resources.Load("Windows/Exchange/EmailPanelContentMatterp") as GameObject;
        Debug.Log("有附件的时候  当前邮件的id为   ： " + node.nId);
        Debug.Log("有附件的时候  当前邮件的提取状态为   ： " + node.sAstate);
        // Mails whose attachment is BLANK get no slot objects.
        if (node.sAstate == (int)AffixState.BLANK)
        {
            return;
        }

        for (int i = 0; i < emailAffixCount; i++)
        {
            string str = "EmailPanelContentMatterp" + i;

            GameObject target = GameObject.Find(str);

            // Existing slots are reused by name, and only missing indices are instantiated.
            if (!target)
            {
                GameObject ObjClone = GameObject.Instantiate(obj) as GameObject;

                ObjClone.transform.parent = parantObj.transform;

                ObjClone.name = "EmailPanelContentMatterp" + i;
                // Slots run left to right 90 units apart: slot 2 sits at x 180.
                ObjClone.transform.localPosition = new Vector3(90 * i, 0, 0);
                ObjClone.transform.localScale = new Vector3(1, 1, 1);

                GameObject Icon = ObjClone.transform.FindChild("Icon").gameObject;        //物品Icon
                Icon.name = "Icon" + i;

                GameObject Label = ObjClone.transform.FindChild("Label").gameObject;      //物品的数量
                Label.name = "Label" + i;


            }
        }
    }

    //附件按钮点击事件
    //点击具体的附件道具
    public void ItemClick( int id )
    {
        Debug.Log("当前点击物品的id为  " + id);
        // Every field shown comes from the item table in the database, indexed by the item id.
        string itemName = m_DataBase.item[id].m_strName;
        string icon = m_DataBase.item[id].m_strIcon;
        int salep = m_DataBase.item[id].m_nSalep;
        string saleString = string.Empty;

        // A sale price of 0 is shown as not sellable. Any other price is printed after a coloured
        // label. The [rrggbb] and [-] tags are colour markup in the label text.
        if (salep == 0)
        {
            saleString = "[ff3232]不可出售";
        }
        else
        {
            saleString = "[-]出售价格：[ffe600]" + salep;
        }
        string tips = "[-]使用等级：[ffe600]" + m_DataBase.item[id].m_nUseLv + "\n[-]道具效果：[-]" + m_DataBase.item[id].m_strTips1
            + "\n[-]道具获得：[-]" + m_DataBase.item[id].m_strTips2 + "\n" + saleString;

        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(itemName, icon, tips);
    }

    //点击关闭按钮，返回邮件列表界面
    public void Email_ContentClose_Event()
    {
        // Attachment slots are destroyed before the list is redrawn. The redraw re-sorts the list
        // and refreshes the read icons.
        DeleteAllItems();

        EmailListInitial();

        m_EmailMainInterface.transform.localPosition = new Vector3(0, 0, 0);
        // The content view is parked 10000 units up and deactivated. The selection is reset
        // because the redraw unticks every row.
        m_EmailContentInterface.transform.localPosition = new Vector3(0, 10000, 0);

        isChooseAll = false;
        postDel.Clear();
        SetButtonState(true);
        m_EmailContentInterface.SetActive(false);
    }



    #endregion


    #region 提取附件

    //点击了提取附件按钮
    public void Email_DrawAll_Event()
    {
        Debug.Log("点击了提取附件按钮");
        // Relies on m_currentEmailIndex from Email_Read_Event. The list is not re-sorted while the
        // content view is open, so the index still points at the mail on show.
        EmailExtractRequest( m_GameSocket.m_emailMessage.m_mail.mailList[m_currentEmailIndex].nId );
    }


    public void  EmailExtractResponse()
    {

        MailExtractNode extractNode = m_GameSocket.m_emailMessage.m_mailExtract;

        int nState = extractNode.sState;
        int nId = extractNode.nId;

        // Only MAIL_EXIST counts as success. Each failure state shows a floating tip, and a state
        // not listed here does nothing.
        switch (nState)
        {

            case (int)ExplorerState.NOT_EXIST://邮件不存在或者不是自己的
                Debug.Log("邮件不存在或者不是自己的");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("邮件不存在或者不是自己的",  new Vector3(0f, 0f, -0.1f ));
                break;

            case (int)ExplorerState.MAIL_EXIST:

                Debug.Log("提取附件成功！");
                EmailExtractSucess(nId);
                break;

            case (int)ExplorerState.AFFIX_NOT_EXIST://附件不存在

                Debug.Log("附件不存在");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("附件不存在",  new Vector3(0f, 0f, -0.1f ));
                break;

            case (int)ExplorerState.HAVE_EXTRACTED: //附件已经提取

                Debug.Log("附件已经提取");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("附件已经提取",  new Vector3(0f, 0f, -0.1f ));
                break;

            case (int)ExplorerState.BAG_FULL://背包空间不足

                Debug.Log("背包空间不足");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("背包空间不足",  new Vector3(0f, 0f, -0.1f ));
                break;
        }

    }

    public void EmailExtractSucess(int id)
    {
        // The local attachment is cleared first so that the redraw below sees state BLANK and
        // shows no resources or item slots.
        EmailAffixDelete(id);
        // Redraws from the stored read reply, which is matched against the list by id.
        EmailContentInitial(m_GameSocket.m_emailMessage.m_mailRead);
    }

    /// <summary>
    /// 通过邮件id清除邮件所附带的附件
    /// </summary>
    public void EmailAffixDelete( int id )
    {
        // Destroys the current slot objects, then zeroes the resource and item counts and sets the
        // state to BLANK on every mail with this id.
        DeleteAllItems();
        for (int i = 0; i < m_GameSocket.m_emailMessage.m_mail.mailList.Count; i++)
        {
            if (m_GameSocket.m_emailMessage.m_mail.mailList[i].nId == id)
            {
                m_GameSocket.m_emailMessage.m_mail.mailList[i].sResLen = 0;
                m_GameSocket.m_emailMessage.m_mail.mailList[i].sItemLen = 0;
                m_GameSocket.m_emailMessage.m_mail.mailList[i].sAstate = (int)AffixState.BLANK;
            }
        }
    }

    public void DeleteAllItems()
    {
        // Bounded by emailAffixCount, so it destroys exactly the slot names the last
        // EmailAffixClone call could have created.
        for (int j = 0; j < emailAffixCount; j++)
        {

            GameObject target = GameObject.Find("EmailPanelContentMatterp" + j);

            if (target != null)
            {
                GameObject.Destroy(target);
                target = null;

                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }

    }
    #endregion

    public void GetNewEmail()
    {
        Debug.Log("有新邮件！！");
        MailNewPrompt node = m_GameSocket.m_emailMessage.m_mailNew;
        int nState = node.sState;
        Debug.Log("新邮件状态为  ： " + nState);

        // Only the TRUE state starts the tip coroutine on the prompt handler. Any other state is
        // just logged.
        if (nState == (int)NewMail.TRUE)
        {
            StartCoroutine(MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowEmailTip() );
        }
    }

    public void ReceiveData(ReceiveState state)
    {
        // Single entry point for mail replies from the socket. Each state maps to one handler, and
        // EmailGet has none.
        switch (state)
        {
            case ReceiveState.NewGetEmail:

                GetNewEmail();
                break;

            case ReceiveState.EmailInit:

                EmailListResponse();
                break;

            case ReceiveState.EmailDel:

                EmailDeleteResponse();
                break;

            case ReceiveState.EmailGet:
                break;

            case ReceiveState.EmailExtract:

                EmailExtractResponse();
                break;

            case ReceiveState.EmailRead:

                EmailReadResponse();
                break;
        }
    }

    public void Email_ListClose_Event()
    {
		// Email 图标
		UISprite sprite = MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").GetComponent<UISprite>();
        // Must run before m_mail.Clear() below, because the check reads the mail list. If any mail
        // is unread or unclaimed, the icon shows and its alpha tween plays; otherwise the icon
        // hides with alpha reset to 1.
        if (CheckAllEmailState())
        {
			sprite.gameObject.SetActive(true);
			TweenAlpha ta = sprite.GetComponent<TweenAlpha>();
			ta.enabled = true;
        }
        else
        {
			sprite.gameObject.SetActive(false);
			TweenAlpha ta = sprite.GetComponent<TweenAlpha>();
			ta.enabled = false;
			sprite.GetComponent<UIWidget>().alpha = 1;
        }

        // The local mail data is dropped with the panel, so the next list reply rebuilds both from
        // the server.
        m_GameSocket.m_emailMessage.m_mail.Clear();
        DestroyObject(m_EmailPanelWindows);
        // Nulling the field makes EmailListResponse load a fresh panel next time.
        m_EmailPanelWindows = null;

        isChooseAll = false;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        postDel.Clear();

        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1.0f);
    }

}
