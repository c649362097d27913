/// <summary>
/// Two enums, one listing message-box kinds and one listing the messages such a box can carry.
/// MessageBoxEnum numbers its kinds from 0 in declaration order and ends with a _count sentinel.
/// MsgBoxInfo gives explicit starting numbers to separate blocks, so its values have gaps. Its own
/// _count sits partway through the list rather than at the end.
/// </summary>
public enum MessageBoxEnum
{
    /// <summary>
    /// Type_Buy is pinned to 0, so each later kind's number is its zero-based position, with
    /// Type_ConNet at 9.
    /// </summary>
    Type_Buy=0,
    Type_Error,
    Type_Sure,
    Type_Use,
    Type_HZ,
    Type_HideLevel,
    Type_Achievement,
    Type_Reward,
    Type_LevelInfo,
    Type_ConNet,
    /// <summary>
    /// _count takes 10, one past Type_ConNet, which equals the number of kinds only while new kinds
    /// are inserted above it.
    /// </summary>
    _count,
}

/// <summary>
/// Values fall into blocks with unused numbers between them: 1 to 110, 120 to 133, 500 to 566, then
/// 567 to 571.
/// </summary>
public enum MsgBoxInfo
{
    /// <summary>
    /// NULL is 0, the default value of an unset MsgBoxInfo variable, and it lies outside every
    /// block.
    /// </summary>
    NULL = 0,

    /// <summary>
    /// The first block starts here at 1, and each following member adds one, so
    /// AddFriendWithoutMySelf ends the block at 110.
    /// </summary>
    QuitGame = 1,
    CardBagFull,
    ItemBagFull,
    EquipBagFull,
    FinishCurLevel,
    SetZhenXing,
    NoLeader,
    NoJingLi,
    NoFinishLevel,
    MianZhan,
    QuitMianZhan_1,
    CanntGet,
    GetOne_1,
    FeiFaChar,
    CanntNet,
    SelectEquip,
    SelectItem,
    ItemLock,
    SelectCard,
    PleaseUnlock,
    LockItemCanntSale,
    HeroFightingCanntSale,
    SelectSaledItem,
    ReliveToTenGold,
    PlayerLevel10CanntFightBoss,
    YouDeadWaitRelive,
    NotGetTime,
    NoYuanBao,
    Card20GridHaveToXXGold,
    Item20GridHaveToXXGold,
    Equip20GridHaveToXXGold,
    CardGridOK,
    ItemGridOK,
    EquipGridOK,
    MoreHero2HourDelete,
    MoreItem2HourDelete,
    MoreEquip2HourDelete,
    DreamOK,
    DreamFail,
    DreamNoPoint,
    PutFriendID,
    NotID,
    NoPlayer,
    AlreadyYourFriend,
    GetPlayerAddFriend_1,
    NoPlayerWrongID,
    MaxJuanZengTimes,
    MaxXiNaTimes,
    AddHeroCard,
    TeamFull,
    NoGoldToUpLevel,
    SelectEatCard,
    MailSendFail,
    MailSendOK,
    NoZhangHao,
    TitleEmpty,
    ContentEmpty,
    ReceiverEmpty,
    MaxBuy,
    NoGold,
    BuyOK,
    BuyFail,
    BagNoGrid,
    ThisChouJiangUseOne,
    ThisChouJiangUse50YuanBao,
    MianZhanStatusCanntQiangDuo,
    QiangDuoThisPlayer2Times,
    NoQiangDuoStatus,
    PlayerNoOnlineCanntQiangDuo,
    UpStarOK,
    UpStarFail,
    SelectUpStarCard,
    NoPowerToDo,
    SearchSchoolFail,
    QuitSchoolToSchoolDown,
    QuitSchool,
    NoSchool,
    CreateSchoolOK,
    CreateSchoolFail,
    SendOKWaitSchoolInfo,
    PartnerFull,
    SelectResetSkill,
    AddResetSkillItem,
    ZhangHaoMiMaWrongCanntBind,
    ZhangHaoFrame,
    NameWrong,
    NameDaYu6,
    NameXiaoYu16,
    MiMaFrame,
    MiMaWrong,
    MiMaDaYu6,
    MiMaXiaoYu12,
    TwoTimesNotSame,
    CreateOk_2,
    NameOrMiMaWrong,
    PlayerNameIsHave,
    YQMWrong,
    CreateFail,
    NameIsHave,
    PlayerNameDaYu2,
    PutPlayerName,
    SpaceNoInPlayerName,
    PlayerNameFrame,
    YQMXiaoYu7,
    PutRightYQM,
    Connecting,
    ExpansionOK,
    ExpansionFail,
    OtherLogin,
    AddFriendWithoutMySelf,

    /// <summary>
    /// The explicit 120 leaves 111 to 119 unassigned. This block runs to MoreYuanbao at 133.
    /// </summary>
    MoreJingLi = 120,
    TipCard,
    TipItem,
    TipEquip,
    TipJingqi,
    ConfirmLookCard,
    ConfirmRefCard,
    TipNoTimes,
    TipNoEnoughMoney,
    LotteryCost1,
    LotteryCost2,
    LotteryCost3,
    LotteryCost4,
    MoreYuanbao,

    /// <summary>
    /// From 500, XinShouYinDaoN has the value 500 + N, so XinShouYinDao66 is 566. The trailing
    /// comments count from 1, one above N.
    /// </summary>
    XinShouYinDao0 = 500,//新手引导消息1
    XinShouYinDao1, //新手引导消息2
    XinShouYinDao2, //新手引导消息3
    XinShouYinDao3, //新手引导消息4
    XinShouYinDao4, //新手引导消息5
    XinShouYinDao5, //新手引导消息6
    XinShouYinDao6, //新手引导消息7
    XinShouYinDao7, //新手引导消息8
    XinShouYinDao8, //新手引导消息9
    XinShouYinDao9, //新手引导消息10
    XinShouYinDao10, //新手引导消息11
    XinShouYinDao11, //新手引导消息12
    XinShouYinDao12, //新手引导消息13
    XinShouYinDao13, //新手引导消息14
    XinShouYinDao14, //新手引导消息15
    XinShouYinDao15, //新手引导消息16
    XinShouYinDao16, //新手引导消息17
    XinShouYinDao17, //新手引导消息18
    XinShouYinDao18, //新手引导消息19
    XinShouYinDao19, //新手引导消息20
    XinShouYinDao20, //新手引导消息21
    XinShouYinDao21, //新手引导消息22
    XinShouYinDao22, //新手引导消息23
    XinShouYinDao23, //新手引导消息24
    XinShouYinDao24, //新手引导消息25
    XinShouYinDao25, //新手引导消息26
    XinShouYinDao26, //新手引导消息27
    XinShouYinDao27, //新手引导消息28
    XinShouYinDao28, //新手引导消息29
    XinShouYinDao29, //新手引导消息30
    XinShouYinDao30, //新手引导消息31
    XinShouYinDao31, //新手引导消息32
    XinShouYinDao32, //新手引导消息33
    XinShouYinDao33, //新手引导消息34
    XinShouYinDao34, //新手引导消息35
    XinShouYinDao35, //新手引导消息36
    XinShouYinDao36, //新手引导消息37
    XinShouYinDao37, //新手引导消息38
    XinShouYinDao38, //新手引导消息39
    XinShouYinDao39, //新手引导消息40
    XinShouYinDao40, //新手引导消息41
    XinShouYinDao41, //新手引导消息42
    XinShouYinDao42, //新手引导消息43
    XinShouYinDao43, //新手引导消息44
    XinShouYinDao44, //新手引导消息45
    XinShouYinDao45, //新手引导消息46
    XinShouYinDao46, //新手引导消息47
    XinShouYinDao47, //新手引导消息48
    XinShouYinDao48, //新手引导消息49
    XinShouYinDao49, //新手引导消息50
    XinShouYinDao50, //新手引导消息51
    XinShouYinDao51, //新手引导消息52
    XinShouYinDao52, //新手引导消息53
    XinShouYinDao53, //新手引导消息54
    XinShouYinDao54, //新手引导消息55
    XinShouYinDao55, //新手引导消息56
    XinShouYinDao56, //新手引导消息57
    XinShouYinDao57, //新手引导消息58
    XinShouYinDao58, //新手引导消息59
    XinShouYinDao59, //新手引导消息60
    XinShouYinDao60, //新手引导消息61
    XinShouYinDao61, //新手引导消息62
    XinShouYinDao62, //新手引导消息63
    XinShouYinDao63, //新手引导消息64
    XinShouYinDao64, //新手引导消息65
    XinShouYinDao65, //新手引导消息66
    XinShouYinDao66, //新手引导消息67

    /// <summary>
    /// This _count takes 567, one past XinShouYinDao66. It is not a count of members, because the
    /// numbering has gaps.
    /// </summary>
    _count,

    /// <summary>
    /// Numbering continues past _count, so these four members take 568 to 571, which is above
    /// _count.
    /// </summary>
    ConfirmGetChaKan1Card, //确认查看一张卡
    ConfirmGetBuKan1Card, //确认不看直接得一张卡
    ConfirmGetChaKanCards, //确认查看全部卡
    ConfirmGetBuKanCards, //确认不看直接得全部卡
}
