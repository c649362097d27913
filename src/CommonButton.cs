/*
 * Wires a scene's navigation buttons to scene loads and keeps a dropped server login alive. Awake
 * frees unused assets, then takes the connection, loaded data and shared state from the persistent
 * "DontDestory" object. Start adds the scene-data component and finds the announcement label's
 * parent and a scaled panel for the scrolling-notice clipping. ReLoadDengLu resets the login state
 * and sends one login, and Update then resends it every five seconds until login succeeds. Several
 * handlers set an activity string and FB ID on CommonData, and most of these send an FB_Load
 * request before loading "huodong3".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using LitJson;
public class CommonButton : MonoBehaviour
{
    Socket mySock;
    GameObject temp;
    GameObject msgObj;
    /// <summary>
    /// Assigned in Start, not Awake, so SetButtonChange and BtnReturnZhuye depend on Start having
    /// run first.
    /// </summary>
    ComChainingDate ComDate;
    CommonData common;
    LocatValue playerValue;
    LoadData loadData;
    
    Transform labelParent;		//label 父类
    public GameObject viewHelp;
    GameObject lianHuaView;
    public GameObject panel;
    /// <summary>
    /// Panel x-scale divided by 443, worked out once in GetSystemLabel.
    /// </summary>
    public float wh1;		
    public float startx;		//panel原始值
    /// <summary>
    /// Clip width at the starting scale, wh1 times 930; UpDateLabelClipping scales it with the
    /// panel.
    /// </summary>
    public float labelw;		//label原始值
    void Awake()
    {
        //垃圾回收
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        GameObject obj = GameObject.Find("DontDestory");
        if (obj != null)
        {
            // The connection component is read before mySock, because the socket comes from it.
            connect = obj.GetComponent<ConnectServer>();
            loadData = obj.GetComponent<LoadData>();
            if (connect != null)
            {
                mySock = connect.mySock;
            }
        }
        msgCtr = obj.GetComponent<CommonData>().msgBoxCtr;
        common = obj.GetComponent<CommonData>();
        playerValue = obj.GetComponent<LocatValue>();

        LoadFX.Instance.Reset();
    }

    void Start()
    {
        GameObject obj = GameObject.Find("DontDestory");
        ComDate = obj.GetComponent<ComChainingDate>();
        // Popup prefab that each HideMessage call instantiates.
        temp = Resources.Load("changjing/dengjitishi/dengjitishi") as GameObject;
        GetSystemLabel();
    }
    /// <summary>
    /// Time of the last login attempt, which spaces out the retries in Update.
    /// </summary>
    private float reloginTime;		//登录间隔
    public MessageBoxCtr msgCtr;
    private ConnectServer connect;
    //重新登录
    void ReLoadDengLu()
    {
        // Saves the disconnect count before the increment below, so lastDicCount keeps the
        // previous value.
        common.lastDicCount = common.disconnectCount;
        common.msgBoxCtr.CloseAllBox(false);
        // This flag, together with IsLoginSuccess being false, lets Update keep retrying.
        common.allowReLogin = true;
        LoadFX.Instance.Close();

        // Stamping the time here makes Update wait five seconds after this immediate attempt
        // before the next one.
        reloginTime = Time.time;
        common.IsLoginSuccess = false;
        common.disconnectCount++;
        common.DrawTexture = true;
        ReLogin();
    }

    //向服务器发送登录账户信息
    void ReLogin()
    {
        // Turns input back on for the persistent button camera before any login is attempted.
        GameObject.Find("DontDestory").transform.FindChild("UI_Button/Buttons_Camera").GetComponent<UICamera>().enabled = true;
        if (connect.IsConnected && !common.IsLoginSuccess && !string.IsNullOrEmpty(connect.UserName))
        {
            JsonData jd = new JsonData();
            // A nonzero pay_code in the first pay-interface entry selects the platform login (ID
            // plus name). Otherwise a password login is built only when a password is stored.
            if (loadData.payinterfaceList[0].pay_code != 0)
            {
                jd["Type"] = (int)MessageAll.Login_Platform_C2S;
                jd["ID"] = loadData.payinterfaceList[0].pay_code;
                jd["Name"] = connect.UserName;
            }
            else
            {
                if (!string.IsNullOrEmpty(connect.UserPassword))
                {
                    jd["Type"] = (int)MessageAll.Login_C2S;
                    jd["Name"] = connect.UserName;
                    jd["Password"] = connect.UserPassword;
                }
            }
            // Each outgoing message is the JSON text followed by a carriage return.
            string str = JsonMapper.ToJson(jd) + "\r";
            connect.AsyncSend(str);

            Debug.Log("ReLogin......");
        }
    }

    void Update()
    {
        //断线重连
        if (connect.IsConnected && Time.time - reloginTime > 5 && !common.IsLoginSuccess && common.allowReLogin)
        {
            reloginTime = Time.time;
            ReLogin();
        }
    }

    //点击按钮发生的变换
    void SetButtonChange(GameObject obj)
    {
        if (obj == null)
            return;
        // The string stays empty for an unlisted button name, so the Length check below skips any
        // scene change.
        string str = string.Empty;
        // Cleared on every click, even for names that match no case.
        ComDate.IsSelectHeroScene = false;
        switch (obj.name)
        {
            case "Button_HomePage":
                ComDate.ResetNum();
                str = "zhuye";
                break;
            case "Button_FB":

                ComDate.ResetNum();
                str = "fb";
                break;
            case "Button_Shop":
                ComDate.ResetNum();
                str = "Mall";
                break;
            case "Button_Friend":
                ComDate.ResetNum();
                str = "friend";
                break;
            case "Button_chouka":
                ComDate.ResetNum();
                str = "kaipaichoujiang";
                break;
            case "Button_System":
                ComDate.ResetNum();
                str = "xitongshezhi";
                break;
            // Opens the same "fb" scene as Button_FB.
            case "Button_xiangqing":

                ComDate.ResetNum();
                str = "fb";
                Debug.Log("Button_xiangqin");
                break;
        }
        if (str.Length > 0)
        {
            // Does not restart the scene that is already loaded.
            if (Application.loadedLevelName != str)
            {
                LoadFX.Instance.StartClose(str);
            }
        }
    }

    //加载新服网站
    void LoadURL()
    {

        Application.OpenURL("http://www.game-portal.example/xyd");
    }

    /// <summary>
    /// Coroutine that spawns the popup at a fixed spot at double scale, shows one sprite and
    /// destroys it after half a second.
    /// </summary>
    IEnumerator HideMessage()
    {
        msgObj = Instantiate(temp, new Vector3(0, -1200, -120), Quaternion.identity) as GameObject;
        msgObj.transform.localScale = new Vector3(2f, 2f, 1);
        msgObj.SetActive(true);
        UISprite spr = msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>();
        spr.spriteName = "zanweikaifang";
        yield return new WaitForSeconds(0.5f);
        msgObj.SetActive(false);
        Destroy(msgObj);
    }
    //返回主页

    void BtnReturnZhuye()
    {
        ComDate.ZhuYeMianHinfoClick[0] = false;
        //加载界面
        if (ComDate.IsClickHinfoLvUp)
        {
            // After a level-up click it goes straight to "Hupgrade2"; otherwise it goes back to
            // "zhuye" through LoadFX.
            Application.LoadLevel("Hupgrade2");
        }
        else
        {
            LoadFX.Instance.StartClose("zhuye");
        }
    }

    //加载活动
    void ToHuodong()
    {
        Application.LoadLevel("huodong");
    }

    //转向蟠桃园界面
    void ToPantaoyuan()
    {
        // Every activity handler sets a tab string and an FB ID, then loads a scene. Only some of
        // them call RequireFBInfo before the load.
        CommonData.instance.HuoDongString = "pantaoyuanbq";
        CommonData.instance.SetCurFBID(70010);
        RequireFBInfo(CommonData.instance.GetCurFBID());
        Debug.Log("pantaoyuanbq");
        Application.LoadLevel("huodong3");
    }
    void ToWuzhuangguan()
    {
        CommonData.instance.HuoDongString = "wuzhuangguanbq";
        CommonData.instance.SetCurFBID(70011);
        RequireFBInfo(CommonData.instance.GetCurFBID());
        Debug.Log("wuzhuangguanbq");
        Application.LoadLevel("huodong3");
    }
    void ToChumo()
    {
        // Uses the same tab string as ToPantaoyuan, with ID 70012, and sends no FB_Load request.
        CommonData.instance.HuoDongString = "pantaoyuanbq";
        CommonData.instance.SetCurFBID(70012);
        Debug.Log("sbblbq");
        Application.LoadLevel("huodong3");
    }
    // 神兵百炼
    void ToShenbingBailian()
    {
        CommonData.instance.HuoDongString = "zuoqibq";
        CommonData.instance.SetCurFBID(70012);
        RequireFBInfo(CommonData.instance.GetCurFBID());
        Debug.Log("sbblbq");
        Application.LoadLevel("huodong3");
    }
    void ToXinyuan()
    {
        // Sets ID 70011 and, unlike ToWuzhuangguan, sends no request.
        CommonData.instance.HuoDongString = "canyu";
        CommonData.instance.SetCurFBID(70011);
        Debug.Log("canyu");
        Application.LoadLevel("huodong3");
    }
    // 铜钱
    void LoadXiYouDou()
    {
        CommonData.instance.HuoDongString = "huodongqian";
        CommonData.instance.SetCurFBID(70012);
        Debug.Log("huodongqian");
        Application.LoadLevel("huodong3");
    }

    //发送查看副本进度消息
    void RequireFBInfo(int _FBID)
    {
        string strJson = string.Empty;
        JsonData jd = new JsonData();
        jd["Type"] = (int)MessageAll.FB_Load;
        jd["FBID"] = _FBID;
        strJson = JsonMapper.ToJson(jd) + "\r";
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(strJson);
    }

    void LoadWuZhong()
    {
        CommonData.instance.HuoDongString = "wuzhonghuiju";
        CommonData.instance.SetCurFBID(70013);
        RequireFBInfo(CommonData.instance.GetCurFBID());
        Debug.Log("wuzhonghuiju");
        Application.LoadLevel("huodong3");
    }
    void ToGate()
    {
        Application.LoadLevel("Gate");
    }
    void ToFriend()
    {
        Application.LoadLevel("friend");
    }
    void ToFuben()
    {
        Application.LoadLevel("fb");
    }
    void LoadXinYuan()
    {
        // Shows the NotGetTime entry as an error box instead of changing scene.
        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NotGetTime].Content, null, string.Empty);
    }
    void LoadChumo()
    {

        Application.LoadLevel("shijieboss");
    }
    void ToShengji()
    {
        LoadFX.Instance.StartClose("zhuye");
    }

    //关卡界面返回上级界面
    void GuanKaFanHui()
    {
        ZhanDouBefore tempBefore = GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore;
        // The screen the player opened before the fight decides the return scene. FubenGuanka and
        // any unlisted value both go to "Gate".
        switch (tempBefore)
        {
            case ZhanDouBefore.Chumo:
                Application.LoadLevel("shijieboss");
                break;
            case ZhanDouBefore.HuoDong:
                Application.LoadLevel("huodong");
                break;
            case ZhanDouBefore.FubenGuanka:
                Application.LoadLevel("Gate");
                break;
            default:
                Application.LoadLevel("Gate");
                break;
        }

    }

    public void SendDreamEnterMsg()
    {
        JsonData jd = new JsonData();
        jd["Type"] = (int)MessageAll.Dream_Enter_C2S;
        // Passes the JsonData object to AsyncSend rather than a serialized string.
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(jd);
    }

    #region 获取系统中的各个label对象
    void GetSystemLabel()
    {
        // 获取系统公告的label
        GameObject ui_root = GameObject.Find("UI Root (2D)");
        // Takes the first label named "Announcement" and keeps its parent for clipping.
        UILabel[] AllLabel = ui_root.transform.GetComponentsInChildren<UILabel>();

        for (int i = 0; i < AllLabel.Length; i++)
        {
            if (AllLabel[i].gameObject.name == "Announcement")
            {
                labelParent = AllLabel[i].transform.parent;
                AllLabel[i].GetComponent<NoticeCtr>().fStartX = 550;
                break;
            }
        }

        // Tries PanelXMB, then Myfriend, then Hdeploy. If none is found, panel and the scale
        // values keep their earlier settings.
        Transform panelObj_Mystoire = (ui_root.transform.Find("Camera/Anchor/PanelXMB"));
        if (panelObj_Mystoire == null)
        {
            panelObj_Mystoire = ui_root.transform.Find("Camera/Anchor/Myfriend");
        }
        if (panelObj_Mystoire == null)
        {
            panelObj_Mystoire = ui_root.transform.Find("Camera/Anchor/Hdeploy");
        }
        if (panelObj_Mystoire != null)
        {
            panel = panelObj_Mystoire.gameObject;
            startx = panel.transform.localScale.x;
            // Example: a starting x-scale of 886 gives wh1 = 2 and labelw = 1860.
            wh1 = startx / 443;//界面缩放比例
            labelw = wh1 * 930;  //label的宽度
        }
    }
    #endregion

    #region 跑马灯---滚动变换
    /// <summary>
    /// Clip width follows the panel's scale change since Start. For example, if startx is 886 and
    /// the scale is now 443, wh = 0.5, and with labelw 1860 the width is 930.
    /// </summary>
    void UpDateLabelClipping()
    {
        // Skipped when no announcement label was found; the panel must also have been set by
        // GetSystemLabel.
        if (labelParent)
        {
            float wh = panel.transform.localScale.x / startx;
            labelParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, labelw * wh, 0);
        }
    }

    #region chat info
    private static Dictionary<string, int> bz;

    #endregion
}
#endregion


//聊天信息
public class ChatInfo
{
    /// <summary>
    /// Message type code.
    /// </summary>
    public int nType;											//类型
    public string strName;										//角色名字
    public string strChat;										//聊天信息
}

public class ZXInfo
{
    /// <summary>
    /// Fields are private with no accessors, so nothing outside the class can read them.
    /// </summary>
    private int nID;											//专心属性ID
    private int nStar;											//专心等级
    private int nPro;											//专心属性值
}

//掉落数据
public class DropData
{
    /// <summary>
    /// Kind of dropped item; nID names the item within that kind.
    /// </summary>
    public int Type;	//掉落类型
    public int nID;		//掉落ID
}
