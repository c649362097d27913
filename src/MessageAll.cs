/// <summary>
/// Message codes sent on the wire; each value must match the server's numbering, so never renumber
/// or reuse a value. Groups take hundred blocks (login 1+, battle 100+, card 200+, and so on) and
/// new codes should stay inside their block.
/// </summary>
public enum MessageAll
{
    //login
    Login_C2S = 1,//登录请求
    Login_R_S2C = 2,//登录结果
    CheckPlayer_S2C = 3,//查询
    CreatePlayer_C2S = 4,//创建请求
    CreatePlayer_R_S2C = 5,//创建结果

    Login_Normal_Req = 6,			//正常登陆请求
    Login_Normal_Ack = 7,			//正常登陆回应

    Login_Quick_Req = 8,			//快速登陆请求
    Login_Quick_Ack = 9,			//快速登陆回应

    Login_Return = 10,                //断线重连请求
    Login_ACK_Return = 11,            //断线重连回应

    Login_Repeat_S2C = 12,          //顶线请求   顶号
    /// <summary>
    /// Values 13, 14 and 16 are skipped. They must stay unused unless the server assigns them.
    /// </summary>
    Login_Platform_C2S = 15,			//平台验证登陆
    Login_NewPlayer = 17,			//新账号登陆
    C2S_UpdateGold = 18,			//更新金币

    //Battle
    Battle_C2S = 100,//战斗起始请求
    Battle_R_S2C = 101,//战斗数据
    Battle_Reward_S2C = 102,//战斗回复
    Battle_ShaoDang = 103,//扫荡
    Battle_Result_ShaoDang = 104,//扫荡固定结果
    Battle_Req_Teamer = 105,////请求玩家信息
    Battle_Ack_Teamer = 106,	//服务器返回信息

    //Card 
    Card_Add_S2C = 200,//卡牌添加
    Bag_DelCard_S2C = 201,//删除卡牌
    Player_Value_Change_S2C = 202,//玩家属性变化广播
    Bag_SellCard_C2S = 203,//出售卡牌
    Bag_AddItem_S2C = 204,//道具添加
    Bag_DelItem_S2C = 205,//道具删除
    Bag_SellItem_C2S = 206,//道具出售
    Card_LvUp_C2S = 207,//卡牌升级
    Card_Update_S2C = 208,//卡牌属性更新
    Team_Hinfo_Change_C2S = 209,//阵型变更
    Bag_AddEquip_S2C = 210,//装备添加
    Bag_DelEquip_S2C = 211,//装备删除
    Bag_SellEquip_C2S = 212,//装备出售
    Card_AddEquip_C2S = 213,//卡牌装备
    Team_HInfo_Change_S2C = 214,//阵型变更
    Bag_KaPaiSetLock_C2S = 215,//切换卡牌锁定状态
    Bag_KaPaiSetLockResult_S2C = 216,//设置卡牌锁成功
    Bag_DaoJuSetLock_C2S = 217,//设置道具锁定状态
    Bag_DaoJuSetLockResult_S2C = 218,//设置道具锁定状态成功
    Bag_ZhuangBeiSetLock_C2S = 219,//切换装备锁状态
    Bag_ZhuangBeiSetLockResult_S2C = 220,//设置装备锁成功
    Bag_UseDaoJu_C2S = 221,//使用道具
    //Ronglian
    Ronglian_LianHua_C2S = 222,//炼化请求
    Ronglian_LianHua_S2C = 223,//炼化回复
    Ronglian_ShengXing_C2S = 224,//升星请求
    Ronglian_ShengXing_S2C = 225,//升星回复

    Skill_Rest_C2S = 226,///技能重置消耗道具
    Skill_RestResult_S2C = 227,///技能重置回复
    Bag_FullTips_S2C = 228,//包裹已满提示


    Card_UnsnatchEquip_C2S = 229,//取下装备
    Skill_NeedCardToLevelUp_C2S = 230,///请求用卡片升主动技能
    Skill_NeedCardToLevelUp_S2C = 231,///卡片升主动技能回复
    Skill_EatCard_C2S = 232,///吃一张卡片
    Skill_EatCard_S2C = 233,///吃一张卡片的回复

    //friend
    Friend_ShowAddFri_S2C = 400,//推荐加好友显示
    Friend_RefrushDelFri_S2C = 401,//刷新推荐好友删除
    Friend_RecAddFri_C2S = 402,//请求添加好友
    Friend_RecAddResult_S2C = 403,//添加好友 回复
    Friend_AddShowApply_S2C = 404,//被申请添加好友显示
    Friend_AddDelApply_S2C = 405,//删除申请添加申请栏好友
    Friend_AddAgreeFri_C2S = 406,//同意添加好友
    Friend_AddRefuseFri_C2S = 407,//拒绝添加好友
    Friend_RefreshRecBtn_C2S = 408,//刷新推荐按钮请求
    Friend_Recommend_S2C = 409,//推荐列表刷新
    Friend_DelRecFriend_S2C = 410,//删除推荐列表好友
    Friend_RefurshFriInfo_S2C = 411,//刷新我的好友信息
    Friend_JuanZengJingQi_C2S = 412,//好友捐赠精气
    Friend_XiNaJingQi_C2S = 413,//好友吸纳精气
    Friend_ControlDel_C2S = 414,//删除好友
    Friend_SearchId_C2S = 415,//搜索玩家
    Friend_SearchId_S2C = 416,//搜索玩家结果
    
    //mail
    Mail_OnLineReceive_S2C = 500,//在线收到邮件
    Mail_Send_C2S = 501,//发送邮件
    Mail_SendResult_S2C = 502,//发送结果  回复
    Mail_AddNewMail_S2C = 503,//加入收件箱
    Mail_DelMail_C2S = 504,//删除邮件
    Mail_DelMail_S2C = 505,//删除回复
    Mail_ReadMail_C2S = 506,//读取邮件
    Mail_ReadMailResult_S2C = 507,//读取邮件结果 回复
    Mail_WriteMail_C2S = 508,//起草邮件
    Mail_SendMailResult_S2C = 509,//发送邮件结果 回复
    Mail_GetMailItem_C2S = 510,//拾取附件
    /// <summary>
    /// Despite the C2S suffix, this code is the pickup result paired with 510; go by the value, not
    /// the suffix.
    /// </summary>
    Mail_GetMailItemResult_C2S = 511,//拾取附件结果
    Mail_SendMailFailure_C2S = 512,//发送失效
    Mail_GetMailFailure_S2C = 513,//拾取失效

    //Achievement
    Achievement_Add_S2C = 600,//成就新增
    Achievement_Delete_S2C = 601,//成就删除
    Achievement_Updata_S2C = 602,//成就属性更新
    Achievement_Reward_C2S = 603,//成就请求领取
    Achievement_Result_S2C = 604,//成就领取结果

    //FB
    FB_Update = 700,             //副本
    FB_Load = 701,          
    FB_Refresh = 702,

    //Boss
    Boss_C2S = 800,//Boss
    Boss_S2C = 801,//Boss
    /// <summary>
    /// Value 802 is skipped.
    /// </summary>
    Boss_JiangLiLiangQu_C2S = 803,//精气奖励领取
    Boss_LiJiFuHuo_C2S = 804,//立即复活
    Boss_LiJiFuHuoResult_S2C = 805,//立即复活结果
    Boss_DuiHuanJiangLi_C2S = 806,//兑换奖励
    Boss_DuiHuanJiangLiResult_S2C = 807,//兑换奖励

    //shop
    LoadShop_C2S = 900,//请求商店道具数据
    Shop_Update_S2C = 901,//刷新商店道具数据
    Shop_Buy_C2S = 902,//购买
    Shop_Buy_R_S2C =903, //购买结果


    //chat
    Chat_Send = 1000, //发送聊天
    Chat_Recive = 1001,//接受聊天
    Chat_Begin = 1002,//开始聊天转发
    Chat_End = 1003,//结束聊天

    //Rob
    Rob_Send = 1100, //队伍信息根据ID号
    Rob_R_Send = 1101, //队伍信息 所要返回的数据
    Rob_Begin = 1102, //抢夺的开始
    Rob_R_Begin = 1103,//抢夺的开始 回复
    Rob_Result = 1104,//抢夺结果
    Rob_Fail = 1105,//抢夺失败
    Exit_Avoid = 1106, //中途退出

    //Dream
    Dream_Enter_C2S = 1200,//进入美梦游戏
    Dream_Data_S2C = 1201,//美梦数据信息
    Dream_SignItem_C2S = 1202,//请求刷新美梦道具
    Dream_SignItemResult_S2C = 1203,//刷新美梦道具结果
    Dream_SignDay_C2S = 1204,//请求设置当前星期
    Dream_SignDayResult_S2C = 1205,//设置当前星期结果
    Dream_SelectPrize_C2S = 1206,//请求选择的奖品编号
    Dream_SelectPrizeResult_S2C = 1207,//请求选择奖品结果

    //pumpCard
    LoadPumpCard_C2S = 1300,//请求抽卡界面信息
    LoadPumpCard_S2C = 1301,//返回抽卡界面信息
    PumpCard_C2S = 1302,//请求抽卡
    PumpCard_S2C = 1303,//返回抽卡结果
    EnterLottery_C2S = 1304,//进入抽卡
    EnterLottery_S2c = 1305,//返回抽卡界面

    //School
    LoadSchoolApply_C2S = 1400,//游戏开始向服务器请求门派信息
    AllSchoolInfo_S2C = 1401,//服务器返回门派信息

    CreatSchool_C2S = 1402,//玩家请求创建门派
    CreatSchool_R_S2C = 1403,//玩家请求创建门派所得结果

    SearchSchool_C2S = 1404,//玩家搜索门派
    SearchSchool_R_S2C = 1405,//玩家搜索门派所得结果

    ApplyToAddSchool_C2S = 1406,//玩家请求加入门派
    ApplyToAddSchool_R_S2C = 1407,//玩家请求加入门派所得结果

    LoadSchoolMain_C2S = 1408,//加载门派主界面数据
    LoadSchoolMain_R_S2C = 1409,//返回加载门派主界面数据

    ExitSchool_C2S = 1410,//退出门派请求

    LoadSchoolMgr_C2S = 1411,//加载门派管理界面数据
    LoadSchoolMgr_R_S2C = 1412,//返回门派管理界面数据
    KickOutSchool_C2S = 1413,//踢出门派请求
    ChangeBoss_C2S = 1414,//转让掌门请求
    SetJob_C2S = 1415,//设置他人职位请求
    LoadMembersActive_C2S = 1416,//切换查看门派成员活跃度请求
    LoadMembersActive_R_S2C = 1417,//切换查看门派成员活跃度请求
    LoadApplyMemebers_C2S = 1418,//切换查看申请成员请求
    /// <summary>
    /// The suffix says C2S, but this code is the result for 1418.
    /// </summary>
    LoadApplyMemebers_R_C2S = 1419,//切换查看申请成员结果
    AgreeApply_C2S = 1420,//同意玩家加入门派申请请求
    RefuseApply_C2S = 1421,//拒绝玩家加入门派申请请求

    LoadFightInfo_C2S = 1422,//请求门派战况信息
    LoadFightInfo_R_S2C = 1423,//返回门派战况信息

    //jianglishezhi
    GetReward_C2S = 1500,//领取精气
    GetReward_R_S2C = 1501,//领取精气
    CanGetReward = 1502,//设置领取状态


    /// <summary>
    /// Account and password checks take the 1600 block on their own.
    /// </summary>
    Check_AccountPassword_C2S = 1600,//验证账号密码
    Check_AccountPassword_S2C = 1601,//验证账号密码

}
