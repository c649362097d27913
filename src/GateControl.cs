//主城里面副本里面的关卡控制
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GateControl : MonoBehaviour
{	
	/// <summary>
	/// Prefab and live instance of the popup that HideMessage spawns; each instance destroys itself
	/// after half a second.
	/// </summary>
	GameObject temp = null;
	GameObject msgObj = null;

	/// <summary>
	/// Stage record being acted on. SetGkClick and ShowDialogueOnStart fill it, the dialogue and
	/// the stage box read it, and IsEndTalk sets it to null when a dialogue with no fight ends.
	/// </summary>
	GuanKa gkData = new GuanKa();
	/// <summary>
	/// Player state such as progress, level, items, friends and strength, taken from the persistent
	/// DontDestory object in Awake; MyData, set there too, holds the static copy, stage, card, item
	/// and equipment tables.
	/// </summary>
	LocatValue playerValue = null;
	LoadData MyData = null;
	//背景
	public GameObject FBParent = null;
	
	//邀请侧边栏
	public GameObject Inviteobj;
	//说话框
	public GameObject TalkBox;
	//好友
	public GameObject friendpre;
	public GameObject friendfather;
	public GameObject friednctr;
	public UIGrid gridFriend;
	//被邀请者
	private List<RecommendFriendsValue> playerList = new List<RecommendFriendsValue>();
	//可被邀请列表
	private List<GameObject> FriendObjList = new List<GameObject>();
	
	//讲话框
	public UILabel labelname;
	
	public UILabel labeltalk;
	
	public UISprite spriteTou;
	
	/// <summary>
	/// Progress label that RefreshFB sets to the whole percentage of completed stages.
	/// </summary>
	public UILabel jindu;
	
	/// <summary>
	/// Copy title sprite; RefreshFB sets its sprite name to the copy id.
	/// </summary>
	public UISprite m_usCopyName;
	
	public GameObject fanhui;
	
	private FBInfoFormSever info;
	
	GameObject MsgMain = null;
	
	GameObject GameMain = null;
	
	CommonData CData = null;
	
	/// <summary>
	/// Id of the copy shown, read from CommonData in Awake. It stays -1 if CommonData is missing,
	/// and ids above 70000 skip building the map.
	/// </summary>
	int CurID;
	
	/// <summary>
	/// Sender on the MessageMain object, used in this class only by the sweep in SetShaoDangClick.
	/// </summary>
	SendMsgInGK SendMsg;
	
	/// <summary>
	/// Instance of the copy prefab built in Awake; CurGK is its Guanka child, whose children named
	/// 1, 2, 3 and so on are the stage groups that RefreshFB walks.
	/// </summary>
	Transform CurFB;
	
	Transform CurGK;
	
	/// <summary>
	/// Order matters here: CurGK must exist before RefreshFB walks it. When CurID is above 70000
	/// the method returns early, so CurFB, CurGK and SendMsg stay null and friednctr keeps its
	/// active state.
	/// </summary>
	void Awake()
	{
		bShowInStart = false;

		CurID = -1;

		bFight = true;

		bQuickFight = false;

		GameMain = GameObject.Find("DontDestory");
		// Marks the copy stage map as the screen the next battle starts from.
		GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.FubenGuanka;
		MainMsgRecive = GameMain.GetComponent<MsgReceipt>();

		info = new FBInfoFormSever();

		MsgMain = GameObject.Find("MessageMain");

		CData = GameMain.GetComponent<CommonData>();
		playerValue = GameMain.GetComponent<LocatValue>();
		MyData = GameMain.GetComponent<LoadData>();
		
		if(CData != null)
		{
			CurID = CData.GetCurFBID();
		}
		
		if (CurID > 70000)
			return;
		
		CurFB = AddChild(FBParent, Resources.Load("Prefabs/Copy/" + CurID.ToString()) as GameObject).transform;
		CurFB.name = CurID.ToString();
		CurGK = CurFB.FindChild("Guanka");
		
		for(int i = 0; i < CurGK.childCount; ++i)
		{
			// Every button message under each stage group is retargeted to this object, so the
			// methods they name are invoked on this component.
			UIButtonMessage[] messages = CurGK.GetChild(i).GetComponentsInChildren<UIButtonMessage>();
			foreach(UIButtonMessage message in messages)
			{
				message.target = gameObject;
			}
		}
			
		friednctr.SetActive(false);
		
		RefreshFB();
		
		SendMsg = MsgMain.GetComponent<SendMsgInGK>();
		stringEndTime = "剩余时间0:00";
	}

	void Start()
	{
		// The post-battle dialogue check runs here, after Awake has built and refreshed the map.
		ShowDialogueOnStart();
	}

	/// <summary>
	/// Index of the current line in gkData's dialogue lists; IsEndTalk advances it and resets it to
	/// 0 when the dialogue closes.
	/// </summary>
	int nClickcount = 0;

	/// <summary>
	/// Whether the end of the dialogue leads into a fight. ShowDialogueOnStart sets it to false for
	/// the dialogue shown after a battle, and IsEndTalk sets it back to true.
	/// </summary>
	bool bFight = true;

	/// <summary>
	/// QuickFightMsg sets this when a sweep result arrives; the next Update acts on it and loads
	/// the result scene.
	/// </summary>
	bool bQuickFight = false;
	
	/// <summary>
	/// Instantiates the prefab and, when both objects exist, parents it under parent with identity
	/// rotation, unit scale and the parent's layer. Position is not reset.
	/// </summary>
	public GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	bool bShowInStart;
	private void ShowDialogueOnStart()
	{
		// Dialogue is shown only when CommonData holds a stage just fought (both ids set), in this
		// copy, that now counts as completed, and whose stage type is 1. That dialogue ends
		// without a fight because bFight is false.
		int nFBID;
		int nGKID;
		CData.GetAckFBGkId(out nFBID, out nGKID);
		if (nFBID == -1 || nGKID == -1) {
			return;
		} else if (nFBID != CurID) {
			return;
		} else if (!IsComplete(nGKID)) {
			return;
		}
		
		MyData.GetGuanKa(nFBID, nGKID, out gkData);


		if (gkData != null && gkData.nType == 1)
		{
			bShowInStart = true;
			bFight = false;
			TalkBox.SetActive(true);
			nClickcount = 0;
			SetSpeakShow();
		}
	}

	//刷新副本信息
	public void RefreshFB()
	{
		// Returns early when the copy table has no entry. Stage groups are looked up under CurGK
		// by the names "1", "2" and so on up to the first missing one, so any groups after a gap
		// in the numbering are not refreshed.
		FBData fb = new FBData();
		MyData.GetFB(CurID, out fb);
		if (fb == null)
			return;

		//主线开始
		m_usCopyName.spriteName = CurID.ToString();
		m_usCopyName.gameObject.SetActive(true);

		int id = 1;
		while(CurGK != null)//刷新主线关卡信息
		{
			Transform item = CurGK.FindChild(id.ToString());
			if (item == null)
				break;
			RefreshGK(item);
			++id;
		}
		// Completed is capped at the total. For example, 3 completed out of 8 stages gives 0.375,
		// shown as "37%" because the cast truncates.
		int completenum = 0;//完成进度
		int totalnum = 1;//总进度
		if (playerValue.FBList.ContainsKey(CurID))
		{
			FBInfoFormSever fbinfo = (FBInfoFormSever)playerValue.FBList[CurID];
			completenum = fbinfo.GKList.Count;//已完成
		}
		totalnum = fb.GKList.Count;//总进度
		completenum = (completenum > totalnum ? totalnum : completenum);
		// When every stage is done, the progress record is flagged complete, and from then on
		// IsComplete reports every stage of this copy as completed.
		if (totalnum == completenum)//这种情况很少，目前是没有
		{
			FBInfoFormSever fbinfo = (FBInfoFormSever)playerValue.FBList[CurID];
			fbinfo.bComplete = true;//已经无法直接进入
			playerValue.FBList[CurID] = fbinfo;
		}
		float percent = (float)completenum / (float)totalnum;
		int pertemp = (int)(percent * 100);
		string temp = pertemp.ToString() + "%";
		jindu.text = temp;
		//主线结束
	}
	
	/// <summary>
	/// Each child whose name parses as an integer is used as an index into the copy's stage list,
	/// not as a stage id. Children with other names or out-of-range indexes are skipped. The clear
	/// marker is hidden first. State 0 greys the ditu, BOSS and name sprites to half brightness and
	/// hides Panel_xian, jingyin and boss. State 1 shows the marker again, and state 2 leaves the
	/// child as it is.
	/// </summary>
	private void RefreshGK(Transform GKChild)
	{
		FBData fb = new FBData();
		MyData.GetFB(CurID, out fb);
		if (fb == null)
			return;
		foreach (Transform item in GKChild)
		{
			int id = -1;
			if (!int.TryParse(item.gameObject.name, out id))
			{
				continue;
			}
			if (id >= fb.GKList.Count)
			{
				continue;
			}
			int nType = IsCanShowByGK((GuanKa)fb.GKList[id]);
			Transform tongguan = item.FindChild("OB/Sprite (tongguanbiaozhi)");
			if (tongguan != null)
			{
				tongguan.gameObject.SetActive(false);
			}

			if (nType == 0)
			{
				Transform t_dtu = item.FindChild("OB/Sprite(ditu)");
				Color color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				if (t_dtu != null)
					t_dtu.GetComponent<UISprite>().color = color;
				
				Transform t_boss = item.FindChild("OB/Sprite(BOSS)");
				if (t_boss != null)
					t_boss.GetComponent<UISprite>().color = color;
				
				Transform t_mz = item.FindChild("OB/Sprite_name");
				if (t_mz != null)
					t_mz.GetComponent<UISprite>().color = color;
				
				Transform t_xian = item.FindChild("Panel_xian");
				if (t_xian != null)
					t_xian.gameObject.SetActive(false);
				Transform t_jy = item.FindChild("jingyin");
				if (t_jy != null)
					t_jy.gameObject.SetActive(false);
				Transform t_boss2 = item.FindChild("boss");
				if (t_boss2 != null)
					t_boss2.gameObject.SetActive(false);
			}
			else if (nType == 1)
			{
				if (tongguan != null)
				{
					tongguan.gameObject.SetActive(true);
				}
			}
		}
	}
	
	//判断关卡是否要显示通关、已进入信息
	private int IsCanShowByGK(GuanKa info)
	{
		// Returns 1 for a completed stage, 2 for a stage whose restrictions let the player in, and
		// 0 otherwise; completion is checked first.
		if (IsComplete(info.nGKID))
		{
			return 1;
		}
		else if (IsCanPlay(ref info))
		{
			return 2;
		}
		return 0;
	}
	
	private bool IsCanJoin(int nGkId)
	{
		// Same rule as IsCanShowByGK, returned as a bool, but the stage is looked up by its id
		// within the current copy.
		GuanKa gkdata = new GuanKa();
		MyData.GetGuanKa(CurID, nGkId, out gkdata);
		if (IsComplete(nGkId)) {
			return true;
		} else if (IsCanPlay(ref gkdata)) {
			return true;
		}
		return false;
	}

	private bool IsCanPlay(ref GuanKa data)
	{  //等级，道具可区别开。可根据要求重写
		// Returns true as soon as both the level check and the prerequisite-stage check pass.
		if (!IsRestrictLV(data.Restrict.nLV)) {
			return false;
		}
		if (!IsRestrictGK(ref data.Restrict.GKID)) {
			return false;
		}
		if (IsRestrictGK(ref data.Restrict.GKID)) {
			return true;
		}
		if (!IsRestrictItem(ref data.Restrict.ItemID)) {
			return false;
		}
		return true;
	}

	public bool IsComplete(int nID)
	{
		// A stage counts as completed when the player's record for CurID is flagged complete or
		// lists the stage id. With no record for the copy, or no records at all, it returns false.
		if (playerValue.FBList.Count == 0) {
			return false;
		}
		if (playerValue.FBList.ContainsKey(CurID)) {
			FBInfoFormSever info = (FBInfoFormSever)playerValue.FBList[CurID];
			if (info.bComplete) {
				return true;
			}
			for (int i = 0; i < info.GKList.Count; ++i) {
				if (nID == info.GKList[i]) {
					return true;
				}
			}
		}
		return false;
	}
	
	private bool IsRestrictItem(ref List<int> ItemList)
	{ 
		// A null list means no item is required. Each non-zero id must match at least one owned
		// item, and owned items with id 0 are passed over; quantity is not checked.
		if (ItemList == null) {
			return true;
		}
		for (int i = 0; i < ItemList.Count; ++i) {
			if (ItemList[i] == 0) 
				continue;
			bool flg = false;
			foreach (item itData in playerValue.myItems) {
				if(itData.id == 0){
				}else if (itData.id == ItemList[i]) {
					flg = true;
					break;
				}
			}
			if (!flg) {
				return false;
			}
		}
		
		return true;
	}
	
	private bool IsRestrictLV(int nLV)
	{
		// Equal counts as enough: level 10 passes a limit of 10.
		if (playerValue.level >= nLV) {
			return true;
		}
		return false;
	}
	
	private bool IsRestrictGK(ref List<int> GKList)
	{
		// A null or empty list means no prerequisite. With a record for this copy, every listed id
		// must be among the completed stages. Without a record, the list passes only if all its
		// entries are 0, so a list like {0} still opens a copy's first stage.
		if (GKList == null) {
			return true;
		}
		if (playerValue.FBList.ContainsKey(CurID)) {
			FBInfoFormSever info = (FBInfoFormSever)playerValue.FBList[CurID];
			if (GKList.Count == 0) {
				return true;
			}
			for (int i = 0; i < GKList.Count; ++i) {
				bool flg = false;
				foreach (int gkid in info.GKList) {
					if (gkid == GKList[i]) {
						flg = true;
						break;
					}
				}
				if (!flg) {
					return false;
				}
			}
		} else {
			for (int i = 0; i < GKList.Count; ++i) {
				if (GKList[i] != 0) {
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Message receiver on DontDestory. SetShaoDangClick subscribes QuickFightMsg to it, and Update
	/// unsubscribes it once the result is in.
	/// </summary>
	MsgReceipt MainMsgRecive;
	
	void Update()
	{
		// The sweep result is acted on here rather than in the callback. The handler is removed
		// before the scene changes, so later battle messages no longer reach this object.
		if (bQuickFight) 
		{
			MainMsgRecive.ReciveFightMsg -= QuickFightMsg;
			Application.LoadLevel("FightBalance");
			bQuickFight = false;
		}
		
		// The cooldown countdown advances only while CommonData reports it as on.
		if(CData.GetUpdateTime())
		{
			UpdateEndTime();
		}
	}
	
	//检验精气是否足够
	bool IsEnoughStrength(int nGkID)
	{
		// Uses the copy id stored in CommonData rather than CurID. Strength equal to the cost is
		// enough.
		int val = MyData.GetGuankaStrength(CData.GetCurFBID(), nGkID);
		
		return (playerValue.nowStrength >= val);
	}

	bool IsFirstEnter(int nGKId)
	{
		// Returns true unless the stage id is already in the completed list of the copy stored in
		// CommonData; a copy with no record counts every stage as a first entry.
		int nType = CData.GetCurFBID();
		if (playerValue.FBList.ContainsKey(nType)) {
			FBInfoFormSever info = (FBInfoFormSever)playerValue.FBList[nType];
			for (int i = 0; i < info.GKList.Count; ++i) {
				if (nGKId == info.GKList[i]) {
					return false;
				}
			}
		}
		return true;
	}

	bool IsWZFb(int nFbId)
	{
		// True for copies whose table type is 2; SetJoinFightClick plays a first-entry dialogue
		// only in these copies.
		FBData fb = new FBData();
		MyData.GetFB(nFbId, out fb);
		if (fb != null && fb.nType == 2) {
			return true;
		}
		return false;
	}
	
	//讲话
	void SetSpeakShow()
	{
		
		// Shows line nClickcount from the parallel lists strSpeak, strCharacter and nHeadId, then
		// advances through IsEndTalk. A line of "0" jumps the index to the end, so with three
		// lines and a "0" at index 1 the index becomes 3, then 4 in IsEndTalk, and the dialogue
		// closes.
		if (labeltalk != null)
		{
			Debug.Log(nClickcount + " /" + gkData.strSpeak.Count + " /" + gkData.nGKID);
			
			string str1 = (string)gkData.strSpeak[nClickcount];
			
			
			if (str1 == "0")
			{
				nClickcount = gkData.strSpeak.Count;
				
				if (IsEndTalk())
				{
					return;
				}
			}
			labeltalk.text = str1;
		}
		
		if (labelname != null)
		{
			labelname.text = (string)gkData.strCharacter[nClickcount];
		}
		
		if (spriteTou != null)
		{
			// The portrait is the card with this head id, drawn from the atlas that the card
			// names.
			int TypeId = (int)gkData.nHeadId[nClickcount];
			
			CardData cardtemp = null; 
			MyData.GetCard(TypeId, out cardtemp);
			if(cardtemp != null)
			{
				UIAtlas atlas = null;
				CData.GetAtlasByName(cardtemp.strImgTuJi, out atlas);
				
				spriteTou.atlas = atlas;
				
				spriteTou.spriteName = cardtemp.strImg;
			}
		}
		
		IsEndTalk();
	}
	
	bool IsEndTalk()
	{
		// When the index passes the last line, the box is hidden and the index reset. With bFight
		// set, the fight starts. Otherwise bFight is restored, gkData dropped and the stored stage
		// ids cleared, so ShowDialogueOnStart does not show it again.
		nClickcount++;
		
		if (nClickcount >= gkData.strSpeak.Count)
		{
			TalkBox.SetActive(false);
			nClickcount = 0;
			
			if (bFight)
			{
				ReadyToFight();
				return true;
			}
			
			bFight = true;
			
			gkData = null;
			CData.SetActFBGkId(-1, -1);
			return true;
		}
		return false;
	}
	//初始化好友
	private void SetPlayerList()
	{
		// Cleared first so repeated calls do not pile up entries. Friends are copied field by
		// field; with no friends, the list is filled from CommonData instead.
		playerList.Clear();
		if (playerValue.myFriends.Count > 0)
		{
			for (int i = 0; i < playerValue.myFriends.Count; ++i)
			{
				RecommendFriendsValue tempValu = new RecommendFriendsValue();
				tempValu.pid = playerValue.myFriends[i].pid;
				tempValu.friendName = playerValue.myFriends[i].friendName;
				tempValu.friendlv = playerValue.myFriends[i].friendlv;
				tempValu.mainCardID = playerValue.myFriends[i].mainCardID;
				tempValu.mainCardLv = playerValue.myFriends[i].mainCardLv;
				tempValu.cardBattleValue = playerValue.myFriends[i].cardBattleValue;
				tempValu.VipLv = playerValue.myFriends[i].VipLv;
				playerList.Add(tempValu);
			}
		}
		else
			CData.GetPlayerList(ref playerList);
	}
	//直接开战
	void ReadyToFight()
	{
		// Uses nGkID from the last click. The stage's monster ids go into formation slots 0 to 8,
		// then the fight type is set to 1, the copy's scene effect is set, and battlebefore is
		// loaded.
		CData.SetCurGKID(CData.GetCurGKID());//将选择的Id传去下个场景
		int[] monster_ = new int[5];
		MyData.GetGuanKaMonster(CurID, nGkID, out monster_);
		if (monster_ != null)
		{
			for (int j = 0; j < 9; ++j)
			{
				CData.SetFormation(j, monster_[j]);
			}
		}
		CData.SetFightType(1);			//1为小怪，2锻造，3日常副本
		GameObject Effect = null;
		CData.GetFBEffect(CurID, out Effect);
		CData.SetCurSeceneEffect(Effect);
		Application.LoadLevel("battlebefore");
	}
	
	/// <summary>
	/// Stage id taken from the last clicked button's name; ReadyToFight and the join and sweep
	/// handlers read it.
	/// </summary>
	int nGkID;
	//载入关卡
	private void SetGkClick(GameObject obj)
	{
		GuanKa gkdata = new GuanKa();
		// The clicked object's name must be the stage id, because int.Parse throws otherwise. The
		// level is checked first so it gets its own message, then the wider join rule, and only
		// then are the ids stored in CommonData.
		nGkID = int.Parse(obj.name);
		MyData.GetGuanKa(CurID, nGkID, out gkdata);
		if (!IsRestrictLV(gkdata.Restrict.nLV))
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级不足", null, string.Empty);
			return;
		}
		if (!(IsCanJoin(nGkID))) {
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.FinishCurLevel].Content, null, null);
			return;
		}
			
		CData.SetCurFBID(CurID);//将选择的Id传去下个场景
		CData.SetCurGKID(nGkID);
		
		MyData.GetGuanKa(CurID, nGkID, out gkData);
		
		//检查是不是剧情，是的话直接十字型提示条，不是的话发开始战斗（除了普通副本，是剧情）
		
		if (gkData.GuanQiaType == 1) //需要10字提示
		{
			// Type 1 stages show the item box. Each required non-zero item gets its icon and the
			// number of owned entries with that id; owning two entries of id 5 gives 2.
			namelist.Clear();
			NumList.Clear();
			//获取物品的数量
			for (int i = 0; i < gkData.Restrict.ItemID.Count; i++)
			{
				int num = 0;
				int id = gkData.Restrict.ItemID[i];
				if (id == 0)
					continue;
				string iconName = MyData.ItemList[id].strIcon;	
				if (playerValue.ItemsIDs.Contains(id))
				{
					for (int j = 0; j < playerValue.myItems.Count; j++)
					{
						if (playerValue.myItems [j].id == id)
						{	
							num++;
						}
					}
				}
				namelist.Add(iconName);
				NumList.Add(num);
			}
			
			IconName = namelist.ToArray(typeof(string)) as string[];
			ItemNums = NumList.ToArray(typeof(int)) as int[];
			
			//10字开始战斗
			CData.msgBoxCtr.ShowHideLevel(IconName, ItemNums, stringEndTime, MsgMain, "ClickMessageBox");
		}
		else
		{
			//开始战斗确认框
			SetShowMessageboxClick();
		}
	}
	/// <summary>
	/// Icon names and owned counts of the required items, filled by SetGkClick; ClickMessageBox
	/// checks NumList again.
	/// </summary>
	ArrayList namelist = new ArrayList();
	ArrayList NumList = new ArrayList();
	string[] IconName;//物品的图标
	int[] ItemNums;//物品的数量

	private void ClickMessageBox()
	{
		// Refuses while the cooldown endTime is above zero or while any required item count is 0;
		// otherwise it goes on as a normal join.
		CData.msgBoxCtr.DisappearHideLevel();
		if (endTime != 0)
		{
			Debug.Log(playerValue.EndTime);
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "冷却时间未到", null, null);
			return;
		}
		for (int i = 0; i < NumList.Count; i++)
		{
			if ((int)NumList [i] == 0)
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具不足", null, null);
				return;
			}
		}
		//开始战斗确认框
		SetJoinFightClick();
	}
	private void SetShowMessageboxClick()
	{
		// Fills the three drop slots, then opens the stage box with the strength cost, intro text
		// and remaining tries; its buttons name SetJoinFightClick and HideMessage.
		if (gkData == null)
		{
			return;
		}
		
		SetGKDrop(gkData.DropId);
		CData.msgBoxCtr.ShowMessageBoxInGate(QualityNum, DropList, gkData.nJingqi, gkData.strIntro, MsgMain, "SetJoinFightClick", "HideMessage",GetLeftTims(gkData.nGKID));
	}
	
	/// <summary>
	/// Icon names and quality values of the three drop slots shown in the stage box, kept between
	/// clicks.
	/// </summary>
	string[] DropList = new string[3];
	
	int[] QualityNum = new int[3];
	
	
	public void SetGKDrop(int[] drop)
	{
		// Needs at least three entries in drop. A slot whose id is 0 gets the empty-slot icon and
		// quality 0. Otherwise the id is looked up as a card, then equipment, then item; the last
		// table that holds it wins, and items set quality to 0.
		if (drop == null || MyData == null)
		{
			return;
		}
		
		for(int i = 0; i < 3; i++)
		{
			if (drop [i] == 0 || DropList [i] == null)
			{	//空装备
				DropList [i] = "zhuangbeisuodiwen";
				QualityNum [i] = 0;
			}
			
			int dingdan = drop [i];
			if (MyData.CardIDs.Contains(dingdan))
			{
				CardData card = new CardData();
				MyData.GetCard(dingdan, out card);
				QualityNum [i] = card.nStar;
				DropList [i] = card.strIcon;
			}
			if (MyData.EquipList.ContainsKey(dingdan))
			{
				EquipData equip = new EquipData();
				MyData.GetEquip(dingdan, out equip);
				QualityNum [i] = equip.nQuality;
				DropList [i] = equip.strImg;
			}
			if (MyData.ItemsIDs.Contains(dingdan))
			{
				ItemData item = MyData.ItemList[dingdan];
				QualityNum [i] = 0;
				DropList [i] = item.strIcon;
			}
		}
	}
	/// <summary>
	/// Seconds left on the cooldown, copied from the player's EndTime.
	/// </summary>
	int endTime;
	string stringEndTime = "剩余时间0:00";
	int minute, hour;
	private void UpdateEndTime()
	{
		// Runs on every 30th frame, and each run takes one off playerValue.EndTime, so one second
		// passes per run only at 30 fps. endTime keeps the value from before the decrement,
		// floored at 0. The text is hours, a separator with a zero added for minutes under 10,
		// then minutes: 3725 gives hour 1 and minute 2, shown as "剩余时间1:02".
		if (Time.frameCount % 30 == 0)
		{
			endTime = playerValue.EndTime--;
			if (endTime < 0)
				endTime = 0;
			string second = string.Empty;
			minute = endTime / 60 % 60;
			hour = endTime / 3600;
			if (minute < 10)
				second = ":0";
			else
				second = ":";
			
			stringEndTime = "剩余时间" + hour + second + minute;
			Debug.Log(stringEndTime);
		}
	}
	
	private void SetJoinFightClick()
	{
		// Stops when CheckedPackage returns true, when no tries are left, or when strength is
		// short. In the huodong scenes the stage id comes from CommonData instead of the click.
		// Gold, level and exp are noted before the box closes. On a first entry into a type-2
		// copy, a type 0 stage plays its dialogue and fights when it ends; any other case stores
		// the ids and fights at once.
		if (GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
		{
			return;
		}
		//在活动副本，按神秘商队那里只有一层的，得动态赋值
		if (Application.loadedLevelName.Equals("huodong") || Application.loadedLevelName.Equals("huodong3"))
		{
			nGkID = CData.GetCurGKID();
		}
		if (GetLeftTims(nGkID) < 1)
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有剩余挑战次数", null, null);

			return;
		}
		if (!IsEnoughStrength(nGkID))
		{
			GameMain.GetComponent<CheckPackage>().ShowJingqiErrMessageBox();
			return;
		}
		
		NotesInfo();
		//临时
		CData.msgBoxCtr.SetMessageBoxActive(false);
		if (IsWZFb(CurID) && IsFirstEnter(nGkID))
		{
			if (TalkBox != null)
			{
				if (gkData.nType == 0)
				{
					TalkBox.SetActive(true);
					
					SetSpeakShow();
				}
				else
				{
					CData.SetActFBGkId(CurID, nGkID);
					ReadyToFight();			
				}
				return;
			}
		}
		else
		{
			CData.SetActFBGkId(CurID, nGkID);
			ReadyToFight();		
			CData.SetIsHuodongBack(false);		
		}
		
	}
	
	private void SetShaoDangClick()
	{
		// Sweep is refused for stages never cleared. Otherwise it subscribes QuickFightMsg, then
		// sends the sweep message for CurID and nGkID.
		if (GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
		{
			return;
		}
		
		NotesInfo();
		//临时
		CData.msgBoxCtr.SetMessageBoxActive(false);
		
		if (IsFirstEnter(nGkID))
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoFinishLevel].Content, null, null);
		}
		else
		{
			SendMsg.SetLoadFBID(CurID);
			if (MainMsgRecive)
			{
				MainMsgRecive.ReciveFightMsg += this.QuickFightMsg;
			}
			SendMsg.SetGkID(nGkID);
			SendMsg.SendMsg(MessageAll.Battle_ShaoDang);
		}
	}
	
	//获取战斗奖励
	void GetDrop(JsonData msg)
	{
		// Reads msg["Drop"] as an array of objects with Type and Value1, parsed from their string
		// form, and passes them to CommonData. An empty array sets no drop.
		if (msg == null)
			return;
		
		JsonData data = msg["Drop"];
		if (data != null && data.Count > 0)
		{
			List<DropData> drop = new List<DropData>();
			for (int i = 0; i < data.Count; ++i)
			{
				DropData temp = new DropData();
				JsonData td = data[i];
				temp.Type = int.Parse(td["Type"].ToString());
				temp.nID = int.Parse(td["Value1"].ToString());
				drop.Add(temp);
			}
			
			CData.SetFightDrop(drop);
		}
	}

	void QuickFightMsg(JsonData msg)
	{
		lock (this)
		{
			// Only the sweep result type is handled: it stores the drops, sets fight type 5 and
			// raises bQuickFight so that Update changes the scene.
			if (msg == null)
				return;
			MessageAll nType = (MessageAll)(int.Parse(msg["Type"].ToString()));
			
			if (nType == MessageAll.Battle_Result_ShaoDang)
			{
				GetDrop(msg);
				bQuickFight = true;
				CData.SetFightType(5);
			}
		}
	}

	//返回副本选关界面
	void GoToFb()
	{
		Application.LoadLevel("Gate");
	}
	
	void NotesInfo()
	{
		// Copies gold, level and exp into NotesPlayerInfo so the values from before the battle are
		// kept.
		GameObject DontDestoryOB = GameObject.Find("DontDestory");
		LocatValue CuttenPlayerInfo = DontDestoryOB.GetComponent<LocatValue>();
		NotesPlayerInfo NP = DontDestoryOB.GetComponent<NotesPlayerInfo>();
		NP.BeforeMoney = CuttenPlayerInfo.gold;		
		NP.BeforeLevel = CuttenPlayerInfo.level;		
		NP.BeforeExp = CuttenPlayerInfo.nowExp;		
		NP.BeforeFullExp = CuttenPlayerInfo.fullExp;
	}
	
	//关闭提示框
	void HideMessage()
	{
		// Spawns the dengjitishi prefab at a fixed world position with double scale, sets its
		// sprite to zanweikaifang and destroys it after 0.5 seconds.
		temp = (GameObject)Resources.Load("changjing/dengjitishi/dengjitishi");
		msgObj = Instantiate(temp, new Vector3(0f, -1200f, -120f), Quaternion.identity) as GameObject;
		msgObj.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
		msgObj.SetActive(true);
		msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang"; 
		Destroy(msgObj, 0.5f);
		
	}
	
	int GetLeftTims(int GKId)
	{
		// Remaining tries come from the player's parallel lists m_liID and m_liTHLeftTimes when
		// the stage id is listed there, with the first match winning; otherwise from the stage
		// table default.
		for(int i = 0; i < playerValue.m_liID.Count; i++)
		{
			if(GKId == playerValue.m_liID[i])
			{
				return playerValue.m_liTHLeftTimes[i];
			}
		}	
		GuanKa m_kaData = new GuanKa();
		MyData.GetGuanKa (CurID,GKId, out m_kaData);
		return m_kaData.m_nLeftTimes;
	}
}
