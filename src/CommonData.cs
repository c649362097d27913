/*
 * Acts as a shared store of flags, ids, lists and scene assets that other scripts reach through
 * the static instance set in Awake. Most members are plain setter and getter pairs over private
 * fields, and Awake resets them to -1, false or null. Start then builds an id-to-effect lookup
 * from the inspector arrays. Update acts as a per-frame dispatcher: it handles the Escape key,
 * bag-full tips posted on ComChainingDate, the avoid-fight countdown, a forced return to the login
 * scene and recovery after a reconnect. Chat messages arrive through AddNewChat, which fills a
 * queue and raises the notice and chat-update flags that polling code reads and clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 通用数据类. 用于保存转场时, 传递相关信息
/// </summary>
public class CommonData : MonoBehaviour{

	public int FBTitle;

	public string HuoDongString;

	public int CharactorId;
	
	public int NoticeType;

	private bool bUpdateRobMsg=false;
	
	private bool bCanQiangduo=false;
	
	private bool bQDJS=false;
	
	private bool bUpdateGoods=false;
	
	
	private bool bUpdateChat=false;
	
	private bool bPumpCards = false;
	
	private bool m_bIsGetlotteryTimes = false;
	
	private bool UpdatePumpCardID;
	
	private bool bUpdateSchoolMain = false;
	
	private bool bUpdateSchoolApply = false;
	
	private bool bUpdateSchoolMgr = false;
	
	private bool bUpdateSchoolShop = false;
	
	private bool bUpdateSchoolDekaron = false;
	
	private bool bSearchfalse = false;
	
	private int nFightType;
	
	private bool bIsCanGetGift = false;
	
	private bool bAvoidFight = false;
	
	
	private bool bUpdateTime = false;
	
	private bool bUpdateJueXing = false;
	
	private bool bUpdateSkillInfo = false;
	
	private int PumpCardID;
	
	/// <summary>
	/// The GetRob* methods write these values and the SetRob* methods return them; Awake starts
	/// each one at -1 so a reader can tell when nothing has been stored yet.
	/// </summary>
	private long Rob_id;
	private long RobResult;
	private int Rob_Exp;
	private int Rob_Money;
	
	private int LeftTime;
	
	private int[] Equips = null;
	
	private int GiftBagID;
	
	private int RobFailReason;
	
	private int m_nLotteryTimes=0;
	
	private string strNotice;
	private bool bUpdateNotice = false;
	
	public bool IsNotice()
	{
		return bUpdateNotice;
	}

	public string GetNotice()
	{ 
		return strNotice;
	}

	public void SetNotice(string strinfo,bool bUpdate)
	{
		strNotice = strinfo;
		bUpdateNotice = bUpdate;
	}
	
	private GameObject SeceneEffect;
	
	public bool allowReLogin = false;
	
	public int LotteryTimes
	{
		get { return m_nLotteryTimes;}
		set { m_nLotteryTimes = value; }
	}
	
	public bool IsGetLotteryTimes
	{
		get { return m_bIsGetlotteryTimes;}
		set { m_bIsGetlotteryTimes = value; }
	}
	
	public void SetUpdateTime(bool state)
	{
		bUpdateTime = state;
	}
	
	public bool GetUpdateTime()
	{
		return bUpdateTime;
	}
	
	public void SetTime(int index)
	{
		LeftTime = index;
	}
	
	public int GetTime()
	{
		return LeftTime;
	}
	
	public void SetCanGetGift(bool state)
	{
		bIsCanGetGift = state;
	}
	
	public bool GetCanGetGift()
	{
		return bIsCanGetGift;
	}
	
	public void SetCurSeceneEffect(GameObject objeffect)
	{
		SeceneEffect = objeffect;
	}
	
	public GameObject GetCurSeceneEFfect()
	{
		return SeceneEffect;
	}
	
	/// <summary>
	/// -1 means no team leader index has been set; SetTeamLeader overwrites it with no range check.
	/// </summary>
	private int nLeader = -1;
	
	public void SetTeamLeader(int nIndex)
	{
		nLeader = nIndex;
	}
	
	public int GetTeamLeader()
	{
		return nLeader;
	}
	
	private long nFriendID = -1;
	private int nFriendIndex = -1;

	/// <summary>
	/// Filled in the inspector. Start stops reading at the first null slot, so effects must sit in
	/// consecutive slots from index 0.
	/// </summary>
	public GameObject[] FBEffect = new GameObject[50];
	
	public GameObject[] WzFBEffect = new GameObject[50];
	
	/// <summary>
	/// Keyed by numeric effect id and filled only in Start, so GetFBEffect finds nothing if it is
	/// called before Start has run.
	/// </summary>
	Dictionary<int,GameObject> SeceneList = new Dictionary<int, GameObject>();
	
	public bool GetFBEffect(int nId, out GameObject obj)
	{
		return SeceneList.TryGetValue(nId, out obj);
	}

	public float FightSpeed = 1f;

	public string LastBattleZhenxing = string.Empty;
	
	public bool bRecivePlayer = false;
	
	public bool isneedReLogin = false;
	
	public bool huodongBack = false;
	
	private bool isConnectZhuye = false;

	public bool IsConnectZhuye() {
		return isConnectZhuye;
	}
	
	public void SetConnectToZhuYe(bool ConnectZhuye) {
		isConnectZhuye = ConnectZhuye;
	}
	
	public bool IsRefreshPlayerList()
	{
		return bRecivePlayer;
	}
	
	public void SetIsRefreshPlayer(bool bRefresh)
	{
		bRecivePlayer = bRefresh;
	}
	
	public bool IsHuodongBack()
	{
		return huodongBack;
	}
	
	public void SetIsHuodongBack(bool hback)
	{
		huodongBack = hback;
	}
	
	/// <summary>需要重新登陆</summary>
	private void LoadToLogin() {
		Application.LoadLevel ("denglu");
	}
	
	public bool IsNeedRelogin() {
		return isneedReLogin;
	}
	
	public void SetUpdateSkillInfo(bool state) 
	{
		bUpdateSkillInfo = state;
	}
	
	public bool GetUpdateSkillInfo() 
	{
		return bUpdateSkillInfo;
	}
	
	public void SetUpdateJueXing(bool state) 
	{
		bUpdateJueXing = state;
	}
	
	public bool GetUpdateJueXing() 
	{
		return bUpdateJueXing;
	}
	
	private string currentGuankaImgName;
	
	public void SetcurrentGuankaImgName(string gkname){
		currentGuankaImgName = gkname;
	}
	
	public string GetcurrentGuankaImgName(){
		return currentGuankaImgName;
	}	
	
	/// <summary>
	/// Only slots 0 to 4 are read, in Awake, where each non-null slot is registered under a fixed
	/// name.
	/// </summary>
	public UIAtlas[] atlasArray=new UIAtlas[50];
	
	
	private Dictionary<string, UIAtlas> AtlasList = new Dictionary<string, UIAtlas>();
	public bool GetAtlasByName(string name, out UIAtlas OutAtlas)
	{
		// An empty dictionary returns false with a null atlas, and so does a name that is missing
		// from a filled one.
		if (AtlasList.Count > 0)
		{
			return AtlasList.TryGetValue(name, out OutAtlas);
		}
		OutAtlas = null;
		return false;
	}
	
	private List<RecommendFriendsValue> playerList = new List<RecommendFriendsValue>();
	
	public void SetPlayerList(RecommendFriendsValue data)
	{
		// Entries are unique by pid: a second entry with a pid already in the list is dropped, so
		// the first one stored wins.
		for (int i = 0; i < playerList.Count; ++i)
		{
			if (data.pid == playerList[i].pid)
				return;
		}
		playerList.Add(data);
	}
	
	public bool GetPlayerByID(int nPID, out RecommendFriendsValue data)
	{
		// Linear search that returns the first entry whose pid matches; otherwise data is null and
		// the result is false.
		for (int i = 0; i < playerList.Count; ++i)
		{
			if (nPID == playerList[i].pid)
			{
				data = playerList[i];
				return true;
			}
		}
		data = null; return false;
	}
	
	public void GetPlayerList(ref List<RecommendFriendsValue>  list)
	{
		// The caller's list is emptied first. The `as` cast does not copy, so the caller receives
		// the same RecommendFriendsValue objects that are stored here.
		list.Clear();
		for (int i = 0; i < playerList.Count; ++i)
		{
			RecommendFriendsValue CopyData = playerList[i] as RecommendFriendsValue;
			list.Add(CopyData);
		}
	}
	
	public void ClearPlayerList()
	{
		playerList.Clear();
	}

    public void SetRewardID(int index)
	{
		GiftBagID = index;
	}
	
	public int GetRewardID()
	{
		return GiftBagID;
	}

	//参加学院
    public void SetUpdateSchoolMain(bool state)
    {
        bUpdateSchoolMain = state;
    }

    public bool GetUpdateSchoolMain()
    {
        return bUpdateSchoolMain;
    }

    //申请列表
    public void SetUpdateSchoolApply(bool state) 
    {
        bUpdateSchoolApply = state;
    }

    public bool GetUpdateSchoolApply() 
    {
        return bUpdateSchoolApply;
    }

    //学院管理
    public void SetUpdateSchoolMgr(bool state) 
    {
        bUpdateSchoolMgr = state;
    }

    public bool GetUpdateSchoolMgr() 
    {
        return bUpdateSchoolMgr;
    }

    //学院商店
    public void SetUpdateSchoolShop(bool state) 
    {
        bUpdateSchoolShop = state;
    }

    public bool GetUpdateSchoolShop() 
    {
        return bUpdateSchoolShop;
    }

    //学院教室
    public void SetUpdateSchoolDekaron(bool state) 
    {
        bUpdateSchoolDekaron = state;
    }

    public bool GetUpdateSchoolDekaron() 
    {
        return bUpdateSchoolDekaron;
    }

    public void SetAvoidFight(bool state)
	{
		bAvoidFight = state;
	}
	
	public bool GetAvoidFight()
	{
		return bAvoidFight;
	}
	
	public void SetRobMsg(bool state) 
	{
		bUpdateRobMsg = state;
	}

	public bool GetRobMsg()
	{
		return bUpdateRobMsg;
	}
	
	public void SetIsCanQiangDuo(bool bQd)
	{
		bCanQiangduo = bQd;
	}
	
	public bool IsCanQiangDuo()
	{
		return bCanQiangduo;
	}
	
	public void SetIsCanQDJieSuan(bool QDJS)
	{
		bQDJS = QDJS;
	}
	
	public bool IsjieSsuan()
	{
		return bQDJS;
	}
	
	public void SetRobFail(int index)
	{
		RobFailReason = index;
	}
	
	public int GetRobFail()
	{
		return RobFailReason;
	}
	
	public void IsUpdateGoods(bool state)
	{
		bUpdateGoods = state;
	}

	public bool GetUpdateGoods()
	{
		return bUpdateGoods;
	}

	public void GetRobID(long index)
	{
		Rob_id = index;
	}
	
	public long SetRobID()
	{
		return Rob_id;
	}
	
	public void GetRobResult(long index)
	{
		RobResult = index;
	}
	
	public long SetRobResult()
	{
		return RobResult;
	}
	
	public void GetRobExp(int index)
	{
		Rob_Exp = index;
	}
	
	public int SetRobExp()
	{
		return Rob_Exp;
	}

	public void GetRobMoney(int index)
	{
		Rob_Money = index;
	}
	
	public int SetRobMoney()
	{
		return Rob_Money;
	}

	public void GetRobEquips(int[] index)
	{
		Equips = index;
	}
	
	public int[] SetRobEquips()
	{
		return Equips;
	}
	
	public void IsUpdatePump(bool state)
	{
		bPumpCards = state;
	}

	public bool GetPumpCardsMsg()
	{
		return bPumpCards;
	}
	
	public void SetPumpCardID(int index)
	{
		PumpCardID = index;
	}
	
	public int GetPumpCardID()
	{
		return PumpCardID;
	}
	
	public void IsUpdatePumpCardID(bool state)
	{
		UpdatePumpCardID = state;
	}
	
	public bool GetUpdatePumpCardID()
	{
		return UpdatePumpCardID;
	}

	public void SetSearchfalse(bool state)
	{
		bSearchfalse = state;
	}
	
	public bool GetSearchfalse()
	{
		return bSearchfalse;
	}
	
	private int nActFbId;
	private int nActGkId;
	
	public void SetActFBGkId(int nFbid, int nGkid)
	{
		nActFbId = nFbid;
		nActGkId = nGkid;
	}

	public void GetAckFBGkId(out int nFbId, out int nGkId)
	{
		nFbId = nActFbId;
		nGkId = nActGkId;
	}
	
	/// <summary>
	/// Nine slots each, indexes 0 to 8. FightFormation uses -1 as an empty slot once ClearFormation
	/// has run.
	/// </summary>
	private int[] FightFormation = new int[9];
	private int [] MyFormation = new int[9];
	
	public void SetMyFormation(int nIndex, int nID)
	{
		// No bounds check, so an index outside 0 to 8 throws IndexOutOfRangeException, unlike
		// SetFormation.
		MyFormation[nIndex]= nID;
	}
	
	public int GetMyFormationIndex(int nIndex){
		return MyFormation[nIndex];
	}
	
	public void ClearMyFormation(){
		// Resets slots 0 to 5 to -1; slots 6 to 8 keep whatever SetMyFormation last stored.
		for (int i =0; i < 6; ++i)
			MyFormation[i] = -1;
	}
	
	public void SetFormation(int nIndex, int nID)
	{
		// Out-of-range writes are ignored silently, and GetFormationbyIndex answers out-of-range
		// reads with -1.
		if (nIndex < 0 || nIndex >= 9)
			return;

		FightFormation[nIndex] = nID;
	}
	
	public void SetFightType(int nType)
	{
		nFightType = nType;
	}
	
	public int GetFightType()
	{
		return nFightType;
	}
	
	public bool IsWin()
	{
		// Gives a win only when fight data exists and its nWin is exactly 1; any other value
		// counts as a loss.
		if (fightdata == null)
			return false;
		
		if (fightdata.nWin == 1)
			return true;
			
		return false;
	}

	public void ClearFormation()
	{
		if (FightFormation == null)
			return;
		
		for (int i = 0; i < 9; ++i)
			FightFormation[i] = -1;
	}
	
	public int GetFormationbyIndex(int nIndex)
	{
		if ( nIndex < 0 || nIndex >= 9)
			return -1;
		
		if (FightFormation == null)
			return -1;
		
		return FightFormation[nIndex];
	}

	public void SetFriendIDForFight(long nID)
	{
		nFriendID = nID;
	}
	
	public long GetFriendIDForFight()
	{
		return nFriendID;
	}
	
	public void SetFriendIndex(int nIndex)
	{
		nFriendIndex = nIndex;
	}

	public int GetFriendIndex()
	{
		return nFriendIndex;
	}
	
	private List<DropData> fightDrop = new List<DropData>();

	public void SetFightDrop(List<DropData> droplist)
	{
		fightDrop = droplist;
	}
	
	public void GetFightDrop(out List<DropData> drop)
	{
		lock (this)
		{
			drop = fightDrop;
		}
	}

	/// <summary>
	/// Starts as an empty FightData, but SetFightData can replace it with null, which is why IsWin
	/// checks for null.
	/// </summary>
	private FightData fightdata = new FightData();

	public void SetFightData(FightData data)
	{
		fightdata = data;
	}
	
	public void GetFightData(out FightData data)
	{
		data = fightdata;
	}
	
    /// <summary>
    /// Assigned in Awake, so other scripts that read it in their own Awake may find it null,
    /// depending on script execution order.
    /// </summary>
    public static CommonData instance;
	
	private bool bNeedUpdateGK = false;

	public void SetIsUpdateGK(bool bUpdate)
	{
		bNeedUpdateGK = bUpdate;
	}
	
	public bool IsUpdateGK()
	{
		return bNeedUpdateGK;
	}
	
	private int CurFBID;
	
	public void SetCurFBID(int nID)
	{
		CurFBID = nID;
	}
	

	public int GetCurFBID()
	{
		return CurFBID;
	}
	
	private int CurGKID;

	public void SetCurGKID(int nID)
	{
		CurGKID = nID;
	}

	public int GetCurGKID()
	{
		return CurGKID;
	}

	private ComChainingDate comDate;
	private LocatValue playerValue;
	private LoadData loadData;
	private int nowFram;
	
	public GameObject msgBox;
	public MessageBoxCtr msgBoxCtr;
	public Texture2D[] connecting;
	
	public bool IsLoginSuccess;
	
	/// <summary>
	/// Update compares these two counters: when disconnectCount is exactly one ahead of
	/// lastDicCount after a successful login, it runs the reconnect steps once and then syncs the
	/// counters.
	/// </summary>
	public int disconnectCount = 0;
	public int lastDicCount = 0;
	
	public bool MsgBoxVisible = false;
	
	public bool DrawTexture = false;

	public void AddNewChat(LitJson.JsonData NewChat)
	{
		// ChatList is the lock object for the queue, while bUpdateChat is guarded by lock(this),
		// the same lock IsNeedUpdateChat and SetIsUpdataChat take.
		lock (ChatList)
		{
			if (NewChat == null)
				return;
			
			ChatInfo newInfo = new ChatInfo();
			// int.Parse throws if ChatType is not numeric, and indexing throws if a key is absent,
			// so a malformed message stops before anything is queued.
			newInfo.nType = int.Parse(NewChat["ChatType"].ToString());
			newInfo.strName = NewChat["SenderName"].ToString();
			newInfo.strChat = NewChat["Content"].ToString();
			
			// Each chat message also becomes the current notice, so IsNotice turns true until a
			// caller resets it through SetNotice.
			strNotice = newInfo.strChat;
			NoticeType = newInfo.nType;
			bUpdateNotice = true;

			ChatList.Enqueue(newInfo);	
			lock(this)
			{
				bUpdateChat = true;
			}
		}
	}
	
	/// <summary>
	/// A non-generic Queue whose items are the ChatInfo objects built in AddNewChat.
	/// </summary>
	private Queue ChatList = new Queue();

	public Queue GetChatList()
	{
		lock (ChatList)
		{
			// Returns the shared queue itself, not a copy, so callers see later enqueues and their
			// own dequeues change the stored data.
			return ChatList;
		}
	}
	
	public void ClearChatList()
	{
		ChatList.Clear();
	}
	
	public bool IsNeedUpdateChat()
	{
		lock(this)
		{
			return bUpdateChat;
		}
	}

	public void SetIsUpdataChat(bool bUpdate)
	{
		lock(this)
		{
			bUpdateChat = bUpdate;
		}
	}

	public bool ShowBox=true;
	
	//时间限制问题
	private float time=0f;
	/// <summary>
	/// Working values for UpdateAvoidFightTime; stringEndTime is the public hours-and-minutes text
	/// it produces.
	/// </summary>
	private int endTime=0;
	private int hour = 0;
	private int minute = 0;
	public string stringEndTime;
	private int nextTime;
	
	private bool notgettime = true;

	public bool IsNotGetTime(){
		return notgettime;
	}

	public void ShowNotGetTime(bool IsNotGetTime){
		notgettime = IsNotGetTime;
	}

	/// <summary>
	/// Runs before Start, so the -1 sentinels and cleared formation are in place before any other
	/// script's Start reads them.
	/// </summary>
	void Awake ()
	{
	// 副本相关
	CurFBID = -1;
	CurGKID = -1;
	
	nActFbId = -1;
	nActGkId = -1;
	
	PumpCardID = -1;
	
	Rob_id = -1;
	RobResult = -1;
	Rob_Exp = -1;
	Rob_Money = -1;
	LeftTime = -1;
	NoticeType = -1;
	Equips = null;
	bAvoidFight =false;
	RobFailReason = -1;
	GiftBagID = -1;
		
	ClearFormation();
		
	bUpdateRobMsg = false;
	bCanQiangduo = false;
	bUpdateGoods = false;
	bPumpCards = false;
	UpdatePumpCardID = false;
		
	bUpdateSchoolMain = false;
	bUpdateSchoolApply = false;
	bUpdateSchoolMgr = false;
	bUpdateSchoolShop = false;
	bUpdateSchoolDekaron = false;
		
	bUpdateTime = false;
	bSearchfalse = false;
	bIsCanGetGift=false;
	
	bUpdateJueXing = false;
	bUpdateSkillInfo = false;
		
		if (msgBox != null)
		{
			msgBoxCtr = msgBox.GetComponent<MessageBoxCtr>();
		}
		
		//载入图集
		if (atlasArray[0] != null)
			AtlasList.Add("kapai", atlasArray[0]);
		if (atlasArray[1] != null)
			AtlasList.Add("kapai1", atlasArray[1]);
		if (atlasArray[2] != null)
			AtlasList.Add("boss", atlasArray[2]);
		if (atlasArray[3] != null)
			AtlasList.Add("guanka", atlasArray[3]);
		if (atlasArray[4] != null)
			AtlasList.Add("icon", atlasArray[4]);
		
		instance = this;
		
    }
	
	void Start ()
	{

	
		// These components are looked up on this same GameObject; Update and UpdateAvoidFightTime
		// use them later without checking them for null, except comDate.
		comDate = gameObject.GetComponent<ComChainingDate> ();
		playerValue=gameObject.GetComponent<LocatValue>();
		loadData = gameObject.GetComponent<LoadData>();
		
		// Each block gives consecutive ids from a base. With three FBEffect entries, ids 60000 to
		// 60002, 61000 to 61002 and 62000 to 62002 all map to those same three objects, in order.
		int nIndex = 60000;
		
		//刷副本特效
		 for (int i =0; i < 50; ++i)
        {
            if (FBEffect[i] == null)
            {
                break;
            }

            SeceneList.Add(nIndex, FBEffect[i]);
            ++nIndex;
        }
        nIndex = 61000;
        for (int i = 0; i < 50; ++i)
        {
            if (FBEffect[i] == null)
            {
                break;
            }
            SeceneList.Add(nIndex, FBEffect[i]);
            ++nIndex;
        }
        nIndex = 62000;
        for (int i = 0; i < 50; ++i)
        {
            if (FBEffect[i] == null)
            {
                break;
            }
            SeceneList.Add(nIndex, FBEffect[i]);
            ++nIndex;
        }
		
		
		//刷外掷副本通用特效
		nIndex = 65000;
        for (int i = 0; i < 50; ++i)
        {
            if (WzFBEffect[i] == null)
            {
                break;
            }

            SeceneList.Add(nIndex, WzFBEffect[i]);
            ++nIndex;
        }
        nIndex = 66000;
        for (int i = 0; i < 50; ++i)
        {
            if (WzFBEffect[i] == null)
            {
                break;
            }

            SeceneList.Add(nIndex, WzFBEffect[i]);
            ++nIndex;
        }
        nIndex = 67000;
        for (int i = 0; i < 50; ++i)
        {
            if (WzFBEffect[i] == null)
            {
                break;
            }

            SeceneList.Add(nIndex, WzFBEffect[i]);
            ++nIndex;
        }
		
		
		//外置副本场景特效
		nIndex = 70010;
		for (int i = 0; i < 4; ++i)
		{
            if (WzFBEffect[i] == null)
            {
                break;
            }

            SeceneList.Add(nIndex, WzFBEffect[i]);
            ++nIndex;
		}
	}
	

	
	/// <summary>
	/// With fps at 10, the threshold 2*2/fps is 0.4, so DrawAnimation moves to the next texture
	/// about every 0.4 seconds and wraps to frame 0 after the last one.
	/// </summary>
	private float fps=10f;
	
	void OnGUI() 
	{
		if (DrawTexture)
			DrawAnimation(connecting);
	}
	
	void DrawAnimation(Texture2D[] tex)
	{
		
		time += Time.deltaTime;
		if (time >= 2*2 / fps) {
			nowFram++;
			time = 0;
			if (nowFram >= tex.Length)
			{
				nowFram = 0;
			}
		}
		
		// Draws a 220 by 50 rectangle centred horizontally, 120 pixels above the bottom of the
		// screen.
		GUI.DrawTexture(new Rect((Screen.width - 220) / 2f,Screen.height - 120, 220, 50), tex[nowFram]);
	}
	
	
	void Update() 
	{
		// Forces a full garbage collection on every 50th frame.
		if(Time.frameCount%50==0)
		{
			System.GC.Collect();
		}
		
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // On the login scene Escape exits at once; in any other scene it shows a confirm box
            // that passes this object and the name QuitApp, the method below.
            if (Application.loadedLevelName.Equals("denglu"))
            {
                Application.Quit();
            }
            else
            {
                msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitGame].Content, gameObject, "QuitApp");

            }
		}
		
		if (comDate != null && comDate.gBagFullTips!=-1)
		{
			// Values 1, 2 and 3 pick the card, item and equipment bag-full messages. The flag is
			// reset to -1 before the message is shown, so each tip appears once. Other values are
			// left as they are.
			if (comDate.gBagFullTips == 1)
			{
				comDate.gBagFullTips = -1;
			    msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.CardBagFull].Content, null, null);
			}
			
			else if (comDate.gBagFullTips == 2)
			{
				comDate.gBagFullTips = -1;
			    msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.ItemBagFull].Content, null, null);
			}
			else if (comDate.gBagFullTips == 3)
			{
				comDate.gBagFullTips = -1;
			    msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.EquipBagFull].Content, null, null);
			}
		}

		if(GetAvoidFight())
		{
			UpdateAvoidFightTime();
		}
		
		if (IsConnectZhuye())
		{
			// The flag is cleared before the scene load, so the switch to the login scene happens
			// only once per request.
			SetConnectToZhuYe(false);
			Application.LoadLevel ("denglu");
		}
		
		// Only a difference of exactly one triggers the reconnect steps. Copying disconnectCount
		// into lastDicCount makes them run once per increment.
		if(disconnectCount-lastDicCount==1 && IsLoginSuccess == true)
		{
			DrawTexture = false;
			lastDicCount=disconnectCount;
			MsgBoxVisible = false;
			
            LoadFX.Instance.Open();
			// Re-enables the BoxCollider on every object tagged Buttons; objects that have no
			// BoxCollider are skipped.
			GameObject[] ButtonList = GameObject.FindGameObjectsWithTag("Buttons");
			foreach(GameObject OBJ in ButtonList)
			{
				if (OBJ.GetComponent<BoxCollider>())
				{
					OBJ.GetComponent<BoxCollider>().enabled = true;
				}
			}
			
			// Re-initialises the guide on the DontDestory object only when the XinShouYinDao
			// preference holds the string "true".
			if (PlayerPrefs.GetString("XinShouYinDao") == "true")
				{
					GameObject.Find("DontDestory").GetComponent<XinShouYinDao>().WizardInitialize();
				}
			
			Application.LoadLevel ("zhuye");
		}
		
	}
	
	void QuitApp()
	{
		//新sdk参数代号27
        if (loadData.payinterfaceList[0].pay_code != 0)
            if (loadData.payinterfaceList[0].pay_code == 27)
            {
                UCGameSdk.exitSDK();
            }
		Application.Quit();
	}
	
	private void UpdateAvoidFightTime()
	{
		// Runs on every 30th frame. Each run copies playerValue.gAvoidTime and then decrements the
		// stored value by one.
		if(Time.frameCount%30==0)
		{
			endTime=playerValue.gAvoidTime--;
			if(endTime<0)
				endTime=0;
			
			// Negative values are clamped to 0 first. For example, 3725 gives minute = 3725 / 60 %
			// 60 = 2 and hour = 3725 / 3600 = 1, so the text is "1小时2分钟".
			minute = endTime / 60 % 60;
			hour = endTime / 3600;
			stringEndTime = hour + "小时" + minute + "分钟";
			
			Debug.Log(stringEndTime);
		}
	}

}
