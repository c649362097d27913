/*
 * Drives the world boss screen, showing boss health, the player's attack count and rank, a leave
 * countdown and a revive countdown. It also offers reward listing, item exchange, instant revive
 * and entry into battle. Awake caches the persistent components and immediately requests boss data
 * with Boss_C2S. Results appear in LocatValue.BossLocalValue and in the
 * ComChainingDate.gChuMoUpDate status code, which Update polls every frame while the relevant
 * panel is active. Countdowns are kept as deadlines on the Time.fixedTime clock and redrawn each
 * frame, and SendMsg builds every outgoing boss request keyed by the ID from GetChuMoEvents(-1).
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using LitJson;
using System.Collections.Generic;

public class ShijiebossControl : MonoBehaviour {

	public Socket mySock = null;
	byte[] butter = null;	
	
	public GameObject jianglichaxun ;
	public GameObject BossPanelXMB ;//右上角的挑战
	
	public GameObject jiangli;
	public GameObject duihuan;
	
	public GameObject ChuMoScene;

	private GameObject MainObj;
	
	//------------------------------复活领取
	public GameObject FuHuo;
	public UIFilledSprite	BloodSprite;	//boss的血量
	public UILabel	BloodLab;
	public UILabel	LeaveTime;		//离开的时间
	public UILabel  ReLiveTime;		//复活的时间
	public UILabel	CurrentAttack;	//当前的攻击次数
	public UILabel  CurrentRank;	//当前的排名
	
	/// <summary>
	/// Seconds left, shared by both countdown methods. RefReLiveTime runs last in Update, so
	/// OnFightBottonClick reads the remaining revive time from it.
	/// </summary>
	private int		endTime;		//复活时间结束
	private int		currentLeaveTime;
	private int		currentReLiveTime;
	
	/// <summary>
	/// Deadlines on the Time.fixedTime clock: the server-reported seconds remaining plus the
	/// rounded-up current time.
	/// </summary>
	private int		LeavestartTime;
	private int		ReLivestartTime;
	
	private int		hour;
	private int		second;
	private int		minute;
	
	private string	printTime;
	private string	stringEndTime;
	
	private LocatValue playerValue;
	private LoadData MyData;
	private ComChainingDate ComDate;
    private CommonData common;
    private ConnectServer connect;

    private	MessageBoxCtr msgCtr;
	
	//------------------------------奖励明细
	public GameObject playerjiangli;
	
	public Transform jiangliFather;
	public UIGrid gridjiangli;
	public List<GameObject> alljiangli;
	
	//-----------------------------兑换
	public GameObject playerduihuan;
	
	public Transform duihuanFather;
	public UIGrid gridduihuan;
	public List<GameObject> allduihuan;
	/// <summary>
	/// Exchange entry chosen by OnJiangLiLingQuClick; -1 means none, and SendMsg refuses to send an
	/// exchange without one.
	/// </summary>
	private int		CurrentDuiHuanID = -1;
	
	void Awake()
	{
		MainObj = GameObject.Find("MessageMain");
		
		GameObject DontDestroy = GameObject.Find ("DontDestory");
		playerValue = DontDestroy.GetComponent<LocatValue> ();
		MyData = DontDestroy.GetComponent<LoadData> ();
		ComDate = DontDestroy.GetComponent<ComChainingDate> ();
        common = DontDestroy.GetComponent<CommonData>();
        connect = DontDestroy.GetComponent<ConnectServer>();
        mySock = connect.mySock;
        msgCtr = DontDestroy.GetComponent<CommonData>().msgBoxCtr;
		
		//发给服务器此次boss数据
		SendMessageToServer();
	}

    void SendMessageToServer()
    {
        ChuMoData data = new ChuMoData();
        // If LoadData has no matching boss event, no request is sent.
        if (!MyData.GetChuMoEvents(-1, out data))
        {
            return;
        }
        int nID = data.nID;
        string sendMsg = string.Empty;
        JsonData jd = new JsonData();

        jd["Type"] = (int)MessageAll.Boss_C2S;
        jd["WorldBossID"] = nID;
        sendMsg = JsonMapper.ToJson(jd) + "\r";
        connect.AsyncSend(sendMsg);
    }

	// Use this for initialization
	void Start () {

        GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.Chumo;
	}
	
	/// <summary>
	/// Called every frame, its body runs only when common.IsNotGetTime() returns false. It then
	/// rebuilds both deadlines from BossLocalValue, returns to the main boss view and empties the
	/// reward and exchange lists. It ends with ShowNotGetTime(true).
	/// </summary>
	void InitInfo()
	{
		//当没有获取到时间的时候
		if( !common.IsNotGetTime())
		{
			//相当于服务器离开时间减去客户端离开时间	进行实时更新
			LeavestartTime = playerValue.BossLocalValue.LeftTime + Mathf.CeilToInt(Time.fixedTime);
			// Example: ReviveTime 30 at fixedTime 100.2 gives a deadline of 131 and a current time
			// of 101, so 30 seconds show.
			ReLivestartTime = playerValue.BossLocalValue.ReviveTime + Mathf.CeilToInt(Time.fixedTime);
			//获取当前的客户端时间
			currentLeaveTime = Mathf.CeilToInt(Time.fixedTime);
			currentReLiveTime = Mathf.CeilToInt(Time.fixedTime);
		
		
			jiangli.SetActiveRecursively(false);
			duihuan.SetActiveRecursively(false);
			
			jianglichaxun.SetActiveRecursively(false);//控制查询的显示
			BossPanelXMB.SetActiveRecursively(true);//控制查询的显示

			if( duihuanFather != null)
			{
				gridduihuan = duihuanFather.GetComponent<UIGrid>();
			}
		
			alljiangli.Clear();
			allduihuan.Clear();
			
			CurrentDuiHuanID = -1;

			common.ShowNotGetTime(true);
		}

	}
	
	// Update is called once per frame
	void Update () {

		//获取时间戳
        InitInfo();
        if (BossPanelXMB != null && BossPanelXMB.activeSelf == true)
        {
            // gChuMoUpDate carries a status code: 0 resyncs the countdowns with fresh server times
            // and 1 shows the NoYuanBao message box. Each is reset to -1 so it is handled once.
            if (ComDate != null && ComDate.gChuMoUpDate == 0)
            {
                ComDate.gChuMoUpDate = -1;
                LeavestartTime = playerValue.BossLocalValue.LeftTime + Mathf.CeilToInt(Time.fixedTime);
                ReLivestartTime = playerValue.BossLocalValue.ReviveTime + Mathf.CeilToInt(Time.fixedTime);
                currentLeaveTime = Mathf.CeilToInt(Time.fixedTime);
                currentReLiveTime = Mathf.CeilToInt(Time.fixedTime);
            }

            if (ComDate != null && ComDate.gChuMoUpDate == 1)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, null);
                ComDate.gChuMoUpDate = -1;
            }
            RefCurrentAttack();
            RefCurrentRank();
            RefBlood();
            RefLeaveTime();
            RefReLiveTime();
        }
        if (duihuan != null && duihuan.activeSelf == true)
        {
            // Codes 2 and 3 are handled only while the exchange panel is open, showing an item
            // shortage or an exchange success message.
            if (ComDate != null && ComDate.gChuMoUpDate == 2)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具不足.", null, null);
                ComDate.gChuMoUpDate = -1;
            }
            else if (ComDate != null && ComDate.gChuMoUpDate == 3)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "兑换成功.", null, null);
                ComDate.gChuMoUpDate = -1;
            }
        }
	}	

	void RefCurrentAttack()
	{
		CurrentAttack.text = playerValue.BossLocalValue.GongJi.ToString();
	}

	void RefCurrentRank()
	{
		// A rank of zero or below shows 无 instead of a number.
		if( playerValue.BossLocalValue.Rank <= 0)
		{
			CurrentRank.text = "无";
		}
		else
		{
			CurrentRank.text = playerValue.BossLocalValue.Rank.ToString();
		}
	}
	
	void RefBlood()
	{
		// Guards the division below; with no maximum HP the bar is empty and the label reads 0/0.
		if( playerValue.BossLocalValue.MaxHP == 0)
		{
			BloodSprite.fillAmount = 0;
			BloodLab.text = "0/0";
			return;
		}
		
		// Example: CurHP 2500 of MaxHP 10000 fills the bar to 0.25 and labels it 2500/10000.
		float hpRatio = (float)playerValue.BossLocalValue.CurHP/(float)playerValue.BossLocalValue.MaxHP ;
		
		BloodSprite.fillAmount = hpRatio;
		BloodLab.text = playerValue.BossLocalValue.CurHP.ToString() + "/" + playerValue.BossLocalValue.MaxHP.ToString();
	}
	
	
	void RefLeaveTime()
	{
		endTime =  LeavestartTime - currentLeaveTime;	
		// Negative remainders clamp to zero.
		if( endTime < 0)
		{
			endTime = 0;
		}
		
		// Example: 3725 seconds left gives hour 1, minute 2, second 5, drawn as 1:02:05 分.
		second = endTime % 60;
		minute = (endTime / 60) % 60;
		hour = endTime / 3600;
		
		// The current time is read after the subtraction, so the value shown trails the clock by
		// one frame.
		currentLeaveTime = Mathf.CeilToInt(Time.fixedTime);
		string stringM = string.Empty;
		if ( second < 10)
			printTime = ":0";
		else
			printTime = ":";
		
		if ( minute < 10)
			stringM = ":0";
		else
			stringM = ":";
		
		stringEndTime = hour + stringM + minute + printTime + second + " 分";
		LeaveTime.text = stringEndTime;
	}
	void RefReLiveTime()
	{
		endTime =  ReLivestartTime - currentReLiveTime;	
		if( endTime < 0)
		{
			endTime = 0;
		}
		
		second = endTime % 60;
		// Minutes are not wrapped into hours here: 3725 seconds shows as 62:05 分.
		minute = endTime / 60;
		
		currentReLiveTime = Mathf.CeilToInt(Time.fixedTime);
		
		if ( second < 10)
			printTime = ":0";
		else
			printTime = ":";
		
		stringEndTime = minute + printTime + second + " 分";
		ReLiveTime.text = stringEndTime;
		
		// The revive panel stays visible while any revive time remains and hides at zero;
		// OnFightBottonClick treats a hidden panel as the player being able to fight.
		if( second <= 0 && minute <= 0)
		{
			FuHuo.SetActiveRecursively(false);
		}
		else
		{
			FuHuo.SetActiveRecursively(true);
		}

	}
	
	/// <summary>
	/// Every case uses the boss event ID from GetChuMoEvents(-1), and the method returns early if
	/// that lookup fails.
	/// </summary>
	public void SendMsg(MessageAll msg)
	{
        ChuMoData data = new ChuMoData();
        if (!MyData.GetChuMoEvents(-1, out data))
        {
            return;
        }
        int nID = data.nID;
        string sendMsg = string.Empty;

		switch(msg)
		{
		case MessageAll.Boss_JiangLiLiangQu_C2S:
			//奖励领取准备发送的字符串
			JsonData jd1 = new JsonData();

			jd1["Type"] = (int)MessageAll.Boss_JiangLiLiangQu_C2S;
			jd1["WorldBossID"] = nID;
			sendMsg = JsonMapper.ToJson(jd1) + "\r";
			break;
		case MessageAll.Boss_LiJiFuHuo_C2S:
			JsonData jd3 = new JsonData();
			
			jd3["Type"] = (int)MessageAll.Boss_LiJiFuHuo_C2S;
			jd3["WorldBossID"] = nID;
			sendMsg = JsonMapper.ToJson(jd3) + "\r";
			break;
		case MessageAll.Boss_C2S:
			JsonData jd = new JsonData();
			
			jd["Type"] = (int)MessageAll.Boss_C2S;
			jd["WorldBossID"] = nID;
			sendMsg = JsonMapper.ToJson(jd) + "\r";
			break;
		case MessageAll.Boss_DuiHuanJiangLi_C2S:
			// An exchange needs CurrentDuiHuanID set by OnJiangLiLingQuClick. It is reset to -1
			// after the message is built, so one choice is sent only once.
			if( CurrentDuiHuanID == -1)
			{
				return;
			}
			JsonData jd4 = new JsonData();
			
			jd4["Type"] = (int)MessageAll.Boss_DuiHuanJiangLi_C2S;	
			jd4["ID"] = CurrentDuiHuanID;
			sendMsg = JsonMapper.ToJson(jd4) + "\r";
			
			//发送完成之后让ID重置
			CurrentDuiHuanID = -1;
			break;
		}
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
	}
	
	/// <summary>
	/// The reward and exchange buttons hide the main boss panel, show the query panel and rebuild
	/// their list each time; the back button restores the main view.
	/// </summary>
	void OnJiangLiMingXiClick()
	{
		jiangli.SetActiveRecursively(true);
		duihuan.SetActiveRecursively(false);
		
		jianglichaxun.SetActiveRecursively(true);//控制查询的显示
		BossPanelXMB.SetActiveRecursively(false);//控制查询的显示
		
		RefJiangLiMingXi();
	}
	
	void OnDuiHuanClick()
	{
		jiangli.SetActiveRecursively(false);
		duihuan.SetActiveRecursively(true);
		
		jianglichaxun.SetActiveRecursively(true);//控制查询的显示
		BossPanelXMB.SetActiveRecursively(false);//控制查询的显示
		
		Refduihuan();
	}
	
	void OnJiangLiMingXiBackClick()
	{
		jiangli.SetActiveRecursively(false);
		duihuan.SetActiveRecursively(false);
		
		jianglichaxun.SetActiveRecursively(false);//控制查询的显示
		BossPanelXMB.SetActiveRecursively(true);//控制查询的显示
	}

	void OnJiangLiLingQuClick(GameObject obj)
	{
		// If CheckedPackage returns true, the exchange is abandoned before anything is checked.
		if(GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
		{
			return ;
		}
		// Refduihuan named the button's parent after the exchange target ID, so this is that
		// nTargetId.
		int index = int.Parse(obj.transform.parent.name);

		int target = -1;

		bool isHaveItem = false;
		// Only the first matching exchange entry is used. The owned count adds up the stack
		// quantities of the myItems entries with the demanded ID.
		foreach( KeyValuePair<int, ChuMoDuiHuanData> events in MyData.ChuMoDuiHuanList )
		{
			int nId = events.Value.nTargetId;
			
			if( nId == index )
			{
				int ItemId = events.Value.DemandItemId;
				int num = events.Value.Quantity;

				target = events.Value.nId;

                int nNumber = 0;
                for (int i = 0 ; i< playerValue.myItems.Count ; i++)
                {
                    int id = playerValue.myItems[i].id;

                    if(id == ItemId)
                    {
                        nNumber += playerValue.myItems[i].num;
                    }
                }

                // Example: a demand of 5 with stacks of 3 and 4 of the item gives 7, so the
                // exchange goes ahead.
                if ( nNumber >= num)
                    isHaveItem = true;
				break;
			}
		}

        if (isHaveItem)
        {
            // The target is stored first because SendMsg reads CurrentDuiHuanID and then clears
            // it.
            CurrentDuiHuanID = target;
            SendMsg(MessageAll.Boss_DuiHuanJiangLi_C2S);
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜您获得混世魔王.", null, null);
        }
		else
		{
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具不足.", null, null);
		}
	}

	//立即复活
	void OnLiJiFuHuoClick()
	{
		// The confirm box is given MainObj and the method name ReLiveMessage to call on confirm;
		// ReLiveMessage sends the revive request and closes the box.
		common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, MyData.MsgBoxInfoList[MsgBoxInfo.ReliveToTenGold].Content, MainObj, "ReLiveMessage");
	}
	
	void ReLiveMessage()
	{
		SendMsg(MessageAll.Boss_LiJiFuHuo_C2S);
		common.msgBoxCtr.SetMessageBoxActive(false);
	}

	void OnFanHuiBottonClick()
	{
		Application.LoadLevel("zhuye");
	}
	
	//跳转到战斗
	void OnFightBottonClick()
	{
		// Checks run in order: boss started, boss alive, package check, snapshot of player stats,
		// level at least 10, then the player's own revive state.
		if( !playerValue.BossLocalValue.IsStart)
		{
			
			msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NotGetTime].Content, null, null);
			playerValue.BossLocalValue.IsStart = false;
			return ;
		}
		
		if( playerValue.BossLocalValue.CurHP <= 0)
		{
			msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "BOSS已经死亡", null, null);
            return;
			
		}
        if (GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
        {
            return;
        }
        NotesInfo();
		if( playerValue.level < 10)
		{
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.PlayerLevel10CanntFightBoss].Content, null, null);
			return;
		}
		// Battle is entered only when the revive panel is hidden, meaning no revive time remains,
		// and boss data with a nonzero maximum HP has arrived.
		if( FuHuo.activeSelf == false && playerValue.BossLocalValue.MaxHP != 0)
		{
            ChuMoData data = new ChuMoData();
            if (!MyData.GetChuMoEvents(-1, out data))
            {
                return;
            }
            // Each monster in the event's Guai array fills the formation slot matching its index.
            // Fight type 3 and the event ID are set before loading battlebefore.
            for (int i = 0 ; i< data.Guai.Length ; i++)
            {
                common.SetFormation(i, data.Guai[i]);
            }
            if (ChuMoScene)
            {
                common.SetCurSeceneEffect(ChuMoScene);
            }
            common.SetFightType(3);
            common.SetFriendIDForFight(data.nID);
			Application.LoadLevel("battlebefore");
		}
		else
		{
			// endTime here holds the remaining revive seconds from the last RefReLiveTime call.
			if(endTime > 0)
			{
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.YouDeadWaitRelive].Content, null, null);
				return ;
			}
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NotGetTime].Content, null, null);
		}
	}
	
    /// <summary>
    /// Copies gold, level and experience into NotesPlayerInfo before battle; it fetches its own
    /// LocatValue rather than using the field.
    /// </summary>
    void NotesInfo()
    {
		GameObject DontDestroy = GameObject.Find ("DontDestory");
		LocatValue playerValue = DontDestroy.GetComponent<LocatValue> ();

        NotesPlayerInfo notesPlayerInfo = DontDestroy.GetComponent<NotesPlayerInfo>();
        notesPlayerInfo.BeforeMoney = playerValue.gold;
        notesPlayerInfo.BeforeLevel = playerValue.level;
        notesPlayerInfo.BeforeExp = playerValue.nowExp;
        notesPlayerInfo.BeforeFullExp = playerValue.fullExp;
    }
	
	/// <summary>
	/// Rebuilds the reward rows from boss event 70001. Rows whose item is missing from LoadData are
	/// skipped, and each row object is named by its index.
	/// </summary>
	void RefJiangLiMingXi()
	{
		//清空之前的列表
		for( int i = 0 ;i< alljiangli.Count ; i ++)
		{
			DestroyImmediate(alljiangli[i].gameObject);
		}
		alljiangli.Clear();
		
		if(MyData.ChuMoList.Count > 0)
		{
			ChuMoData data = new ChuMoData();

            if (!MyData.GetChuMoEvents(70001, out data))
            {
                return;
            }
			for( int i  = 0 ; i < data.Reward.Count; i ++)
			{
				int rankmin = data.Reward[i].rankmin;
				int rankmax = data.Reward[i].rankmax;
				int ItemId = data.Reward[i].ItemId;
				int num = data.Reward[i].ItemQuantity;
				
				ItemData itemData = new ItemData();
				if( !MyData.GetItem(ItemId, out itemData))
				{
					continue;
				}
				
				GameObject item = Instantiate(playerjiangli,Vector3.zero,Quaternion.identity) as GameObject;
				
				item.name = i.ToString();
					
				item.transform.FindChild("Sprite_jiangli2").GetComponent<UISprite>().spriteName = itemData.strIcon;
				
				if( rankmin == rankmax)
				{
					item.transform.FindChild("Label_paiming").GetComponent<UILabel>().text = rankmin.ToString();
				}
				else
				{
					string b = rankmin.ToString() + "-" + rankmax.ToString();
					UILabel dTabel = item.transform.FindChild("Label_paiming").GetComponent<UILabel>();
					dTabel.text = b;
					// Longer rank ranges shrink the label: length 4 such as 1-10 scales by 0.9,
					// length 7 such as 100-200 by 0.6, and 8 or longer by 0.5.
					if( b.Length > 3)
					{
						switch(b.Length)
						{
						case 4:
							dTabel.transform.localScale *= 0.9f;
							break;
						case 5:
							dTabel.transform.localScale *= 0.8f;
							break;
						case 6:
							dTabel.transform.localScale *= 0.7f;
							break;
						case 7:
							dTabel.transform.localScale *= 0.6f;
							break;
						case 8:
							dTabel.transform.localScale *= 0.5f;
							break;
						default:
							dTabel.transform.localScale *= 0.5f;
							break;
						}
					}
				}
				item.transform.FindChild("Label_shu").GetComponent<UILabel>().text = "X" + num.ToString();
				
				
				item.transform.parent = jiangliFather;	
				// Scale is reset after reparenting because Unity keeps the world scale when the
				// parent changes, which alters the local scale.
				item.transform.localScale = new Vector3(1,1,1);
				
				item.gameObject.SetActiveRecursively(true);
				
				// Sorting and repositioning of the grid are requested again for each row added.
				gridjiangli.repositionNow = true;
				gridjiangli.sorted = true;
				
				alljiangli.Add(item);
			}
		}
	}
	
	/// <summary>
	/// Builds one row per exchange entry, skipping entries whose demanded item or target card is
	/// unknown to LoadData. Each row is named by the target card ID and its button targets MainObj,
	/// which OnJiangLiLingQuClick relies on.
	/// </summary>
	void Refduihuan()
	{
		//清空之前的列表
		for( int i = 0 ;i< allduihuan.Count ; i ++)
		{
			DestroyImmediate(allduihuan[i].gameObject);
		}
		allduihuan.Clear();

		foreach( KeyValuePair<int, ChuMoDuiHuanData> events in MyData.ChuMoDuiHuanList )
		{
			int nId = events.Value.nTargetId;
			
			int ItemId = events.Value.DemandItemId;
			int num = events.Value.Quantity;
			
			ItemData itemData = new ItemData();
			if( !MyData.GetItem(ItemId, out itemData))
			{
				continue;
			}
			
			CardData carddata = new CardData();
			if( !MyData.GetCard(nId,out carddata))
			{
				continue;
			}
			
			GameObject card = Instantiate(playerduihuan,Vector3.zero,Quaternion.identity) as GameObject;
			
			card.name = nId.ToString();
			
			card.transform.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = itemData.strIcon;
			
			card.transform.FindChild("Label_shuliang").GetComponent<UILabel>().text = "X" + num.ToString();
			card.transform.FindChild("Button_duihuan").GetComponent<Press>().target = MainObj;
			
			card.transform.parent = duihuanFather;	
			card.transform.localScale = new Vector3(1.07f,1,1);
			
			card.gameObject.SetActiveRecursively(true);
			
			gridduihuan.repositionNow = true;
			gridduihuan.sorted = true;
			
			allduihuan.Add(card);
		}
	}
}
