/*
 * Runs a settings screen with three tabs (system, account, guide) that switch panels and highlight
 * sprites. The system tab toggles music, effect sound and the tutorial flag. Each is saved in a
 * PlayerPrefs key, and Start restores the checkboxes from those keys. On the account tab,
 * EnsureChange sends the typed account and password as a JSON check request through ConnectServer.
 * Update polls MsgReceipt.CheckResultChange every frame: 0 saves the credentials, marks the
 * account bound and quits, while 1 shows an error. A stored bind flag hides the change button; the
 * class also offers an MD5 helper and copying the player id label.
 */
using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using LitJson;

//系统设置
public class SystemSetting : MonoBehaviour
{
    #region 组件声明

    //系统面板button
    public GameObject xitongButton;

    //账号面板button
    public GameObject zhanghaoButton;

    //攻略面板button
    public GameObject gonglueButton;

    //组件
    public ResultState res_state;

    //组件 系统信息面板
    public GameObject SystemPanel;

    //账户部分
    public GameObject AccountNumPanel;

    //更换账号弹框
    public GameObject MessageBox;

    //攻略部分
    public GameObject GongLue;

    //组件 音乐
    public AudioSource music;

    //组件 特效
    public AudioSource effectmusic;

    //更换按钮
    public GameObject ChangeBtn;

    //CDkey
    public GameObject CD_key;

    //奖励CDkey
    public GameObject RewardCD_key;

    /// <summary>
    /// Start sets this from the music_stop key.
    /// </summary>
    public UICheckbox MusicBox;

    /// <summary>
    /// Start sets this from the effect_stop key; CloseEffect reads it to decide whether to stop or
    /// play.
    /// </summary>
    public UICheckbox EffectBox;

    //新手引导
    public UICheckbox LeadBox;

    /// <summary>
    /// EnsureChange reads the typed text from the first UILabel under this object; the same holds
    /// for InputPassWord.
    /// </summary>
    public GameObject InputAccount;

    public GameObject InputPassWord;

    #endregion

    #region 脚本引用
    //玩家相关数据   
    private LocatValue playerValue;

    //公共数据
    private CommonData common;

    //加载数据类
    private LoadData loadData;

    //弹窗类
    private MessageBoxCtr msgCtr;

    #endregion

    #region 私有变量
    //记录最初是否播放了音乐的标志
    private bool IsSelected;

    //记录音乐的标志
    private bool State;

    //服务器传过来的sock
    public Socket mySock;

    #endregion

    #region 消息传递变量

    //消息发送目标，声明一次，以防冗余加载
    private GameObject msgTarge;

    //receipt态，包含请求和返回
    private MsgReceipt myReceipt;

    //消息枚举
    private MessageAll allmsg;

    //是否绑定了账号
    private bool isBinded;

    //判断音乐状态
    private bool isMusicStop;

    //判断特效状态
    private bool isEffectStop;

    #endregion

    #region 账号绑定变量

    //常驻对象
    private GameObject Destorygameobj;

    //存储json类
    private string Msg;

    //byte Buffer
    private byte[] buffer;

    //账户名
    private string account;

    //密码
    private string password;

    private ResultState state;
    #endregion

    #region 初始化
    /// <summary>
    /// Awake resolves every shared reference before Start runs, because CheckMusicState in Start
    /// plays or pauses music. The inspector values of music and effectmusic are replaced with
    /// DontDestory's MainMusic and BattleMusic children.
    /// </summary>
    private void Awake()
    {
        //常驻对象
        Destorygameobj = GameObject.Find("DontDestory");

        //玩家相关数据  
        playerValue = Destorygameobj.GetComponent<LocatValue>();

        //消息
        myReceipt = Destorygameobj.GetComponent<MsgReceipt>();

        //公共数据
        common = Destorygameobj.GetComponent<CommonData>();

        //服务器传来的sock
        mySock = Destorygameobj.GetComponent<ConnectServer>().mySock;

        //脚本初始化
        msgCtr = common.msgBox.GetComponent<MessageBoxCtr>();

        loadData = Destorygameobj.GetComponent<LoadData>();

        //播放音乐的组件
        music = Destorygameobj.transform.FindChild("MainMusic").GetComponent<AudioSource>();

        //特效
        effectmusic = Destorygameobj.transform.FindChild("BattleMusic").GetComponent<AudioSource>();


    }

    //开始函数
    void Start()
    {

        //先显示系统面板
        OnClickSystem();

        //隐藏按钮
        HideButton();

        //检查引导
        CheckLead();

        //检查是否打开背景音乐
        CheckMusicState();

        //检查特效
        CheckEffectState();

        //检查是否更改账号密码完毕
        CheckIsBinded();

        //更改账号密码面板：账号默认为玩家id
        CD_key.transform.FindChild("Label").GetComponent<UILabel>().text = playerValue.PId.ToString();
    }

    void Update()
    {
        // The socket can be null at Awake if no connection exists yet, so it is fetched again
        // every frame until it is set.
        if (mySock == null)
        {
            mySock = Destorygameobj.GetComponent<ConnectServer>().mySock;
        }

        // Polling here means a server reply is handled within one frame of MsgReceipt updating it.
        ReceiptFunction();
    }
    #endregion

    #region 系统标签页响应方法
    //点击菜单分类按钮时响应的方法
    //系统菜单
    public void OnClickSystem()
    {
        // Each tab method shows one panel and hides the others, including the account-change
        // dialog. The tab highlight changes only when all three button references are set.
        SystemPanel.gameObject.SetActive(true);

        AccountNumPanel.gameObject.SetActive(false);

        MessageBox.gameObject.SetActive(false);

        //游戏攻略
        GongLue.gameObject.SetActive(false);

        //更换按钮
        if (xitongButton != null && zhanghaoButton != null && gonglueButton != null)
        {
            xitongButton.transform.FindChild("Sprite (xitong1)").GetComponent<UISprite>().enabled = true;

            zhanghaoButton.transform.FindChild("Sprite (zhanghao1)").GetComponent<UISprite>().enabled = false;

            gonglueButton.transform.FindChild("Sprite (gonglue1)").GetComponent<UISprite>().enabled = false;
        }
    }

    //账户菜单
    public void OnClickAccountNum()
    {
        SystemPanel.gameObject.SetActive(false);

        AccountNumPanel.gameObject.SetActive(true);

        MessageBox.gameObject.SetActive(false);

        GongLue.gameObject.SetActive(false);
        //更换按钮
        if (xitongButton != null && zhanghaoButton != null && gonglueButton != null)
        {
            xitongButton.transform.FindChild("Sprite (xitong1)").GetComponent<UISprite>().enabled = false;

            zhanghaoButton.transform.FindChild("Sprite (zhanghao1)").GetComponent<UISprite>().enabled = true;

            gonglueButton.transform.FindChild("Sprite (gonglue1)").GetComponent<UISprite>().enabled = false;
        }
    }

    //游戏攻略菜单
    public void OnClickGongLue()
    {
        SystemPanel.gameObject.SetActive(false);

        AccountNumPanel.gameObject.SetActive(false);

        MessageBox.gameObject.SetActive(false);

        GongLue.gameObject.SetActive(true);
        //更换按钮
        if (xitongButton != null && zhanghaoButton != null && gonglueButton != null)
        {
            xitongButton.transform.FindChild("Sprite (xitong1)").GetComponent<UISprite>().enabled = false;

            zhanghaoButton.transform.FindChild("Sprite (zhanghao1)").GetComponent<UISprite>().enabled = false;

            gonglueButton.transform.FindChild("Sprite (gonglue1)").GetComponent<UISprite>().enabled = true;
        }
    }

    private void OnClickVip()
    {
        Application.LoadLevel("Vip");
    }

    #endregion

    #region 系统菜单响应事件
    //背景音乐
    private void OnActivate(bool bChecked)
    {
        if (music != null)
        {
            // The checkbox value is inverted when IsSelected is true and used as it is otherwise.
            PlayMusic(music, IsSelected ? !bChecked : bChecked);
        }
    }

    //检查是否播放了音乐
    private void CheckMusicState()
    {
        // 1 means music was turned off. A missing key reads as 0, so music plays by default.
        if (PlayerPrefs.GetInt("music_stop") == 1)
        {
            MusicBox.isChecked = false;
            PlayMusic(music, false);
        }
        else
        {
            MusicBox.isChecked = true;
            PlayMusic(music, true);
        }
    }

    //检查是否开启了新手引导
    private void CheckLead()
    {
        // Only the exact string "true" checks the box; a missing key reads as an empty string and
        // leaves it unchecked.
        if (PlayerPrefs.GetString("XinShouYinDao") == "true")
        {
            LeadBox.isChecked = true;
        }
        else
        {
            LeadBox.isChecked = false;
        }
    }

    //新手引导
    private void OnLead(bool b)
    {
        // Saves the choice, then starts or closes the tutorial through the XinShouYinDao component
        // on DontDestory.
        if (b)
        {
            PlayerPrefs.SetString("XinShouYinDao", "true");

            Destorygameobj.GetComponent<XinShouYinDao>().WizardInitialize();
        }
        else
        {

            PlayerPrefs.SetString("XinShouYinDao", "false");

            Destorygameobj.GetComponent<XinShouYinDao>().CloseWizard();
        }
    }

    //点击是否关闭特效的时候触发
    private void CloseEffect()
    {
        // Reads the checkbox itself instead of taking a parameter, and stores 1 in effect_stop
        // when effects are off.
        if (EffectBox.isChecked == false)
        {
            isEffectStop = true;

            effectmusic.Stop();

            PlayerPrefs.SetInt("effect_stop", isEffectStop ? 1 : 0);
        }
        else
        {
            isEffectStop = false;

            effectmusic.Play();

            PlayerPrefs.SetInt("effect_stop", isEffectStop ? 1 : 0);
        }
    }

    //检查是否播放了特效
    private void CheckEffectState()
    {
        // Restores only the checkbox; it does not start or stop the effect source here.
        if (PlayerPrefs.GetInt("effect_stop") == 1)
        {
            EffectBox.isChecked = false;
        }
        else
        {
            EffectBox.isChecked = true;
        }
    }

    //播放音乐
    private void PlayMusic(AudioSource targe, bool state)
    {
        // The key is removed and then written again, so it always ends as 1 after a pause and 0
        // after a play.
        PlayerPrefs.DeleteKey("music_stop");

        if (state)
        {
            targe.Play();

            isMusicStop = false;

            PlayerPrefs.SetInt("music_stop", isMusicStop ? 1 : 0);
        }
        else
        {
            targe.Pause();

            isMusicStop = true;

            PlayerPrefs.SetInt("music_stop", isMusicStop ? 1 : 0);
        }
    }

    #endregion

    #region 账户绑定底层核心代码
    //现将账户名和密码存储下来;当账户和密码输入正确的时候才调用这个方法，如果错误的话，则存储相应的提示
    private void BindAccountNum()
    {
        //存储账户名和密码到本地
        SaveUserInfos(SystemSetInfo.account, SystemSetInfo.password);

        //更改账号密码操作成功，即账号密码绑定成功
        isBinded = true;

        //把绑定账户这个状态存储到本地
        PlayerPrefs.SetInt("bind_account", isBinded ? 1 : 0);

        //确认一下更改账号密码是否正确完成
        CheckIsBinded();

    }

    //检查是否已经绑定了账户
    private void CheckIsBinded()
    {
        //如果已经绑定了账户，就锁定按钮
        if (PlayerPrefs.GetInt("bind_account") == 1)
        {
            // Once the bind flag is 1, the change button stays hidden on every later visit,
            // because Start calls this.
            ChangeBtn.SetActive(false);
        }
        else
        {
            ChangeBtn.SetActive(true);
        }
    }

    //存储用户信息
    private void SaveUserInfos(string username, string password)
    {
        try
        {
            // The credentials are kept under sys_info1 and sys_info2; LoadUserInfos and
            // DeleteUserInfos use the same keys.
            PlayerPrefs.SetString("sys_info1", username);
            PlayerPrefs.SetString("sys_info2", password);
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    //读取账户名和密码
    public string[] LoadUserInfos()
    {
        // Always returns two entries, built from keys sys_info1 and sys_info2 by i+1. A missing
        // key gives an empty string.
        string[] res = new string[2];

        try
        {
            for (int i = 0; i < 2; i++)
            {
                res[i] = PlayerPrefs.GetString("sys_info" + (i + 1).ToString());
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

        return res;
    }

    //删除存储在本地的账户名和密码
    public void DeleteUserInfos()
    {
        try
        {
            PlayerPrefs.DeleteKey("sys_info1");
            PlayerPrefs.DeleteKey("sys_info2");
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    //md5函数
    public static string MD5Encrypt(string EncryptString)
    {
        //检查是否为空
        if (string.IsNullOrEmpty(EncryptString))
        {
            // Null or empty input throws instead of returning a hash.
            throw new Exception("Ciphertext can not be empty!!");
        }

        //实例化对象
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

        //空字符串
        string retVal = string.Empty;

        try
        {
            //进行加密之后的结果
            retVal = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(EncryptString))).Replace("-", string.Empty);
        }
        catch (ArgumentException ex)
        {
            throw ex;
        }
        catch (System.Security.Cryptography.CryptographicException ex)
        {
            throw ex;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            //先清零，再执行
            md5.Clear();
        }

        return retVal;
    }
    #endregion

    #region 账户绑定响应方法

    //修改账号
    private void ChangeAccountNum()
    {
        //当更改账号的按钮按下的时候触发
        SystemPanel.gameObject.SetActive(false);

        AccountNumPanel.gameObject.SetActive(false);

        // Hides both panels and shows the account-change dialog.
        MessageBox.gameObject.SetActive(true);
    }

    //确认更改账号
    private void EnsureChange()
    {
        //获取账号和密码
        account = SystemSetInfo.account = InputAccount.GetComponentInChildren<UILabel>().text;

        password = SystemSetInfo.password = InputPassWord.GetComponentInChildren<UILabel>().text;

        //向后台只发送一次消息即可
        SendMsg(MessageAll.Check_AccountPassword_C2S);

        //首先删掉原来临时的密码
        DeleteUserInfos();

        //设置新密码为临时密码
        SaveUserInfos(account, password);
    }

    //取消更改账户
    private void CancelChange()
    {
        SystemPanel.gameObject.SetActive(false);

        AccountNumPanel.gameObject.SetActive(true);

        MessageBox.gameObject.SetActive(false);
    }

    /*消息相关*/
    //发送消息
    public void SendMsg(MessageAll msg_all)
    {
        Msg = string.Empty;

        //用来封装消息
        JsonData msg_obj = new JsonData();

        //封装消息
        msg_obj["Type"] = (int)msg_all;
        // The request carries the numeric message type, AccName and Password; callers must set
        // account and password first.
        msg_obj["AccName"] = account;
        msg_obj["Password"] = password;
        Msg = (JsonMapper.ToJson(msg_obj) + "\r");

        //查找到消息发送器，调用发送器进行消息发送
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(msg_obj);
    }

    //检查消息
    private void ReceiptFunction()
    {
        /*修改账户名密码相关*/
        if (myReceipt.CheckResultChange != -1)
        {
            //如果绑定成功，则关闭游戏，下次登陆的账户名为绑定的账户名
            if (myReceipt.CheckResultChange == 0)
            {
                //游戏中Hall场景中记录username和password
                PlayerPrefs.SetString("username", account);
                PlayerPrefs.SetString("userPassWord", password);
                BindAccountNum();
                // The account and password are saved under username and userPassWord, and the bind
                // flag is set, before the application quits.
                Application.Quit();
            }
            //如果账户绑定失败，则弹出错误提示
            else if (myReceipt.CheckResultChange == 1 && common)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ZhangHaoMiMaWrongCanntBind].Content, null, null);
            }
            myReceipt.CheckResultChange = -1;
        }
    }
    #endregion

    #region 其他响应方法

    //隐藏按钮
    public void HideButton()
    {

    }

    //CDkey复制
    private void CopyCD_key()
    {
        // The label holds the player id that Start put there. A throwaway TextEditor selects all
        // of it and copies it to the system clipboard.
        string selected = CD_key.transform.FindChild("Label").GetComponent<UILabel>().text;
        if (selected != null)
        {
            TextEditor editor = new TextEditor();
            editor.content = new GUIContent(selected);
            editor.SelectAll();
            editor.Copy();
        }
    }

    //邀请好友活动
    private void YaoqingHaoyou()
    {
        if (common)
        {
            // Shows a fixed message only when CommonData was found.
            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您的邀请次数不足", null, null);
        }
    }

    #endregion
}
