/*
 * Takes each JSON message that ConnectServer delivers, reads its numeric Type as a MessageAll
 * value and applies the payload to shared game state. The state mostly lives in components fetched
 * in Awake from the DontDestory object: LocatValue holds player, bag, friend, mail and achievement
 * data, while CommonData and ComChainingDate take flags and values for the UI. The public flags
 * and state fields here are also read by other components. Battle replies are handed to
 * ReciveFightMsg subscribers when any are attached. Update finds scene objects late and shows a
 * message box that MsgConduct can only request. Any exception while applying a message is caught
 * and logged with its type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Awake needs a GameObject named DontDestory carrying LoadData, LocatValue, ConnectServer,
/// CommonData, ComChainingDate and NotesPlayerInfo; if that object is missing, GameObject.Find
/// returns null and Awake throws on the first GetComponent.
/// </summary>
public class MsgReceipt : MonoBehaviour
{
    public delegate void MsgReceiptHandle();
    /// <summary>
    /// Takes the whole parsed message, not the raw string, so a subscriber can read any field such
    /// as isOk.
    /// </summary>
    public delegate void FightMsgHandle(JsonData msg);

    public event MsgReceiptHandle MsgReceEvent;
    /// <summary>
    /// When at least one handler is attached, Battle_R_S2C and Battle_Result_ShaoDang messages
    /// whose isOk is "0" are passed here, and those two types then skip the main switch.
    /// </summary>
    public event FightMsgHandle ReciveFightMsg;
    /// <summary>
    /// Set true by Card_Add_S2C and Card_Update_S2C; this class never sets it back to false.
    /// </summary>
    public bool CardAttrChange = false; //卡牌属性变了
    /// <summary>
    /// The team-change message sets ComDate.HinfoTeamChange, not this field, and nothing in this
    /// class writes this one.
    /// </summary>
    public bool HinfoTeamChange = false;//阵型变化
    /// <summary>
    /// Set true together with every write to tempMessage.state, res_state or school_state, so a
    /// poller can tell a new result has arrived; this class never clears it.
    /// </summary>
    public bool isComing = false;
    /// <summary>
    /// Set true after achievements are added, deleted or updated; never reset here.
    /// </summary>
    public bool AchievementChange = false;//成就变化
    public bool RobMsgState = false;
    /// <summary>
    /// Starts at -1 and is overwritten with the Result of Check_AccountPassword_S2C.
    /// </summary>
    public int     CheckResultChange = -1;//玩家二级密码结果返回
    /// <summary>
    /// Filled by Update from the MessageTaget object; login handlers write its state, and while it
    /// is still null they throw, and the outer catch logs it.
    /// </summary>
    public AllMessage tempMessage;//登录消息
    private LocatValue playerValue;
    private CardValue tempCard;
    private ComChainingDate ComDate;
    private FriendsValue friendsValue;
    private ApplyFriendsInf tempApplyFriend;
    private RecommendFriendsValue tempRecommendFriends;
    private GateControl gate_Control;
    private MailContentValue tempMailContentValue;
    private equip tempEquip;
    private item tempItem;
    private AchievementValue tempAchievement;
    private LoadData MyData;
    /// <summary>
    /// Located lazily in Update, because the object may not exist when this component wakes.
    /// </summary>
    public GameObject MessageMain;
    public long clickControlFriID = -3;//点击好友的id
    public int  RobFailIndex = 0;//抢夺玩家的是否失败
    public int  RobTotleTime = 0;//抢夺次数
    /// <summary>
    /// Raw text of the last Battle_R_S2C message, kept only when that message reaches the main
    /// switch, that is, when no ReciveFightMsg handler is attached.
    /// </summary>
    public string jdstring = null;
    /// <summary>
    /// Result of the last shop purchase reply; the shop purchase reply is the only message that
    /// changes it.
    /// </summary>
    public ResultState res_state = ResultState.Login_Free;
    /// <summary>
    /// Result of the last school search, create or apply reply.
    /// </summary>
    public SchoolState school_state = SchoolState.Free;
    /// <summary>
    /// Last parsed message; it is replaced at the start of every MsgConduct call.
    /// </summary>
    public JsonData jdCounduct = null;
    private JsonData myCards = null;
    private JsonData myZhengxing = null;
    private JsonData myEquip = null;
    private JsonData delEquip = null;
    private JsonData addEquips = null;
    private JsonData addItems = null;
    private JsonData myItem = null;
    private JsonData delItem = null;
    private JsonData addCards = null;
    private JsonData delCards = null;
    private JsonData jdFriends = null;
    private JsonData jdApplyFriend = null;
    private JsonData jdRecommendFriend = null;
    private JsonData jdAchievement = null;
    private JsonData jdGoods = null;
    private JsonData jdRobbery = null;
    private JsonData jdEnemyCardID = null;
    private JsonData jdRobberyResult = null;
    private ShopData shop_data;
    private JsonData jdMailValue = null;
    private JsonData jdPumpCard = null;
    private JsonData jdShowCanSign = null;
    private JsonData jdAllSchoolData = null;
    private JsonData jdSchoolMemberData = null;
    private RobberyData rob_data;
    private EnemyTeamData enemy_data;
    private RobberyRewardData rob_reward;
    private ConnectServer conServer;
    public List<GameObject> sets = new List<GameObject>();
    /// <summary>
    /// Set by MsgConduct when a battle reply has isOk "3"; Update shows the error box on the next
    /// frame and then clears it.
    /// </summary>
    private bool BattleTemp = false;
    private CommonData commondata;
    private NotesPlayerInfo notepalyerInfo;


    /// <summary>
    /// Runs before Start, so the MsgConduct subscription exists before this component's first
    /// frame.
    /// </summary>
    void Awake()
    {
        GameObject uniObj = GameObject.Find("DontDestory");
        MyData = uniObj.GetComponent<LoadData>();
        playerValue = uniObj.GetComponent<LocatValue>();
        conServer = uniObj.GetComponent<ConnectServer>();
        // From here on, each message ConnectServer raises through ReceiveMsgEvent is handled by
        // MsgConduct; OnDestroy removes the same handler.
        conServer.ReceiveMsgEvent += new ConnectServer.ReciveMsgHandler(MsgConduct);
        commondata = uniObj.GetComponent<CommonData>();
        ComDate = uniObj.GetComponent<ComChainingDate>();
        notepalyerInfo = uniObj.GetComponent<NotesPlayerInfo>();
        // Inside the declaring class, assigning null to the event drops every handler attached so
        // far.
        MsgReceEvent = null;
    }

    void Start()
    {

    }

    /// <summary>
    /// Polls each frame for objects that may appear after a scene loads, and shows the deferred
    /// battle error.
    /// </summary>
    void Update()
    {
        // GameObject.Find runs every frame until the object is found, because the null check is on
        // the field and the Find result converts to bool.
        if(MessageMain == null && GameObject.Find("MessageMain"))
        {
            MessageMain = GameObject.Find("MessageMain");
        }
        if(tempMessage == null && GameObject.Find("MessageTaget"))
        {
            tempMessage = GameObject.Find("MessageTaget").GetComponent<AllMessage>();
        }
		//空间不足
        if (BattleTemp)
        {
			// The box is shown here instead of in MsgConduct, which only raises BattleTemp;
			// clearing the flag afterwards keeps the box from reopening every frame.
			commondata.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "战斗次数已满\n无法进入");
            BattleTemp = false;
        }
    }

    /// <summary>
    /// Parses the message, routes battle replies to ReciveFightMsg when possible, and otherwise
    /// applies one switch case per type inside a try, so a failure in one case drops only the rest
    /// of that message.
    /// </summary>
    public void MsgConduct(string myString)
    {
        // Parsing and the Type lookup below sit outside the try, so malformed JSON or a missing or
        // non-numeric Type throws back to the caller rather than being logged here.
        jdCounduct = JsonMapper.ToObject(myString);
        // Set for every incoming message, before its type is known; CheckPlayer_S2C sets it again
        // at the end of its case.
        notepalyerInfo.IsLoginOnComplete = true;
        // Messages whose text has a "Password" key, such as Login_Quick_Ack, are kept out of the
        // log.
        if (!myString.Contains("\"Password\""))
        {
            Debug.Log("TotalMsgS2C        " + myString);
        }
        // The numeric Type is cast straight to MessageAll; an unlisted number still converts and
        // ends in the default case.
        MessageAll msgType = (MessageAll)(int.Parse(jdCounduct["Type"].ToString()));
        Debug.Log("MsgType" + msgType.ToString() + jdCounduct["Type"].ToString());
        // Battle replies are diverted only while a subscriber exists; with none, Battle_R_S2C
        // falls through to the switch and is kept in jdstring.
        if (ReciveFightMsg != null)
        {
            if (msgType == MessageAll.Battle_R_S2C || msgType == MessageAll.Battle_Result_ShaoDang)
            {
                // isOk is compared as text: "0" forwards the message, "1" drops it, "3" flags the
                // battle-count error, and any other value is dropped as well.
                string isBattle = jdCounduct["isOk"].ToString();
                switch (isBattle)
                {
                    case "0":
                        ReciveFightMsg(jdCounduct);
                        break;
                    case "1":
                        break;
                    //空间不足
                    case "3":
                        BattleTemp = true;
                        break;
                }
                // Returns for every isOk value, so a diverted battle reply never reaches the main
                // switch.
                return;
            }
        }

        // Every exception below, from a missing field, a failed int.Parse or a null component,
        // lands in the catch at the end; changes made before the failing line stay applied.
        try
        {
            switch (msgType)
            {
               //帐号
                case MessageAll.Login_ACK_Return:
                    // Login acknowledgement: only the state and the isComing flag change, and the
                    // message has no fields to read.
                    tempMessage.state = ResultState.Login_Return;
                    isComing = true;
                    break;
                //商店逻辑
                case MessageAll.Shop_Update_S2C:
                    // Replaces the shop purchase counts with the GoodsTimes list; when that field
                    // is null, the old data and the goods update flag are left as they were.
                    jdGoods = jdCounduct["GoodsTimes"];
                    if (jdGoods != null)
                    {
                        // Both collections are cleared first, so afterwards they hold exactly the
                        // goods in this message, with GoodsIDs keeping their order and Goods_data
                        // mapping each id to its purchase times.
                        playerValue.Goods_data.Clear();
                        playerValue.GoodsIDs.Clear();
                        for (int i = 0; i < jdGoods.Count; i++)
                        {
                            shop_data = new ShopData();
                            shop_data.GoodsID = int.Parse(jdGoods[i]["GoodsID"].ToString());
                            int times = int.Parse(jdGoods[i]["Times"].ToString());
                            playerValue.GoodsIDs.Add(shop_data.GoodsID);                      
                            playerValue.Goods_data.Add(shop_data.GoodsID, times);
                        }
                        commondata.IsUpdateGoods(true);
                    }
                    break;
                //购买道具返回
                case MessageAll.Shop_Buy_R_S2C:
                    // Result 1 means success and 0 a plain failure; any other value is treated as
                    // a full bag, for example Result 2 sets Buy_Fail_For_Bag.
                    Debug.Log(int.Parse(jdCounduct["Result"].ToString()));
                    if (int.Parse(jdCounduct["Result"].ToString()) == 1)
                    {
                        isComing = true;
                        res_state = ResultState.Buy_Succes;
                    }
                    else if(int.Parse(jdCounduct["Result"].ToString())== 0)
                    {
                        isComing = true;
                        res_state = ResultState.Buy_Fail;
                    }
                    else
                    {
                        isComing = true;
                        res_state = ResultState.Buy_Fail_For_Bag;
                    }
                    break;
                //抢夺逻辑
                case MessageAll.Rob_R_Send:
                    // The rob target list is rebuilt from Result and the remaining rob count is
                    // taken from Times; the lists are cleared even when Result is null, so a null
                    // list empties them.
                    jdRobbery = jdCounduct["Result"];
                    RobTotleTime = int.Parse(jdCounduct["Times"].ToString());
                    // The Count checks only skip Clear on an already empty list; the outcome is
                    // the same either way.
                    if (playerValue.RobDataList.Count>0)
                    {
                        playerValue.RobDataList.Clear();
                    }
                    if (playerValue.RobList.Count > 0)
                    {
                        playerValue.RobList.Clear();
                    }
                    if (jdRobbery != null)
                    {
                        for (int i = 0; i < jdRobbery.Count; i++)
                        {
                            rob_data = new RobberyData();
                            rob_data.PID = long.Parse(jdRobbery[i]["PID"].ToString());
                            rob_data.Name = jdRobbery[i]["Name"].ToString();
                            rob_data.Level = int.Parse(jdRobbery[i]["Lv"].ToString());
                            rob_data.CardID = int.Parse(jdRobbery[i]["CardID"].ToString());
                            rob_data.Times = int.Parse(jdRobbery[i]["Times"].ToString());
                            rob_data.Value = int.Parse(jdRobbery[i]["Value"].ToString());
                            playerValue.RobDataList.Add(rob_data);
                            // RobDataList keeps the server order, while RobList gives lookup of
                            // the same RobberyData object by player id.
                            playerValue.RobList.Add(rob_data.PID, rob_data);
                        }
                    }
                    // Raised whether or not the list had entries, so the UI refreshes even for an
                    // empty result.
                    commondata.SetRobMsg(true);
                    break;
                case MessageAll.Rob_R_Begin:
                    // Reads the opponent line-up; each card id is appended to EnemyData and passed
                    // to SetFormation with its position, so ZhenXing [3,8] calls SetFormation(0,3)
                    // and SetFormation(1,8).
                    jdEnemyCardID = jdCounduct["ZhenXing"];
                    if (jdEnemyCardID != null)
                    {
                        for (int i = 0; i < jdEnemyCardID.Count; i++)
                        {
                            enemy_data = new EnemyTeamData();
                            int dataEnemy = int.Parse(jdEnemyCardID[i].ToString());
                            // EnemyData is not cleared here, so ids from earlier rob starts stay
                            // in front of the new ones.
                            playerValue.EnemyData.Add(dataEnemy);
                            commondata.SetFormation(i, dataEnemy);
                        }
                        // The rob-allowed flag and fight type are set only when a line-up was
                        // sent; a null ZhenXing leaves both untouched.
                        commondata.SetIsCanQiangDuo(true);
                        commondata.SetFightType(2);
                    }
                    break;
                case MessageAll.Rob_Result:
                    // Hands the rob rewards to CommonData in order: experience, money, then
                    // equipment ids when Equips is not null.
                    if (jdCounduct != null)
                    {
                        //获得经验
                        int dataExp = int.Parse(jdCounduct["Exp"].ToString());
                        commondata.GetRobExp(dataExp);
                        //获得金币
                        int dataMoney = int.Parse(jdCounduct["Money"].ToString());
                        commondata.GetRobMoney(dataMoney);
                        //获得装备
                        JsonData dataEquips = jdCounduct["Equips"];
                        if (dataEquips != null)
                        {
                            System.Collections.ArrayList equIDs = new System.Collections.ArrayList();
                            for (int i = 0; i < dataEquips.Count; i++)
                            {
                                int equID = int.Parse(dataEquips[i].ToString());
                                equIDs.Add(equID);
                            }
                            // The ArrayList of boxed ints becomes an int array, so Equips [5,7]
                            // reaches GetRobEquips as int[]{5,7}.
                            int[] robEquips = equIDs.ToArray(typeof(int)) as int[];
                            commondata.GetRobEquips(robEquips);
                        }
                    }
                    break;
                case MessageAll.Rob_Fail:
                    // The numeric Reason goes to CommonData unchanged, and the current rob target
                    // id is then reset to -1.
                    int reason = int.Parse(jdCounduct["Reason"].ToString());
                    Debug.Log(reason);
                    commondata.SetRobFail(reason);
                    commondata.GetRobID(-1);
                 
                    break;
                //抽卡逻辑
                //读取界面刷新返回
                case MessageAll.LoadPumpCard_S2C:
                    // Refreshes the card draw screen: PumpCardDate is replaced with the listed
                    // card ids and IsUpdatePump is raised.
                    jdPumpCard = jdCounduct["Cards"];
                    if (jdPumpCard != null)
                    {
                        playerValue.PumpCardDate.Clear();
                        for(int i=0;i<jdPumpCard.Count;i++)
                        {
                            int pumpdata = int.Parse(jdPumpCard[i].ToString());
                            playerValue.PumpCardDate.Add(pumpdata);
                        }
                        commondata.IsUpdatePump(true);
                    }
                    break;
                //抽卡返回
                case MessageAll.PumpCard_S2C:
                    // Same parsing as the screen refresh, but raises IsUpdatePumpCardID so the UI
                    // can tell a draw result from a screen refresh.
                    jdPumpCard = jdCounduct["Cards"];
                    if (jdPumpCard!=null)
                    {
                        playerValue.PumpCardDate.Clear();
                        for (int i = 0; i < jdPumpCard.Count; i++)
                        {
                            int pumpdata = int.Parse(jdPumpCard[i].ToString());
                            playerValue.PumpCardDate.Add(pumpdata);
                        }
                        commondata.IsUpdatePumpCardID(true);
                    }
                    break;
                case MessageAll.EnterLottery_S2c:
                    if(jdCounduct!=null)
                    {
                        // Stores the remaining lottery count and raises the flag the lottery
                        // screen waits for.
                        commondata.LotteryTimes = int.Parse(jdCounduct["Times"].ToString());
                        commondata.IsGetLotteryTimes = true;
                    }
                    break;

                //帮派
                //帮派列表
                case MessageAll.AllSchoolInfo_S2C:
                    // MPs is read as one object, not a list: only its ID comes from MPs, while the
                    // other fields are read from the top level of the message.
                    AllSchoolData as_data=new AllSchoolData();
                    jdAllSchoolData = jdCounduct["MPs"];
                    if (jdAllSchoolData != null)
                    {
                        as_data.ID = int.Parse(jdAllSchoolData["ID"].ToString());
                        as_data.Name = jdCounduct["Name"].ToString();
                        as_data.Boss = jdCounduct["MZ"].ToString();
                        as_data.Cur_Num = int.Parse(jdCounduct["CurNum"].ToString());
                        as_data.Max_Num = int.Parse(jdCounduct["MaxNum"].ToString());
                        as_data.Fight_Power = int.Parse(jdCounduct["FA"].ToString());
                        as_data.Level = int.Parse(jdCounduct["LV"].ToString());
                        // Appended without clearing, so repeated replies add entries to
                        // all_schooldata; the update flag is raised after each one.
                        playerValue.all_schooldata.Add(as_data);
                        commondata.SetUpdateSchoolApply(true);
                    }
                    else
                    {
                        // A null MPs counts as a failed search.
                        isComing = true;
                        school_state = SchoolState.SearchSchoolFail;
                    }
                    break;
                //创建帮派返回
                case MessageAll.CreatSchool_R_S2C:
                    // Result 0 means created and 1 means failed; any other value changes nothing,
                    // and isComing stays as it was.
                    if(int.Parse(jdCounduct["Result"].ToString())==0)
                    {
                        isComing = true;
                        school_state = SchoolState.CreatSchoolSuccess;
                    }
                    else if(int.Parse(jdCounduct["Result"].ToString())==1)
                    {
                        isComing = true;
                        school_state = SchoolState.CreatSchoolFail;
                    }
                    break;

                case MessageAll.ApplyToAddSchool_R_S2C:
                    // Only Result 0 counts as applied; every other value becomes ApplySchoolFail.
                    if (int.Parse(jdCounduct["Result"].ToString()) == 0)
                    {
                        isComing = true;
                        school_state = SchoolState.ApplySchoolSuccess;
                    }
                    else
                    {
                        isComing = true;
                        school_state = SchoolState.ApplySchoolFail;
                    }
                    break;
                //读取帮派数据
                case MessageAll.LoadSchoolMain_R_S2C:
                    if (jdCounduct!=null)
                    {
                        // Overwrites the fields of the existing school_data object one by one,
                        // then raises the main-screen refresh flag.
                        playerValue.school_data.name = jdCounduct["Name"].ToString();
                        playerValue.school_data.level = int.Parse(jdCounduct["LV"].ToString());
                        playerValue.school_data.exp = int.Parse(jdCounduct["Exp"].ToString());
                        playerValue.school_data.boss = jdCounduct["MZ"].ToString();
                        playerValue.school_data.job_id = int.Parse(jdCounduct["ZW"].ToString());
                        playerValue.school_data.cur_num = int.Parse(jdCounduct["CurNum"].ToString());
                        playerValue.school_data.max_num = int.Parse(jdCounduct["MaxNum"].ToString());
                        playerValue.school_data.contribute = int.Parse(jdCounduct["GX"].ToString());
                        playerValue.school_data.fight_num = int.Parse(jdCounduct["FA"].ToString());
                        commondata.SetUpdateSchoolMain(true);
                    }
                    break;
                case MessageAll.LoadSchoolMgr_R_S2C:
                    // Members is read as a single member object and appended to school_member,
                    // which is not cleared here.
                    jdSchoolMemberData = jdCounduct["Members"];
                    if (jdSchoolMemberData != null)
                    {
                        SchoolMemberData SchoolData=new SchoolMemberData();
                        SchoolData.ID = long.Parse(jdSchoolMemberData["PID"].ToString());
                        SchoolData.Name = jdSchoolMemberData["Name"].ToString();
                        SchoolData.Level = int.Parse(jdSchoolMemberData["LV"].ToString());
                        SchoolData.FightPower = int.Parse(jdSchoolMemberData["FA"].ToString());
                        SchoolData.Job = int.Parse(jdSchoolMemberData["ZW"].ToString());
                        SchoolData.Contribute = int.Parse(jdSchoolMemberData["GX"].ToString());
                        playerValue.school_member.Add(SchoolData);
                        commondata.SetUpdateSchoolMgr(true);
                    }
                    break;
                //好友
                case MessageAll.Friend_ShowAddFri_S2C:
                    // Every listed friend is appended to myFriends without clearing or checking
                    // for duplicates.
                    jdFriends = jdCounduct["AllFriends"];
                    if (jdFriends != null)
                    {
                        for (int i = 0; i < jdFriends.Count; i++)
                        {
                            friendsValue = new FriendsValue();
                            friendsValue.pid = long.Parse(jdFriends[i]["PID"].ToString());
                            friendsValue.friendName = jdFriends[i]["Name"].ToString();
                            friendsValue.friendlv = int.Parse(jdFriends[i]["Level"].ToString());
                            friendsValue.mainCardID = int.Parse(jdFriends[i]["CardID"].ToString());
                            friendsValue.mainCardLv = int.Parse(jdFriends[i]["CardLevel"].ToString());
                            // IsOnline 1 means online; any other number means offline.
                            if (int.Parse(jdFriends[i]["IsOnline"].ToString()) == 1)
                            {
                                friendsValue.isOnLine = true;
                            }
                            else
                            {
                                friendsValue.isOnLine = false;
                            }
                            friendsValue.cardBattleValue = int.Parse(jdFriends[i]["BattleValue"].ToString());
                            friendsValue.VipLv = Int16.Parse(jdFriends[i]["VipLv"].ToString());
                            // Friendship energy values start at zero here;
                            // Friend_RefurshFriInfo_S2C and the login data fill them in.
                            friendsValue.JingQiFriend = 0;
                            friendsValue.JingQiSelf = 0;
                            playerValue.myFriends.Add(friendsValue);
                        }
                    }
                    break;
                //好友刷新删除
                case MessageAll.Friend_RefrushDelFri_S2C:
                    // Removes the first friend whose pid matches the message's PID.
                    for (int i = 0; i < playerValue.myFriends.Count; i++)
                    {
                        if (playerValue.myFriends[i].pid == long.Parse(jdCounduct["PID"].ToString()))
                        {
                            playerValue.myFriends.RemoveAt(i);
                            // Returns from MsgConduct, not just the loop; nothing follows the
                            // switch, so the outcome is the same as break.
                            return;
                        }
                    }
                    break;
                //好友更新信息
                case MessageAll.Friend_RefurshFriInfo_S2C:
                    // Updates friends already in myFriends by pid; listed players not in the list
                    // are ignored.
                    jdFriends = jdCounduct["AllFriends"];
                    if (jdFriends != null)
                    {
                        for (int i = 0; i < jdFriends.Count; i++)
                        {
                            long iFindId = long.Parse(jdFriends[i]["PID"].ToString());
                            for (int j = 0; j < playerValue.myFriends.Count; j++)
                            {
                                if (iFindId == playerValue.myFriends[j].pid)
                                {
                                    // The online flag is always updated; the other fields change
                                    // only when the friend is now online, so an offline friend
                                    // keeps the values last seen.
                                    if (int.Parse(jdFriends[i]["IsOnline"].ToString()) == 1)
                                    {
                                        playerValue.myFriends[j].isOnLine = true;
                                    }
                                    else
                                    {
                                        playerValue.myFriends[j].isOnLine = false;
                                    }

                                    if (playerValue.myFriends[j].isOnLine)
                                    {
                                        playerValue.myFriends[j].friendlv = int.Parse(jdFriends[i]["Level"].ToString());
                                        playerValue.myFriends[j].mainCardID = int.Parse(jdFriends[i]["CardID"].ToString());
                                        playerValue.myFriends[j].mainCardLv = int.Parse(jdFriends[i]["CardLevel"].ToString());
                                        playerValue.myFriends[j].cardBattleValue = int.Parse(jdFriends[i]["BattleValue"].ToString());
                                        playerValue.myFriends[j].VipLv = Int16.Parse(jdFriends[i]["VipLv"].ToString()); ;
                                        playerValue.myFriends[j].JingQiFriend = Int16.Parse(jdFriends[i]["JingQiFriend"].ToString());
                                        playerValue.myFriends[j].JingQiSelf = Int16.Parse(jdFriends[i]["JingQiSelf"].ToString());
                                    }
                                }
                            }
                        }
                    }
                    break;
                //推荐好友
                case MessageAll.Friend_Recommend_S2C:
                    // A non-null list replaces the recommended friends; a null list leaves the old
                    // ones in place.
                    jdRecommendFriend = jdCounduct["AllFriends"];
                    if (jdRecommendFriend != null)
                    {
                        if (playerValue.myRecommendFriends.Count > 0)
                        {
                            playerValue.myRecommendFriends.Clear();
                        }
                        for (int i = 0; i < jdRecommendFriend.Count; i++)
                        {
                            tempRecommendFriends = new RecommendFriendsValue();
                            tempRecommendFriends.pid = long.Parse(jdRecommendFriend[i]["PID"].ToString());
                            tempRecommendFriends.friendName = jdRecommendFriend[i]["Name"].ToString();
                            tempRecommendFriends.friendlv = int.Parse(jdRecommendFriend[i]["Level"].ToString());
                            tempRecommendFriends.mainCardID = int.Parse(jdRecommendFriend[i]["CardID"].ToString());
                            tempRecommendFriends.mainCardLv = int.Parse(jdRecommendFriend[i]["CardLevel"].ToString());
                            tempRecommendFriends.cardBattleValue = int.Parse(jdRecommendFriend[i]["BattleValue"].ToString());
                            tempRecommendFriends.VipLv = Int16.Parse(jdRecommendFriend[i]["VipLv"].ToString()); ;
                            playerValue.myRecommendFriends.Add(tempRecommendFriends);
                        }
                    }
                    break;
                //搜索后返回
                case MessageAll.Friend_SearchId_S2C:
                    // Result 0 stores the found name; any other result stores the literal "None",
                    // which readers can compare against.
                    int iBack = int.Parse(jdCounduct["Result"].ToString());
                    if (iBack == 0)
                    {
                        playerValue.strSearchName = jdCounduct["Name"].ToString();                    
                    }
                    else
                    {
                        // Set on failure so a previous search's name does not linger.
                        playerValue.strSearchName = "None";
                    }
                    break;
                //邮箱
                case MessageAll.Mail_OnLineReceive_S2C:
                    // Appends each listed mail header to myMailValue; existing mails are not
                    // cleared.
                    jdMailValue = jdCounduct["Mail"];
                    if (jdMailValue != null)
                    {
                        for (int i = 0; i < jdMailValue.Count; i++)
                        {
                            MailValue temp_mailValue = new MailValue();
                            temp_mailValue.id = jdMailValue[i]["ID"].ToString();
                            if (int.Parse(jdMailValue[i]["IfRead"].ToString()) == 1)
                            {
                                temp_mailValue.bRead = true;
                            }
                            else
                            {
                                temp_mailValue.bRead = false;
                            }
                            temp_mailValue.senderName = jdMailValue[i]["SenderName"].ToString();
                            temp_mailValue.title = jdMailValue[i]["Title"].ToString();
                            temp_mailValue.sign = int.Parse(jdMailValue[i]["Sign"].ToString());
                            // The read flag is then overwritten through Convert.ToBoolean, so any
                            // non-zero IfRead ends as read: IfRead 2 first gives false above and
                            // then true here.
                            bool isRead = Convert.ToBoolean(int.Parse(jdMailValue[i]["IfRead"].ToString()));
                            temp_mailValue.bRead = isRead;
                            playerValue.myMailValue.Add(temp_mailValue);
                        }
                    }
                    break;
                //发信结果返回
                case MessageAll.Mail_SendResult_S2C:
                    // Only writes a log line on success; no state changes for any result.
                    if (Convert.ToBoolean(int.Parse(jdCounduct["Result"].ToString())))
                    {
                        Debug.Log("Fa Song Seccessed");
                    }
                    break;
                //收信接收新邮件返回
                case MessageAll.Mail_AddNewMail_S2C:
                    // A pushed new mail is stored as read and raises gIsGetNewMail for the mail
                    // UI.
                    MailValue temp_addMailValue = new MailValue();
                    temp_addMailValue.id = jdCounduct["ID"].ToString();
                    temp_addMailValue.bRead = true;
                    temp_addMailValue.senderName = jdCounduct["SenderName"].ToString();
                    temp_addMailValue.title = jdCounduct["Title"].ToString();
                    temp_addMailValue.sign = int.Parse(jdCounduct["Sign"].ToString());
                    playerValue.myMailValue.Add(temp_addMailValue);
                    ComDate.gIsGetNewMail = true;
                    break;
                //收信删除邮件返回
                case MessageAll.Mail_DelMail_S2C:
                    // IDs in the message are compared as text with the stored mail ids, and a mail
                    // with a matching id is removed.
                    for (int j = 0; j < jdCounduct["ID"].Count; j++)
                    {
                        for (int i = 0; i < playerValue.myMailValue.Count; i++)
                        {
                            if (string.Equals(playerValue.myMailValue[i].id,jdCounduct["ID"][j].ToString()))
                            {
                                playerValue.myMailValue.RemoveAt(i);
                            }
                        }

                    }
                    break;
                //收信读取邮件后返回
                case MessageAll.Mail_ReadMailResult_S2C:
                    // Builds the opened mail's content and attachments and appends them to
                    // myMailContent.
                    MailContentValue temp_mailContenValue = new MailContentValue();
                    temp_mailContenValue.id = jdCounduct["ID"].ToString();
                    temp_mailContenValue.senderPID = long.Parse(jdCounduct["SenderPID"].ToString());
                    temp_mailContenValue.sign = int.Parse(jdCounduct["Sign"].ToString());
                    // Content is read only when Sign is 21; for any other sign a fixed literal is
                    // stored instead, so those messages need no Content field.
                    if (int.Parse(jdCounduct["Sign"].ToString()) == 21)
                    {
                        temp_mailContenValue.mailContent = jdCounduct["Content"].ToString();
                    }
                    else
                    {
                        temp_mailContenValue.mailContent = "123";
                    }
                    // Each attachment carries Type, ID and Num; a null Item leaves mailItem as the
                    // MailContentValue constructor made it.
                    JsonData tmpMailVlaue = jdCounduct["Item"];
                    if (tmpMailVlaue != null)
                    {
                        for (int i = 0; i < tmpMailVlaue.Count; i++ )
                        {
                            JsonData itemTmpvlaue = tmpMailVlaue[i];
                            MailItem temitem = new MailItem();
                            temitem.type = int.Parse(itemTmpvlaue["Type"].ToString());
                            temitem.id = int.Parse(itemTmpvlaue["ID"].ToString());
                            temitem.num = int.Parse(itemTmpvlaue["Num"].ToString());
                            temp_mailContenValue.mailItem.Add(temitem);
                        }
                    }
                    playerValue.myMailContent.Add(temp_mailContenValue);
                    break;

                //寄信发送信息回包
                case MessageAll.Mail_SendMailResult_S2C:
                    // The raw Result number is stored for the mail screen to read.
                    ComDate.gSentMailResult = int.Parse(jdCounduct["Result"].ToString());
                    break;

                //邮箱满的时候删除后返回
                case MessageAll.Mail_GetMailFailure_S2C:
                    // Removes the mails whose ids are listed, matching them as text the same way
                    // the delete reply does.
                    jdMailValue = jdCounduct["ID"];
                    if (jdMailValue != null)
                    {
                        for (int i = 0; i < jdMailValue.Count; i++)
                        {
                            for (int j = 0; j < playerValue.myMailValue.Count; j++)
                            {
                                if (string.Equals(playerValue.myMailValue[j].id, jdMailValue[i].ToString()))
                                {
                                    playerValue.myMailValue.RemoveAt(j);
                                }
                            }
                        }
                    }
                    break;
                //添加好友中申请列表
                case MessageAll.Friend_AddShowApply_S2C:
                    // A new friend request is appended to myApplyFriends with the same fields as a
                    // friend entry, and IsOnline kept as a number.
                    ApplyFriendsInf temp_applyFriendInfo = new ApplyFriendsInf();
                    temp_applyFriendInfo.pid = long.Parse(jdCounduct["PID"].ToString());
                    temp_applyFriendInfo.friendName = jdCounduct["Name"].ToString();
                    temp_applyFriendInfo.friendlv = int.Parse(jdCounduct["Level"].ToString());
                    temp_applyFriendInfo.mainCardID = int.Parse(jdCounduct["CardID"].ToString());
                    temp_applyFriendInfo.mainCardLv = int.Parse(jdCounduct["CardLevel"].ToString());
                    temp_applyFriendInfo.isOnline = int.Parse(jdCounduct["IsOnline"].ToString());
                    temp_applyFriendInfo.cardBattleValue = int.Parse(jdCounduct["BattleValue"].ToString());
                    temp_applyFriendInfo.VipLv = Int16.Parse(jdCounduct["VipLv"].ToString());
                    playerValue.myApplyFriends.Add(temp_applyFriendInfo);
                    break;
                //添加好友返回
                case MessageAll.Friend_RecAddResult_S2C:
                    if (int.Parse(jdCounduct["Result"].ToString()) == 1)
                    {

                    }
                    break;

                case MessageAll.Friend_DelRecFriend_S2C:
                    // Removes the first recommended friend with the matching PID, then returns
                    // from MsgConduct.
                    for (int i = 0; i < playerValue.myRecommendFriends.Count; i++)
                    {
                        if (playerValue.myRecommendFriends[i].pid == long.Parse(jdCounduct["PID"].ToString()))
                        {
                            playerValue.myRecommendFriends.RemoveAt(i);
                            return;
                        }
                    }
                    break;

                case MessageAll.Friend_AddDelApply_S2C:
                    // Removes the first pending request with the matching PID, then returns from
                    // MsgConduct.
                    for (int j = 0; j < playerValue.myApplyFriends.Count; j++)
                    {
                        if (playerValue.myApplyFriends[j].pid == long.Parse(jdCounduct["PID"].ToString()))
                        {
                            playerValue.myApplyFriends.RemoveAt(j);
                            return;
                        }
                    }
                    break;
                //login result back msg
                case MessageAll.Login_R_S2C:
                    // Only Result 1 changes the login state; any other result is ignored.
                    if (int.Parse(jdCounduct["Result"].ToString()) == 1)
                    {
                        tempMessage.state = ResultState.loginR;
                        isComing = true;
                    }
                    else
                    {
                    }
                    break;
                //player back msg
                case MessageAll.CheckPlayer_S2C:
                    // Full login snapshot: player values are reset first and the rest is refilled
                    // from this message.
                    playerValue.ResetValue();
                    commondata.IsLoginSuccess = true;
                    commondata.allowReLogin = false;
                    // HavePlayer 1 fills the player; any other value reports that no player
                    // exists.
                    if (int.Parse(jdCounduct["HavePlayer"].ToString()) == 1)
                    {
                        playerValue.PId = long.Parse(jdCounduct["PID"].ToString());
                        playerValue.myName = jdCounduct["PlayerName"].ToString();
                        playerValue.level = Int16.Parse(jdCounduct["Level"].ToString());
                        playerValue.nowExp = int.Parse(jdCounduct["NowExp"].ToString());
                        playerValue.fullExp = int.Parse(jdCounduct["FullExp"].ToString());
                        playerValue.gold = int.Parse(jdCounduct["Money"].ToString());
                        playerValue.jewel = int.Parse(jdCounduct["Jewel"].ToString());
                        playerValue.nowStrength = int.Parse(jdCounduct["NowStrength"].ToString());
                        playerValue.fullStrength = int.Parse(jdCounduct["FullStrength"].ToString());
                        playerValue.cardBagMax = int.Parse(jdCounduct["CardBagMax"].ToString());
                        playerValue.ItemBagMax = int.Parse(jdCounduct["ItemBagMax"].ToString());
                        playerValue.equipBagMax = int.Parse(jdCounduct["EquipBagMax"].ToString());
                        playerValue.lead = int.Parse(jdCounduct["Lead"].ToString());
                        playerValue.nowlead = int.Parse(jdCounduct["NowLead"].ToString());
                        playerValue.Power = int.Parse(jdCounduct["BattleValue"].ToString());
                        playerValue.gFriendMax = 100; //好友上限暂时写死
                        playerValue.gJQEnrowNum = int.Parse(jdCounduct["JQEnrowNum"].ToString());
                        playerValue.gJQEnrolNum = int.Parse(jdCounduct["JQEnrolNum"].ToString());
                        playerValue.gAvoidTime = int.Parse(jdCounduct["AvoidFightLT"].ToString());
                        playerValue.gAvoidFight = int.Parse(jdCounduct["AvoidFight"].ToString());
                        playerValue.PlyHead = int.Parse(jdCounduct["PlyHead"].ToString());


                        // Only the values 1 and 0 change the avoid-fight flag in CommonData; any
                        // other value leaves it as it was.
                        if (playerValue.gAvoidFight == 1)
                        {
                            commondata.SetAvoidFight(true);
                        }
                        if (playerValue.gAvoidFight == 0)
                        {
                            commondata.SetAvoidFight(false);
                        }

                        //礼包
                        playerValue.gCanGetGift = int.Parse(jdCounduct["CanGetGift"].ToString());
                        // A value of 1 turns the gift flag on, but 0 does not turn it off here;
                        // GetReward_R_S2C does that.
                        if (playerValue.gCanGetGift == 1)
                        {
                            commondata.SetCanGetGift(true);
                        }
                        //card
                        myCards = jdCounduct["Card"];
                        // SkillAwakeUpList is cleared only when a Card list is present, and it is
                        // rebuilt alongside the cards.
                        if (myCards != null)
                        {
                            playerValue.SkillAwakeUpList.Clear();
                            // A failure in any card stops the remaining cards and is only logged,
                            // so parsing goes on with friends, items and the rest of the snapshot.
                            try
                            {
                                for (int i = 0; i < myCards.Count; i++)
                                {
                                    tempCard = new CardValue();
                                    tempCard.index = Int16.Parse(myCards[i]["SID"].ToString());
                                    tempCard.id = Int16.Parse(myCards[i]["Id"].ToString());
                                    tempCard.locket = Int16.Parse(myCards[i]["LK"].ToString());
                                    tempCard.level = Int16.Parse(myCards[i]["Lev"].ToString());
                                    tempCard.experience = int.Parse(myCards[i]["Exp"].ToString());
                                    tempCard.battleValue = int.Parse(myCards[i]["BV"].ToString());
                                    tempCard.life = int.Parse(myCards[i]["HP"].ToString());
                                    playerValue.myCards.Add(tempCard);
                                    // Equipment slots are fixed at four; a fifth entry in "equip"
                                    // would throw and end card parsing through the inner catch.
                                    tempCard.equips = new int[4];
                                    JsonData myEquips = myCards[i]["equip"];
                                    for (int j = 0; j < myEquips.Count; j++)
                                    {
                                        tempCard.equips[j] = int.Parse(myEquips[j].ToString());
                                    }

                                    // Skill slots are fixed at five, with the same effect for a
                                    // sixth entry.
                                    tempCard.Skill = new int[5];
                                    JsonData mySkill = myCards[i]["skill"];
                                    for (int j = 0; j < mySkill.Count; j++)
                                    {
                                        tempCard.Skill[j] = int.Parse(mySkill[j].ToString());
                                    }

                                    string AS_key="AS";
                                    JsonData ActiveSkill = myCards[i][AS_key];
                                    if (ActiveSkill != null)
                                    {
                                        // The three active-skill arrays share the size of AS, but
                                        // only the skill ids are filled, and the other two stay
                                        // all zero.
                                        tempCard.ActiveSkill = new int[ActiveSkill.Count];
                                        tempCard.ActiveSkillNeedCard = new int[ActiveSkill.Count];
                                        tempCard.ActiveSKillLv = new int[ActiveSkill.Count];
                                        for (int j = 0; j < ActiveSkill.Count; j++)
                                        {
                                            tempCard.ActiveSkill[j] = int.Parse(ActiveSkill[j].ToString());
                                        }
                                    }
                                    // Cards are keyed by their server index, so two cards with the
                                    // same SID make Add throw and end card parsing.
                                    playerValue.SkillAwakeUpList.Add((int)tempCard.index, tempCard.ActiveSkill);
                                }
                            }
                            catch
                            {
                                Debug.Log("you have reconnected");
                            }
                        }

                        //friends
                        jdFriends = jdCounduct["Friends"];
                        // Only friends with OL equal to 1 are added; offline friends in the
                        // snapshot are not kept at all.
                        if (jdFriends != null)
                        {
                            for (int i = 0; i < jdFriends.Count; i++)
                            {
                                friendsValue = new FriendsValue();
                                friendsValue.pid = long.Parse(jdFriends[i]["pid"].ToString());
                                friendsValue.friendName = jdFriends[i]["PN"].ToString();
                                if (int.Parse(jdFriends[i]["OL"].ToString()) == 1)
                                {
                                    friendsValue.isOnLine = true;
                                    friendsValue.friendlv = int.Parse(jdFriends[i]["PLV"].ToString());
                                    friendsValue.mainCardID = int.Parse(jdFriends[i]["MCID"].ToString());
                                    friendsValue.mainCardLv = int.Parse(jdFriends[i]["MCLv"].ToString());
                                    friendsValue.cardBattleValue = int.Parse(jdFriends[i]["BV"].ToString());
                                    friendsValue.VipLv = Int16.Parse(jdFriends[i]["VipLv"].ToString());
                                    friendsValue.JingQiFriend = Int16.Parse(jdFriends[i]["JQF"].ToString());
                                    friendsValue.JingQiSelf = Int16.Parse(jdFriends[i]["JQS"].ToString());
                                    playerValue.myFriends.Add(friendsValue);
                                }
                            }
                        }
                        //friends applied
                        jdApplyFriend = jdCounduct["ApplyFriends"];
                        // A non-null list replaces pending requests; offline requesters are still
                        // kept, with placeholder stats.
                        if (jdApplyFriend != null)
                        {
                            if (playerValue.myApplyFriends.Count > 0)
                            {
                                playerValue.myApplyFriends.Clear();
                            }
                            for (int i = 0; i < jdApplyFriend.Count; i++)
                            {
                                tempApplyFriend = new ApplyFriendsInf();
                                tempApplyFriend.pid = long.Parse(jdApplyFriend[i]["pid"].ToString());
                                tempApplyFriend.friendName = jdApplyFriend[i]["PN"].ToString();
                                if (int.Parse(jdApplyFriend[i]["OL"].ToString()) == 1)
                                {
                                    tempApplyFriend.isOnline = int.Parse(jdApplyFriend[i]["OL"].ToString());
                                    tempApplyFriend.friendlv = int.Parse(jdApplyFriend[i]["PLV"].ToString());
                                    tempApplyFriend.mainCardID = int.Parse(jdApplyFriend[i]["MCID"].ToString());
                                    tempApplyFriend.mainCardLv = int.Parse(jdApplyFriend[i]["MCLv"].ToString());
                                    tempApplyFriend.cardBattleValue = int.Parse(jdApplyFriend[i]["BV"].ToString());
                                    tempApplyFriend.VipLv = Int16.Parse(jdApplyFriend[i]["VipLv"].ToString());
                                }
                                else
                                {
                                    tempApplyFriend.isOnline = int.Parse(jdApplyFriend[i]["OL"].ToString());
                                    tempApplyFriend.friendlv = 0;
                                    // Offline requesters get a fixed card id and zeroed level,
                                    // power and VIP values, because their stats are not read.
                                    tempApplyFriend.mainCardID = 10001;
                                    tempApplyFriend.mainCardLv = 0;
                                    tempApplyFriend.cardBattleValue = 0;
                                    tempApplyFriend.VipLv = 0;
                                }
                                playerValue.myApplyFriends.Add(tempApplyFriend);
                            }
                        }



                        //zhengxing
                        myZhengxing = jdCounduct["TeamInf"];
                        // Each position is written by index into zhengxings, so the array must
                        // hold at least as many slots as TeamInf has entries.
                        if (myZhengxing != null)
                        {
                            for (int i = 0; i < myZhengxing.Count; i++)
                            {
                                playerValue.zhengxings[i] = int.Parse(myZhengxing[i].ToString());
                            }
                        }
                        //equip
                        myEquip = jdCounduct["Equip"];
                        // Equipment is appended to myEquips; this case does not clear it, and any
                        // clearing is left to ResetValue.
                        if (myEquip != null)
                        {
                            for (int i = 0; i < myEquip.Count; i++)
                            {
                                tempEquip = new equip();
                                tempEquip.index = int.Parse(myEquip[i]["SID"].ToString());
                                tempEquip.id = int.Parse(myEquip[i]["ID"].ToString());
                                tempEquip.locket = int.Parse(myEquip[i]["Locked"].ToString());
                                playerValue.myEquips.Add(tempEquip);
                            }
                        }
                        //item
                        myItem = jdCounduct["Item"];
                        // ItemsIDs and ItemsList are cleared and rebuilt; myItems itself is only
                        // appended to.
                        if (myItem != null)
                        {
                            playerValue.ItemsIDs.Clear();
                            playerValue.ItemsList.Clear();
                            for (int i = 0; i < myItem.Count; i++)
                            {
                                tempItem = new item();
                                tempItem.index = int.Parse(myItem[i]["SID"].ToString());
                                tempItem.id = int.Parse(myItem[i]["ID"].ToString());
                                tempItem.locket = int.Parse(myItem[i]["Locked"].ToString());
                                tempItem.num = int.Parse(myItem[i]["num"].ToString());

                                playerValue.myItems.Add(tempItem);
                                // ItemsIDs keeps each item id once, even when several stacks share
                                // an id.
                                if (!playerValue.ItemsIDs.Contains(tempItem.id))
                                {
                                    playerValue.ItemsIDs.Add(tempItem.id);
                                }

                                bool have;
                                item tempValue = new item();
                                // ItemsList keeps the first stack seen for each id: two stacks of
                                // id 300 leave ItemsList[300] pointing at the first one.
                                have = playerValue.ItemsList.TryGetValue(tempItem.id, out tempValue);
                                if (!have)
                                {
                                    playerValue.ItemsList.Add(tempItem.id, tempItem);
                                }

                            }
                        }

                        //Achievement
                        JsonData allAchievement = jdCounduct["Task"];
                        // FIN at or below 0 means unfinished, above 0 finished; each entry
                        // replaces nothing and is added by its task id.
                        if (allAchievement != null)
                        {
                            for (int i = 0; i < allAchievement.Count; i++)
                            {
                                tempAchievement = new AchievementValue();
                                tempAchievement.id = int.Parse(allAchievement[i]["TID"].ToString());
                                int nTemp = int.Parse(allAchievement[i]["FIN"].ToString());
                                if (nTemp <= 0)
                                    tempAchievement.finished = false;
                                else
                                    tempAchievement.finished = true;
                                tempAchievement.nRewardYet = int.Parse(allAchievement[i]["RewardYet"].ToString());
                                tempAchievement.currentvalue = Int16.Parse(allAchievement[i]["Value"].ToString());
                                playerValue.myAchievement.Add(tempAchievement.id, tempAchievement);  
                                // Each received task id is removed from LoadData's
                                // AchievementListNoAccess, so that shared list is changed by this
                                // message.
                                MyData.AchievementListNoAccess.Remove(tempAchievement.id);                              
                            }
                            // Whatever remains in the NoAccess list gets an unfinished entry with
                            // value 0; for example NoAccess {1,2,3} with Task holding 2 leaves 1
                            // and 3 as defaults and 2 from the server.
                            foreach (KeyValuePair<int, AchievementData> item in MyData.AchievementListNoAccess)
                            {
                                AchievementValue temp = new AchievementValue();
                                temp.finished = false;
                                temp.currentvalue = 0;
                                temp.id = item.Key;
                                if (!playerValue.myAchievement.ContainsKey(item.Key))
                                playerValue.myAchievement.Add(item.Key, temp);
                            }
                        }

                        //FB
                        JsonData AllFBInfo = jdCounduct["FB"];
                        // FBList is cleared even when FB is null, so a snapshot without FB data
                        // leaves no instance entries.
                        playerValue.FBList.Clear();
                        if (AllFBInfo != null)
                        {
                            for (int i = 0; i < AllFBInfo.Count; i++)
                            {
                                JsonData FBInfo = AllFBInfo[i];
                                FBInfoFormSever tempFB = new FBInfoFormSever();                               
                                tempFB.nID = int.Parse(FBInfo["FBID"].ToString());
                                int fbFinished = int.Parse(FBInfo["FIN"].ToString());
                                tempFB.bComplete = fbFinished == 0 ? false : true;
                                playerValue.FBList.Add(tempFB.nID, tempFB);
                            }
                        }

                        // The state and isComing are written only after all sections, so a reader
                        // polling isComing sees the filled data; an exception above skips them.
                        tempMessage.state = ResultState.havePlayer;
                        isComing = true;
                    }
                    else
                    {
                        tempMessage.state = ResultState.noPlayer;
                        isComing = true;
                    }
                    notepalyerInfo.IsLoginOnComplete = true;
                    break;
                case MessageAll.CreatePlayer_R_S2C:
                    // Result 1 reports a taken name and 2 a wrong server or key; other results
                    // change nothing.
                    if (int.Parse(jdCounduct["Result"].ToString()) == 1)
                    {
                        tempMessage.state = ResultState.sameName;
                        isComing = true;
                    }
					//创角区服错误
					else if(int.Parse(jdCounduct["Result"].ToString()) == 2)
					{
						tempMessage.state = ResultState.CD_KeyError;
						isComing = true;
					}
                    break;
                case MessageAll.Login_NewPlayer:
                    Debug.Log("NewPlayer------");
                    // Stores the character id sent for a new player before the state is set.
                    commondata.CharactorId = int.Parse(jdCounduct["CharactorId"].ToString());
                    tempMessage.state = ResultState.NewPlayer;
                    isComing = true;
                    break;
                case MessageAll.Battle_R_S2C:
                    // Reached only when no ReciveFightMsg handler is attached; the raw string is
                    // kept for later use.
                    jdstring = myString;
                    break;
                case MessageAll.Card_Add_S2C:
                    // The flag is set before parsing, so it is raised even if parsing of the cards
                    // fails partway.
                    CardAttrChange = true;
                    addCards = jdCounduct["AllCards"];
                    for (int i = 0; i < addCards.Count; i++)
                    {
                        tempCard = new CardValue();
                        tempCard.index = Int16.Parse(addCards[i]["SID"].ToString());
                        tempCard.id = Int16.Parse(addCards[i]["Id"].ToString());
                        tempCard.locket = Int16.Parse(addCards[i]["LK"].ToString());
                        tempCard.level = Int16.Parse(addCards[i]["Lev"].ToString());
                        tempCard.experience = int.Parse(addCards[i]["Exp"].ToString());
                        tempCard.battleValue = int.Parse(addCards[i]["BV"].ToString());
                        tempCard.life = int.Parse(addCards[i]["HP"].ToString());

                        // The same fixed four equipment and five skill slots are used as in the
                        // login snapshot.
                        tempCard.equips = new int[4];
                        JsonData myEquips = addCards[i]["equip"];
                        for (int j = 0; j < myEquips.Count; j++)
                        {
                            tempCard.equips[j] = int.Parse(myEquips[j].ToString());
                        }

                        tempCard.Skill = new int[5];
                        JsonData mySkill = addCards[i]["skill"];
                        for (int j = 0; j < mySkill.Count; j++)
                        {
                            tempCard.Skill[j] = int.Parse(mySkill[j].ToString());
                        }
                        if (playerValue.myCards.Contains(tempCard))
                        {
                            playerValue.myCards.Remove(tempCard);
                        }
                        playerValue.myCards.Add(tempCard);

                        string AS_key = "AS";
                        JsonData ActiveSkill = addCards[i][AS_key];
                        // When AS is present, the card's entry in SkillAwakeUpList is replaced, so
                        // the dictionary never holds two entries for one index.
                        if (ActiveSkill != null)
                        {
                            tempCard.ActiveSkill = new int[ActiveSkill.Count];
                            tempCard.ActiveSkillNeedCard = new int[ActiveSkill.Count];
                            tempCard.ActiveSKillLv = new int[ActiveSkill.Count];
                            for (int j = 0; j < ActiveSkill.Count; j++)
                            {
                                tempCard.ActiveSkill[j] = int.Parse(ActiveSkill[j].ToString());
                            }
                            if (playerValue.SkillAwakeUpList.ContainsKey((int)tempCard.index))
                            {
                                playerValue.SkillAwakeUpList.Remove((int)tempCard.index);
                            }
                            playerValue.SkillAwakeUpList.Add((int)tempCard.index, tempCard.ActiveSkill);
                        }
                    }
                    break;
                case MessageAll.Bag_AddItem_S2C:
                    // Each added stack is merged into myItems according to the item's stack size
                    // from LoadData.
                    addItems = jdCounduct["AllItems"];
                    ItemData item_data = new ItemData();
                    for (int i = 0; i < addItems.Count; i++)
                    {
                        item tempBag_item = new item();
                        tempBag_item.index = int.Parse(addItems[i]["ServerID"].ToString());
                        // ServerID -1 returns from MsgConduct, so any items after it in the same
                        // message are not processed.
                        if (tempBag_item.index == -1)
                            return;
                        tempBag_item.id = int.Parse(addItems[i]["Id"].ToString());
                        tempBag_item.locket = int.Parse(addItems[i]["Locked"].ToString());
                        tempBag_item.num = int.Parse(addItems[i]["ItemNum"].ToString());
                         // item_data comes from the local item table, and nNum there decides the
                         // branch below.
                         MyData.GetItem(tempBag_item.id, out item_data);
                         // Items whose table stack size is at most 1 are always added as a new
                         // entry.
                         if (item_data.nNum <=1)
                         {
                             playerValue.myItems.Add(tempBag_item);
                         }
                         else
                         {
                             if (playerValue.myItems.Count > 0)
                             {
                                 // A stackable item overwrites the count of the first entry with
                                 // the same id, for example ids [5,9] with a new id 9 of count 12
                                 // set myItems[1].num to 12; reaching the last index without a
                                 // match appends, so a new id 7 is added after 9.
                                 for (int k = 0; k < playerValue.myItems.Count; k++)
                                 {
                                     if (playerValue.myItems[k].id == tempBag_item.id)
                                     {
                                         playerValue.myItems[k].num = tempBag_item.num;
                                         break;
                                     }
                                     else if(k == playerValue.myItems.Count - 1)
                                     {
                                         playerValue.myItems.Add(tempBag_item);
                                     }
                                 }
                             }
                             else
                             {
                                 playerValue.myItems.Add(tempBag_item);
                             }
                         }
                        // ItemsIDs and ItemsList are kept in step the same way as in the login
                        // snapshot.
                        if (!playerValue.ItemsIDs.Contains(tempBag_item.id))
                        {
                            playerValue.ItemsIDs.Add(tempBag_item.id);
                        }

                        bool have;
                        item tempValue=new item();
                        have = playerValue.ItemsList.TryGetValue(tempBag_item.id, out tempValue);
                        if (!have)
                        {
                            playerValue.ItemsList.Add(tempBag_item.id, tempBag_item);
                        }
                    }
                    break;
                case MessageAll.Bag_AddEquip_S2C:
                    tempEquip = new equip();
                    // Added equipment is appended to myEquips with its server index, item id and
                    // lock state.
                    addEquips = jdCounduct["AllEquips"];
                    for (int i = 0; i < addEquips.Count; i++)
                    {
                        tempEquip = new equip();
                        tempEquip.index = int.Parse(addEquips[i]["ServerID"].ToString());
                        tempEquip.id = int.Parse(addEquips[i]["Id"].ToString());
                        tempEquip.locket = int.Parse(addEquips[i]["Locked"].ToString());
                        playerValue.myEquips.Add(tempEquip);
                    }
                    break;
                case MessageAll.Bag_KaPaiSetLockResult_S2C:
                    tempCard = new CardValue();
                    // Every card whose server index matches takes the new lock value.
                    int KapaiIndex = int.Parse(jdCounduct["ServerID"].ToString());
                    int KapaiLock = int.Parse(jdCounduct["Lock"].ToString());
                    for (int i = 0; i < playerValue.myCards.Count; i++)
                    {
                        if (playerValue.myCards[i].index == KapaiIndex)
                        {
                            playerValue.myCards[i].locket = KapaiLock;
                        }
                    }
                    break;

                case MessageAll.Bag_DaoJuSetLockResult_S2C:
                    tempItem = new item();
                    // Every item whose server index matches takes the new lock value.
                    int DaojuIndex = int.Parse(jdCounduct["ServerID"].ToString());
                    int DaojuLock = int.Parse(jdCounduct["Lock"].ToString());
                    for (int i = 0; i < playerValue.myItems.Count; i++)
                    {
                        if (playerValue.myItems[i].index == DaojuIndex)
                        {
                            playerValue.myItems[i].locket = DaojuLock;
                        }
                    }
                    break;

                case MessageAll.Bag_ZhuangBeiSetLockResult_S2C:
                    tempEquip = new equip();
                    // Every equipment entry whose server index matches takes the new lock value.
                    int ZhuangbeiIndex = int.Parse(jdCounduct["ServerID"].ToString());
                    int ZhuangbeiLock = int.Parse(jdCounduct["Lock"].ToString());
                    for (int i = 0; i < playerValue.myEquips.Count; i++)
                    {
                        if (playerValue.myEquips[i].index == ZhuangbeiIndex)
                        {
                            playerValue.myEquips[i].locket = ZhuangbeiLock;
                        }
                    }
                    break;
                case MessageAll.Bag_DelCard_S2C:
                    // For each listed server index, the first matching card is removed.
                    delCards = jdCounduct["AllCards"];
                    for (int i = 0; i < delCards.Count; i++)
                    {
                        for (int j = 0; j < playerValue.myCards.Count; j++)
                        {
                            if (playerValue.myCards[j].index == int.Parse(delCards[i].ToString()))
                            {
                                playerValue.myCards.RemoveAt(j);
                                break;
                            }
                        }
                    }
                    break;
                case MessageAll.Bag_DelItem_S2C:
                    // Each entry carries the server index and the count left after the deletion.
                    delItem = jdCounduct["AllItems"];
                    for (int i = 0; i < delItem.Count; i++)
                    {
                        for (int j = 0; j < playerValue.myItems.Count; j++)
                        {
                            int sid = int.Parse(delItem[i]["SID"].ToString());
                            if (playerValue.myItems[j].index == sid)
                            {
                                int tempLastNum = int.Parse(delItem[i]["NUM"].ToString());
                                // A count above zero is the stack's new size, for example NUM 3
                                // sets num to 3, while 0 or less removes the stack.
                                if (tempLastNum > 0)
                                {
                                    playerValue.myItems[j].num = tempLastNum;
                                }
                                else
                                {
                                    playerValue.myItems.RemoveAt(j);
                                }
                                // The flag is raised only when a matching stack was found.
                                ComDate.m_bDelItem = true;
                                break;
                            }
                        }
                    }
                    break;
                case MessageAll.Bag_DelEquip_S2C:
                    // For each listed server index, the first matching equipment entry is removed.
                    delEquip = jdCounduct["AllEquips"];
                    for (int i = 0; i < delEquip.Count; i++)
                    {
                        for (int j = 0; j < playerValue.myEquips.Count; j++)
                        {
                            if (playerValue.myEquips[j].index == int.Parse(delEquip[i].ToString()))
                            {
                                playerValue.myEquips.RemoveAt(j);
                                break;
                            }
                        }
                    }
                    break;


                case MessageAll.Bag_FullTips_S2C:
                    // Stores which bag type is full, as sent, for the UI to read.
                    ComDate.gBagFullTips = int.Parse(jdCounduct["BagType"].ToString());
                    break;

                //梦境系统
                case MessageAll.Dream_Data_S2C:
                    // Dream data: the point and signed-day counts are stored, and CanQDDay 0 means
                    // signing is not possible today while any other value allows it.
                    playerValue.gDreamValue.nDreamPoint = int.Parse(jdCounduct["XYPoint"].ToString());
                    playerValue.gDreamValue.nSignDays = int.Parse(jdCounduct["QDDays"].ToString());
                    int canSignDays = int.Parse(jdCounduct["CanQDDay"].ToString());
                    if (canSignDays == 0)
                    {
                        playerValue.gDreamValue.bCanSignDays = false;
                    }
                    else
                    {
                        playerValue.gDreamValue.bCanSignDays = true;
                    }
                    // QDs lists sign item indexes; indexes 0 to 4 are marked true and others are
                    // ignored, so QDs [0,3] sets arrSignItem[0] and [3].
                    jdShowCanSign = jdCounduct["QDs"];
                    if (jdShowCanSign != null)
                    {
                        for (int i = 0; i < jdShowCanSign.Count; i++)
                        {
                            int j = int.Parse(jdShowCanSign[i].ToString());
                            switch (j)
                            {
                                case 0:
                                    playerValue.gDreamValue.arrSignItem[0] = true;
                                    break;
                                case 1:
                                    playerValue.gDreamValue.arrSignItem[1] = true;
                                    break;
                                case 2:
                                    playerValue.gDreamValue.arrSignItem[2] = true;
                                    break;
                                case 3:
                                    playerValue.gDreamValue.arrSignItem[3] = true;
                                    break;
                                case 4:
                                    playerValue.gDreamValue.arrSignItem[4] = true;
                                    break;
                                default:
                            break;
                            }
                        }
                    }
                    break;
                case MessageAll.Dream_SignItemResult_S2C:
                    // These three replies each refresh only the fields they carry.
                    playerValue.gDreamValue.nDreamPoint = int.Parse(jdCounduct["XYPoint"].ToString());
                    break;
                case MessageAll.Dream_SignDayResult_S2C:
                    playerValue.gDreamValue.nSignDays = int.Parse(jdCounduct["QDDays"].ToString());
                    break;
                case MessageAll.Dream_SelectPrizeResult_S2C:
                    ComDate.GIsSignItemResult = int.Parse(jdCounduct["Result"].ToString());
                    playerValue.gDreamValue.nDreamPoint = int.Parse(jdCounduct["XYPoint"].ToString());
                    break;

                //Login_Quick_Ack用于判断是否显示快速登录帐号信息
                case MessageAll.Login_Quick_Ack:
                    // Turns on the quick login display and passes the account name and password to
                    // AllMessage.
                    tempMessage.SetIsShowQuickLogin(true);
                    string name = jdCounduct["AccName"].ToString();
                    string pass = jdCounduct["Password"].ToString();
                    tempMessage.SetUserInfo(name, pass);
                    break;

                case MessageAll.Login_Normal_Ack:
                   // The explicit JsonData to int cast needs Result to be a JSON integer; a string
                   // value would throw into the catch.
                   int  loginResult = (int)jdCounduct["Result"];
                   Debug.Log("LoginResult:" + loginResult);
                    // 0 is success, 1 failure and 2 an already used account; other values leave
                    // the state unchanged.
                    switch (loginResult)
                    {
                        case 0:
                            tempMessage.state = ResultState.Login_Succes;
                            isComing = true;
                            break;
                        case 1:
                            tempMessage.state = ResultState.Login_Fail;
                            isComing = true;
                            break;
                        case 2:
                            tempMessage.state = ResultState.Login_Same;
                            isComing = true;
                            break;
                    }
                    break;

            //Player attributes
            case MessageAll.Player_Value_Change_S2C:
                // Changed is a list of {Type, Value} pairs, each applied to one player field
                // chosen by ChangeAtt.
                JsonData tmplist = jdCounduct["Changed"];
                for(int i = 0; i < tmplist.Count; i++)
                {
                    JsonData tmp = tmplist[i];
                    ChangeAtt tmpType = (ChangeAtt)int.Parse(tmp["Type"].ToString());
                    // Value is cast, not parsed, so it must arrive as a JSON integer.
                    int tmpValue = (int)tmp["Value"];
                    switch(tmpType)
                    {
                        case ChangeAtt.Att_Lv:
                            // The level field is Int16, so the value is narrowed.
                            playerValue.level = (Int16)tmpValue;
                            break;
                        case ChangeAtt.Att_Exp:
                            // Experience, power and leadership changes raise
                            // PlayerAttributeChange; bag size changes raise
                            // m_bUpdatePlayerBagCount instead.
                            playerValue.nowExp = tmpValue;
                            ComDate.PlayerAttributeChange = true;
                            break;
                        case ChangeAtt.Att_FullExp:
                            playerValue.fullExp = tmpValue;
                            ComDate.PlayerAttributeChange = true;
                            break;
                        case ChangeAtt.Att_Money:
                            playerValue.gold = tmpValue;
                            break;
                        case ChangeAtt.Att_Jewel:
                            playerValue.jewel = tmpValue;
                            break;
                        case ChangeAtt.Att_NowStr:
                            playerValue.nowStrength = tmpValue;
                            break;
                        case ChangeAtt.Att_FullStr:
                            playerValue.fullStrength = tmpValue;
                            break;
                        case ChangeAtt.Att_CardMax:
                            playerValue.cardBagMax = tmpValue;
                            ComDate.m_bUpdatePlayerBagCount = true;
                            break;
                        case ChangeAtt.Att_ItemMax:
                            playerValue.ItemBagMax = tmpValue;
                            ComDate.m_bUpdatePlayerBagCount = true;
                            break;
                        case ChangeAtt.Att_Power:
                            playerValue.Power = tmpValue;
                            ComDate.PlayerAttributeChange = true;
                            break;
                        case ChangeAtt.Att_Leader:
                            playerValue.nowlead = tmpValue;
                            ComDate.PlayerAttributeChange = true;
                            break;
                        case ChangeAtt.Att_FullLeader:
                            playerValue.lead = tmpValue;
                            ComDate.PlayerAttributeChange = true;
                            break;
                        case ChangeAtt.Att_FriendMax:
                            playerValue.gFriendMax = tmpValue;
                            break;
                        case ChangeAtt.Att_EquipMax:
                            playerValue.equipBagMax = tmpValue;
                            ComDate.m_bUpdatePlayerBagCount = true;
                            break;
                        case ChangeAtt.Att_VipLv:
                            playerValue.gVipLv = tmpValue;
                            break;
                        case ChangeAtt.Att_JQEnrowNum:
                            playerValue.gJQEnrowNum = tmpValue;
                            break;
                        case ChangeAtt.Att_JQEnrolNum:
                            playerValue.gJQEnrolNum = tmpValue;
                            break;
                        case ChangeAtt.Att_AvoidFight:
                            // As at login, only 1 and 0 change the avoid-fight flag in CommonData.
                            playerValue.gAvoidFight = tmpValue;
                            if (playerValue.gAvoidFight == 1)
                            {
                                commondata.SetAvoidFight(true);
                            }
                            if (playerValue.gAvoidFight == 0)
                            {
                                commondata.SetAvoidFight(false);
                            }
                            break;
                        case ChangeAtt.Att_AvoidTime:
                            playerValue.gAvoidTime = tmpValue;
                            break;
                        default:
                            break;
                    } 
                }
                // Raised after every attribute message, even when no listed type matched; the
                // equip flag is added only when gCurrBagReturnState is 1.
                ComDate.GIsChangeAttributePlayer = true;
                if (ComDate.gCurrBagReturnState == 1)
                {
                   ComDate.GIsEquipItem = true;
                }
              break;
                //副本
                //副本更新
                case MessageAll.FB_Update:
                    // Finished 0 means not complete and any other value complete; LeftTime becomes
                    // EndTime.
                    int isfinish = int.Parse(jdCounduct["Finished"].ToString());
                    FBInfoFormSever info = new FBInfoFormSever();
                    info.nID = int.Parse(jdCounduct["FBID"].ToString());
                    info.bComplete = isfinish == 0 ? false : true;
                    info.EndTime = int.Parse(jdCounduct["LeftTime"].ToString());
                    JsonData FbList = jdCounduct["GuanQia"];
                    if (FbList != null)
                    {
                        for (int i = 0; i < FbList.Count; i++)
                        {
                            // The three lists are filled in step, so index i of each belongs to
                            // the same stage.
                            info.GKList.Add(int.Parse(FbList[i]["GQID"].ToString()));
                            info.m_liTHLeftTimes.Add(int.Parse(FbList[i]["THTimes"].ToString()));
                            info.m_liTSLeftTimes.Add(int.Parse(FbList[i]["TSTimes"].ToString()));
                        }
                    }
                    // LocatValue takes the new list objects themselves, replacing its earlier
                    // lists.
                    playerValue.m_liID = info.GKList;
                    playerValue.m_liTHLeftTimes = info.m_liTHLeftTimes;
                    playerValue.m_liTSLeftTimes = info.m_liTSLeftTimes;
                    playerValue.EndTime = info.EndTime;
                    // The indexer adds the instance or replaces an existing entry for the same id.
                    playerValue.FBList[info.nID] = info;
                    // These four instance ids raise the event refresh flag; all others raise the
                    // stage refresh flag.
                    if (info.nID == 70010 || info.nID == 70011 || info.nID == 70012 || info.nID == 70013)
                    {
                        commondata.SetIsHuodongBack(true);
                    }
                    else
                    {
                        commondata.SetIsUpdateGK(true);
                    }
                    // An EndTime of 0 turns the countdown update off; any other value turns it on.
                    if (info.EndTime == 0)
                    {
                        commondata.SetUpdateTime(false);
                    }
                    else
                    {
                        commondata.SetUpdateTime(true);
                    }
                    break;

                case MessageAll.Achievement_Add_S2C:
                    // Each listed task replaces any stored entry with the same id; finished tasks
                    // are also queued through AddAchievementChangeId.
                    jdAchievement = jdCounduct["Tasks"];
                    if (jdAchievement != null)
                    {
                        for (int i = 0; i < jdAchievement.Count; i++)
                        {
                            tempAchievement = new AchievementValue();
                            tempAchievement.id = int.Parse(jdAchievement[i]["TaskID"].ToString());
                            int nTemp = int.Parse(jdAchievement[i]["Finished"].ToString());
                            if (nTemp <= 0)
                                tempAchievement.finished = false;
                            else
                            {
                                tempAchievement.finished = true;
                                ComDate.AddAchievementChangeId(tempAchievement.id);
                            }    
                            tempAchievement.currentvalue = Int16.Parse(jdAchievement[i]["Value"].ToString());
                                if (playerValue.myAchievement.ContainsKey(tempAchievement.id))
                                {
                                    playerValue.myAchievement.Remove(tempAchievement.id);
                                }
                                playerValue.myAchievement.Add(tempAchievement.id, tempAchievement);
                        }
                        AchievementChange = true;
                    }
                    break;
                case MessageAll.Achievement_Delete_S2C:
                    // Tasks here is a list of bare ids, each removed from myAchievement.
                    jdAchievement = jdCounduct["Tasks"];
                    if (jdAchievement != null)
                    {                      
                        for (int i = 0; i < jdAchievement.Count; i++)
                        {
                            playerValue.myAchievement.Remove(int.Parse(jdAchievement[i].ToString()));
                        }
                        AchievementChange = true;
                    }
                    break;
                case MessageAll.Achievement_Updata_S2C:
                    Debug.Log("taskId"+jdCounduct["TaskID"].ToString() + "Finished" + jdCounduct["Finished"].ToString() + "Value" + jdCounduct["Value"].ToString());
                    Debug.Log("Count:"+playerValue.myAchievement.Count);
                    // Task 50018 also sets LoadData's DuMuQiao flag.
                    int taskid = int.Parse(jdCounduct["TaskID"].ToString());
                    if (taskid == 50018)
                    {
                        MyData.DuMuQiao = true;
                    }
                    int iInitNum = int.Parse(jdCounduct["Finished"].ToString());
                    // An unknown task id gets a fresh entry first, so the updates below always
                    // find one.
                    if (!playerValue.myAchievement.ContainsKey(taskid))
                    {
                        playerValue.myAchievement.Add(taskid,new AchievementValue());
                    }
                    if (iInitNum <= 0)
                        playerValue.myAchievement[taskid].finished = false;
                    else
                    {
                        playerValue.myAchievement[taskid].finished = true;
                        ComDate.AddAchievementChangeId(taskid);
                    }   
                    playerValue.myAchievement[taskid].nRewardYet = int.Parse(jdCounduct["RewardYet"].ToString());
                    playerValue.myAchievement[taskid].currentvalue = Int16.Parse(jdCounduct["Value"].ToString());
                    AchievementChange = true;
                    break;
                case MessageAll.Achievement_Result_S2C:
                    int TaskId = int.Parse(jdCounduct["TaskId"].ToString());
                    // Reads the entry by indexer, so a task id not in myAchievement throws and the
                    // catch logs it.
                    playerValue.myAchievement[TaskId].nRewardYet = int.Parse(jdCounduct["RewardYet"].ToString());
                    break;


                case MessageAll.Card_Update_S2C:
                    // The card selection list is emptied whenever any card changes.
                    ComDate.m_nArrSelectEatCardUID.Clear();//清空选择卡牌消息列表
                    Int16 chageIndex = Int16.Parse(jdCounduct["SID"].ToString());
                    // Finds the card by server index and overwrites its fields; the loop stops at
                    // the first match.
                    for (int i = 0; i < playerValue.myCards.Count; i++)
                    {
                        Int16 temIndex = playerValue.myCards[i].index;
                        if (chageIndex == temIndex)
                        {
                            playerValue.myCards[i].index = Int16.Parse(jdCounduct["SID"].ToString());
                            playerValue.myCards[i].id = Int16.Parse(jdCounduct["Id"].ToString());
                            playerValue.myCards[i].locket = Int16.Parse(jdCounduct["LK"].ToString());
                            playerValue.myCards[i].level = Int16.Parse(jdCounduct["Lev"].ToString());
                            playerValue.myCards[i].experience = int.Parse(jdCounduct["Exp"].ToString());
                            playerValue.myCards[i].battleValue = int.Parse(jdCounduct["BV"].ToString());
                            playerValue.myCards[i].life = int.Parse(jdCounduct["HP"].ToString());

                            // Equipment and skill ids are written into the card's existing arrays
                            // by position.
                            JsonData myEquips = jdCounduct["equip"];
                            for (int j = 0; j < myEquips.Count; j++)
                            {
                                playerValue.myCards[i].equips[j] = int.Parse(myEquips[j].ToString());
                            }

                            JsonData mySkill = jdCounduct["skill"];
                            for (int j = 0; j < mySkill.Count; j++)
                            {
                                playerValue.myCards[i].Skill[j] = int.Parse(mySkill[j].ToString());
                            }
                            break;
                        }
                    }
                    // Raised even when no card matched the SID.
                    CardAttrChange = true;
                    if (ComDate.gCurrBagReturnState == 1)
                    {
                        ComDate.GIsEquipItem = true;
                        ComDate.GIsChangeAttributePlayer = true;
                    } 
                    break;
                //技能特殊结果返回
                case MessageAll.Skill_RestResult_S2C:
                    int cardID = int.Parse(jdCounduct["CardServerID"].ToString());
                    int skillID = int.Parse(jdCounduct["SkillID"].ToString());
                    int index = int.Parse(jdCounduct["SkillIndex"].ToString());
                    CardValue tempcardValue = new CardValue();
                    // When the card is found, only the skill at SkillIndex is replaced;
                    // gSkillRestSuccessed is set either way.
                    if(playerValue.GetCardBySeverID(cardID,ref tempcardValue))
                    {
                        tempcardValue.Skill[index] = skillID;
                    }
                    ComDate.gSkillRestSuccessed = true;
                    break;
                case MessageAll.Team_HInfo_Change_S2C:
                    // Sets the change flag on ComDate, not on this class's HinfoTeamChange field,
                    // then rewrites the line-up by position.
                    ComDate.HinfoTeamChange = true;
                    myZhengxing = jdCounduct["TeamInf"];
                    if (myZhengxing != null)
                    {
                        for (int i = 0; i < myZhengxing.Count; i++)
                        {
                            playerValue.zhengxings[i] = int.Parse(myZhengxing[i].ToString());
                        }
                    }
                    break;
                //炼化消息返回
                case MessageAll.Ronglian_LianHua_S2C:
                    // Result 0 stores the produced item id, 1 stores -1, and any other value keeps
                    // the old id; the change flag is raised in all cases.
                    ComDate.LianHuaMessageChange = true;
                    int iResult = int.Parse(jdCounduct["Result"].ToString());
                    if (iResult == 0)
                    {
                        ComDate.RongLianGenSID = int.Parse(jdCounduct["GenItemID"].ToString());
                    }
                    else if (iResult == 1)
                    {
                        ComDate.RongLianGenSID = -1;
                    }
                    else
                    {

                    }
                    break;
                case MessageAll.Ronglian_ShengXing_S2C:
                    // The raw star-up result is stored for ComChainingDate readers.
                    ComDate.ShengxingResult = int.Parse(jdCounduct["Result"].ToString());
                    break;

                //聊天系统
                case MessageAll.Chat_Recive:
                    // The whole parsed message goes to CommonData, which reads the chat fields
                    // itself.
                    commondata.AddNewChat(jdCounduct);
                    break;

                //世界BOSS
                case MessageAll.Boss_S2C:
                    // IsStart above 0 means the boss fight is running; the HP, time and rank
                    // fields are read only then.
                    playerValue.BossLocalValue.WorldBossID = int.Parse(jdCounduct["WorldBossID"].ToString());
                    int Isstart = int.Parse(jdCounduct["IsStart"].ToString());
                    if (Isstart > 0)
                    {
                        playerValue.BossLocalValue.IsStart = true;
                        commondata.ShowNotGetTime(false);
                    }
                    else
                    {
                        playerValue.BossLocalValue.IsStart = false;
                    }
                    if (playerValue.BossLocalValue.IsStart)
                    {
                        string strNowHp = jdCounduct["CurHP"].ToString();
                        playerValue.BossLocalValue.CurHP = int.Parse(jdCounduct["CurHP"].ToString());
                        playerValue.BossLocalValue.MaxHP = int.Parse(jdCounduct["MaxHP"].ToString());
                        playerValue.BossLocalValue.LeftTime = int.Parse(jdCounduct["LeftTime"].ToString());
                        playerValue.BossLocalValue.ReviveTime = int.Parse(jdCounduct["ReviveTime"].ToString());
                        playerValue.BossLocalValue.GongJi = int.Parse(jdCounduct["GongJi"].ToString());
                        playerValue.BossLocalValue.Rank = int.Parse(jdCounduct["Rank"].ToString());
                    }
                    else
                    {
                        commondata.ShowNotGetTime(true);
                    }    
                    // Reset to 0 on each boss status; the two result replies below set it to 1 or
                    // 3.
                    ComDate.gChuMoUpDate = 0;   
                    break;
                case MessageAll.Boss_LiJiFuHuoResult_S2C:
                    // Only Result 1 changes the flag.
                    int isCall = int.Parse(jdCounduct["Result"].ToString());
                    if (isCall == 1 )
                    {                      
                        ComDate.gChuMoUpDate = 1;   
                    }
                    break;
                case MessageAll.Boss_DuiHuanJiangLiResult_S2C:
                    // Only Result 0 changes the flag.
                    int isGetReward = int.Parse(jdCounduct["Result"].ToString());
                    if (isGetReward == 0)
                    {
                        ComDate.gChuMoUpDate = 3;
                    }
                    break;

                //斗地主呼叫侠客
                case MessageAll.Battle_Ack_Teamer:
                    // A null or empty Teamer list stops here, before ClearPlayerList, so the
                    // previous list stays shown.
                    JsonData robot_data = jdCounduct["Teamer"];
                    if (robot_data == null)
                        break;
                    if (robot_data.Count == 0)
                        break;
                    commondata.ClearPlayerList();
                    for (int i = 0; i < robot_data.Count; i++)
                    {
                        JsonData temp_robot = robot_data[i];
                        // Null entries are skipped, while the remaining teammates are still added.
                        if (temp_robot == null)
                            continue;
                        tempRecommendFriends = new RecommendFriendsValue();
                        tempRecommendFriends.pid = long.Parse(temp_robot["PID"].ToString());
                        tempRecommendFriends.friendName = temp_robot["Name"].ToString();
                        tempRecommendFriends.friendlv = int.Parse(temp_robot["Level"].ToString());
                        tempRecommendFriends.mainCardID = int.Parse(temp_robot["CardID"].ToString());
                        tempRecommendFriends.mainCardLv = int.Parse(temp_robot["CardLevel"].ToString());
                        tempRecommendFriends.cardBattleValue = int.Parse(temp_robot["BattleValue"].ToString());
                        tempRecommendFriends.VipLv = Int16.Parse(temp_robot["VipLv"].ToString());
                        commondata.SetPlayerList(tempRecommendFriends);
                    }
                    // Raised once after the whole list is added.
                    commondata.SetIsRefreshPlayer(true);                    
                    break;
                case MessageAll.FB_Refresh:
                    // Updates only the completion of an instance; a new id gets an entry with no
                    // stages.
                    int nID = int.Parse(jdCounduct["FBID"].ToString());
                    int isfin = int.Parse(jdCounduct["Finished"].ToString());
                    if (playerValue.FBList.ContainsKey(nID))
                    {
                        // The stored value is read, changed and written back under the same id.
                        FBInfoFormSever temp = (FBInfoFormSever)playerValue.FBList[nID];
                        temp.bComplete = isfin == 0 ? false : true;
                        playerValue.FBList[nID] = temp;
                    }
                    else
                    {
                        FBInfoFormSever tempFB = new FBInfoFormSever();
                        tempFB.nID = nID;
                        tempFB.bComplete = isfin == 0 ? false : true;
                        playerValue.FBList.Add(nID, tempFB);
                    }
                    break;

                case MessageAll.GetReward_R_S2C:
                    // The claimed packet id is passed on and the gift flag is turned off.
                    int id = int.Parse(jdCounduct["PacketID"].ToString());
                    commondata.SetRewardID(id);
                    commondata.SetCanGetGift(false);
                    break;

                case MessageAll.CanGetReward:
                    // Only Can 1 turns the gift flag on; other values leave it unchanged.
                    int can = int.Parse(jdCounduct["Can"].ToString());
                    if (can == 1)
                    {
                        commondata.SetCanGetGift(true);
                    }
                    break;
				//玩家验证二级密码
				case MessageAll.Check_AccountPassword_S2C:
					// The raw Result replaces the starting -1, letting readers see that an answer
					// arrived.
					CheckResultChange = int.Parse(jdCounduct["Result"].ToString());
					break;
                case MessageAll.Login_Repeat_S2C:
                    // A repeated login only raises the flag in ComChainingDate.
                    ComDate.SetRepeatLogin(true);
                    break;

                #region 添加协议返回解析   97-102
                //技能升级道具返回
                case MessageAll.Skill_NeedCardToLevelUp_S2C:
                    // The skill ids are appended to skill_list without clearing, and the refresh
                    // flag is raised only when SkillIds is not null.
                    JsonData ltSilk = jdCounduct["SkillIds"];
                    if (ltSilk != null)
                    {
                        for (int i = 0; i < ltSilk.Count; i++)
                        {
                            int skill = int.Parse(ltSilk[i].ToString());
                            playerValue.skill_list.Add(skill);
                        }
                        commondata.SetUpdateSkillInfo(true);
                    }
                    break;

                //技能升级消耗道具后返回
                case MessageAll.Skill_EatCard_S2C:
                    SkillAwakeUpData temp_skill_auwake = new SkillAwakeUpData();
                    // The card's skill ids replace its entry in SkillAwakeUpList, keyed by the
                    // card's server id.
                    temp_skill_auwake.CardServerID = int.Parse(jdCounduct["CardSvrId"].ToString());
                    JsonData ltSK = jdCounduct["SkillIds"];
                    ArrayList temp_skill_ID = new ArrayList();
                    if (ltSK != null)
                    {
                        for (int i = 0; i < ltSK.Count; i++)
                        {
                            int id1 = int.Parse(ltSK[i].ToString());
                            temp_skill_ID.Add(id1);
                        }
                        temp_skill_auwake.SkillIDs = temp_skill_ID.ToArray(typeof(int)) as int[];
                        if (playerValue.SkillAwakeUpList.ContainsKey(temp_skill_auwake.CardServerID))
                        {
                            playerValue.SkillAwakeUpList.Remove(temp_skill_auwake.CardServerID);
                        }
                        playerValue.SkillAwakeUpList.Add(temp_skill_auwake.CardServerID, temp_skill_auwake.SkillIDs);
                        // The selected skill is taken by the clicked slot index, for example
                        // SkillIds [11,12,13] with index 1 gives 12; an index past the end throws
                        // into the catch before the awakening flag is set.
                        ComDate.gSelectedLevelUpSkillID = temp_skill_auwake.SkillIDs[ComDate.gCurClickSkillIndexOfCard];
                        commondata.SetUpdateJueXing(true);
                    }
                    break;
                #endregion

                default:
                    break;
            }
        }
        catch
        {
              // Logs only the message type, so the cause of the failure is not recorded.
              Debug.Log("jie shou cuo wu -----------------" + msgType.ToString());
        }
    }
    /// <summary>
    /// Removing a new delegate with the same target and method detaches the handler from Awake, so
    /// ConnectServer no longer calls MsgConduct on this destroyed component; the check skips this
    /// when ConnectServer is already gone.
    /// </summary>
    void OnDestroy()
    {
        if (conServer)
        {
            conServer.ReceiveMsgEvent -= new ConnectServer.ReciveMsgHandler(MsgConduct);
        }
    }
}
