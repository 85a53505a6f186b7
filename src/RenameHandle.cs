/*
 * Drives the rename window for a role or a guild. OpenRenameWindow loads the panel on first use,
 * sets its text for mode 1 or 2 and stores the mode in m_currentSelect. RenameOk_Event reads that
 * mode and routes to RoleRename or GuildRename. Both check length, spaces, the U+4E00–U+9FFF range
 * via RenameIsChina and the word filter before writing the name into the socket's send cache. The
 * server's answers arrive through GuildRenameResponse and RoleRenameResponse, which close the
 * panel on result 0 or show a floating tip for the known error codes.
 */
using UnityEngine;

using System.Collections.Generic;



/****************帮派 角色 重命名 实现类**********************/
public class RenameHandle : MonoBehaviour {


    /// <summary>
    /// Cached in Start from MainScript; every send and every role check below reads through it.
    /// </summary>
    private GameSocket m_GameSocket;
    //重命名窗口
    public GameObject m_RenameWindow;
    //1角色重命名 2帮派重命名
    private int m_currentSelect;


	    // Use this for initialization
	void Start () {
        // This runs when Unity starts the component, so any method called before Start sees
        // m_GameSocket as null.
        m_GameSocket=MainScript.m_GameSocket;
        
	}
	

    //打开 角色／帮派 重命名窗口 1角色重命名,2帮派重命名
    public void OpenRenameWindow(int select)
    {

        //检测是否请求帮派改名
        if (select == 2)
        {
            // Only a schoolPosition of 1 may open guild mode; any other value shows a floating tip
            // and returns before the panel is loaded or the stored mode changes.
            if (m_GameSocket.m_roleMessage.m_roleInfoNode.schoolPosition != 1)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("您不是掌门，无法使用帮会改名卡", new Vector3(0, 0, -1));
                return;
            }
        }

        // When UIOnline.ifrun is false, the daily handler's movement is stopped before the window
        // opens.
        if (!MainScript.GetAnchor.GetComponent<UIOnline>().ifrun)
        {
            MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove();
        }
        
        
        // The panel is loaded once and reused. CloseRenamePanel destroys it and nulls this field,
        // so the next call loads a fresh copy under the anchor at z -10.
        if (m_RenameWindow == null)
        {
            m_RenameWindow = LoadResources.GetResourceObject("Windows/Rename/RenamePanel", MainScript.GetAnchor.transform);
            m_RenameWindow.transform.localPosition = new Vector3(0, 0, -10);
        }

        GameObject des = m_RenameWindow.transform.FindChild("Des").gameObject;
        GameObject tit = m_RenameWindow.transform.FindChild("Title").gameObject;

        // Mode 1 and mode 2 each set the hint text, the title sprite and the random-name button.
        // Any other select value leaves these as they were but is still stored below, and
        // RenameOk_Event then matches no case.
        if (select == 1)
        {
            des.GetComponent<UILabel>().text = "请输入2-6字的中文角色名称";
            tit.GetComponent<UISprite>().spriteName = "tit_01";

            //显示随机名字按钮
            m_RenameWindow.transform.FindChild("RandomButton").gameObject.SetActive(true);
        }
        if (select == 2)
        {
            des.GetComponent<UILabel>().text = "请输入2-4字的中文门派名称";
            tit.GetComponent<UISprite>().spriteName = "tit_02";
            //隐藏随机名字按钮
            m_RenameWindow.transform.FindChild("RandomButton").gameObject.SetActive(false);
        }
        // Stored last, so that RenameOk_Event later knows which validation and which request to
        // use.
        m_currentSelect = select;

        

    }

    //关闭窗口
    private void CloseRenamePanel()
    {
        if (m_RenameWindow != null)
        {
            Destroy(m_RenameWindow);
            m_RenameWindow = null;
        }

        // After the window is destroyed, unused assets are unloaded and a full garbage collection
        // is forced before the bag panels are reset.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        //自动关闭详细描述窗口
        MainScript.GetAnchor.GetComponent<UIGameBagHandle>().ShowItemInfoPanel(-1); //道具不存在时关闭显示
        MainScript.GetAnchor.GetComponent<UIGameBagHandle>().ShowSelectedState(-1); //关闭道具选中框
    }



    //获取随机名字
    public void GetRandomName()
    {
        Debug.Log("选取随机名字");


        //显示随机名字
        Transform UI_Input = m_RenameWindow.transform.FindChild("Input");


       
        // Integer Random.Range excludes its upper bound, so ran_01 falls in 1..236 and ran_02 in
        // 1..Count-1; index 0 is never picked.
        int ran_01 = Random.Range(1,237);
        int ran_02 = Random.Range(1, MainScript.GetDataBase.randomName.Count);

        string surname =MainScript.GetDataBase.randomName[ran_01].m_surname;
        string name =string .Empty;

        //区分性别获取名字
        int sex = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;

        // An sProfession of 4 takes the m_woman column, and every other value takes m_man. The
        // surname and the given name come from independent rows.
        if (sex == 4)
        {
            name = MainScript.GetDataBase.randomName[ran_02].m_woman;
        }
        else
        {
            name = MainScript.GetDataBase.randomName[ran_02].m_man;
        }
        //设置提示输入框
        UI_Input.GetComponent<UIInput>().text =surname +name ;
        
    }




    //确定重命名 方法
    public void RenameOk_Event()
    {


        switch (m_currentSelect)
        {

            //角色重命名
            case 1:
                RoleRename();break;

            case 2:
                GuildRename();break;



        }


    }



    //角色重命名
    private void RoleRename()
    {
        string name = m_RenameWindow.transform.FindChild("Input").GetComponent<UIInput>().text;
        Debug.Log("角色确认改名  name : "+name);
        // Length counts UTF-16 units, so "张三" has length 2 and passes. A half-width or full-width
        // space anywhere rejects the name.
        if (name.Length < 2 || name.Length > 6 || name.Contains(" ") || name.Contains("　"))
        {

           
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("请输入2-6个汉字", null, null);
            return;

        }
        if (!RenameIsChina(name))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("请输入2-6个汉字", null, null);
            Debug.Log("判断是中文");
            return;
        }

        //检测是否有敏感字
        string ConvertState = ConversionState.GetValidWords(name);

        // The name is sent only if the filter returns it unchanged; any banned word masks part of
        // it and blocks the request.
        if (!ConvertState.Contains(name))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("敏感字啊.不要太粗鲁好吧！",null,null);
            return;
        }


        //发送数据
        short len = (short)System.Text.Encoding.UTF8.GetByteCount(name);
        // The length is the UTF-8 byte count: "张三" is 6 bytes, so len is 6 and BeginWrite receives
        // 20. The name is written between BeginWrite and EndWrite, then Send is called.
        m_GameSocket.m_SendCache.BeginWrite((short)(len + 14), 13, 31);
        m_GameSocket.m_SendCache.WriteString(name, len);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();

        Debug.Log("数据发送成功");

    }
    //帮派重命名
    private void GuildRename()
    {
        string name = m_RenameWindow.transform.FindChild("Input").GetComponent<UIInput>().text;
        Debug.Log("帮派确认改名  name : " + name);
        // These are the same checks as RoleRename, but the cap is 4 characters instead of 6.
        if (name.Length < 2 || name.Length > 4 || name.Contains(" ") || name.Contains("　"))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("请输入2-4个汉字", null, null);
            return;

        }
        if (!RenameIsChina(name))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("请输入2-4个汉字", null, null);
            Debug.Log("判断是中文");

            return;
        }
        //检测是否有敏感字
        string ConvertState = ConversionState.GetValidWords(name);

        if (!ConvertState.Contains(name))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("敏感字啊.不要太粗鲁好吧！", null, null);
            return;
        }


        //发送数据
        short len = (short)System.Text.Encoding.UTF8.GetByteCount(name);
        // Same frame layout as the role send, with 45 and 29 in place of 13 and 31.
        m_GameSocket.m_SendCache.BeginWrite((short)(len + 14), 45, 29);
        m_GameSocket.m_SendCache.WriteString(name, len);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();

        Debug.Log("数据发送成功");

    }





    //判断是否是中文字符
	// 使用：RenameIsChina("我是中国人");//返回 true
    public bool RenameIsChina(string CString)
    {
        //声明一个变量为返回值
        bool BoolValue = false;
        int newV; 
        // The bounds parse to 0x4E00 and 0x9FFF, and each character must lie between them. "我是"
        // returns true, while "我a" stops at 'a' (0x61) and returns false.
        int start = System.Convert.ToInt32("4e00", 16); //判断是否全是汉字
        int end = System.Convert.ToInt32("9fff", 16);
        // An empty string never enters the loop, so the result stays false.
        for (int i = 0; i < CString.Length; i++)
        {
            try
            {
                // ConvertToUtf32 throws on a lone surrogate, and the catch turns that into false.
                // A valid surrogate pair yields a code point above 0xFFFF, which is outside the
                // range and also returns false.
                newV = char.ConvertToUtf32(CString, i);
                if (newV >= start && newV <= end)
                {
                    BoolValue = true;
                }
                else
                {
                    BoolValue = false;
                    break;
                }
            }
            catch (System.Exception)
            {
                BoolValue = false;
                break;
            }
        }
          return BoolValue;
    }




    //帮派重命名返回
    public void GuildRenameResponse()
    {
        Debug.Log("帮派修改名称返回");
        GuildRenameNode node = m_GameSocket.m_SchoolMessage.m_GuildRenameNode;

        int state = node.sResult;
        Debug.Log("帮派改名返回 status （0=成功,1=重名,2=名字非法,3=没有改名卡,4=不是掌门）： " + state);
        // Codes other than 0 to 4 match no case, so no tip is shown and the panel stays open.
        switch (state)
        {
            case 0: CloseRenamePanel(); break;
            case 1: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("此名字已经被使用", new Vector3(0, 0, -1)); break;
            case 2: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("名字非法", new Vector3(0, 0, -1)); break;
            case 3: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("没有改名卡", new Vector3(0, 0, -1)); break;
            case 4: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("您不是掌门无法使用改名卡", new Vector3(0, 0, -1));break;
        }


    }



    public void RoleRenameResponse()
    {
        Debug.Log("角色修改名称返回");
        RoleRenameNode node = m_GameSocket.m_roleMessage.m_RoleRenameNode;

        int state = node.sResult;
        Debug.Log("帮派改名返回 status (0=成功,1=重名,2=名字非法,3=没有改名卡)： " + state);
        // Only codes 0 to 3 are handled here; 4 or any other code leaves the panel open without a
        // tip.
        switch (state)
        {
            case 0: CloseRenamePanel(); break;
            case 1: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("此名字已经被使用", new Vector3(0, 0, -1)); break;
            case 2: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("名字非法", new Vector3(0, 0, -1)); break;
            case 3: MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("没有改名卡", new Vector3(0, 0, -1)); break;

        }



    }










}
