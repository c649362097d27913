/*
 * Builds friend-screen requests and sends them to the server. A caller first sets the id or name
 * property the request needs, then calls MsgSendToSever with a MessageAll value. The switch builds
 * a LitJson object holding the numeric Type and that id or name, appends a carriage return, and
 * passes the text to ConnectServer.AsyncSend on the DontDestory object. Stored ids persist between
 * calls, so a later send reuses the last value set.
 */
using UnityEngine;
using System.Net.Sockets;

//发送好友页面消息
public class MsgSendFriend : MonoBehaviour {
    
    //需要声明的参数
    public Socket mySock;   //通信句柄
    #region 存储值
    /// <summary>
    /// Rebuilt on every MsgSendToSever call; it stays null for any enum value the switch does not
    /// handle.
    /// </summary>
    string sendMsg;         //发送协议

    private byte[] buffer;
    private string addApplyPID;
    private long refusePID;
    private long agreePID;
    private long delPID;
    private long jzJingQiPID;
    private long xnJingQiPID;
    #endregion
    public string SearchPID;//玩家搜索玩家的ID

    GameObject msgManager;
    CommonData common;
    LoadData loadData;

    /// <summary>
    /// These are plain pass-through properties. Values stay set until they are overwritten, so each
    /// send uses whatever was set last.
    /// </summary>
    public string AddApplyPID { get { return addApplyPID; } set { addApplyPID = value; } }
    public long RefusePID { get { return refusePID; } set { refusePID = value; } }
    public long AgreePID { get { return agreePID; } set { agreePID = value; } }
    public long DelPID { get { return delPID; } set { delPID = value; } }
    public long JZJingQiPID { get { return jzJingQiPID; } set { jzJingQiPID = value; } }
    public long XNJingQiPID { get { return xnJingQiPID; } set { xnJingQiPID = value; } }

    void Awake()
    {
        // addApplyPID and SearchPID start out null, and their cases call ToString on them, so
        // AddApplyPID or SearchPID must be set before those requests are sent.
        addApplyPID = null;
        SearchPID = null;
        msgManager = GameObject.Find("DontDestory");
        // mySock is copied from ConnectServer here, in Update and before each send, whenever it is
        // still null.
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common = msgManager.GetComponent<CommonData>();
        loadData = msgManager.GetComponent<LoadData>();
    }
    void Start()
    {
    }
    void Update()
    {
        if (mySock==null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        
    }
    public void MsgSendToSever(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }

        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        // Reset first, so an unhandled enum value leaves nothing to send.
        sendMsg = null;

        switch (msgEnum)
        {
            //请求刷新好友列表按钮
            case MessageAll.Friend_RefreshRecBtn_C2S:
                var dataTemp1 = new LitJson.JsonData();
                // Type carries the enum's numeric value as a long; the refresh request has no
                // other field.
                dataTemp1["Type"] = (long)MessageAll.Friend_RefreshRecBtn_C2S;
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp1) + "\r"; break;
            //添将申请好友按钮
            case MessageAll.Friend_RecAddFri_C2S:
                var dataTemp2 = new LitJson.JsonData();
                dataTemp2["Type"] = (long)MessageAll.Friend_RecAddFri_C2S;
                // Sent under the PlyName key; RecommendFriend stores the player's name in
                // AddApplyPID.
                dataTemp2["PlyName"] = (addApplyPID.ToString()); 
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp2) + "\r"; break;
            //同意添加
            case MessageAll.Friend_AddAgreeFri_C2S:
                var dataTemp3 = new LitJson.JsonData();
                dataTemp3["Type"] = (long)MessageAll.Friend_AddAgreeFri_C2S; 
                // Requests that target an id send the long pid as a string under the PID key.
                dataTemp3["PID"] = (agreePID.ToString());
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp3) + "\r"; break;
            //拒绝添加
            case MessageAll.Friend_AddRefuseFri_C2S:
                var dataTemp5 = new LitJson.JsonData();
                dataTemp5["Type"] = (long)MessageAll.Friend_AddRefuseFri_C2S;
                dataTemp5["PID"] = (refusePID.ToString());
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp5) + "\r"; break;
            //好友管理删除按钮
            case MessageAll.Friend_ControlDel_C2S:
                var dataTemp6 = new LitJson.JsonData();
                dataTemp6["Type"] = (long)MessageAll.Friend_ControlDel_C2S; 
                dataTemp6["PID"] = (delPID.ToString());
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp6) + "\r"; break;
            //赠送精气
            case MessageAll.Friend_JuanZengJingQi_C2S:
                var dataTemp7 = new LitJson.JsonData();
                dataTemp7["Type"] = (long)MessageAll.Friend_JuanZengJingQi_C2S;
                dataTemp7["PID"] = (jzJingQiPID.ToString());
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp7) + "\r"; break;
            //吸取精气
            case MessageAll.Friend_XiNaJingQi_C2S:
                var dataTemp8 = new LitJson.JsonData();
                dataTemp8["Type"] = (long)MessageAll.Friend_XiNaJingQi_C2S; 
                dataTemp8["PID"] = (xnJingQiPID.ToString());
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp8) + "\r"; break;
            //搜索玩家id
            case MessageAll.Friend_SearchId_C2S:
                var dataTemp9 = new LitJson.JsonData();
                dataTemp9["Type"] = (long)MessageAll.Friend_SearchId_C2S;
                dataTemp9["PlyName"] = SearchPID.ToString();
                sendMsg = LitJson.JsonMapper.ToJson(dataTemp9) + "\r"; break;
                
        }

        // Unhandled message types return here without sending. Every built message goes out
        // through ConnectServer.AsyncSend, not through mySock directly.
        if (sendMsg == null)
            return;
        //////////////////发送异步消息/////////////////////
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
