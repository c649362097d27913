/*
 * Holds the signed-in player's client-side state on one MonoBehaviour, and defines the plain data
 * classes for table rows and server records that this state and the rest of the game pass around.
 * Awake caches the LoadData and ComChainingDate components from the same GameObject and publishes
 * this component through the static instance field. Lookups that read game tables therefore work
 * only after Awake has run. The Get...BySeverID, Get...ByID and Get...ByName methods scan the
 * owned lists linearly and hand back the first match through a ref parameter. The ...ByAttr
 * methods compute attack from level, star, profession and rarity, then derive life and both
 * defenses from that attack. ResetValue empties most owned collections but leaves scalar stats in
 * place.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LocatValue : MonoBehaviour
{
    /// <summary>
    /// Both references are filled in Awake from sibling components, and GetComponent returns null
    /// when the GameObject lacks one. GetCardLeaderBySeverID and GetLvExpByAttr read the card,
    /// leadership and experience tables through myData.
    /// </summary>
    LoadData myData;
    ComChainingDate ComData;

    public long PId;										//玩家Pid
    public short level;                                        //等级		
	public int gold;									//游戏币		
	public int jewel;									//钻石		
	public int fullExp ; 								// 经验上限		
	public int nowExp ;							       	// 经验
    public string myName;						        //昵称
    public int nowStrength;						        //体力
    public int fullStrength;					        //体力上限
    public int cardBagMax;						        //卡牌上限
    public int ItemBagMax;						        //道具上限
    public int equipBagMax;					                //装备上限
    public int lead;                                        //统御
    public int nowlead;                                     //统御值
    public int Power;                                       //总战力

    public int gFriendMax;                                 //好友上限
    public int gVipLv;                                      //vip等级
    public int gJQEnrowNum;                                 //可以参与劫启的人数
    public int gJQEnrolNum;                                 //已经参与劫启的人数
    public int gAvoidFight;                            //cookie拒绝搜索的时间（下次能够被查找到的日期）
    public int gCanGetGift;                            //cookie是否可以领取当天礼物
    public int gAvoidTime;                            //cookie是否拒绝陌生人搜索状态（true拒绝 false允许）

    public int EndTime;                                  //聊天缓存结束时间
    public int gReceiveTime;                             //领取好友礼物最近日期

    public string strNotice;						     //公告
    public int PlyHead;                                     //头像

    /// <summary>
    /// Starts as an empty string rather than null, so comparisons and length checks on it work
    /// before any search has been made.
    /// </summary>
    public string strSearchName = string.Empty;          //当前搜索的名字
    public List<int> m_liID = new List<int>();
    public List<int> m_liTHLeftTimes = new List<int>();
    public List<int> m_liTSLeftTimes = new List<int>(); 

    /// <summary>
    /// Both objects are created together with the component, and ResetValue neither replaces nor
    /// clears them, so their values survive a reset.
    /// </summary>
    public DreamValue gDreamValue = new DreamValue();
    public BoosValue BossLocalValue = new BoosValue();

    public SchoolMainData school_data = new SchoolMainData();
    /// <summary>
    /// Fixed five-slot array; ResetValue does not touch it.
    /// </summary>
    public int[] zhengxings = new int[5];

    /// <summary>
    /// Searched by GetCardBySeverID, GetCardValueByID and GetCardLeaderBySeverID. Entries keep
    /// insertion order, and each lookup returns the earliest card that matches.
    /// </summary>
    public List<CardValue> myCards = new List<CardValue>();				//拥有的卡牌
    public List<CardData> card_data = new List<CardData>();

    public List<FriendsValue> myFriends = new List<FriendsValue>();		//拥有的好友
    public List<ApplyFriendsInf> myApplyFriends = new List<ApplyFriendsInf>();	//拥有的申请好友
    public List<RecommendFriendsValue> myRecommendFriends = new List<RecommendFriendsValue>();//拥有的推荐好友

    public List<MailValue> myMailValue = new List<MailValue>();		    //拥有的邮件
    public List<MailContentValue> myMailContent = new List<MailContentValue>(); //拥有的邮件

    /// <summary>
    /// Searched by server index in GetZhuangBeiBySeverID and by table id in GetZhuangBeiByID.
    /// </summary>
    public List<equip> myEquips= new List<equip>();				//拥有的装备
	public List<item> myItems = new List<item>();				//拥有的道具
    /// <summary>
    /// ResetValue leaves ItemsIDs and ItemsList alone while it clears myItems, so these two keep
    /// their old entries across a reset.
    /// </summary>
    public List<int> ItemsIDs = new List<int>();			
    public Dictionary<int, item> ItemsList = new Dictionary<int, item>();			

    /// <summary>
    /// An int-keyed dictionary: Add throws on a key already present, while the indexer overwrites
    /// the existing value.
    /// </summary>
    public Dictionary<int, AchievementValue> myAchievement = new Dictionary<int, AchievementValue>();			//拥有的成就

    /// <summary>
    /// The non-generic SortedList keeps its keys ordered with their comparer, so all keys must be
    /// of one mutually comparable type. ResetValue does not clear it.
    /// </summary>
    public SortedList FBList = new SortedList();	//关卡

    /// <summary>
    /// GetGoodsValueByName scans this list by GoodsName.
    /// </summary>
    public List<ShopData> shop_data = new List<ShopData>();		//商城数据列表
    public Dictionary<int, int> Goods_data = new Dictionary<int, int>();		//商城数据字典
    public List<int> GoodsIDs = new List<int>();		//商城数据ID 替代courter传输
    //劫启数据
    public List<RobberyData> RobDataList = new List<RobberyData>();		//拥有的劫启数据
    /// <summary>
    /// Keyed by long. ResetValue clears it together with RobDataList, so both are empty after a
    /// reset.
    /// </summary>
    public Dictionary<long, RobberyData> RobList = new Dictionary<long, RobberyData>();			//拥有的劫启数据    
    public List<int> EnemyData = new List<int>();			//敌人的卡牌信息
    public List<int> PumpCardDate = new List<int>();			//可以掠夺的抽卡库
    //门派数据    
    public List<AllSchoolData> all_schooldata = new List<AllSchoolData>();    
    public List<SchoolMemberData> school_member = new List<SchoolMemberData>();
    //进阶部分
    public List<int> skill_list = new List<int>();
    /// <summary>
    /// Neither skill_list nor this dictionary is cleared by ResetValue.
    /// </summary>
    public Dictionary<int, int[]> SkillAwakeUpList = new Dictionary<int, int[]>();

    /// <summary>
    /// Unity calls Awake once when the component loads, so LocatValue.instance stays null until
    /// then. If several LocatValue components exist, instance points to whichever woke last.
    /// </summary>
    private void Awake()
    {
        myData = gameObject.GetComponent<LoadData>();
        ComData = gameObject.GetComponent<ComChainingDate>();

        instance = this;
    }

    /// <summary>
    /// Only the listed collections are emptied. Scalars such as PId, level, gold and jewel, plus
    /// m_liID, ItemsIDs, ItemsList, FBList, skill_list, SkillAwakeUpList, gDreamValue,
    /// BossLocalValue and school_data, keep their values after this call.
    /// </summary>
    public void ResetValue()
    {
        myCards.Clear();
        card_data.Clear();
        myFriends.Clear();
        myApplyFriends.Clear();
        myRecommendFriends.Clear();
        myMailValue.Clear();
        myMailContent.Clear();
        myEquips.Clear();
        myItems.Clear();
        myAchievement.Clear();
        shop_data.Clear();
        Goods_data.Clear();
        GoodsIDs.Clear();
        RobDataList.Clear();
        RobList.Clear();
        EnemyData.Clear();
        PumpCardDate.Clear();
        all_schooldata.Clear();
        school_member.Clear();
    }

    //获得卡牌职业系数
    public float GetProfession( int _lv, CardJobCoefData _cardJobCoefData, int _xishu)
    {
        // Chooses the level band. Levels 1–30 give 0, 31–60 give 1 and 61–100 give 2; a level of 0
        // or less, or above 100, matches no branch and keeps 0. Example: _lv 45 reads
        // m_lJobCoefData[1], so the list needs an entry at whichever index is chosen.
        int index = 0;
        //初级段位,中级段位，高级段位
        if (_lv > 0 && _lv <= 30)
        {
            index = 0;
        }
        else if (_lv > 30 && _lv <= 60)
        {
            index = 1;
        }
        else if (_lv > 60 && _lv <= 100)
        {
            index = 2;
        }
        // _xishu picks which coefficient of the band row to return. Any value outside 0–4 returns
        // 0 without reading the list.
        switch (_xishu)
        {                 
            case 0:               //hp体力系数
                return _cardJobCoefData.m_lJobCoefData[index].m_fHpxihu;
            case 1:               //md魔防系数
                return _cardJobCoefData.m_lJobCoefData[index].m_fMdxishu;
            case 2:               //pd物防系数
                return _cardJobCoefData.m_lJobCoefData[index].m_fPdxishu;
            case 3:               //max 魔攻系数
                return _cardJobCoefData.m_lJobCoefData[index].m_fMaxxishu;
            case 4:               //pa物攻系数
                return _cardJobCoefData.m_lJobCoefData[index].m_fPaxishu;
            default:
                return 0;
        }        
    }

    /// <summary>
    /// 根据服务器ID获得统率值
    /// </summary>
    /// <param name="nSeverID">卡牌的服务器ID</param>
    /// <param name="nLevel">卡牌等级</param>
    /// <returns>int 统率值</returns>
   public int GetCardLeaderBySeverID(int nSeverID, int nLevel = -1)
    {
        // This new CardValue only serves as the ref target. The method returns -1 when no owned
        // card has the given server index.
        CardValue carddata = new CardValue();
        if (!GetCardBySeverID(nSeverID, ref carddata))
        {
            return -1;
        }

        // The table row is looked up by the card's table id, widened from short to int.
        CardData cardshipdata = new CardData();
        if( myData != null)
            myData.GetCard((int)carddata.id, out cardshipdata);

        CrdLeaderShipData crdleadershipdata = new CrdLeaderShipData();
        // With the default nLevel of -1, an existing card yields 0. A leadership value comes back
        // only when a level is passed.
        int nLeader = 0;
        if (nLevel != -1)
        {
            myData.GetCrdLeaderShipData(nLevel, out crdleadershipdata);              
            // The leadership row for nLevel holds five values, and the card's star picks one: star
            // 1 reads element 0, and star 5 reads element 4.
            nLeader = crdleadershipdata.CrdLeaderShip[cardshipdata.nStar - 1];
        }
        return nLeader;
    }

	//根据服务ID查看指定卡牌 更新时候用
	public bool GetCardBySeverID (int nID,ref CardValue Data) {
		// Linear scan comparing the server index. When nothing matches, Data is left as the caller
		// passed it and false is returned. CardValue is a class, so Data then refers to the same
		// object held in myCards, and edits made through it change the owned card.
		int count = myCards.Count;
		for (int k = 0; k < count; k++) {
			if (nID == myCards[k].index) {
				Data = myCards[k];
				return true;
			}
		}
		return false;
	}

	//获得指定卡牌
	public bool GetCardValueByID (int nID,ref CardValue Data) {
		// Compares the table id. If several owned cards share one id, the earliest one in myCards
		// is returned.
		int count = myCards.Count;
		for (int k = 0; k < count; k++) {
			if (nID == myCards[k].id) {
				Data = myCards[k];
				return true;
			}
		}
		return false;
	}

	//获得指定装备
	public bool GetZhuangBeiBySeverID(int nID,ref equip Data) {
		// Same scan over myEquips by server index. The returned equip is the list's own object,
		// not a copy.
		int count = myEquips.Count;
		for (int k = 0; k < count; k++) {
			if (nID == myEquips[k].index) {
				Data = myEquips[k];
				return true;
			}
		}
		return false;
	}

	//获得指定装备
	public bool GetZhuangBeiByID(int nID,ref equip Data) {
		// Matches the table id, so with duplicate ids the first equip in list order wins.
		int count = myEquips.Count;
		for (int k = 0; k < count; k++) {
			if (nID == myEquips[k].id) {
				Data = myEquips[k];
				return true;
			}
		}
		return false;
	}

	//根据服务器ID获得指定道具
	public bool GetDaoJuBySeverID(int nID,ref item Data) {
		// Scans myItems by server index; Data stays unchanged on a false result.
		int count = myItems.Count;
		for (int k = 0; k < count; k++) {
			if (nID == myItems[k].index) {
				Data = myItems[k];
				return true;
			}
		}
		return false;
	}

	//获得指定道具
	public bool GetDaoJuByID(int nID,ref item Data) {
		// Matches the table id. An item's count lives in its num field, so one match may stand for
		// several units.
		int count = myItems.Count;
		for (int k = 0; k < count; k++) {
			if (nID == myItems[k].id) {
				Data = myItems[k];
				return true;
			}
		}
		return false;
	}

	//获得指定好友
	public bool GetFriendsValueById(long id,ref FriendsValue friendsValue) {
		// Compares the long pid against each friend and returns the first hit.
		int count = myFriends.Count;
		for (int k = 0; k < count; k++) {
			if (id == myFriends[k].pid) {
				friendsValue = myFriends[k];
				return true;
			}
		}
		return false;
	}

	//获得指定好友
	public bool GetFriendsValueByName(string name,ref FriendsValue friendsValue) {
		// Uses string ==, which is ordinal and case-sensitive, and treats two nulls as equal.
		int count = myFriends.Count;
		for (int k = 0; k < count; k++) {
			if (name == myFriends[k].friendName) {
				friendsValue = myFriends[k];
				return true;
			}
		}
		return false;
	}

	//获得指定推荐好友
	public bool GetRecommendFriendsValueById(long id,ref RecommendFriendsValue recValue) {
		// Same pid scan, over the recommended-friend list.
		int count = myRecommendFriends.Count;
		for (int k = 0; k < count; k++) {
			if (id == myRecommendFriends[k].pid) {
				recValue = myRecommendFriends[k];
				return true;
			}
		}
		return false;
	}

	//获得指定推荐好友
	public bool GetRecommendFriendsValueByName(string name,ref RecommendFriendsValue recValue) {
		// Name match with ordinal, case-sensitive comparison.
		int count = myRecommendFriends.Count;
		for (int k = 0; k < count; k++) {
			if (name == myRecommendFriends[k].friendName) {
				recValue = myRecommendFriends[k];
				return true;
			}
		}
		return false;
	}
	
	//获得指定申请的好友
	public bool GetApplyFriendsValueById(long id,ref ApplyFriendsInf recValue) {
		// Searches pending friend applications by pid.
		int count = myApplyFriends.Count;
		for (int k = 0; k < count; k++) {
			if (id == myApplyFriends[k].pid) {
				recValue = myApplyFriends[k];
				return true;
			}
		}
		return false;
	}

	//获得指定申请的好友
	public bool GetApplyFriendsValueByName(string name,ref ApplyFriendsInf recValue) {
		// Searches pending applications by exact name.
		int count = myApplyFriends.Count;
		for (int k = 0; k < count; k++) {
			if (name == myApplyFriends[k].friendName) {
				recValue = myApplyFriends[k];
				return true;
			}
		}
		return false;
	}

    public bool GetGoodsValueByName(string name,ref ShopData recValue)
    {
        // Scans shop_data by exact GoodsName and returns the first matching ShopData object.
        int count = shop_data.Count;
        for (int i = 0; i < count; i++)
        {
            if (name == shop_data[i].GoodsName)
            {
                recValue = shop_data[i];
                return true;
            }
        }
        return false;
    }

	//重新根据资质计算攻击
	public int GetATKByAttr(int nlv , int nstar , int nPro , int nRare ){

		float value = 0;
        float pro = 0;

        // Profession factor: 1 gives 0.7, 2 gives 1 and 3 gives 1.2. Any other value leaves 0,
        // which makes the whole result 0.
        if (nPro == 1)
        {
            pro = 0.7F;
        }
        else if (nPro == 2)
        {
            pro = 1F;
        }
        else if (nPro == 3)
        {
            pro = 1.2F;
        }

        // The rarity factor defaults to 0 here, so an unknown rarity gives 0 attack. Life and both
        // defenses are built on this attack, so they become 0 as well.
        float rare = 0;
        if (nRare == 1)
        {
            rare = 1;
        }
        else if (nRare == 2)
        {
            rare = 1.2F;
        }
        else if (nRare == 3)
        {
            rare = 1.5F;
        }

		// Star 1–5 picks the base multiplier and the high-level formula. Any other star leaves
		// value at 0.
		switch (nstar) {
		       
		   case 1 :
			// Below level 25, level starts at 1.15 and the loop multiplies by 1.15 another nlv-1
			// times, giving 1.15^nlv. Example nlv 1, pro 2, rare 1: 30 × 1.15 = 34.5, returned as
			// 34.
			if (nlv > 0 && nlv < 25) {
				float level = 1.15F;
				for (int i = 1;i < nlv;++i) {
					level *= 1.15F;
				}
				value = 30.0F * level * pro * rare;
			} else if (nlv >= 25) {
				// From level 25 a quadratic replaces the exponential curve, computed in int before
				// the float factors are applied. Example nlv 25: 25 × 25 × 2 − 280 = 970. A level
				// of 0 or less matches neither branch and gives 0.
				value = (nlv * nlv * 2 - 280) * pro * rare;
			}
			break;
		    case 2 :
			if (nlv > 0 && nlv < 25) {
				float level = 1.15F;
				for (int i = 1;i < nlv;++i){
					level *= 1.15F;
				}
				value = 35.0F * level * pro *rare;
			}else if (nlv >= 25) {
				// Example nlv 25: 625 × 2.5 − 430 = 1132.5 before the profession and rarity
				// factors.
				value = (nlv * nlv * 2.5F - 430) * pro * rare;
			}
			break;
		    case 3 :
			if (nlv > 0 && nlv < 25) {
				float level = 1.15F;
				for (int i = 1; i < nlv; ++i){
					level *= 1.15F;
				}
				value = 40.0F * level * pro *rare;
			} else if (nlv >= 25) {
				// Example nlv 25: 625 × 3 − 580 = 1295 before the profession and rarity factors.
				value = (nlv * nlv * 3 - 580) * pro *rare;
			}
			break;
		    case 4 :
			if (nlv > 0 && nlv < 25) {
				float level = 1.15F;
				for (int i = 1; i < nlv; ++i) {
					level *= 1.15F;
				}
				value = 50.0F * level * pro *rare;
			}else if (nlv >= 25){
				// Example nlv 25: 625 × 3.5 − 580 = 1607.5 before the profession and rarity
				// factors.
				value = (nlv * nlv * 3.5F - 580) * pro *rare;
			}
			break;
		    case 5 :
			if (nlv > 0 && nlv < 25) {
				float level = 1.15F;
				for (int i = 1; i < nlv; ++i) {
					level *= 1.15F;
				}
				value = 60.0F * level * pro *rare;
			}else if (nlv >= 25){
				// Example nlv 25: 625 × 4 − 580 = 1920 before the profession and rarity factors.
				value = (nlv * nlv * 4 - 580) * pro * rare;
			}
			break; 
		}

		// The int cast truncates toward zero, dropping any fraction.
		return (int)value;
	}

	//重新根据资质计算血量
	public int GetLifeByAttr(int nlv , int nstar , int nPro , int nRare ){
		
		float value = 0;
		float pro = 0;
        // Life uses its own profession factors: 1 gives 1.3, 2 gives 1.0 and 3 gives 0.8; anything
        // else gives 0.
        if (nPro == 1)
        {
            pro = 1.3F;
        }
        else if (nPro == 2)
        {
            pro = 1.0F;
        }
        else if (nPro == 3)
        {
            pro = 0.8F;
        }

        // Starts at 1.0 here, but an unknown rarity has already zeroed the attack this is
        // multiplied by.
        float rare = 1.0F;
        if (nRare == 1)
        {
            rare = 1.0F;
        }
        else if (nRare == 2)
        {
            rare = 1.2F;
        }
        else if (nRare == 3)
        {
            rare = 1.5F;
        }

		// The attack already contains the profession and rarity factors, so they enter this
		// product a second time. Example star 1, lv 1, pro 2, rare 1: attack 34 × 4 × 1.0 × 1.0 =
		// 136.
		int nAtk = GetATKByAttr ( nlv , nstar , nPro , nRare );
		value = nAtk * 4 * pro * rare;
		
		return (int)value;
	}

	//重新根据资质计算物防
	public int GetPDefenseByAttr(int nlv , int nstar , int nPro , int nRare ){
		
		float value = 0;

		// Physical-defense profession factors: 1 gives 1.1, and 2 and 3 both give 1.0; any other
		// value gives 0.
		float pro = 0;
        if (nPro == 1)
        {
            pro = 1.1F;
        }
        else if (nPro == 2)
        {
            pro = 1.0F;
        }
        else if (nPro == 3)
        {
            pro = 1.0F;
        }

        float rare = 1;
        if (nRare == 1)
        {
            rare = 1;
        }
        else if (nRare == 2)
        {
            rare = 1.2F;
        }
        else if (nRare == 3)
        {
            rare = 1.5F;
        }

		int nAtk = GetATKByAttr ( nlv , nstar , nPro , nRare );
		// Example with attack 34, pro 2, rare 1: 34 × 0.2 = 6.8, truncated to 6.
		value = nAtk * 0.2F * pro * rare;
		
		return (int)value;
	}
	
	//重新根据资质计算法防
	public int GetMDefenseByAttr(int nlv , int nstar , int nPro , int nRare ){
		
		float value = 0;
		float pro = 0;
        // Uses the same factors and formula as GetPDefenseByAttr, so both methods return equal
        // values for equal arguments.
        if (nPro == 1)
        {
            pro = 1.1F;
        }
        else if (nPro == 2)
        {
            pro = 1.0F;
        }
        else if (nPro == 3)
        {
            pro = 1.0F;
        }

        float rare = 1;
        if (nRare == 1)
        {
            rare = 1;
        }
        else if (nRare == 2)
        {
            rare = 1.2F;
        }
        else if (nRare == 3)
        {
            rare = 1.5F;
        }

		int nAtk = GetATKByAttr ( nlv , nstar , nPro , nRare );
		value = nAtk * 0.2F * pro * rare;
		
		return (int)value;
	}

	//获得升级对应属性不同所需经验值
	public int GetLvExpByAttr( int nlv , int nXiYouDu ){

		CardExpData cardExpData = new CardExpData();
		int value = 0;
		// Looks up the experience row for level nlv. If GetCardExp reports failure, the method
		// returns 0.
		if (myData.GetCardExp (nlv , out cardExpData)) {
			// nXiYouDu is used one-based: 1 reads element 0, and the row holds five entries, so
			// 1–5 stay in range.
			value = cardExpData.m_nArrExp[nXiYouDu - 1];
		}

		return value;
	}

    /// <summary>
    /// Set in Awake, and read from elsewhere as the shared handle to this component.
    /// </summary>
    public static LocatValue instance;
}

public class SystemSetInfo
{
    /// <summary>
    /// Static fields, so one account and password pair is shared by all code in the process without
    /// any instance.
    /// </summary>
    public static string account;                                                               //账号
    public static string password;                                                              //密码
}

public class BoosValue
{
	/// <summary>
	/// The starting state gives WorldBossID -1 and sets every other field to 0 or false.
	/// </summary>
	public BoosValue()                                    //世界boss相关
	{
		WorldBossID     = -1;                                                                   //开启的世界BossID
		IsStart         = false;                                                                //BOSS是否开启
		CurHP		    = 0; 	                                                                //世界KBoss当前血量
		MaxHP		    = 0; 	                                                                //世界boss BOSS最大血量
		LeftTime	    = 0; 	                                                                //世界BOSS剩余时间
		ReviveTime	    = 0;	 	                                                            //世界BOSS重生剩余时间（0：表示不可复活）
		GongJi		    = 0; 	                                                                //战斗时给的功绩
		Rank            = 0;                                                                    //功绩排名
	}

	public int WorldBossID;                                                                     //开启的世界BossID
	public bool IsStart;                                                                        //BOSS是否开启
	public int CurHP;                                                                           //世界boss当前血量
	public int MaxHP;                                                                           //世界boss最大血量
	public int LeftTime;                                                                        //世界boss剩余时间
	public int ReviveTime;                                                                      //世界boss重生剩余时间（0：表示不可复活）
	public int GongJi;                                                                          //战斗时给的功绩
	public int Rank;                                                                            //功绩排名
}

//卡牌数据结构
public class CardValue
{
	//服务器上用到的数据
	public short index;			    //服务器的id
	/// <summary>
	/// This table id is what GetCardValueByID matches and what GetCardLeaderBySeverID passes to
	/// LoadData.GetCard. The server index above is what GetCardBySeverID matches.
	/// </summary>
	public short id;				//资源表的id
	public short level;				//等级
	public int locket;				//锁
	public int experience;			//当前经验
	//表格中需要另外计算的数据
	public int life;                //血量                          最后排序中要用
	public int battleValue;			//卡牌战力						最后排序中要用
	/// <summary>
	/// These array fields start as null; whatever fills a card must assign them before they are
	/// indexed.
	/// </summary>
	public int[] equips;           //装备列表
    public int[] Skill;            //技能列表
    public int[] ActiveSkill;      //主动技能列表                //只用于主动技能卡牌的进阶
    public int[] ActiveSkillNeedCard;       //主动技能吞食卡列表 //只用于主动技能卡牌的进阶
    public int[] ActiveSKillLv;             //主动技能等级        //只用于主动技能卡牌的进阶
};

public class FriendsValue
{
	/// <summary>
	/// GetFriendsValueById compares this long pid.
	/// </summary>
	public long pid;				//	好友Pid
	public string friendName;		//好友名称
	public int friendlv;			//好友等级
	public int mainCardID;          //主角卡牌ID
	public int mainCardLv;          //主角卡牌等级
	public int cardBattleValue;     //主角卡牌战力
    public bool isOnLine;
    public short VipLv;             //Vip等级
    public short JingQiFriend;      //对方是否有可领取得精气
    public short JingQiSelf;      //对方是否有可领取得精气
};

//申请好友
public class ApplyFriendsInf 
{
	/// <summary>
	/// GetApplyFriendsValueById compares this pid.
	/// </summary>
	public long pid;				//	好友Pid
    public int isOnline;
    public string friendName;		//好友名称
	public int friendlv;			//好友等级
	public int mainCardID;          //主角卡牌ID
	public int mainCardLv;          //主角卡牌等级
	public int cardBattleValue;     //主角卡牌战力
    public short VipLv;             //Vip等级
};

//推荐好友
public class RecommendFriendsValue
{
	/// <summary>
	/// GetRecommendFriendsValueById compares this pid.
	/// </summary>
	public long pid;				//	好友Pid
	public string friendName;		//好友名称
	public int friendlv;			//好友等级
	public int mainCardID;          //主角卡牌ID
	public int mainCardLv;          //主角卡牌等级
	public int cardBattleValue;     //主角卡牌战力
    public short VipLv;             //Vip等级
};

public class MailValue
{
	public string id;				//邮件Id
	public bool bRead;				//是否已读
	public string senderName;		//发送者名字
	public string title;			//邮件标题
    public int sign;                //邮件标记(0 系统通知)
}

public class MailContentValue
{
	public string id;				//邮件Id
	public long senderPID;			//发件人玩家ID
	public string mailContent;  	//邮件内容
    public int sign;                //邮件标记(0 系统通知)
	/// <summary>
	/// Each MailContentValue gets its own empty list, so attached items can be added without a null
	/// check.
	/// </summary>
	public List<MailItem> mailItem = new List<MailItem>();  //邮件道具
}

public class MailItem
{
	public int type;				//类型  (-1：游戏币 -2钻石 1：装备 2 道具)
	public int id;					//道具;装备ID
	public int num;					//数量
}

public class GetMialItem
{
    public int type; // 类型 （-1：游戏币 -2钻石
    public int id;  //整型 类型
}

public class MailItemResult
{
    public int type;                //类型  （-1：游戏币 -2钻石 1：装备 2 道具）
    public int result;              //结果（1：添加成功 -1：添加失败 2：领取成功 -2：领取失败）
}
 //装备
public class equip
{
	/// <summary>
	/// GetZhuangBeiBySeverID matches this index, and GetZhuangBeiByID matches id.
	/// </summary>
	public int index;				//服务器的index (吞食的时候用，升级的进阶的时候都不用)
	public int id;					//资源表的id	
	public int locket;				//锁
}

//道具
public class item
{
	/// <summary>
	/// GetDaoJuBySeverID matches this index, and GetDaoJuByID matches id.
	/// </summary>
	public int index;				//服务器的index
	public int id;					//资源表的id	(查表取得等级、攻击类型等)
	public int locket;				//锁
	public int num;					//道具的数量数
}

//成就
public class AchievementValue
{
	public short nType;				//成就类型
	public int id;					//成就id
	public bool finished;			//成就是否完成
	/// <summary>
	/// Held as a short, so progress is limited to 32767.
	/// </summary>
	public short currentvalue;		//有些成就类型和数值，是表格里面没有总数的，这个是该成就的进度
	public int nRewardYet;          //成就领取的奖品选中类型
}

//梦幻值
public class DreamValue  
{
	public int nDreamPoint;//当前梦幻之阵点数
	public int nSignDays;//签到天数
	public bool bCanSignDays;//是否可签到
	/// <summary>
	/// Five flags, one per sign-in day slot, all false on creation.
	/// </summary>
	public bool[] arrSignItem = new bool[5];//是否邮寄过第i天的物品
}

//游戏道具资源表
public class ItemData 
{
	public int nID;                 //道具基本信息
	public string strName;
	public string strIntro;
	public short nType;
	public int nCost;
	public bool bSell;
	public int nNum;                //只用于Sell()

	public string strTuJi;          //道具图鉴
	public string strIcon;          //道具图片名（可能有很多）

    public int lv;                  //进化需要的等级
    public bool bUse;               //可否使用
}

//升星品阶资源表
public class ShengXingData 
{
	public short nType;
	public int nLevel;	
	/// <summary>
	/// Four int entries, created zeroed with each instance.
	/// </summary>
	public int[] GaiLv = new int[4];
}

//炼化资源表
public class LianHuaData
{
	public int nLevel;
	public int nRate;
};

//卡牌资源表
public class CardData 
{	
	public int nID;                //卡牌的资源表的id
	public string strName;         //卡名
	/// <summary>
	/// GetCardLeaderBySeverID subtracts one from this value to index
	/// CrdLeaderShipData.CrdLeaderShip.
	/// </summary>
	public short nStar;            //星级
	public short ntarget;          //目标
	public short nLvMax;           //最大等级
	public int nExp;               //卡牌经验
	public int nLife;              //初始生命值
	public int nPrice;             //基础价格
	public int nPhyAtk;            //初始物攻
	public int nMagAtk;            //初始魔攻
	public int nDef;               //初始物防
	public int nMdef;              //初始魔防
	public float fHit;             //初始精准度
	public short nPro;             //属性
	public int nLeader;            //领导值
	public string strImg;          //卡牌战斗中的大图名
	public string strImgTuJi;      //卡牌图鉴中的大图名
	public string strIcon;         //进阶界面
	public string strIconTuJi;     //图鉴界面
	public int nNormalSkill;       //卡牌的普通攻击技能ID
	public int nXiYouDu;           //卡牌的稀有度//0：兵卒1：武将2：精锐3：天将
	public int m_nAtkType;         //攻击类型
	public string m_strDescribe;   //卡牌描述
    public string player_touxiang;  //主角 头像
    public string player_gender;    //主角 性别
	public List<int> SkillList = new List<int>();//狂暴技能
	/// <summary>
	/// Three talent skill slots, paired by position with the three rates in LianjiRate.
	/// </summary>
	public int[] TalentSkill = new int[3];      //天赋技能
	public float[] LianjiRate = new float[3]; //天赋技能对应的连击几率    

	/// <summary>
	/// Starts empty for every card row.
	/// </summary>
	public List<int> nWakeUpIDs = new List<int>(); //技能进阶表KEY
};

public class CardAbilityData
{
    public short m_sLv;      //1-100级
    /// <summary>
    /// A list of per-star rows for one level, empty until filled.
    /// </summary>
    public List<CardAbilityStarData> m_lStarData = new List<CardAbilityStarData>();
}
public class CardAbilityStarData    //每个星级等级中的能力值
{
    public int m_nHp;
    public int m_nAtk;
    public int m_nDef;
}
public class CrdLeaderShipData
{
    public short nLv;
    /// <summary>
    /// Five entries; GetCardLeaderBySeverID reads the one at the card's star minus one.
    /// </summary>
    public short[] CrdLeaderShip = new short[5];
}
//卡牌职业系数
public class CardJobCoefData
{
    public int m_nProfession; //erensi 1.wuqin 2.gong 3.fu
    /// <summary>
    /// GetProfession indexes this list with its level band, 0 to 2, so it needs at least as many
    /// rows as the bands it is asked for.
    /// </summary>
    public List<JobCoefData> m_lJobCoefData = new List<JobCoefData>();
}

public class JobCoefData
{
    public float m_fStep;
    public float m_fLvmin;
    public float m_flvMax;
    /// <summary>
    /// GetProfession returns m_fHpxihu for coefficient 0, m_fMdxishu for 1, m_fPdxishu for 2,
    /// m_fMaxxishu for 3 and m_fPaxishu for 4.
    /// </summary>
    public float m_fHpxihu;
    public float m_fPaxishu; //物攻
    public float m_fMaxxishu; //法攻
    public float m_fPdxishu; //物防
    public float m_fMdxishu; //法防
}

public class HeadData
{
    public int h_id;
    public string h_image;
}
public class CardRareCoefData
{
    /// <summary>
    /// Five float slots, zeroed on creation.
    /// </summary>
    public float[] m_fArrRareCoef = new float[5];   //等级系数
}

public class CardExpData
{
    public int m_nLv;
    /// <summary>
    /// GetLvExpByAttr reads this array at rarity minus one, so it holds one experience value per
    /// rarity 1–5.
    /// </summary>
    public int[] m_nArrExp = new int[5];
}

//装备资源表
public class EquipData
{									//装备资源数据结构
	public int nID;					//装备的资源表的id
	public string strName;			//装备名
	public short nQuality;			//装备属性
	public short nType;				//装备类型
	public int nArmsNeed;			//需要武器力度值
	public int nLvNeed;				//需要等级
	public int nPrice;				//装备价格
	public int nHP;					//装备血量
	public int nPhyAtk;				//物攻
	public int nMagAtk;				//魔攻
	public int nSkillID;			//技能ID
	public int nPhyDef;				//物防
	public int nMagDef;				//魔防
	public float fExact;			//命中
	public int nCritical;			//会心（暴击）
	public string strImg;			//图片
	public string describe;			//描述
	public int m_natktype;			//攻击类型
	public int speed;               //速度
    public float nCriticalAtk;      //暴击伤害
    public int hitpercent;          //命中几率
    public int dodge;               //闪避几率
}

public class AchievementData 
{								//成就资源数据结构
	public int nID;						//成就的资源表的id
	public string strName;				//成就名
	public string strDemand;			//成就的达成条件
	public string strProgress;			//达成条件的描述
	public bool bRepeat;				//是否可重复完成
	public short nType;					//成就的类型
	public int nProgressNum;			//达成条件的进度标记
	public int nRewardType;				//奖励的类型
	public int nRewardGoodId;			//奖励的id	
	public int nPrepose;				//前置成就Id
	public int nPostposition;			//后置成就Id
	public string strTaskName;			//“成就内容”一栏的字
	public string strIcon;				//图片
	public string m_strAtlas;			//字段
	/// <summary>
	/// Each AchievementData instance allocates its own copy of these nine fixed ids.
	/// </summary>
	public int[] GetAchievementIDs = new int[9] { 50000,50001,50002,50003,50004,50017,50018,50019,50020 };	//成就任务中写死的ID 程序用得到
};

public class ChuMoData
{
    public int nID;
    public int nLv;                                                        //等级
    public string strName;                                                 //地图名字
    public int StartTimeHour1;                                             //开启时间一
    public int StartTimeMinute1;                                           //开启时间一
    public int ContinuedTime1;                                             //持续时间一
    public int ReviveTime;                                                 //复活时间
    public int StartTimeHour2;                                             //开启时间二
    public int StartTimeMinute2;                                           //开启时间二
    public int ContinuedTime2;                                             //持续时间二
    /// <summary>
    /// Seven flags, created zeroed.
    /// </summary>
    public int[] ifused = new int[7];                                      //周期是否开启
    /// <summary>
    /// Nine monster ids, zeroed until filled.
    /// </summary>
    public int[] Guai = new int[9];                                        //怪物ID
    public List<ChuMoRewardData> Reward = new List<ChuMoRewardData>();     //骰子奖励
};

public class ChuMoDuiHuanData
{
    public int nId; //ID
    public int nTargetId; //兑换物品Id
    public int DemandItemId; //所需 物品Id
    public int Quantity; //数量
    public int nType; //1, 卡牌 2，装备 3，物品
}

//通关卡的资源表
#region GuanKa
public class RestrictData
{
    public int nLV; //关卡限制
    public List<int> ItemID = new List<int>(); //物品限制
    public List<int> GKID = new List<int>(); //前置关卡限制
};
public class RewardData
{
    public int nExp; //获得经验
    public int nMoney; //获得金钱
    public List<int> ItemList = new List<int>(); //随机获得物品列表
    public List<int> CardList = new List<int>(); //获得卡牌列表	
    public List<int> EquipList = new List<int>(); //获得装备列表;	
};

public class GuanKa
{
    public int nGKID; //关卡的资源表ID
    public string strName; //关卡名字
    public int nJingqi; //关卡精气消耗
    public int nType; //关卡类型
    public int GuanQiaType;
    public int ZhenXingID;  //阵型ID，优先级比关卡类型高，没有找到采用关卡类型
    public string strIntro; //关卡简介
    public int m_nLeftTimes; //剩余次数（非表格数据）
	/// <summary>
	/// These ArrayLists hold plain objects, so readers must cast each element back to its stored
	/// type.
	/// </summary>
	public  ArrayList strSpeak = new ArrayList();   //战斗中我方对白
	public  ArrayList strCharacter = new ArrayList();//战斗中敌方对白
	public  ArrayList nHeadId = new ArrayList();
    public RestrictData Restrict = new RestrictData();
    public RewardData Reward = new RewardData();
    /// <summary>
    /// Nine monster slots and three drop slots, sized at creation.
    /// </summary>
    public int[] Moster = new int[9]; //怪物列表
	public int[] DropId = new int[3];   //掉落ID
};
#endregion
//副本的资源表
#region FBData
public class FBData
{
    public int nFBID; //副本的资源表ID
    public int nType; //副本的类型
    public string strName; //副本名字
    public string strIcon1Name; //图片(未关闭前图片)
    public string strIcon2Name; //图片(激活后图片)
    public string strUndetermined2; //预留字段
    public List<int> ResFBID = new List<int>(); //前置副本ID 
    /// <summary>
    /// Untyped ArrayList; its elements need a cast when read.
    /// </summary>
    public ArrayList GKList = new ArrayList(); //副本包含的关卡列表
};
#endregion
public class FriendsData
{
	/// <summary>
	/// This pid is an int, unlike the long pid in FriendsValue.
	/// </summary>
	public int pid;				//	好友Pid
	public string friendName;		//好友名称
	public int friendlv;			//好友等级
	public int mainCardID;          //主角卡牌ID
	public int mainCardLv;          //主角卡牌等级
	public int cardBattleValue;     //主角卡牌战力
    public bool isOnLine;
};
public class ApplyFriendData
{
    /// <summary>
    /// An int pid, unlike the long pid in ApplyFriendsInf.
    /// </summary>
    public int pid;				//	好友Pid
    public int isOnline;
    public string friendName;		//好友名称
	public int friendlv;			//好友等级
	public int mainCardID;          //主角卡牌ID
	public int mainCardLv;          //主角卡牌等级
	public int cardBattleValue;     //主角卡牌战力
};

//怪物资源表
#region MonsterData
public class MonsterData
{
	public int nID;                        //怪物的资源表的id
	public string strName;                 //名字
	public int nLife;                      //初始生命值
	public int nPhysicsattack;             //初始物攻
	public int nMagicattack;               //初始魔攻
	public int nDef;                       //初始物防
	public int nMdef;                      //初始魔防
	public int nHitrate;                   //初始命中率
	public string strImg;                  //战斗时的大图名
	public string strTuji;                 //好友连接时的大头像
	public int nType;                      //属性
	public int nPro;                       //职业
	/// <summary>
	/// Five skill slots, zeroed on creation.
	/// </summary>
	public int []SkillList = new int[5];   //技能列表
};
#endregion
//技能资源表
#region SkillData
public class SkillData
{
	public int nID;                       //技能ID
	public string StrName;                //技能名字
	public string strDsc;                 //技能描述
	public int nActType;                  //动作类型
	public int nType;                     //主动技能或者被动技能
	public int nStar;                     //技能星级 进阶中使用
	public int nTarget;                   //技能目标
	public float fLianJi;                 //连击比率
	public int nStatusID1;                //状态效果ID1
	public int nStatusID2;                //状态效果ID2
	public float fRate1;                  //百分比1
	public float fRate2;                  //百分比2
	public int nLV;                       //技能等级
	public int nMaximumgrade;             //可提升的最高等级
	public int nSkillBag1;                //技能书1     //技能升级时用来计算显示的价钱
	public int nSkillBag2;                //技能书2     //技能升级时用来计算显示的价钱
	public int nAttackCount;              //是几连击
	public int nSelectRank;               //勾选排
	public float fDrains;                 //吸血比率
	public int nDrains;                   //吸蓝多少
	public bool bRLive;                   //无视警觉状态(混乱...)
	public float fAttackPercentage;       //攻击百分比
	public string strRls;                 //资源类型(声音和图片)
	public string strTrc;                 //目标弧线(连续攻击时用的表现形式中有目标弧线)
	public string strHit;                 //被打目标上需要显示的动作
	public string strImgBig;              //主动技能技能名图片
    public string m_strAtlas;			  //技能名图集中的字段	
    public bool bClose;
    public bool bFenShen;
    public int nWakeUpID;
};
#endregion
//状态资源表
#region StatusData
public class StatusData
{
	public int nID;                      //状态的ID
	public string strName;               //状态的名字
	public int nstatustypeID;            //状态类型
	public int nLV;                      //当前等级
	public int nMaxLV;                   //状态最高的等级
	public string strHit;                //资源类型
	public int nContinueRound;           //持续多少回合
	public int nTarget;                  //用于决定把状态发放给自己或者敌人的
};
#endregion
//梦幻之阵资源表
#region DreamData
public class DreamData
{
	public int index;                    //ID
	public string taskName;              //副本名字
	public int taskTimes;                //副本次数
	public int dreamPoint;               //梦幻之阵开启所需要的点数
	public int costJiNeng;		         //副本所需技能书数量
	public int costYuanBao;	             //副本所需元宝数量
	public int costKaPai;		         //副本所需卡牌数量
	public int costQianBi;		         //副本所需钱币数量
	public int costJingQi;		         //副本所需精气数量
	public int costJingYan;	             //副本所需经验数量
};
#endregion

#region ShopData
public class ShopData 
{
	public int GoodsID;		//商品的ID
	public string GoodsName;	//商品名称
	public int BuyType;		//购买方式
	/// <summary>
	/// Left null until a row is loaded, so it must be assigned before indexing.
	/// </summary>
	public int[] Ingot;		//商品价格(元宝1~10倍数)
	public int Money;		//商品价格()金钱
	public string Icon;		//图标名称
	public int Type;		//商品功能
	public int Value;		//商品数值
	public string Des;		//商品简介
	public string m_strAtlas;			//字段
};
#endregion

#region VipData
public class VipData
{
	public int Vip0_YuanBao;
	public int Vip1_YuanBao;
	public int Vip2_YuanBao;
	public int Vip3_YuanBao;
	public int Vip4_YuanBao;
	public int Vip5_YuanBao;
	public int Vip6_YuanBao;
	public int Vip7_YuanBao;
};
#endregion


#region VipFuli

public class VipOContent 
{
	public string QiangDuo;  //此次事关卡中所显示的掠夺国的增幅
	public string JingQi;//此次事关卡中所显示的精气上限的增幅
	public string CiShu1;//此次事关卡中所显示的副本次数的增幅
	public string CiShu2;	//此次事关卡中所显示的军团战次数的增幅
};

public class Vip1Content
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};

public class Vip2Content 
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};

public class Vip3Content 
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};

public class Vip4Content 
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};

public class Vip5Content 
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};

public class Vip6Content 
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};

public class Vip7Content 
{
	public string QiangDuo;
	public string JingQi;
	public string CiShu1;
	public string CiShu2;
};


#endregion
//劫启等级
#region RobberyData
public class RobberyData
{
	public long PID;//PID
	public string Name;//名字
	public int Level;//等级
	public int Value;//价值
	public int CardID;//卡牌ID
	public int Times;//返还次数
	public int Num;//未完成次数
	public int TotleTime;//总次数
};
public class EnemyTeamData
{
	/// <summary>
	/// Null until assigned.
	/// </summary>
	public int[] EnemyCardID;
};
public class RobberyRewardData
{
	public int Exp;//经验
	public int Money;//铜钱
	/// <summary>
	/// Null until assigned.
	/// </summary>
	public int[] Equips;//装备列表
};
public class RobberySaveData
{
	public bool State;//判断攻城状态
	public int nID;//攻城时的攻打对象PID
};
#endregion

#region AllCardData
public class AllCardData
{
	public int nId;//卡牌的id
	public string strName;//卡牌的名字
	public int nType;//卡牌的类型
};
#endregion

#region School
public class SchoolMainData                      //自己门派
{
    public string name;
    public int level;
    public int exp;
    public string boss;
    public int job_id;         //职称
    public int cur_num;        //目前人数
    public int max_num;        //人数上限  
    public int fight_num;      //战力
    public int contribute;     //帮派贡献

}
public class AllSchoolData          //所有的门派个人
{
    public int Result;              //结果
    public int ID;
    public string Name;
    public string Boss;
    public int Cur_Num;       //目前人数
    public int Max_Num;       //人数上限  
    public int Fight_Power;      //1.5
    public int Level;
}

public class SchoolMemberData       //门派成员
{ 
    public long ID;
    public string Name;
    public int Level;
    public int FightPower;      //1.5
    public int Job;            //职称--->[ 0.成员 1.精锐 2.统领 3.副掌门 4.掌门]
    public int Contribute;     //帮派贡献
}
#endregion
//关卡挑战次数恢复物品消息
public struct MsgBoxInfoData
{
	/// <summary>
	/// A struct constructor must assign every field before it returns, which is why both ID and
	/// Content are set here.
	/// </summary>
	public MsgBoxInfoData(int _ID,string _Content)
	{
		ID = _ID;
		Content = _Content;
	}
	public int ID;
	public string Content;
}

public class MailData 
{
	public int m_nID;		 //邮件的编号
	public string m_strSender;           //邮件的发送人
	public string m_strTopic;			 //邮件的标题
	public string m_strContent;			 //邮件的内容
	public string m_strDescribe;		//邮件的简介
};

//需要满足进阶的技能要求
public struct SkillAwakeUp
{
    public int SkillLv;             //技能等级
    public string SKillName;        //技能名字
    public int CardStarLv;          //需要卡牌星级
    public int Num;                 //技能吞暗器数量
    public int Money;               //技能吞噬金币数量      

    /// <summary>
    /// Assigns all five fields, as a struct constructor must.
    /// </summary>
    public SkillAwakeUp(int _skillLv, string _skillName, int _cardStarLv, int _num, int _money)
    {
        SkillLv = _skillLv;
        SKillName = _skillName;
        CardStarLv = _cardStarLv;
        Num = _num;
        Money = _money;
    }
}

public class ZhenXingData
{
    public int nID; //卡牌的资源表的id

    public string Name; //名称

    public string  Des; //阵型描述

    public int  StatusID1;  //状态效果1

    public int  StatusID2;  //状态效果2
};


public class SkillAwakeUpData
{
    public int CardServerID;  //卡牌的服务器ID
    /// <summary>
    /// Null until assigned.
    /// </summary>
    public int[] SkillIDs;  //卡牌的技能 //一个对应技能的加工的添加不同技能
}

public class PayInterfaceData
{
    public int code;                            //支付类型 0 1 3
    /// <summary>
    /// Field initializers give channel 0, null URLs and false for every flag, so a new instance
    /// starts with each option off.
    /// </summary>
    public int channel = 0;                    //渠道号
    public string name;
    public string strUrl = null;
    public string versionCheckURL = null;
    public string forumUrl = null;
    public string listUrl = null;
    public string className;
    public string actionName;
    public bool isLogin = false;
    public bool isNeedReturn = false;
    public bool isUpdate = false;
    public bool isShowUpdateDialog = false;
    public string pfUser;
    public bool isPfHide = false;
    public bool isLogout = false;
    public bool isSaveActivity = false;
    public bool isOwn = false;
}

public class PlatformData
{
    public int pay_code;                                       //支付方式 0 1 3

    /// <summary>
    /// Stored as an int, not a bool.
    /// </summary>
    public int isDebug;

    public int channel;                                        //渠道号
}
