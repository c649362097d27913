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
    ApplySchoolFail = 5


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
