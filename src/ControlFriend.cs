/*
 * Drives the screen for managing one friend. Start looks up the player whose id is in
 * MsgReceipt.clickControlFriID, which the friend list sets before it loads this scene. It then
 * fills in the name, main-card icon and star frame, and enables the give and take buttons from
 * that friend's flags. The button handlers copy the same id into MsgSendFriend and send delete,
 * give or take requests, or pass the id and name to ComChainingDate and load the mail scene.
 * Update watches playerValue.nowStrength and sets comDate.GIsChangeAttributePlayer whenever it
 * moves.
 */
using UnityEngine;
using System.Net.Sockets;
//好友页面逻辑处理
public class ControlFriend : MonoBehaviour {

    //好友加协界面按钮处理
    #region 用户自定义数据
    //一段时间内上限次数
    const int JuanZengMax = 3;
    /// <summary>
    /// The take limit is checked against playerValue.gJQEnrolNum the same way: counts up to 5 still
    /// send and 6 is refused.
    /// </summary>
    const int XiNaMax = 5;
    #endregion
    public GameObject objShowMsg;
    public GameObject managerFace;
    LocatValue playerValue;
    LoadData loadData;
    MsgReceipt msgReceiptMgr;
    MsgSendFriend msgSendToServer;
    GameObject messageMain;
    ComChainingDate comDate;
    CommonData comDateMsgBox;
    /// <summary>
    /// The stamina value Update last saw, seeded at the end of Start.
    /// </summary>
    int currJingQi;
    /// <summary>
    /// friendName and currFriendId are filled only when the lookup in Start succeeds; otherwise
    /// they stay null and 0, and those are the values the mail handoff passes on.
    /// </summary>
    string friendName;
    long currFriendId;
    UIButton jzBtn;
    UIButton xnBtn;

    UILabel lblTemp;
    void Start()
    {
        messageMain = GameObject.Find("MessageMain");
        GameObject temp = GameObject.Find("DontDestory");
        playerValue = temp.GetComponent<LocatValue>();
        loadData = temp.GetComponent<LoadData>();
        msgReceiptMgr = temp.GetComponent<MsgReceipt>();
        comDate = temp.GetComponent<ComChainingDate>();
        comDateMsgBox = temp.GetComponent<CommonData>();
        msgSendToServer = messageMain.GetComponent<MsgSendFriend>();
        jzBtn = managerFace.transform.FindChild("Button_juanzengjingqi").GetComponent<UIButton>();
        xnBtn = managerFace.transform.FindChild("Button_xinajingqi").GetComponent<UIButton>();
        FriendsValue searchFri = new FriendsValue();
        // GetFriendsValueById fills searchFri through ref; when it fails, searchFri stays the
        // freshly constructed object, and the flag checks after this block still read it.
        if (playerValue.GetFriendsValueById(msgReceiptMgr.clickControlFriID, ref searchFri))
        {
            managerFace.transform.FindChild("Label_name").GetComponent<UILabel>().text = searchFri.friendName.ToString();
            CardData tCard = new CardData(); //目前这行代码对这个功能没用处
            int mainCId = searchFri.mainCardID;
            int cardStarLv = loadData.CardList[mainCId].nStar;
            if (loadData.GetCard(mainCId, out tCard))
            {
                if (searchFri.isOnLine)
                {
                    managerFace.transform.FindChild("Button/Sprite (yxdiwen)").GetComponent<UISprite>().spriteName = tCard.strIcon;
                    // Star levels 1 to 5 pick the matching frame sprite; any other value leaves
                    // the frame the prefab already has.
                    switch (cardStarLv)
                    {
                        case 1:
                            managerFace.transform.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "ICON_01"; break;
                        case 2:
                            managerFace.transform.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "ICON_02"; break;
                        case 3:
                            managerFace.transform.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "ICON_03"; break;
                        case 4:
                            managerFace.transform.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "ICON_04"; break;
                        case 5:
                            managerFace.transform.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "ICON_05"; break;
                        default: break;
                    }
                }
                else
                {
                    // 1个好友图片 + 1个好友背景
                    managerFace.transform.FindChild("Sprite_touxiang").GetComponent<UISprite>().spriteName = "OffLinePic";
                    managerFace.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
                }
            }
            else
            {
                // 1个好友图片 + 1个好友背景
                managerFace.transform.FindChild("Sprite_touxiang").GetComponent<UISprite>().spriteName = "OffLinePic";
                managerFace.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
                Debug.Log("ControlFriend Error");
            }
            friendName = searchFri.friendName.ToString();
            currFriendId = msgReceiptMgr.clickControlFriID;
        }
        else
        {
            currFriendId = 0;
            friendName = null;
        }

        //最后一段时间内的进行送入和进行了最大次数的点击
        if (searchFri.JingQiFriend == 0)
        {
            xnBtn.isEnabled = false;
        }
        else
        {
            //这句话只能放在这里
            if (objShowMsg)
            {
                objShowMsg.transform.GetComponent<UILabel>().text = "你的好友赠送了2点精气";
            }
        }
        // A JingQiSelf of 1 disables the give button for this friend.
        if (searchFri.JingQiSelf == 1)
        {
            jzBtn.isEnabled = false;
        }
        currJingQi = playerValue.nowStrength;
    }
    void Update()
    {
        //主界面进入页面，以防这几种情形得负担从2到死，血量的改变，等级的改变
        if (currJingQi != playerValue.nowStrength)
        {
            // A change in either direction is recorded once and raises the shared flag, so other
            // scenes can tell that player attributes changed.
            currJingQi = playerValue.nowStrength;
            comDate.GIsChangeAttributePlayer = true;
        }
    }
    void GePaoDuanYiBtnBtn()
    {
        //发送删除好友消息
        msgSendToServer.DelPID = msgReceiptMgr.clickControlFriID;
        msgSendToServer.MsgSendToSever(MessageAll.Friend_ControlDel_C2S);
        //更新数据
        for (int i = 0; i < playerValue.myFriends.Count; i++)
        {
            if (playerValue.myFriends[i].pid == msgReceiptMgr.clickControlFriID)
            {
                playerValue.myFriends.RemoveAt(i);
                ClickFriend();
                break;
            }
        }
    }
    void QianLiChuanYinBtn()
    {
        // Mail state 2, together with the reply id and name, is what the mail scene receives when
        // it loads.
        comDate.gMailState = 2;
        comDate.gMailReplyId = currFriendId;
        comDate.gMailReplyName = friendName;
        Application.LoadLevel("mail");
    }
    void JuanZengJingQiBtn()
    {
        // The message box text comes from loadData.MsgBoxInfoList. The button is disabled in both
        // branches, so one visit to this screen allows at most one give request.
        if (playerValue.gJQEnrowNum > JuanZengMax)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MaxJuanZengTimes].Content, null, null);
            jzBtn.isEnabled = false;
            return;
        }
        // MsgSendToSever reads JZJingQiPID when it builds the give message, so this must be set
        // before the call.
        msgSendToServer.JZJingQiPID = msgReceiptMgr.clickControlFriID;
        msgSendToServer.MsgSendToSever(MessageAll.Friend_JuanZengJingQi_C2S);
        jzBtn.isEnabled = false;
    }
    void XiNaJingQiBtn()
    {
        if (playerValue.gJQEnrolNum > XiNaMax)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MaxXiNaTimes].Content, null, null);
            xnBtn.isEnabled = false;
            return;
        }
        // As with giving, XNJingQiPID has to be set before MsgSendToSever builds the take message.
        msgSendToServer.XNJingQiPID = msgReceiptMgr.clickControlFriID;
        msgSendToServer.MsgSendToSever(MessageAll.Friend_XiNaJingQi_C2S);
        xnBtn.isEnabled = false;
    }
    void ClickFriend()
    {
        Application.LoadLevel("friend");
    }
}
