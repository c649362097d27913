public delegate void PauseMenuDelegate();

/// <summary>
/// Quality tiers start at 1, so 0 is not a valid quality.
/// </summary>
public enum Quality
	{
	Quality_One =1,
	Quality_Two,
	Quality_Three,
	Quality_four,
	Quality_five
    }

/// <summary>
/// Result codes start at 1 and run on with no gaps. Do not reorder them, since the numeric order
/// gives each value.
/// </summary>
public enum ResultState
{
    loginR = 1,
    havePlayer,
    noPlayer,
    sameName,
    CD_KeyError,
    Login_Succes,
    Login_Fail,
    Login_Same,
    Buy_Succes,
    Buy_Fail,
    Buy_Fail_For_Bag,
    QuickLogin_Ack,
    Login_Return,
    NewPlayer,
    Login_Free,

}


/// <summary>
/// Scene IDs start at 0 in declaration order, so a new scene should go at the end.
/// </summary>
public enum SceneEnum
{
	ZhuYe,
	Battle,  
    BeiBao,
	ChengJiu,
	RongLian,
	LianHua,
	ShengXing,
    Hinfo,
}

/// <summary>
/// Item type IDs with explicit values from 1 to 10. Keep them fixed so they stay matched to item
/// data.
/// </summary>
public enum PropsType
{
    SkillRest = 1,      //重置技能CD
    FreeBattle = 2,     //免战技能
    UpgradeStar=3,      //升卡卡包
    LuckBag=4,          //幸运卡包
    LockCard=5,         //锁定卡片
    OpenHide = 6,       //开启隐藏副本
    Gift = 7,           //好友精气礼包
	JingQi=8,			//精气
	SelectAward=9,      //精气开宝箱
    LianHuaChip=10,		//炼化碎片
}

public enum ZhanDouBefore
{
    Chumo = 1,
    FubenGuanka = 2,
    HuoDong = 3
}



/// <summary>
/// Even values mean success and odd values mean failure, in pairs per operation.
/// </summary>
public enum SchoolState
{
    CreatSchoolSuccess = 0,
    CreatSchoolFail = 1,
    SearchSchoolSuccess = 2,
    SearchSchoolFail = 3,
    ApplySchoolSuccess = 4,
    ApplySchoolFail = 5,
    Free = 6


}
/// <summary>
/// A lower value means a higher rank, with 0 as the leader.
/// </summary>
public enum SchoolJobEnum
{
    MenZhu = 0,
    FuMenZhu = 1,
    ZhangLao = 2,
    ChengYuan = 3,
}

/// <summary>
/// Player attribute types in Player_Value_Change_S2C's Changed list; numbers as the server sends them.
/// </summary>
public enum ChangeAtt
{
    Att_Lv = 1,
    Att_Exp,
    Att_FullExp,
    Att_Money,
    Att_Jewel,
    Att_NowStr,
    Att_FullStr,
    Att_CardMax,
    Att_ItemMax,
    Att_Power,
    Att_Leader,
    Att_FullLeader,
    Att_FriendMax,
    Att_EquipMax,
    Att_VipLv,
    Att_JQEnrowNum,
    Att_JQEnrolNum,
    Att_AvoidFight,
    Att_AvoidTime,
}

/// <summary>
/// A dungeon's state in the dungeon list.
/// </summary>
public enum eFBstatus
{
    eLocked,    //未开启
    eInit,      //已开启未进入
    eDone,      //进行中
    eComplete,  //已通关
}

/// <summary>
/// Story line of the dungeon list: SelectStory starts at 1 (main story); SetStory's cases are 1 and 2.
/// </summary>
public enum eStory
{
    Story = 1,      //正传
    OutBook = 2,    //外传
}

/// <summary>
/// Request codes; each is the MessageAll code of the same request.
/// </summary>
public enum TCPTYPE
{
    C2S_Battle_Request = MessageAll.Battle_C2S,
    C2S_Battle_ShaoDang = MessageAll.Battle_ShaoDang,
    C2S_Battle_Req_Teamer = MessageAll.Battle_Req_Teamer,
    C2S_Achievement_Reward = MessageAll.Achievement_Reward_C2S,
    C2S_FB_Load = MessageAll.FB_Load,
    C2S_Chat = MessageAll.Chat_Send,
    C2S_Chat_Recv = MessageAll.Chat_Begin,
    C2S_Chat_Stop = MessageAll.Chat_End,
    C2S_DreamInfo = MessageAll.Dream_Enter_C2S,
    C2S_GiftBag = MessageAll.GetReward_C2S,
}
