/*
 * Holds UI state shared across pages: selected card server IDs, page origins, bag filters, mail
 * data and paging counters. Other components read and write it through public fields and a few
 * accessors. Awake finds the DontDestory object for CommonData and LoadData and seeds most IDs
 * with -1 and most flags with false. ResetNum clears the LvUpHinfo, Ronglian, LianHua and
 * ShengXing selections but keeps bag filters and mail. Update turns two queued signals into
 * message boxes: a repeated-login notice and one notice per pending achievement ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComChainingDate : MonoBehaviour {
	
	CommonData comDateBox;
	private LoadData loadData;
	
	public bool PlayerAttributeChange;     //玩家属性变化
	
	public bool HinfoTeamChange;           //英雄阵容是否变化,显示选中武将，和阵容改变时要。
	/// <summary>
	/// -1 means no card is selected. ResetNum restores -1, and SetSelectHinfoServerID and
	/// GetSelectHinfoServerID write and read this same field.
	/// </summary>
	public int LvUpHinfoServerID = -1;     //哪个卡片被选中升级
	
	public bool IsClickHinfoLvUp;          //是否已经点击升级符
	public bool IsClickHinfoLvUpItem1;
	public bool IsClickHinfoLvUpItem2;
	public bool IsClickHinfoLvUpItem3;
	
	public int LvUpHinfoItem1ServerID = -1;   //被吃在卡牌
	public int LvUpHinfoItem2ServerID = -1;
	public int LvUpHinfoItem3ServerID = -1;
	
	public int WhereToLianHua = 0;         //从哪个页面进入练化
	/// <summary>
	/// Six slots, each -1 when empty. Awake and ResetNum refill every slot with -1.
	/// </summary>
	public int[] RonglianSID = new int[6]; //练化要吃得卡牌  
	public int RonglianUIClickIndex = -1;  //练化要吃卡牌的点击的那个位置
	public int RongLianGenSID = -1;        //按了练化按钮的卡牌ID
	public bool LianHuaMessageChange;      //战斗礼包产生后，要跳到战斗礼包页面要重置的变量
	
	//图鉴相关
	public System.Collections.Generic.List<int> AchievementChangeId = new System.Collections.Generic.List<int>();
	
	//升星相关
	public int[] ShengXingItemSID = new int[6];//升星要吃的英雄ID
	public int ShengXingCardServerID = -1;     //被作为升星的英雄ID
	public int ShengxingResult =-1;            //结果
	
	/// <summary>
	/// Starts at 4 and ResetNum restores 4. CheckPackage.ResetPage sets it to 2 before closing to
	/// Ronglian.
	/// </summary>
	public int WhereToShengXing = 4;           //从哪个页面进入升星
	
	private bool gIsChangeAttributePlayer;
	private bool gIsEquipItem;
	private int gIsSignItemResult;
	
	public bool GIsChangeAttributePlayer {     //主角玩家属性全局变量
		get{return gIsChangeAttributePlayer;} set{gIsChangeAttributePlayer = value;}
	}
	
	public bool GIsEquipItem {                 //卡牌装备变化，全局变量
		get{return gIsEquipItem;} set{gIsEquipItem = value;}
	}
	
	public int GIsSignItemResult {             //签到道具结果，全局变量
		get{return gIsSignItemResult;} set{gIsSignItemResult = value;}
	}
	
	//------------------
	//登陆过期
	GameObject gameobj;
	/// <summary>
	/// gameobj is kept because the repeated-login box later receives it along with the name
	/// LoadToLogin. The loops below depend on the array field initializers, which have already run
	/// by the time Awake is called.
	/// </summary>
	void Awake()
	{
		gameobj = GameObject.Find ("DontDestory");
		comDateBox = gameobj.GetComponent<CommonData>();
		loadData = gameobj.GetComponent<LoadData>();
		gCurrBagState = 0;
		gCurHdeployState = 0;
		gCurrBagReturnState = 0;
		nCrBCardSeverId = -1;
		gCurrBagClickCardSeverId = -1;
		gCurrBagClickCardId = -1;
		gCurrBagClickZhuangBeiId = -1;
		gCurrBagClickDaoJuId = -1;
		gSkillRestSuccessed = false;
		gSkillRestCardSeverId = -1;
		gSkillSelectSkillIndex = -1;
		gMailReplyId = -1;
		gMailState = 0;
		gMailReplyName = null;
		
		gBagEquipType = -1;
		gBagPropsType2 = -1;
		
		gBagPropsType = -1;
		gFilterCardLv = -1;
		gFilterEquipLv = -1;
		gFilterPropsLv = -1;
		
		gIsGetNewMail = false;
		gIsChangeAttributePlayer = false;
		gIsSignItemResult = -1;
		gSentMailResult = -1;
		gBagFullTips = -1;
		gIsLookProperty = -1;
		gHdeployReturnState = -1;
		IsVipChongZhiClic = false;
		IsRepeatLogin = false;
		gCardUnsnatchEquipSeverId = -1;
		gCurEatSkillOfCardServerId = -1;
		
		for(int i=0;i<RonglianSID.Length;i++)
		{
			RonglianSID[i] = -1;
		}
		
		for(int g = 0;g<ShengXingItemSID.Length;g++)
		{
			ShengXingItemSID[g] =-1;  
		}
		for(int index = 0; index < ZhuYeMianHinfoClick.Length;index ++)
		{
			ZhuYeMianHinfoClick[index] = false;
		}
	}
	
	void Start () {
	}

	/// <summary>
	/// IsRepeatLogin is cleared before the box is shown, so one SetRepeatLogin(true) gives exactly
	/// one box.
	/// </summary>
	void Update () {
		if(IsRepeatLogin)
		{
			IsRepeatLogin = false;
			comDateBox.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.OtherLogin].Content, gameobj, "LoadToLogin");
		}
		// Achievement notices are held back while Battle, Fight or battlebefore is the loaded
		// scene, and the queue keeps its entries until another scene is loaded.
		if(AchievementChangeId.Count>0 && Application.loadedLevelName!="Battle" && Application.loadedLevelName!="Fight" && Application.loadedLevelName!="battlebefore")
		{
			// Each handled ID is removed inside the loop, so the next entry shifts into index i
			// and is skipped this frame; it is shown on a later frame. An ID whose GetAchievement
			// lookup fails is still removed, without a box.
			for(int i = 0; i < AchievementChangeId.Count; i++)
			{
				string Achievement_Talk = "恭喜完成\"";
				int tmpId = AchievementChangeId[i];
				
				if(tmpId>=0)
				{
					AchievementData tmpAchievement = new AchievementData();
					if(loadData.GetAchievement(tmpId, out tmpAchievement))
					{
						Achievement_Talk += tmpAchievement.strTaskName + "\"成就";
						
						comDateBox.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Achievement, Achievement_Talk, null, null);
					}		
					RemoveAchievementChangeId(tmpId);
				}
			}
		}
	}
	
	public void SetRepeatLogin(bool bResult)
	{
		IsRepeatLogin = bResult;
	}
	
	/// <summary>
	/// Ignores an ID that is already queued, so one achievement has at most one pending notice.
	/// </summary>
	public void AddAchievementChangeId(int tmpServerID)
	{
		if(!AchievementChangeId.Contains(tmpServerID))
		{
			Debug.Log("add error");
			AchievementChangeId.Add(tmpServerID);
		}
	}
	
	public void RemoveAchievementChangeId(int tmpServerID)
	{
		if(AchievementChangeId.Contains(tmpServerID))
		{
			AchievementChangeId.Remove(tmpServerID);
		}
	}
	
	//选择英雄升级
	public void SetSelectHinfoServerID(int tmpServerID)
	{
		LvUpHinfoServerID = tmpServerID;
	}
	
	public int GetSelectHinfoServerID()
	{
		return LvUpHinfoServerID;
	}
	
	/// <summary>
	/// Also clears ZhuYeMianHinfoClick, gCardUnsnatchEquipSeverId, gCurEatSkillOfCardServerId and
	/// IsVipChongZhiClic. Bag states, filters, mail fields, achievement IDs and paging counters
	/// keep their values.
	/// </summary>
	public void ResetNum()
	{
		HinfoTeamChange = false;
		PlayerAttributeChange = false;
		
		LvUpHinfoServerID = -1;
		
		IsClickHinfoLvUp = false;
		
		IsClickHinfoLvUpItem1 = false;
		IsClickHinfoLvUpItem2 = false;
		IsClickHinfoLvUpItem3  = false;
		
		LvUpHinfoItem1ServerID = -1; 
		LvUpHinfoItem2ServerID = -1;
		LvUpHinfoItem3ServerID = -1;
		
		RonglianUIClickIndex = -1;
		RongLianGenSID = -1;
		
		WhereToLianHua = 0;
		LianHuaMessageChange = false;
		
		ShengXingCardServerID = -1;
		ShengxingResult = -1;
		
		WhereToShengXing = 4;
		gCardUnsnatchEquipSeverId = -1;
		gCurEatSkillOfCardServerId = -1;
		IsVipChongZhiClic = false;
		
		for(int i=0;i<RonglianSID.Length;i++)
		{
			RonglianSID[i] = -1;
		}
		
		for(int g = 0;g<ShengXingItemSID.Length;g++)
		{
			ShengXingItemSID[g] =-1;
		}
		
		for(int r = 0;r<ZhuYeMianHinfoClick.Length;r++)
		{
			ZhuYeMianHinfoClick[r] = false;
		}
	}
	
	static int MN_PAGECOUNT = 20;//每页20个格子
	public int m_nCurPageCount;//当前页
	public int m_nCurPage;//点击到第几页
	
	//验证范围
	public bool CheckRange()
	{
		// Counts one more entry and reports whether it falls on the current page. With 20 per
		// page, page 2 accepts counts 21 to 40, so a count of 25 returns true. Nothing here resets
		// m_nCurPageCount, so it keeps rising across calls until a caller sets it again.
		m_nCurPageCount++;
		if(m_nCurPageCount > (m_nCurPage - 1) * MN_PAGECOUNT && m_nCurPageCount <= m_nCurPage * MN_PAGECOUNT)
		{
			Debug.Log("页：" + m_nCurPage + " 位置：" + m_nCurPageCount);
			return true;
		}	
		return false;
	}
	
	//判断滑动
	public void CheckPage(GameObject _left, GameObject _right)
	{
		//左
		if(m_nCurPage == 1)
		{
			// The left arrow is hidden only on page 1. The right arrow shows once the count has
			// reached the end of the current page, for example a count of 20 or more on page 1.
			_left.gameObject.SetActive(false);
		}
		else
		{
			_left.gameObject.SetActive(true);
		}
		//右
		if(m_nCurPageCount >= m_nCurPage * MN_PAGECOUNT)
		{
			_right.gameObject.SetActive(true);
		}
		else
		{
			_right.gameObject.SetActive(false);
		}
	}
	
	public long gMailReplyId;	//邮件回复Id
	public string gMailReplyName;//邮件回复名字
	public int gMailState;	//邮件状态
	
	//背包界面
	public int gCurrBagState;            //属性武器道具切换状态
	public int gCurHdeployState;         //阵营武器道具切换状态
	
	/// <summary>
	/// CheckPackage.ResetPage reads this with cases 1 to 6, and any other value sends it to zhuye.
	/// </summary>
	public int gCurrBagReturnState;      //背包界面之所以来的。1从主页，2从英雄详细，3从练化，4从升星。
	
	public int gCurrBagClickCardSeverId;  //在背包里点击到的卡牌
	public int gCurrBagClickCardId;
	
	public int gCurrBagClickZhuangBeiId;  //装备
	public int gCurrBagClickDaoJuId;      //道具点击
	
	public int gHdeployReturnState;       //阵容界面的回调
	
	public bool gSkillRestSuccessed;      //技能重置是否成功，用于重置单个卡牌技能返回
	public int gSkillRestCardSeverId;
	public int gSkillSelectSkillIndex;    //技能被选择进行替换
	
	//过滤条件
	public int gBagPropsType;             //道具背包类型
	public int gBagPropsType2;

	public int gBagCardPro;               //英雄属性
	public int gBagEquipType;             //装备背包类型
	
	public int gFilterCardLv;             //英雄背包过滤等级
	public int gFilterPropsLv;            //道具背包过滤等级
	public int gFilterEquipLv;            //装备背包过滤等级
	
	public bool gIsGetNewMail;            //是否有新邮件
	
	public int gSentMailResult;           //是否发送邮件成功
	
	public int gBagFullTips;              //背包空间已经使用完
	
	public int  gIsLookProperty;          //属性查看
	
	public bool  IsVipChongZhiClic ;      //英雄详细  从VIP充值界面 进来的。用于返回
	
	private bool IsRepeatLogin;            //重复登陆
	
	//卡牌升星
	public int nCrBCardSeverId;     //卡牌升星时选中的卡牌id
	
	//UI用到的DATA数据
	public bool m_bUpdatePlayerBagCount; //背包是不是满了
	public bool m_bDelItem;

	//卡牌强退要卸掉卡牌的装备
	public int gCardUnsnatchEquipSeverId;//要卸下的装备的服务器ID
	
	//卡牌详细界面
	public System.Collections.Generic.List<int> m_nArrSelectEatCardUID = new System.Collections.Generic.List<int>();//选择吃掉的卡牌ID
	
	//卡牌技能界面
	public int gCurEatSkillOfCardServerId;
	public int gCurClickSkillIndexOfCard;//当前选择技能编号,战斗时选的策略技能
	public int gSelectedLevelUpSkillID;//选择要升级的技能的ID
	
	//剧情引导数据
	public int gChuMoUpDate = -1;
	
	public CardValue HeroCardSelected; //设置主页选择的英雄

	public Boolean IsSelectHeroScene;//是否从主页选择的英雄

	
	public bool[] ZhuYeMianHinfoClick = new bool[5];
}
