/*
 * Drives the login and character-creation screens: it reads and checks what the player types,
 * picks a server address, sends JSON requests to the server and reacts to the replies. Update runs
 * every frame. It polls MsgReceipt for a new reply and handles it in ReceiptFunction, waits for
 * the connection before a pending quick login, and tracks which carousel item is centred. Button
 * handlers and reply handlers build requests through MsgPass, which sends them through the
 * ConnectServer component on the persistent "DontDestory" object. The account and password are
 * kept in fields and in PlayerPrefs, so later screens and the next session can reuse them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using LitJson;

/// <summary>
/// Attached in both the "denglu" and "SelectRole" scenes; Start and InitAddressList branch on
/// Application.loadedLevelName, so the same component behaves differently in each scene.
/// </summary>
public class AllMessage : MonoBehaviour
{
    public ResultState state;
    /// <summary>
    /// Filled from the input labels, from SetUserInfo or from PlayerPrefs, and read by MsgPass when
    /// it builds a login request.
    /// </summary>
    string account;
    string password;
    public GameObject start;
    public GameObject m_goLoading;

    public GameObject accountInput;
    public GameObject passwordInput;
    public GameObject CD_KeyInput;
    public GameObject login;
    public GameObject nameInput;
    string playerName;
    string CD_Key;
    /// <summary>
    /// The carousel item centred most recently, set by Update; SelectSkip sends its name as the
    /// chosen entry, falling back to "Item 3" when nothing is set.
    /// </summary>
    public GameObject xuanshang;
    public GameObject xiage1;
    public GameObject xiage2;
    public GameObject xiage3;
    public GameObject xiage4;
    public GameObject xiamianshuoming;


    /// <summary>
    /// Server buttons in the same order as loadData.AddressList; SetAddress maps a clicked button
    /// to an address by its index here.
    /// </summary>
    public GameObject[] m_goServer;
    public UILabel m_ulServerName;

    //正则表达式
    string RegAccount = @"^[A-Za-z0-9_]+$";
    /// <summary>
    /// Passwords are letters and digits only, one or more; checkName also uses this pattern on
    /// single characters to accept letters and digits in role names.
    /// </summary>
    string RegPassword = @"^[A-Za-z0-9]+$";
    /// <summary>
    /// Matches a run of characters in the common CJK ideograph range; checkName applies it one
    /// character at a time.
    /// </summary>
    string ChineseCharacter = @"^[一-龥]+$";
    /// <summary>
    /// Digits only; check_cd_key applies it to each character of the invitation code.
    /// </summary>
    string RegNum = @"^[0-9]+$";


    string actName;
    float mousePosition;



    ////////////////////////////////////////////////////


    public System.Net.Sockets.Socket mySock;
    MessageAll msgState;
    string sendMsg;
    byte[] buffer;
    int actId;
    GameObject msgManager;
    MsgReceipt myReceipt;

    GameObject uiStart;

    GameObject MessageBox;
    GameObject UIGridObject;
    UICenterOnChild UICenterOnChildObj;
    /// <summary>
    /// The item whose "Sprite (Jieshao)" child is currently shown, so Update can hide it again when
    /// the centred item changes.
    /// </summary>
    GameObject tmpLastCenterOnChildObj;

    CommonData common;
    MessageBoxCtr msgctr;
    LoadData loadData;
    ConnectServer connectServer;

    SelectRole selectRole;

    /// <summary>
    /// Set by QuickLogin; Update clears it and runs OnQuickLogin once connectServer reports a
    /// connection, so the login is not sent before the socket is up.
    /// </summary>
    bool bShowQuickLogin;

    void Awake()
    {

        // Frees assets left over from the previous scene before this scene caches its references.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        uiStart = GameObject.Find("UIRoot(2D)/Main Camera/Anchor/Panel/Start");
        MessageBox = GameObject.Find("Messagebox");
        if (MessageBox != null)
        {
            msgctr = MessageBox.GetComponent<MessageBoxCtr>();
        }
        // Every shared component is read from this object, so it must exist when the scene loads
        // or the GetComponent calls below throw.
        msgManager = GameObject.Find("DontDestory");
        common = msgManager.GetComponent<CommonData>();
        myReceipt = msgManager.GetComponent<MsgReceipt>();
        loadData = msgManager.GetComponent<LoadData>();
        connectServer = msgManager.GetComponent<ConnectServer>();
        mySock = msgManager.GetComponent<ConnectServer>().mySock;
        // These default texts double as "nothing entered" markers: CheckName rejects the role-name
        // one, and Check_CDKey and MsgPass treat the invitation-code one as no code given.
        playerName = "请输入您的角色名称";
        CD_Key = "请输入邀请码";
    }
    public void SetUserInfo(string strname, string strpassword)
    {
        account = strname;
        password = strpassword;
    }

    void Start()
    {
        // Register and landing buttons are hidden for a platform build (pay_code non-zero), and
        // the UC SDK is started only for pay code 27; this happens only before UCConfig.logined is
        // set.
        if (Application.loadedLevelName.Equals("denglu"))
        {
            if (!UCConfig.logined)
            {
                if (loadData.payinterfaceList[0].pay_code!=0)
                {
                    start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
                    start.transform.FindChild("LandingButton").gameObject.SetActive(false);

                    if (27 == loadData.payinterfaceList[0].pay_code)
                    {
                        UCGameSdk.setLogLevel(2);
                        UCGameSdk.setOrientation(0);
                        print ("登入初始化sdk+cpid:"+UCConfig.cpid+"gameid:"+UCConfig.gameid+"serverid:"+ UCConfig.serverid);
                        
                        UCGameSdk.initSDK(UCConfig.debugMode,2,UCConfig.cpid,UCConfig.gameid,UCConfig.serverid,"firstService",true,true);
                    }
                }
                else
                {
                    start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(true);
                    start.transform.FindChild("LandingButton").gameObject.SetActive(true);
                }
            }
            // Runs in the login scene whether or not the SDK branch above ran, so the server list
            // is always filled there.
            InitAddressList();
        }
        else if (Application.loadedLevelName.Equals("SelectRole"))
        {
            // selectRole is assigned only in the "SelectRole" scene; ReceiptFunction and MsgPass
            // dereference it when handling player replies and creating a player.
            selectRole = GameObject.Find ("MessageTaget").GetComponent<SelectRole>();
        }
    }

    void Update()
    {
        // The socket can be created after this component wakes, so it is fetched again each frame
        // until ConnectServer has one.
        if (null == mySock)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }

        ReceiptFunction();

        if (bShowQuickLogin && connectServer.IsConnected)
        {
            bShowQuickLogin = false;
            OnQuickLogin();
        }


        // Acts only when the centred child has changed since the last frame. On the first change
        // the previous item is still null, so it is set to the new one, hidden, then shown again
        // straight away.
        if (UICenterOnChildObj != null && UICenterOnChildObj.centeredObject != null && tmpLastCenterOnChildObj != UICenterOnChildObj.centeredObject)
        {
            if (!tmpLastCenterOnChildObj)
            {
                tmpLastCenterOnChildObj = UICenterOnChildObj.centeredObject;
            }
            tmpLastCenterOnChildObj.transform.FindChild ("Sprite (Jieshao)").gameObject.SetActive (false);
            tmpLastCenterOnChildObj = UICenterOnChildObj.centeredObject;
            tmpLastCenterOnChildObj.transform.FindChild("Sprite (Jieshao)").gameObject.SetActive(true);
            xuanshang = tmpLastCenterOnChildObj;
        }
    }




    /// <summary>
    /// Shows one server button per address and labels each one. It assumes m_goServer has at least
    /// as many entries as AddressList.
    /// </summary>
    void InitAddressList()
    {
        if (Application.loadedLevelName != "denglu")
            return;
        for (int i = 0; i < loadData.AddressList.Count; ++i)
        {
            m_goServer[i].transform.FindChild("Label").GetComponent<UILabel>().text = loadData.AddressList[i].getName();
            m_goServer[i].SetActive(true);
        }

        // Shows the saved server choice by name. A saved index that is no longer valid, for
        // example 5 with 3 addresses, is reset to 0 before use.
        if (!PlayerPrefs.HasKey("LoginAddress"))
        {
            m_ulServerName.text = loadData.AddressList[0].getName();
        }
        else
        {
            if (PlayerPrefs.GetInt("LoginAddress") >= loadData.AddressList.Count)
            {
                PlayerPrefs.SetInt("LoginAddress", 0);
            }
            m_ulServerName.text = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getName();
        }
    }

    /// <summary>
    /// Only the button named "Button_denglu" is handled. It copies the typed account and password
    /// into the fields and into ConnectServer, then sends a Login_C2S request.
    /// </summary>
    public void StartSkip(GameObject taget)
    {
        switch (taget.transform.name)
        {
            case "Button_denglu":
                account = accountInput.GetComponentInChildren<UILabel>().text;
                password = passwordInput.GetComponentInChildren<UILabel>().text;
                msgManager.GetComponent<ConnectServer>().UserName = account;
                msgManager.GetComponent<ConnectServer>().UserPassword = password;
                MsgPass(MessageAll.Login_C2S);
                break;
        }
    }
    /// <summary>
    /// Refreshes the server settings, then defers the login itself to Update, which calls
    /// OnQuickLogin once the connection is up.
    /// </summary>
    public void QuickLogin(GameObject target)
    {
        connectServer.ChangeServerInfo();
        SetIsShowQuickLogin(true);
    }
    void OnQuickLogin()
    {
        // Empty credentials fall back to the ones saved by an earlier login or registration. With
        // none saved either, an anonymous Login_Quick_Req is sent, so the server creates or picks
        // the account.
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
        {
            account = PlayerPrefs.GetString("username"); 
            password = PlayerPrefs.GetString("userPassWord");
        }
        msgManager.GetComponent<ConnectServer>().UserName = account;
        msgManager.GetComponent<ConnectServer>().UserPassword = password;
        Debug.Log("account   "+PlayerPrefs.HasKey("username") + PlayerPrefs.GetString("username") + "     userPassWord  " + PlayerPrefs.HasKey("userPassWord"));

        if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password))
        {
            MsgPass(MessageAll.Login_C2S);
        }
        else
        {
            MsgPass(MessageAll.Login_Quick_Req);
        }
    }

    /// <summary>
    /// Registration path: nothing is sent unless CheckRegisterInfo passes, and only the button
    /// named "Button_zhuce" reads the fields and sends Login_Normal_Req.
    /// </summary>
    public void ButtonLoginOnClick(GameObject target)
    {
        if (CheckRegisterInfo() == false)
            return;
        if (target.transform.name == "Button_zhuce")
        {
            GameObject[] registerInfo = GameObject.FindGameObjectsWithTag("LoginInfo");
            foreach (GameObject info in registerInfo)
            {
                if (info.transform.name == "Input_userName")
                {
                    account = info.transform.GetComponentInChildren<UILabel>().text;
                }
                else if (info.transform.name == "Input_passWord")
                {
                    password = info.transform.GetComponentInChildren<UILabel>().text;
                }
            }
            // Saved before the request goes out, so the Landing panel and quick login can refill
            // these values later.
            PlayerPrefs.SetString("username", account);
            PlayerPrefs.SetString("userPassWord", password);
            MsgPass(MessageAll.Login_Normal_Req);

            if (uiStart == null)
            {
                return;
            }
        }
    }
    /// <summary>
    /// Returns from the login panel to the "MainStart" panel.
    /// </summary>
    void CancelInLogin(GameObject target)
    {
        if (null == uiStart)
        {
            return;
        }
        Transform MainTrans = uiStart.transform.FindChild("MainStart");
        ChangeUI(MainTrans.gameObject);
    }

    /// <summary>
    /// Handler for a server button: it shows the main panel again, then stores the address that
    /// belongs to the clicked button.
    /// </summary>
    void CancelInLanding(GameObject target)
    {
        if (null == uiStart)
        {
            return;
        }
        print("选择服务器点击");
        Transform ServerTrans = uiStart.transform.FindChild("MainStart");
        ChangeUI(ServerTrans.gameObject);
        SetAddress(target);
        print("选择服务器结束");
    }

    void CancelInServer(GameObject target)
    {
        if (null == uiStart)
        {
            return;
        }
        Transform LoadingTrans = uiStart.transform.FindChild("Server");
        ChangeUI(LoadingTrans.gameObject);
    }
    /// <summary>
    /// Finds the clicked button by reference in m_goServer and uses that index for AddressList and
    /// for the saved "LoginAddress" key. When nothing matches, the connection settings stay as they
    /// were.
    /// </summary>
    void SetAddress(GameObject target)
    {
        for (int i = 0; i < m_goServer.Length; ++i)
        {
            if (m_goServer[i] == target)
            {
                print("地址下标:" + i);
                connectServer.IP = loadData.AddressList[i].getIp();
                connectServer.Port = loadData.AddressList[i].getPort();
                m_ulServerName.text = loadData.AddressList[i].getName();
                print("设置地址信息完成:");
                PlayerPrefs.SetInt("LoginAddress", i);
                print("设置地址下标完成:" + i);

                return;
            }
        }
        print("设置地址信息失败，没有找到成员");
    }

    /// <summary>
    /// Acts as a panel switch: every active object tagged "GameStart" is hidden, then only NextObj
    /// is shown.
    /// </summary>
    void ChangeUI(GameObject NextObj)
    {
        if (null == NextObj)
        {
            return;
        }
        GameObject[] uiObject = GameObject.FindGameObjectsWithTag("GameStart");
        foreach (GameObject uiobj in uiObject)
        {
            uiobj.SetActive(false);
        }
        if (NextObj)
        {
            NextObj.SetActive(true);
        }
    }
    /// <summary>
    /// Checks the registration form and stops at the first problem, showing one error message. The
    /// account must be 6 to 16 letters, digits or underscores, for example "abc12" fails on length.
    /// The password must be 6 to 12 letters or digits. The confirmation must not be empty and must
    /// equal the password. The comparison happens only after the loop, because the fields can be
    /// found in any order.
    /// </summary>
    bool CheckRegisterInfo()
    {
        GameObject[] registerInfo = GameObject.FindGameObjectsWithTag("LoginInfo");
        string Password = null;
        string EnSurePassword = null;
        foreach (GameObject info in registerInfo)
        {
            if (info.transform.name == "Input_userName")
            {
                string accountInfo = info.transform.GetComponentInChildren<UILabel>().text;

                // The pattern needs at least one character, so a wrong character set is reported
                // before any of the length checks below.
                Regex Account = new Regex(RegAccount);
                if (!Account.IsMatch(accountInfo))
                {
                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ZhangHaoFrame].Content);
                    return false;
                }
                else
                {
                    if (accountInfo.Length == 0)
                    {
                        if (common != null && common.msgBoxCtr != null)
                        {
                            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameWrong].Content);
                        }
                        return false;
                    }
                    else
                    {
                        if (accountInfo.Length < 6)
                        {
                            if (common != null && common.msgBoxCtr != null)
                            {
                                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameDaYu6].Content);
                            }
                            return false;
                        }
                        else
                        {
                            if (accountInfo.Length > 16)
                            {
                                if (common != null && common.msgBoxCtr != null)
                                {
                                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameXiaoYu16].Content);
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            else if (info.transform.name == "Input_passWord")
            {
                Password = info.transform.GetComponentInChildren<UILabel>().text;

                Regex pwd = new Regex(RegPassword);
                if (!pwd.IsMatch(Password))
                {
                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaFrame].Content);
                    return false;
                }
                else
                {
                    if (Password.Length == 0)
                    {
                        if (common != null && common.msgBoxCtr != null)
                        {
                            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaWrong].Content);
                        }
                        return false;
                    }
                    else
                    {
                        if (Password.Length < 6)
                        {
                            if (common != null && common.msgBoxCtr != null)
                            {
                                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaDaYu6].Content);
                            }
                            return false;
                        }
                        else
                        {
                            if (Password.Length > 12)
                            {
                                if (common != null && common.msgBoxCtr != null)
                                {
                                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaXiaoYu12].Content);
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            else if (info.transform.name == "Input_ensurePassWord")
            {
                EnSurePassword = info.transform.GetComponentInChildren<UILabel>().text;
                if (EnSurePassword.Length == 0)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaWrong].Content);
                    }
                    return false;
                }
            }
        }

        //两次密码不一致
        if (Password != EnSurePassword)
        {
            if (common != null && common.msgBoxCtr != null)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.TwoTimesNotSame].Content);
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Refreshes the server settings, then chooses a login route. Without a platform (pay_code 0),
    /// or when no pay interface entry has the same code and channel, the landing panel opens with
    /// the saved account and password filled in. A matching entry with isLogin set and code 27
    /// opens the UC SDK login instead; any other match does nothing.
    /// </summary>
    public void Landing(GameObject target)
    {
        connectServer.ChangeServerInfo();
        if (loadData.payinterfaceList[0].pay_code != 0)
        {
            PayInterfaceData pif = null;
            int pay_code = loadData.payinterfaceList[0].pay_code;
            int channel = loadData.payinterfaceList[0].channel;
            // Searches every group in paydata_list and stops at the first entry whose code and
            // channel both match.
            foreach (int id in loadData.paydata_list.Keys)
            {
                foreach (KeyValuePair<int, PayInterfaceData> obj in loadData.paydata_list[id])
                {
                    if (obj.Value.code == pay_code && obj.Value.channel == channel)
                    {
                        pif = obj.Value;
                        break;
                    }
                }
                if (pif != null)
                    break;
            }
            if (pif == null)
            {
                if (uiStart == null)
                {
                    return;
                }
                Transform LandingTrans = uiStart.transform.FindChild("Landing");
                ChangeUI(LandingTrans.gameObject);
                account = PlayerPrefs.GetString("username");
                password = PlayerPrefs.GetString("userPassWord");
                uiStart.transform.FindChild("Landing").Find("Input_userName").transform.FindChild("Label").GetComponent<UILabel>().text = account;
                uiStart.transform.FindChild("Landing").Find("Input_passWord").transform.FindChild("Label").GetComponent<UILabel>().text = password;
            }
            else if (pif.isLogin && pif.code == 27)
            {
                print("登入状态2: UCGameSdk.login");
                UCGameSdk.login(false,string.Empty);
            }
        }
        else
        {
            if (uiStart == null)
            {
                return;
            }
            Transform LandingTrans = uiStart.transform.FindChild("Landing");
            ChangeUI(LandingTrans.gameObject);
            account = PlayerPrefs.GetString("username");
            password = PlayerPrefs.GetString("userPassWord");
            uiStart.transform.FindChild("Landing").Find("Input_userName").transform.FindChild("Label").GetComponent<UILabel>().text = account;
            uiStart.transform.FindChild("Landing").Find("Input_passWord").transform.FindChild("Label").GetComponent<UILabel>().text = password;
        }
    }

    /// <summary>
    /// Refreshes the server settings and opens the "Login" panel.
    /// </summary>
    void NormalLogin(GameObject target)
    {
        connectServer.ChangeServerInfo();
        if (null == uiStart)
        {
            return;
        }
        Transform LoadingTrans = uiStart.transform.FindChild("Login");
        ChangeUI(LoadingTrans.gameObject);
    }

    public void DestorySelf()
    {
    }

    #region New Wizard
    public void SetIsShowQuickLogin(bool bShow)
    {
        bShowQuickLogin = bShow;
    }

    /// <summary>
    /// Called for a noPlayer reply: it moves to role selection when the message box exists.
    /// Credentials are saved only without a platform login (pay_code 0).
    /// </summary>
    void ShowQuickLoginInfo()
    {
        if (common != null)
        {
            if (common.msgBoxCtr != null)
            {
                LoadSelectRole();
            }

            Debug.Log("account   " + PlayerPrefs.GetString("username"));
            if (loadData.payinterfaceList[0].pay_code != 0)
            {
                print("登入平台信息paycode:" + loadData.payinterfaceList[0].pay_code);
            }
            else
            {
                PlayerPrefs.SetString("username", account);
                PlayerPrefs.SetString("userPassWord", password);
            }
        }
    }

    /// <summary>
    /// Hands the current credentials to the persistent ConnectServer before the scene change,
    /// because this component does not survive the load.
    /// </summary>
    void LoadSelectRole()
    {
        msgManager.GetComponent<ConnectServer>().UserName = account;
        msgManager.GetComponent<ConnectServer>().UserPassword = password;
        Application.LoadLevel("SelectRole");
    }
    #endregion New Wizard

    #region Function for MsgRecepit
    /// <summary>
    /// Handles each reply once: the isComing flag is cleared before dispatching, and any open
    /// message box is closed so the reply's own box or scene change replaces it.
    /// </summary>
    void ReceiptFunction()
    {
        if (myReceipt.isComing)
        {
            myReceipt.isComing = false;
            common.msgBoxCtr.SetMessageBoxActive(false);
            switch (myReceipt.tempMessage.state)
            {
                case ResultState.loginR:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameOrMiMaWrong].Content);
                    }
                    break;
                // An existing player goes to the card screen if this device has just created a
                // role (FirstLogin set by SelectSkip); otherwise straight to the "zhuye" scene.
                case ResultState.havePlayer:
                    if (PlayerPrefs.GetInt("FirstLogin") == 1)
                    {
                        selectRole.ShowGetCard();
                    }
                    else
                    {
                        Application.LoadLevel("zhuye");
                    }
                    break;
                case ResultState.NewPlayer:
                    selectRole.ShowGetCard();
                    break;
                case ResultState.noPlayer:
                    print("noplayer");
                    // The next step is skipped while an error box is still showing.
                    if (!common.msgBoxCtr.MsgBoxIsActive())
                    {
                        ShowQuickLoginInfo();
                    }
                    break;
                case ResultState.sameName:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PlayerNameIsHave].Content);
                    }
                    break;
                case ResultState.CD_KeyError:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.YQMWrong].Content);
                    }
                    break;	
			// After a successful registration or quick account, the server is logged in to with
			// the current account and password.
			case ResultState.Login_Succes:
				MsgPass (MessageAll.Login_C2S);
				break;
			case ResultState.Login_Fail:
				if (common.msgBoxCtr != null)
				{						
					common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.CreateFail].Content);
				}
					break;
			case ResultState.Login_Same:
				if (common != null && common.msgBoxCtr != null)
				{
					common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameIsHave].Content);
					
				}
				break;				
			// A return reply closes the application.
			case ResultState.Login_Return:
				Application.Quit ();
				break;
            }
        }
    }
    #endregion

    #region Select Role Functions
    /// <summary>
    /// Checks a role name in order: at least 2 bytes in the platform default encoding, then not the
    /// default text, then no leading or trailing space, then checkName for each character. Because
    /// length is counted in bytes, a single letter fails, while a single Chinese character may pass
    /// under a multi-byte encoding.
    /// </summary>
    bool CheckName(string name)
    {
        int i = System.Text.Encoding.Default.GetBytes(name.ToCharArray()).Length;
        if (i < 2)
        {
            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PlayerNameDaYu2].Content);
            return false;
        }
        if (name == "请输入您的角色名称")
        {
            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PutPlayerName].Content);
            return false;
        }
        if (name.Contains(" "))
        {
            if (name.Substring(0, 1) == " " || name.Substring(name.Length-1, 1) == " ")
            {
                if (common != null && common.msgBoxCtr != null)
                {
                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.SpaceNoInPlayerName].Content);
                    return false;
                }

            }
        }
        if (!checkName(name))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Every character must be a CJK ideograph, an ASCII letter or digit, or a space. "小明 A1"
    /// passes, and "a-b" fails at '-'.
    /// </summary>
    bool checkName(string name)
    {
        char[] temp = name.ToCharArray();
        foreach (char par_temp in temp)
        {
            Regex Chinese = new Regex(ChineseCharacter);
            Regex pwd = new Regex(RegPassword);
			if (!Chinese.IsMatch (par_temp.ToString()) && !pwd.IsMatch(par_temp.ToString()) && par_temp.ToString() != " ")
			{
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PlayerNameFrame].Content);
				return false;
			}
        }
        return true;
    }
    /// <summary>
    /// The default text counts as "no invitation code" and passes. Otherwise the code must be all
    /// digits and, if present, at least 7 bytes long: "123456" fails and "1234567" passes. An empty
    /// code passes every check here and is skipped by MsgPass.
    /// </summary>
    bool Check_CDKey(string cd_key)
    {
        if (cd_key == "请输入邀请码")
        {
            return true;
        }
        if (!check_cd_key(cd_key))
        {
            return false;
        }
        int cdKeyLength = System.Text.Encoding.Default.GetBytes(cd_key.ToCharArray()).Length;
        if (cdKeyLength > 0 && cdKeyLength < 7)
        {
            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.YQMXiaoYu7].Content);
            return false;
        }
        if (cd_key.Contains(" "))
        {
            if (common != null && common.msgBoxCtr != null)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PutRightYQM].Content);
                return false;
            }

        }
        return true;
    }
    bool check_cd_key(string cd_key)
    {
        char[] temp = cd_key.ToCharArray();
        foreach (char par_temp in temp)
        {
            Regex Num = new Regex(RegNum);
            if (!Num.IsMatch(par_temp.ToString()))
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PutRightYQM].Content);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// "Button_Next" validates the name and code, then sends CreatePlayer_C2S. It marks FirstLogin
    /// so a later havePlayer reply shows the card screen, and starts the newcomer wizard.
    /// "Button_fanhui" asks the server to return, and the Login_Return reply quits the application.
    /// </summary>
    public void SelectSkip(GameObject tager)
    {
        switch (tager.transform.name)
        {
            case "Button_Next":
                if (nameInput)
                {
                    playerName = nameInput.transform.GetComponent<UILabel>().text;
                }
                if (CD_KeyInput)
                {
                    CD_Key = CD_KeyInput.transform.GetComponent<UILabel>().text;
                }
                if (!CheckName(playerName))
                {
                    return;
                }
                if (!Check_CDKey(CD_Key))
                {
                    return;
                }
                if (xuanshang)
                {
                    actName = xuanshang.name;
                }
                else
                {
                    actName = "Item 3";
                }
                MsgPass(MessageAll.CreatePlayer_C2S);

                PlayerPrefs.SetInt("FirstLogin", 1);

                msgManager.GetComponent<XinShouYinDao>().NewWizard();
                break;

            case "Button_fanhui":
                MsgPass(MessageAll.Login_Return);
                break;
        }
    }
    #endregion

    #region MsgPass
    /// <summary>
    /// Builds one JSON object per request, always with a numeric "Type", and ends it with "\r",
    /// which ConnectServer.AsyncSend sends as is.
    /// </summary>
    public void MsgPass(MessageAll msg)
    {
        Debug.Log("C2S     " + msg);
        sendMsg = string.Empty;
        JsonData msgBody = new JsonData();
        switch (msg)
        {

            case MessageAll.Login_C2S:
                msgBody["Type"] = (int)MessageAll.Login_C2S;
                msgBody["Name"] = account;
                msgBody["Password"] = password;

                // Each login attempt also saves the credentials, so OnQuickLogin and Landing can
                // reuse them after a restart.
                PlayerPrefs.SetString("username", account);
                PlayerPrefs.SetString("userPassWord", password);
                sendMsg = JsonMapper.ToJson(msgBody) + "\r";
                break;
            case MessageAll.CreatePlayer_C2S:				
                msgBody["Type"] = (int)MessageAll.CreatePlayer_C2S;
                msgBody["PlayerName"] = playerName;
                // PlyHead is the avatar choice held by SelectRole as a string and parsed to an
                // integer; this only works in the scene where Start assigned selectRole.
                msgBody["PlyHead"] = int.Parse(selectRole.myTouxiang);
                
                // CDKey is added only when a real code was typed; Check_CDKey has already limited
                // it to digits.
                if (CD_Key != string.Empty && CD_Key != "请输入邀请码")
                {
                    msgBody["CDKey"] = int.Parse(CD_Key);
                }

                sendMsg = JsonMapper.ToJson(msgBody) + "\r";
                break;
            case MessageAll.Login_Quick_Req:
                msgBody["Type"] = (int)MessageAll.Login_Quick_Req;
                sendMsg = JsonMapper.ToJson(msgBody) + "\r";
                break;
            case MessageAll.Login_Normal_Req:
                msgBody["Type"] = (int)MessageAll.Login_Normal_Req;
                msgBody["AccName"] = account;
                msgBody["Password"] = password;
                sendMsg = JsonMapper.ToJson(msgBody) + "\r";
                break;
            case MessageAll.Login_Return:
                msgBody["Type"] = (int)MessageAll.Login_Return;
                sendMsg = JsonMapper.ToJson(msgBody) + "\r";
            break;
			case MessageAll.Dream_Enter_C2S:
				msgBody ["Type"] = (int)MessageAll.Dream_Enter_C2S;
				sendMsg = JsonMapper.ToJson (msgBody) + "\r";
				break;
        }
        msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
    #endregion

    /// <summary>
    /// Reloads the "LOGO2" scene to restart the game flow.
    /// </summary>
    public void ReLoadGame() {
        Application.LoadLevel ("LOGO2");
    }
}
