/*
 * Callers first set the public field that a request needs, then call SendMsgToServer with the
 * matching MessageAll value. The method builds a new JsonData with Type and at most two more keys
 * and passes its text to ConnectServer.AsyncSend. The DontDestory object and socket are fetched in
 * Awake, retried each frame in Update while the socket is null, and fetched again at the start of
 * each send. That lets an instance made with new, which gets no Awake, still find ConnectServer.
 * Field values persist between calls, so a request reuses whatever value was last stored.
 */
using UnityEngine;
using LitJson;
using System.Net.Sockets;

/// <summary>
/// Turns a MessageAll value and the public fields set beforehand into a JSON request and sends it
/// through ConnectServer. Each case has its own numeric Type code.
/// </summary>
public class SchoolSendMsg : MonoBehaviour {

	#region public
	public Socket mySock = null;		//客户端
	#endregion

	#region private
	/// <summary>
	/// The DontDestory object, whose ConnectServer component carries out the send.
	/// </summary>
	GameObject msgManager;
	/// <summary>
	/// Text of the request being built; set to null at the start of each send.
	/// </summary>
	string sendMsg;
	byte[] buffer;
	#endregion

	#region 发送信息
    //创建门派
    public string CreatSchoolName;

    //查找门派
    public string SearchSchoolName;

    //申请加入门派
    public int ApplySchoolID;

    //选中成员ID
    public long SelectMemberID;
    //职位ID
    public int JobID;

    //同意加入
    public int Agree_PID;

    //拒绝加入
    public int Refuse_PID;

	#endregion

	void Awake () 
	{
		msgManager = GameObject.Find ("DontDestory");
		
		// mySock is copied from ConnectServer only while still null, so a socket assigned before
		// Awake is kept.
		if (null == mySock)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		// Keeps retrying each frame until ConnectServer has a socket to copy.
		if (null == mySock)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
	}

	#region 发送信息功能
	//发送方式.
	public void SendMsgToServer(MessageAll msgEnum)
	{
		// These lookups repeat the Awake work because an instance made with new, as School does,
		// gets no Awake call.
		if (msgManager == null)
		{
			msgManager = GameObject.Find("DontDestory");
		}

		if (null == mySock)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}

		// Reset so the text from the previous call does not carry over into this one.
		sendMsg = null;

		switch (msgEnum)
		{
                       #region 门派启动面板功能

            case MessageAll.LoadSchoolApply_C2S:        //请求门派选择列表
                JsonData jsonLoadApply = new JsonData();
                // Requests with no payload, like this one, send only Type. Example: the text is
                // {"Type":n} followed by \r, where n is the enum's integer value.
                jsonLoadApply["Type"] = (int)MessageAll.LoadSchoolApply_C2S;
                sendMsg = JsonMapper.ToJson(jsonLoadApply) + "\r";
                break;

            case MessageAll.CreatSchool_C2S:        //创建门派消息
                JsonData jsonCreat = new JsonData();
                jsonCreat["Type"] = (int)MessageAll.CreatSchool_C2S;
                // Name comes from CreatSchoolName, which the caller must set first; School copies
                // it from the popup label.
                jsonCreat["Name"] = CreatSchoolName;
                sendMsg = JsonMapper.ToJson(jsonCreat) + "\r";

                break;

            case MessageAll.SearchSchool_C2S:       //查找门派
                JsonData jsonSearch = new JsonData();
                jsonSearch["Type"] = (int)MessageAll.SearchSchool_C2S;
                jsonSearch["Name"] = SearchSchoolName;
                sendMsg = JsonMapper.ToJson(jsonSearch) + "\r";
                break;

            case MessageAll.ApplyToAddSchool_C2S:   //进入门派
                JsonData jsonEnter = new JsonData();
                jsonEnter["Type"] = (int)MessageAll.ApplyToAddSchool_C2S;
                // ID is the sect ID chosen in School.SelectSchool, or 0 if none was chosen.
                jsonEnter["ID"] = ApplySchoolID;
                sendMsg = JsonMapper.ToJson(jsonEnter) + "\r";                
                break;

            #endregion

            #region 门派主面板
            case MessageAll.LoadSchoolMain_C2S:     //请求主面板数据
                JsonData jsonLoadMain = new JsonData();
                jsonLoadMain["Type"] = (int)MessageAll.LoadSchoolMain_C2S;
                sendMsg = JsonMapper.ToJson(jsonLoadMain) + "\r";
                break;

            case MessageAll.ExitSchool_C2S:     //退出门派
                JsonData jsonExitSchool = new JsonData();
                jsonExitSchool["Type"] = (int)MessageAll.ExitSchool_C2S;
                sendMsg = JsonMapper.ToJson(jsonExitSchool) + "\r";
                break;
            #endregion

            #region 门派管理
            case MessageAll.LoadSchoolMgr_C2S:      //门派管理面板

                JsonData jsonLoadMgr = new JsonData();
                jsonLoadMgr["Type"] = (int)MessageAll.LoadSchoolMgr_C2S;
                sendMsg = JsonMapper.ToJson(jsonLoadMgr) + "\r";

                break;

            case MessageAll.Friend_RecAddFri_C2S:       //增加好友
                JsonData jsonAddFriends = new JsonData();
                jsonAddFriends["Type"] = (int)MessageAll.Friend_RecAddFri_C2S;
                // Add-friend, kick and leader transfer all send SelectMemberID under PID, so that
                // field must be set before each of these requests.
                jsonAddFriends["PID"] = SelectMemberID;
                sendMsg = JsonMapper.ToJson(jsonAddFriends) + "\r";
                break;

            case MessageAll.KickOutSchool_C2S:           //将成员踢出本门派.
                JsonData jsonKickMem = new JsonData();
                jsonKickMem["Type"] = (int)MessageAll.KickOutSchool_C2S;
                jsonKickMem["PID"] = SelectMemberID;
                sendMsg = JsonMapper.ToJson(jsonKickMem) + "\r";
                break;

            case MessageAll.ChangeBoss_C2S:            //门主发起门主转让
                JsonData jsonChangeBoss = new JsonData();
                jsonChangeBoss["Type"] = (int)MessageAll.ChangeBoss_C2S;
                jsonChangeBoss["PID"] = SelectMemberID;
                sendMsg = JsonMapper.ToJson(jsonChangeBoss) + "\r";
                break;

            case MessageAll.SetJob_C2S:               //门主设定成员职位.
                JsonData jsonSetJob = new JsonData();
                jsonSetJob["Type"] = (int)MessageAll.SetJob_C2S;
                jsonSetJob["PID"] = SelectMemberID;              
                // Set-job sends the member under PID and the new job number under ZW, taken from
                // JobID.
                jsonSetJob["ZW"] = JobID;
                sendMsg = JsonMapper.ToJson(jsonSetJob) + "\r";
                break;
            #endregion

            #region 门派活动面板
            case MessageAll.LoadMembersActive_C2S:            //获得门派活动
                JsonData jsonLoadMemActive = new JsonData();
                jsonLoadMemActive["Type"] = (int)MessageAll.LoadMembersActive_C2S;
                sendMsg = JsonMapper.ToJson(jsonLoadMemActive) + "\r";
                break;

            case MessageAll.LoadApplyMemebers_C2S:       //申请成员列表
                JsonData jsonLoadApplyMembers = new JsonData();
                jsonLoadApplyMembers["Type"] = (int)MessageAll.LoadApplyMemebers_C2S;
                sendMsg = JsonMapper.ToJson(jsonLoadApplyMembers) + "\r";

                break;

            case MessageAll.AgreeApply_C2S:            //审批加入
                JsonData jsonAgree = new JsonData();
                jsonAgree["Type"] = (int)MessageAll.AgreeApply_C2S;
                // Approve and refuse read separate int fields, Agree_PID and Refuse_PID, not the
                // long SelectMemberID used by the management requests.
                jsonAgree["PID"] = Agree_PID;
                sendMsg = JsonMapper.ToJson(jsonAgree) + "\r";
                break;

            case MessageAll.RefuseApply_C2S:         //拒绝加入
                JsonData jsonRefuse = new JsonData();
                jsonRefuse["Type"] = (int)MessageAll.RefuseApply_C2S;
                jsonRefuse["PID"] = Refuse_PID;
                sendMsg = JsonMapper.ToJson(jsonRefuse) + "\r";
                break;
            #endregion

            //门派战
            case MessageAll.LoadFightInfo_C2S:
                JsonData jsonFightInfo = new JsonData();
                jsonFightInfo["Type"] = (int)MessageAll.LoadFightInfo_C2S;
                sendMsg = JsonMapper.ToJson(jsonFightInfo) + "\r";
                break;
            }

		// The finished text goes to AsyncSend on the DontDestory object's ConnectServer.
		msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
	}

	#endregion
}
