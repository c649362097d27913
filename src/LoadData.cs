/*
 * Loads the game's static tables from JSON text assets into in-memory dictionaries and lists when
 * the component wakes, then fetches a server list over HTTP. Awake sets the static Instance,
 * parses each TextAsset with LitJson and hands the named child node to a matching Add method,
 * which clears its target collection and fills it entry by entry. Awake then starts a coroutine
 * whose URL comes from the pay table it has just loaded. The public Get methods are thin lookups
 * over those collections and return false, null, -1 or an empty string when a key is missing.
 * Stage lookups go through an FB's GKList by position, and GetNotCompleteFB combines each FB's
 * prerequisites with completion data the caller supplies. Callers should not read Instance or the
 * tables before Awake has run, and m_bIsGetServerInfo is set true only after the server list has
 * arrived and parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;  
using UnityEngine;

public class LoadData : MonoBehaviour
{
    /// <summary>
    /// AddAddress sets this to true after it has parsed every server entry, so code that polls it
    /// waits for the HTTP server list; a failed or malformed response leaves it as it was.
    /// </summary>
    public bool m_bIsGetServerInfo;
	
	 /// <summary>
	 /// Parsed in Awake from its "Pay" array by AddPay.
	 /// </summary>
	 public TextAsset txt_PayInterface;
    /// <summary>
    /// Pay entries keyed by their "channel" value and filled by AddPay. Awake reads the entry under
    /// key 0 for the server-list URL, so the pay table must contain channel 0 or Awake throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<int, PayInterfaceData> channel_data = new Dictionary<int, PayInterfaceData>();
    /// <summary>
    /// Filled in AddPay and keyed by each pay entry's "code" value.
    /// </summary>
    public Dictionary<int, Dictionary<int, PayInterfaceData>> paydata_list = new Dictionary<int, Dictionary<int, PayInterfaceData>>();

    public TextAsset txt_Platform;
    /// <summary>
    /// Filled by AddPlatform from the "content" array of txt_Platform; it is left unchanged when
    /// that array has more than one element.
    /// </summary>
    public List<PlatformData> payinterfaceList = new List<PlatformData>();

    public bool DuMuQiao;
    /// <summary>
    /// Awake assigns this component here before loading any table.
    /// </summary>
    public static LoadData Instance = null;    

    /// <summary>
    /// Each of these assets is parsed once in Awake. Its top-level JSON object must carry the key
    /// Awake reads for it, otherwise the lookup throws and none of the later tables in Awake are
    /// loaded.
    /// </summary>
    public TextAsset txt_Card,txt_CardAbility,txt_CrdLeaderShip,txt_CardJobCoef,txt_CardRareCoef,txt_CardExp,txt_Equip,txt_Head,txt_Item,txt_Task,
                         txt_FB,txt_Monster,txt_Skill,txt_Status,txt_Dream,txt_Shop, txt_VIP, txt_ShengXing, txt_Event, txt_AllCard, txt_MsgBoxInfo, txt_LianHua, txt_ExChange;

	//技能觉醒
	public TextAsset txt_SkillAwakeUp;
	/// <summary>
	/// Keyed by card Id from txt_AllCard and holding only name and type; reached through
	/// GetAllCard.
	/// </summary>
	private Dictionary<int,AllCardData> AllCardList = new Dictionary<int, AllCardData>();
    public Dictionary<int, ItemData> ItemList        = new Dictionary<int, ItemData>();
   

    private Dictionary<int, item> item = new Dictionary<int, item>();
    public Dictionary<int, CardData> CardList = new Dictionary<int, CardData>();
    public  Dictionary<int, HeadData> HeadList = new Dictionary<int, HeadData>();
    public  Dictionary<int, CardData> SexList = new Dictionary<int, CardData>();
    public Dictionary<int, CrdLeaderShipData> CardLeaderShipList = new Dictionary<int, CrdLeaderShipData>();
    public Dictionary<int, CardAbilityData> CardAbilityList = new Dictionary<int, CardAbilityData>();
    public Dictionary<int, CardJobCoefData> CardJobCoefList = new Dictionary<int, CardJobCoefData>();
    /// <summary>
    /// AddCardRareCoef replaces this reference with a new object instead of filling it in place, so
    /// a reference taken from GetCardRareCoef before Awake finishes points at the old instance.
    /// </summary>
    public CardRareCoefData m_CardRareCoefData = new CardRareCoefData();
    public Dictionary<int, CardExpData> CardExpList = new Dictionary<int, CardExpData>();
    public Dictionary<int, EquipData> EquipList = new Dictionary<int, EquipData>();
    /// <summary>
    /// AddAchievement puts every parsed entry into both this dictionary and AchievementListNoAccess
    /// under the same TaskID. This one is reached only through GetAchievement, while the other is
    /// public.
    /// </summary>
    private Dictionary<int, AchievementData> AchievementList = new Dictionary<int, AchievementData>();
    public Dictionary<int, AchievementData> AchievementListNoAccess = new Dictionary<int, AchievementData>();
    private Dictionary<int, FriendsData> FriendsList = new Dictionary<int, FriendsData>();
    public Dictionary<int, MailData> MailList = new Dictionary<int,MailData>();
    /// <summary>
    /// Dream tasks in file order; each entry carries the shared cost values that AddDreamData
    /// copies into it.
    /// </summary>
    public List<DreamData> dreamList = new List<DreamData>();
    public Dictionary<int, ShopData> GoodsList = new Dictionary<int, ShopData>();
    /// <summary>
    /// Upgrade rows kept as a list, not keyed, because GetShengXingData matches on type and level
    /// together.
    /// </summary>
    public List<ShengXingData> ShengXing = new List<ShengXingData>();
    public Dictionary<int, LianHuaData> LianHuaDict = new Dictionary<int, LianHuaData>();
    public Dictionary<int, ChuMoData> ChuMoList = new Dictionary<int, ChuMoData>();
    /// <summary>
    /// Keyed by DemandItemId rather than by the entry's own ID. When several exchange entries share
    /// a DemandItemId, only the first one in the file is kept.
    /// </summary>
    public Dictionary<int, ChuMoDuiHuanData> ChuMoDuiHuanList = new Dictionary<int, ChuMoDuiHuanData>();

    /// <summary>
    /// Keyed by fubID. Each FBData holds its stages in GKList in file order, and every stage getter
    /// below indexes GKList by position rather than by a stage's own ID.
    /// </summary>
    private Dictionary<int, FBData> FBList = new Dictionary<int, FBData>();
    private Dictionary<int, MonsterData> MonsterList = new Dictionary<int, MonsterData>();
    private Dictionary<int, SkillData> SkillList = new Dictionary<int, SkillData>();
    private Dictionary<int, StatusData> StatusList = new Dictionary<int, StatusData>();

    /// <summary>
    /// AddVip adds one VipData with all eight thresholds per call; each per-level content list gets
    /// one content object per call.
    /// </summary>
    public List<VipData> vipDataList = new List<VipData>();
    public List<VipOContent> vip0ContentList = new List<VipOContent>();
    public List<Vip1Content> vip1ContentList = new List<Vip1Content>();
    public List<Vip2Content> vip2ContentList = new List<Vip2Content>();
    public List<Vip3Content> vip3ContentList = new List<Vip3Content>();
    public List<Vip4Content> vip4ContentList = new List<Vip4Content>();
    public List<Vip5Content> vip5ContentList = new List<Vip5Content>();
    public List<Vip6Content> vip6ContentList = new List<Vip6Content>();
    public List<Vip7Content> vip7ContentList = new List<Vip7Content>();

	public Dictionary<int,SkillAwakeUp> SkillAwakeUpList = new Dictionary<int, SkillAwakeUp>();
	/// <summary>
	/// Keyed by the JSON ID cast to the MsgBoxInfo enum; when an ID repeats, the first entry read
	/// is kept.
	/// </summary>
	public Dictionary<MsgBoxInfo, MsgBoxInfoData> MsgBoxInfoList = new Dictionary<MsgBoxInfo, MsgBoxInfoData>();

    public TextAsset txt_ZhenXing;
    public Dictionary<int, ZhenXingData> ZhenXingList = new Dictionary<int, ZhenXingData>();
    /// <summary>
    /// Formation IDs in file order, kept beside ZhenXingList so callers can walk formations in the
    /// order the table lists them.
    /// </summary>
    public List<int> ZhenXingIDList = new List<int>();

    /// <summary>
    /// Raw text of the last successful server-list response, stored by GetHttpExecute before it is
    /// parsed.
    /// </summary>
    public string txt_Address;
    /// <summary>
    /// Rebuilt by AddAddress from the server-list response, one ServerInfo per JSON element in
    /// response order.
    /// </summary>
    public List<ServerInfo> AddressList = new List<ServerInfo>();
    public TextAsset txt_Mail;

    /// <summary>
    /// AddCard appends card IDs here in file order. ItemsIDs is cleared by AddItem and holds each
    /// item ID once. GoodsIDList and GoodsValue are cleared by AddShop and filled in step, so index
    /// i of both refers to the same shop entry.
    /// </summary>
    public ArrayList CardIDs = new ArrayList();
    public ArrayList ItemsIDs = new ArrayList();
    public ArrayList GoodsIDList = new ArrayList();
    public ArrayList GoodsValue = new ArrayList();
	/// <summary>
	/// Gets the status.
	/// </summary>
	/// <param name="nId">N identifier.</param>
	/// <param name="data">Data.</param>
    public void GetStatus(int nId,out StatusData data)
    {
        // When nId is absent, TryGetValue sets data to null, so callers must check it before use.
        StatusList.TryGetValue(nId, out data);
    }

    public int GetStatusLv(int nId)
    {
        StatusData data = null;
        if (StatusList.TryGetValue(nId, out data))
        {
            return data.nLV;
        }

        // -1 marks an unknown status ID, since a found entry returns the Grade value parsed by
        // AddStatus.
        return -1;
    }

    /// <summary>
    /// Gets the status effect.
    /// </summary>
    /// <returns>The status effect.</returns>
    /// <param name="nID">N I.</param>
    public string GetStatusEffect(int nID)
    {
        StatusData data = null;
        if (StatusList.TryGetValue(nID, out data))
        {
            // strHit is filled by AddStatus from the "stt" field, so this returns that text; an
            // unknown ID gives an empty string.
            return data.strHit;
        }
        return string.Empty;
    }


    /// <summary>
    /// Gets the GuanKa.
    /// </summary>
    /// <param name="nFBID">副本ID.</param>
    /// <param name="nGuanID">关卡ID.</param>
    /// <param name="data">Data.</param>
    public void GetGuanKa(int nFBID, int nGuanID, out GuanKa data)
    {
        FBData fb = new FBData();
        // The FBData created above is discarded: TryGetValue overwrites fb with the found entry,
        // or with null when nFBID is absent, and the null check below relies on that.
        FBList.TryGetValue(nFBID, out fb);

        if (fb != null)
        {
            // nGuanID is a position in GKList, not a stage's nGKID. With three stages, positions 0
            // to 2 resolve and 3 or more give null.
            if (nGuanID > fb.GKList.Count - 1)
            {
                data = null;
            }
            else
            {
                data = (GuanKa)fb.GKList[nGuanID];
            }
     
        }
        else
        {
            data = null;
        }
    }

    /// <summary>
    /// 取得关卡怪物ID
    /// </summary>
    /// <returns>The GuanKa monster.</returns>
    /// <param name="nFBid">副本ID</param>
    /// <param name="nGKid">关卡ID</param>
    public bool GetGuanKaMonster(int nFBid, int nGKid,out int[] nMonster)
    {
        // Negative IDs return false before any lookup, so they never reach the GKList index.
        if (nFBid < 0 || nGKid < 0)
        {
            nMonster = null;
            return false;
        }

        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);

        // Both conditions must hold: the FB exists and the position is inside GKList. For example,
        // an FB with 4 stages accepts nGKid 0 to 3, while nGKid 4 falls through and returns false
        // with nMonster null.
        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa guanka = (GuanKa)fb.GKList[nGKid];
            // Hands back the stage's own Moster array rather than a copy, so a caller that writes
            // into it changes the loaded table.
            nMonster = guanka.Moster;
            return true;
        }

        nMonster = null;
        return false;
    }

    /// <summary>
    /// 取得关卡名字
    /// </summary>
    /// <returns>The guanka name.</returns>
    /// <param name="nFBid">副本ID</param>
    /// <param name="nGKid">关卡ID</param>
    public string GetGuankaName(int nFBid, int nGKid)
    {
        // Uses the same checks as GetGuanKaMonster, but reports every failure as an empty string,
        // so an empty name cannot be told apart from a missing stage.
        if (nFBid < 0 || nGKid < 0)
        {
            return string.Empty;
        }

        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);

        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa guanka = (GuanKa)fb.GKList[nGKid];
            return guanka.strName;
        }
        else
        {
            return string.Empty;
        }

    }


    /// <summary>
    /// 取得关卡奖励
    /// </summary>
    /// <returns><c>true</c>, if guankareward was gotten, <c>false</c> otherwise.</returns>
    public bool GetGuankaReward(int nFBid, int nGKid, out RewardData data)
    {

        if (nFBid < 0 || nGKid < 0)
        {
            data = null;
            return false;
        }

        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);

        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa guanka = (GuanKa)fb.GKList[nGKid];
            // data is the stage's Reward as parsed in AddFB, carrying exp, money and the item,
            // card and equip ID lists.
            data = guanka.Reward;
            return true;
        }
        else
        {
            data = null;
            return false;
        }
    }


    /// <summary>
    /// Gets the needed strength.
    /// </summary>
    /// <returns>The needed strength.</returns>
    /// <param name="nFBid">副本id.</param>
    /// <param name="nGkid">关卡id.</param>
    public int GetGuankaStrength(int nFBid, int nGkid)
    {
        if (nFBid < 0 || nGkid < 0)
        {
            return -1;
        }

        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);

        if (fb != null && nGkid < fb.GKList.Count)
        {
            GuanKa guanka = (GuanKa)fb.GKList[nGkid];
            // nJingqi comes from the stage's "jingqi" field. The -1 returned on a missing FB or
            // stage is not a valid cost, so callers must check for it.
            return guanka.nJingqi;
        }
        else
        {
            return -1;
        }

    }

    /// <summary>
    /// 加入装备
    /// </summary>
    /// <param name="Equip"></param>
    private void AddEquip(ref JsonData Equip)
    {
        // Clearing first makes a reload replace the table. A duplicate EquipID in the file makes
        // Dictionary.Add throw ArgumentException, which stops the load with the entries read so
        // far.
        EquipList.Clear();

        for (int i = 0; i < Equip.Count; ++i)
        {
            JsonData item = Equip[i];

            EquipData data = new EquipData();

            data.nID = int.Parse(item["EquipID"].ToString());
            // Each Debug.Log after a field names the field just parsed, so when a parse throws,
            // the last name in the log is the field before the one that failed.
            Debug.Log("--");
            data.strName = item["EquipName"].ToString();
            Debug.Log("EquipName");
            data.nQuality = short.Parse(item["Quality"].ToString());
            Debug.Log("Quality");
            data.nType = short.Parse(item["EquipType"].ToString());
            Debug.Log("EquipType");
            data.nArmsNeed = int.Parse(item["ArmsNeed"].ToString());
            Debug.Log("ArmsNeed");
            data.nLvNeed = int.Parse(item["LevelNeed"].ToString());
            Debug.Log("LevelNeed");
            data.nPrice = int.Parse(item["Price"].ToString());
            Debug.Log("Price");
            data.nHP = int.Parse(item["HP"].ToString());
            Debug.Log("HP");
            data.nPhyAtk = int.Parse(item["PhysicsAttack"].ToString());
            Debug.Log("PhysicsAttack");
            data.nMagAtk = int.Parse(item["MagicAttack"].ToString());
            Debug.Log("MagicAttack");
            data.nSkillID = int.Parse(item["SkillID"].ToString());
            Debug.Log("SkillID");
            data.nPhyDef = int.Parse(item["PhysicsDefence"].ToString());
            Debug.Log("PhysicsDefence");
            data.nMagDef = int.Parse(item["MagicDefence"].ToString());
            Debug.Log("MagicDefence");
            // fExact is filled through int.Parse, so a fractional "Exact" value such as 1.5 throws
            // FormatException.
            data.fExact = int.Parse(item["Exact"].ToString());
            Debug.Log("Exact");
            data.nCritical = int.Parse(item["Critical"].ToString());
            data.nCriticalAtk = int.Parse(item["CriticalDamage"].ToString());
            data.strImg = item["image"].ToString();
            Debug.Log("--");
            data.describe = item["describe"].ToString();
            Debug.Log("--");
            data.m_natktype = int.Parse(item["atktype"].ToString());
            Debug.Log("--");
            data.speed = int.Parse(item["speed"].ToString());
            Debug.Log("--");
            data.dodge = int.Parse(item["dodge"].ToString());
            Debug.Log("--");
            data.hitpercent = int.Parse(item["hitpercent"].ToString());
            Debug.Log("--");

            EquipList.Add(data.nID, data);
        }
    }

    public bool GetEquip(int nID, out EquipData Data)
    {
        // The lookup helpers below return TryGetValue's result and leave the out value null when
        // the ID is missing.
        return EquipList.TryGetValue(nID, out Data);
    }
    public bool GetCard(int nID,out CardData Data)
    {
        return CardList.TryGetValue(nID, out Data);
    }
    public bool GetCardAbility(int nlv,out CardAbilityData Data)
    {
        // The level is narrowed to short and then widened back to int for the lookup. A value
        // outside the short range, such as 70000, becomes 4464 and looks up that key instead.
        short nlevel = (short)nlv;
        return CardAbilityList.TryGetValue(nlevel, out Data);
    }
    public bool GetHead(int hid,out HeadData Data)
    {
        return HeadList.TryGetValue(hid, out Data);
    }
    //领导力

    public bool GetCrdLeaderShipData(int nLv,out CrdLeaderShipData Data)
    {
        short nlevel = (short)nLv;
        // Leadership levels are narrowed to short in the same way as in GetCardAbility.
        return CardLeaderShipList.TryGetValue(nlevel, out Data);
    }

    /// <summary>
    /// 取得卡牌职业加权
    /// </summary>
    /// <returns>The card job coef.</returns>
    /// <param name="nProfession">Profession.</param>
    public bool GetCardJobCoef(int nProfession,out CardJobCoefData Data)
    {
        // Keyed by the "profession" value parsed in AddCardJobCoef; the result holds that
        // profession's list of coefficient bands.
        return CardJobCoefList.TryGetValue(nProfession, out Data);
    }

    /// <summary>
    /// Gets the card rare coef.
    /// </summary>
    /// <returns>The card rare coef.</returns>
    public CardRareCoefData GetCardRareCoef()
    {
        // Returns the instance that AddCardRareCoef last stored, not a copy.
        return m_CardRareCoefData;
    }

    /// <summary>
    /// Gets the card exp.
    /// </summary>
    /// <returns>The card exp.</returns>
    /// <param name="nLv">N lv.</param>
    /// <param name="Data">Data.</param>
    public bool GetCardExp(int nLv, out CardExpData Data)
    {
        // Keyed by the "lv" value of each card-exp row.
        return CardExpList.TryGetValue(nLv, out Data);
    }

	/// <summary>
	/// Gets the all card.
	/// </summary>
	/// <returns><c>true</c>, if all card was gotten, <c>false</c> otherwise.</returns>
	/// <param name="nID">识别.</param>
	/// <param name="Data">数据.</param>
	public bool GetAllCard(int nID, out AllCardData Data)
	{
		return AllCardList.TryGetValue(nID, out Data);
	}

    /// <summary>
    /// 取得副本列表
    /// </summary>
    /// <param name="list">List.</param>
    public void GetFBList(out Dictionary<int, FBData> list)
    {
        // Hands out the live FBList, so a caller that adds or removes entries changes what every
        // other getter here sees.
        list = FBList;
    }


    public bool GetFB(int nID, out FBData Data)
    {
        return FBList.TryGetValue(nID, out Data);
    }

    /// <summary>
    /// 获取副本模版的数量
    /// </summary>
    /// <returns>The FB count.</returns>
    public int GetFBCount()
    {
        return FBList.Count;
       
    }

    private bool IsInList(int nID, SortedList DataList)
    {
        // Scans the SortedList's keys one by one and casts each to int, so a key of any other type
        // throws InvalidCastException.
        foreach (DictionaryEntry de in DataList)
        {
            if (nID == (int)de.Key)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 获得已解锁，未完记得副本列表
    /// </summary>
    /// <param name="Complete">Complete.</param>
    /// <param name="NotComplete">Not complete.</param>
    public void GetNotCompleteFB(SortedList Complete, ref List<int> NotComplete)
    {

        // Collects FBs that are not yet in Complete but whose prerequisites are all met. Complete
        // is keyed by FB ID and holds FBInfoFormSever values. Results are appended to NotComplete
        // without clearing it, in FBList enumeration order.
        foreach (KeyValuePair<int, FBData> obj in FBList)
        {
            if(Complete.ContainsKey(obj.Key))
                continue;

            FBData fbtmp = obj.Value;
            bool bCanUnlock = true;
            for(int i=0;i<fbtmp.ResFBID.Count;++i)
            {
                int prefb = fbtmp.ResFBID[i];
                // A prerequisite ID of 0 means no prerequisite and is skipped.
                if (prefb == 0) continue;

                // Example: FB 5 with ResFBID [0, 3] is added only if Complete has key 3 and that
                // entry's bComplete is true. If key 3 is absent or its bComplete is false, FB 5 is
                // left out.
                if (!Complete.ContainsKey(prefb))
                {
                    bCanUnlock = false;
                    break;
                }
                else
                {
                    FBInfoFormSever fbInfo = (FBInfoFormSever)Complete[prefb];
                    // A null value stored under the prerequisite key counts as met, because only a
                    // non-null entry with bComplete false blocks the unlock.
                    if (fbInfo != null && !fbInfo.bComplete)
                    {
                        bCanUnlock = false;
                        break;
                    }
                }
            }

            if(bCanUnlock)
            {
                NotComplete.Add(fbtmp.nFBID);
            }
        }
    }
 

   

    public bool GetItem(int nID, out ItemData Data)
    {
        return ItemList.TryGetValue(nID, out Data);
    }

    public bool GetBagItem(int nID, out item Data)
    {
        return this.item.TryGetValue(nID, out Data);
    }

    /// <summary>
    ///  Gets the achievement data.
    /// </summary>
    /// <param name="nID"></param>
    /// <param name="Data"></param>
    /// <returns></returns>
    public bool GetAchievement(int nID, out AchievementData Data)
    {
        return AchievementList.TryGetValue(nID, out Data);
    }

    /// <summary>
    /// Gets the friend data.
    /// </summary>
    /// <param name="nID"></param>
    /// <param name="Data"></param>
    /// <returns></returns>
    public bool GetFriends(int nID, out FriendsData Data)
    {
        return FriendsList.TryGetValue(nID, out Data);
    }

    /// <summary>
    /// 取得商城卡牌
    /// </summary>
    public bool GetGoods(int nID, out ShopData Data)
    {
        return GoodsList.TryGetValue(nID, out Data);
    }


    /// <summary>
    /// 获得升星数据
    /// </summary>
    /// <param name="Type"></param>
    /// <param name="nlv"></param>
    /// <param name="Data"></param>
    /// <returns></returns>
    public bool GetShengXingData(short Type, int nlv, out ShengXingData Data)
    {
        // Linear search that returns the first entry whose type and level both match; if the table
        // repeats a pair, the later rows are never returned.
        foreach (ShengXingData item in ShengXing)
        {
            if (item.nType == Type && item.nLevel == nlv)
            {
                Data = item;
                return true;
            }
        }

        Data = null;
        return false;
    }


    /// <summary>
    /// 获得炼化数据
    /// </summary>
    /// <param name="nlv"></param>
    /// <param name="Data"></param>
    /// <returns></returns>
    public bool GetLianHuaData(int nlv, out LianHuaData Data)
    {
        return LianHuaDict.TryGetValue(nlv, out Data);
    }

    /// <summary>
    /// 获取出墨活动数据
    /// </summary>
    /// <param name="nID">读所有的时候填-1，否则填ID</param>
    /// <param name="Data"></param>
    /// <returns></returns>
    public bool GetChuMoEvents(int nID, out ChuMoData Data)
    {
        // With -1, the method returns the first entry the dictionary enumerates, or false with
        // null when ChuMoList is empty. Any other value is an exact key lookup.
        if (nID == -1)
        {
            foreach (var item in ChuMoList)
            {
                Data = item.Value;
                return true;
            }

            Data = null;
            return false;
        }

        return ChuMoList.TryGetValue(nID, out Data);
        
    }

    void Awake()
    {
        // Instance is set before any table loads. If a later parse throws, Instance stays assigned
        // but the tables after that point stay empty.
        Instance = this;

        // Each block parses one TextAsset, passes the named child node to its Add method and then
        // clears the parsed root. The Add methods copy values out into new objects, so clearing
        // the root does not affect the loaded tables.
        JsonData cardData = JsonMapper.ToObject(txt_Card.text);
        JsonData CardContent = cardData["Card"];
        AddCard(ref CardContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_CardJobCoef.text);
        JsonData CardJobCoefContent = cardData["CardJobCoef"];
        AddCardJobCoef(ref CardJobCoefContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_CardRareCoef.text);
        JsonData CardRareCoefContent = cardData["xiyouxishu"];
        AddCardRareCoef(ref CardRareCoefContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Head.text);
        JsonData HeadContent = cardData["head"];
        AddHead(ref HeadContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_CardAbility.text);
        JsonData CardAbilityContent = cardData["CardAbility"];
        AddCardAbility(ref CardAbilityContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_CrdLeaderShip.text);
        JsonData CrdLeaderShipContent = cardData["CrdLeaderShip"];
        AddCrdLeaderShip(ref CrdLeaderShipContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_CardExp.text);
        JsonData CardExpContent = cardData["cardexp"];
        AddCardExp(ref CardExpContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_AllCard.text);
        JsonData AllCardContent = cardData["item"];
        AddAllCard(ref AllCardContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Item.text);
        JsonData ItemContent = cardData["item"];
        AddItem(ref ItemContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Equip.text);
        JsonData EquipContent = cardData["Equip"];
        AddEquip(ref EquipContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Task.text);
        JsonData AchievementContent = cardData["task"];
        AddAchievement(ref AchievementContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Mail.text);
        JsonData MailContent = cardData["mail"];
        AddMailData(ref MailContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Dream.text);
        JsonData DreamContent = cardData["Dreams"];
		AddDreamData(ref DreamContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_FB.text);
        JsonData FBContent = cardData["Counterpart"];
        AddFB(ref FBContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Monster.text);
        JsonData MonsterContent = cardData["monster"];
        AddMonster(ref MonsterContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Skill.text);
        JsonData SkillContent = cardData["Skill"];
        AddSkill(ref SkillContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Status.text);
        JsonData StatusContent = cardData["status"];
        AddStatus(ref StatusContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Shop.text);
        JsonData ShopContent = cardData["shop"];
        AddShop(ref ShopContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_ShengXing.text);
        JsonData ShengXingContent = cardData["shengxing"];
        AddShengXing(ref ShengXingContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Event.text);
        JsonData ChumoContent = cardData["event"];
        AddChuMo(ref ChumoContent);
        cardData.Clear();
		
		cardData = JsonMapper.ToObject(txt_VIP.text);
        JsonData VipContent = cardData["VIP"];
        AddVip(ref VipContent);
        cardData.Clear();

		cardData = JsonMapper.ToObject(txt_MsgBoxInfo.text);
		JsonData MsgBoInfoContent = cardData["MsgBoxInfo"];
		AddMsgBoxInfo(ref MsgBoInfoContent);
		cardData.Clear();

        cardData = JsonMapper.ToObject(txt_LianHua.text);
        JsonData LianhuaContent = cardData["lianhua"];
        AddLianHua(ref LianhuaContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_ExChange.text);
        JsonData ExchangeContent = cardData["exchange"];
        AddExchange(ref ExchangeContent);
        cardData.Clear();

		cardData = JsonMapper.ToObject(txt_SkillAwakeUp.text);
		JsonData SkillAwakeUpContent = cardData["Awaken"];
		AddSkillAwakeUpInfo(ref SkillAwakeUpContent);
		cardData.Clear();

        cardData = JsonMapper.ToObject(txt_ZhenXing.text);
        JsonData ZhenXingContent = cardData["zhenxing"];
        AddZhenXing(ref ZhenXingContent);
        cardData.Clear();

        // The pay table must load before the coroutine starts below, because the server-list URL
        // is read from channel_data.
        cardData = JsonMapper.ToObject(txt_PayInterface.text);
        JsonData PayInterfaceContent = cardData["Pay"];
        AddPay(ref PayInterfaceContent);
        cardData.Clear();

        cardData = JsonMapper.ToObject(txt_Platform.text);
        JsonData PlatformContent = cardData["content"];
        // After this table, Awake starts GetHttpExecute with the listUrl of the pay entry whose
        // channel is 0. The server list then arrives asynchronously, after Awake has returned.
        AddPlatform(ref PlatformContent);

        //Get server list from url
        StartCoroutine(GetHttpExecute(channel_data[0].listUrl));

    }

    private IEnumerator GetHttpExecute(string url)
    {
        // Uses Unity's WWW request; yielding it suspends the coroutine until the download finishes
        // or fails.
        WWW www = new WWW(url);
        yield return www;
        // On any error, the message is logged and the coroutine ends, leaving AddressList and
        // m_bIsGetServerInfo unchanged.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            yield break;
        }
        txt_Address = www.text;

        // The response must be a JSON array of objects with ip, port, name and svrId. A malformed
        // body throws inside the coroutine before m_bIsGetServerInfo is set.
        JsonData baseInfo = JsonMapper.ToObject(txt_Address);
        AddAddress(ref baseInfo);

    }


    private void AddAddress(ref JsonData Address)
    {
        if (Address == null)
            return;

        // The list is rebuilt on each call, and the ready flag below is set only once every
        // element has parsed.
        AddressList.Clear();

        for (int i = 0; i < Address.Count; ++i)
        {
            JsonData item = Address[i];

            ServerInfo data = new ServerInfo();
            data.setIp(item["ip"].ToString());
            // port and svrId must be integer text, such as "8080"; int.Parse throws on anything
            // else.
            data.setPort(int.Parse(item["port"].ToString()));
            data.setName(item["name"].ToString());
            data.setSvrId(int.Parse(item["svrId"].ToString()));

            AddressList.Add(data);
        }

        m_bIsGetServerInfo = true;

    }
    private void AddZhenXing(ref JsonData ZhenXing)
    {
        if (ZhenXing == null)
        {
            return;
        }

        // Both collections are cleared together so the ID list and the keyed table describe the
        // same formations.
        ZhenXingList.Clear();
        ZhenXingIDList.Clear();
        for (int i = 0; i < ZhenXing.Count; ++i)
        {
            JsonData item = ZhenXing[i];

            ZhenXingData data = new ZhenXingData();

            data.nID = int.Parse(item["Id"].ToString());
            data.Name = item["Name"].ToString();
            data.Des = item["describe"].ToString();
            data.StatusID1 = int.Parse(item["statusID1"].ToString());
            data.StatusID2 = int.Parse(item["statusID2"].ToString());

            ZhenXingIDList.Add(data.nID);
            ZhenXingList.Add(data.nID, data);
        }
    } 
    


    private void AddHead(ref JsonData Head)
    { 
        if(Head==null)
        {
            return;
        }
        HeadList.Clear();


        for(int i=0;i<Head.Count;++i)
        {
            JsonData item = Head[i];

            HeadData data = new HeadData();

            // Head entries pair an Id with an image name; a repeated Id throws ArgumentException
            // from Dictionary.Add.
            data.h_id = int.Parse(item["Id"].ToString());
            data.h_image = item["image"].ToString();

            HeadList.Add(data.h_id, data);
        }
        
    }

    /// <summary>
    /// 加入卡牌
    /// </summary>
    /// <param name="Card"></param>
    private void AddCard(ref JsonData Card)
    {
        if (Card == null)
        {
            return;
        }

        // CardList is cleared on reload, while CardIDs gets each card's ID appended in file order
        // below.
        CardList.Clear();

        for (int i = 0; i < Card.Count; ++i)
        {
            JsonData item = Card[i];

            CardData data = new CardData();

            data.nID = int.Parse(item["Id"].ToString());
            data.strName = item["Name"].ToString();
            data.nStar = short.Parse(item["Star"].ToString());
            data.ntarget = short.Parse(item["target"].ToString());
            data.nLvMax = short.Parse(item["Grademax"].ToString());
            data.nExp = int.Parse(item["Exp"].ToString());
            data.nLife = int.Parse(item["Life"].ToString());
            data.nPrice = int.Parse(item["Price"].ToString());
            data.nPhyAtk = int.Parse(item["Physicsattack"].ToString());
            data.nMagAtk = int.Parse(item["Magicattack"].ToString());
            data.nDef = int.Parse(item["Def"].ToString());
            data.nMdef = int.Parse(item["Mdef"].ToString());
            data.fHit = float.Parse(item["Hitrate"].ToString());
            data.nPro = short.Parse(item["Profession"].ToString());
            data.nLeader = int.Parse(item["Leadership"].ToString());
            data.SkillList.Clear();
            // Reads the fixed keys Skill1 to Skill5. Each must be present and hold integer text,
            // and all five are stored even when a value is 0.
            for (int j = 0; j < 5; ++j)
            {
                string szName = "Skill" + (j + 1);
                int nSkillid = int.Parse(item[szName].ToString());

                data.SkillList.Add(nSkillid);
            }

            data.strImg = item["image"].ToString();
            data.strImgTuJi = item["imagetuji"].ToString();
            data.strIcon = item["icon"].ToString();
            data.strIconTuJi = item["icontuji"].ToString();
            // TalentSkill and LianjiRate are written at positions 0 to 2, so both arrays on
            // CardData need at least three slots; ActiveSkillN and lianjiN share the same index.
            data.TalentSkill[0] = int.Parse(item["ActiveSkill1"].ToString());
            data.TalentSkill[1] = int.Parse(item["ActiveSkill2"].ToString());
            data.TalentSkill[2] = int.Parse(item["ActiveSkill3"].ToString());
            data.LianjiRate[0] = float.Parse(item["lianji1"].ToString());
            data.LianjiRate[1] = float.Parse(item["lianji2"].ToString());
            data.LianjiRate[2] = float.Parse(item["lianji3"].ToString());
            data.nNormalSkill = int.Parse(item["normalattack"].ToString());
            data.nXiYouDu = int.Parse(item["xiyoudu"].ToString());
            data.m_nAtkType = int.Parse(item["atktype"].ToString());
            data.m_strDescribe = item["describe"].ToString();

            //读取卡牌突破技能
            data.nWakeUpIDs.Clear();
            // wakeup1 to wakeup4 go into nWakeUpIDs in order, so index 0 holds wakeup1.
            for (int j = 0; j < 4; ++j)
            {
                string szName = "wakeup" + (j + 1);
                int nWakeUpID = int.Parse(item[szName].ToString());

                data.nWakeUpIDs.Add(nWakeUpID);
            }

            CardIDs.Add(data.nID);
            CardList.Add(data.nID, data);
        }
    }

    /// <summary>
    /// 加入职业加权
    /// </summary>
    /// <param name="CardJobCoef"></param>
    private void AddCardJobCoef(ref JsonData CardJobCoef)
    {
        if (CardJobCoef == null)
        {
            return;
        }

        CardJobCoefList.Clear();

        for (int i = 0; i < CardJobCoef.Count; ++i)
        {
            JsonData item = CardJobCoef[i];

            CardJobCoefData Data = new CardJobCoefData();

            // Each profession carries a list of coefficient bands, one per element of its ProfCoef
            // array, appended in file order.
            Data.m_nProfession = int.Parse(item["profession"].ToString());
            
            JsonData SubItem = item["ProfCoef"];

            for (int j = 0; j < SubItem.Count; ++j)
            {
                JobCoefData SubData = new JobCoefData();

                // Keys are read with their exact casing and spelling, such as "hpxishu", "Paxishu"
                // and "Maxishu"; all values are parsed as floats.
                SubData.m_fStep = float.Parse(SubItem[j]["step"].ToString());
                SubData.m_fLvmin = float.Parse(SubItem[j]["lvmin"].ToString());
                SubData.m_flvMax = float.Parse(SubItem[j]["lvmax"].ToString());
                SubData.m_fHpxihu = float.Parse(SubItem[j]["hpxishu"].ToString());
                SubData.m_fPaxishu = float.Parse(SubItem[j]["Paxishu"].ToString());
                SubData.m_fMaxxishu = float.Parse(SubItem[j]["Maxishu"].ToString());
                SubData.m_fPdxishu = float.Parse(SubItem[j]["Pdxishu"].ToString());
                SubData.m_fMdxishu = float.Parse(SubItem[j]["Mdxishu"].ToString());

                Data.m_lJobCoefData.Add(SubData);
            }
            CardJobCoefList.Add(Data.m_nProfession, Data);
        }
    }

    /// <summary>
    /// 加入稀有度加权
    /// </summary>
    /// <param name="xiyouxishu"></param>
    private void AddCardRareCoef(ref JsonData xiyouxishu)
    {
        if (xiyouxishu == null)
        {
            return;
        }
        m_CardRareCoefData = new CardRareCoefData();
        JsonData SubItem = xiyouxishu;

        CardRareCoefData Data = new CardRareCoefData();

        // Here the JSON node is itself an array of numbers, not an object. Element i goes to
        // m_fArrRareCoef[i], so an array longer than m_fArrRareCoef throws
        // IndexOutOfRangeException.
        for (int i = 0; i < SubItem.Count; ++i)
        {
            Data.m_fArrRareCoef[i] = float.Parse(SubItem[i].ToString());
        }

        m_CardRareCoefData = Data;
    }

    /// <summary>
    /// 加入卡牌生命、力量
    /// </summary>
    /// <param name="CardAbility"></param>
    private void AddCardAbility(ref JsonData CardAbility)
    {
        if (CardAbility == null)
        {
            return;
        }

        CardAbilityList.Clear();

        for (int i = 0; i < CardAbility.Count; ++i)
        {
            JsonData item = CardAbility[i];

            CardAbilityData Data = new CardAbilityData();

            // Keyed by the short level. Each element of "star" becomes one CardAbilityStarData in
            // order, so index 0 holds the first star entry.
            Data.m_sLv = short.Parse(item["lv"].ToString());

            JsonData SubItem = item["star"];

            for (int j = 0; j < SubItem.Count; ++j)
            {
                CardAbilityStarData SubData = new CardAbilityStarData();

                SubData.m_nHp = int.Parse(SubItem[j]["hp"].ToString());
                SubData.m_nAtk = int.Parse(SubItem[j]["atk"].ToString());
                SubData.m_nDef = int.Parse(SubItem[j]["def"].ToString());
                Data.m_lStarData.Add(SubData);
            }
            CardAbilityList.Add(Data.m_sLv, Data);
        }
    }
    /// <summary>
    /// 领导力
    /// </summary>
    /// <param name="CrdLeaderShip"></param>

    private void AddCrdLeaderShip(ref JsonData CrdLeaderShip)
    {
        if (CrdLeaderShip == null)
        {
            return;
        }

        CardLeaderShipList.Clear();

        for (int i = 0; i < CrdLeaderShip.Count; ++i)
        {
            JsonData item = CrdLeaderShip[i];

            CrdLeaderShipData Data = new CrdLeaderShipData();

            Data.nLv = short.Parse(item["lv"].ToString());

            JsonData SubItem = item["CrdLeaderShip"];

            for (int j = 0; j < SubItem.Count; ++j)
            {
                // Values are copied by position into the fixed CrdLeaderShip array, so a JSON
                // array longer than it throws IndexOutOfRangeException.
                Data.CrdLeaderShip[j] = short.Parse(SubItem[j].ToString());
            }
            CardLeaderShipList.Add(Data.nLv, Data);
        }
    }


    /// <summary>
    /// 加入卡牌经验
    /// </summary>
    /// <param name="cardexp"></param>
    private void AddCardExp(ref JsonData cardexp)
    {
        if (cardexp == null)
        {
            return;
        }

        CardExpList.Clear();

        for (int i = 0; i < cardexp.Count; ++i)
        {
            JsonData item = cardexp[i];

            CardExpData Data = new CardExpData();

            Data.m_nLv = int.Parse(item["lv"].ToString());

            JsonData SubItem = item["cardexp"];

            for (int j = 0; j < SubItem.Count; ++j)
            {
                // Uses the same positional copy into m_nArrExp, and the row is then keyed by its
                // level.
                Data.m_nArrExp[j] = int.Parse(SubItem[j].ToString());
            }

            CardExpList.Add(Data.m_nLv, Data);
        }
    }

	private void AddAllCard(ref JsonData allCard)
	{
		if (allCard == null)
		{
			return;
		}

		AllCardList.Clear();

		for (int i = 0; i < allCard.Count; ++i)
		{
			JsonData item = allCard[i];

			AllCardData data = new AllCardData();

			// Keyed by Id; a repeated Id throws ArgumentException.
			data.nId = int.Parse(item["Id"].ToString());
			data.strName = item["Name"].ToString();
			data.nType = int.Parse(item["type"].ToString());

			AllCardList.Add(data.nId,data);
		}
	}
    /// <summary>
    /// 加入物品
    /// </summary>
    /// <param name="Item"></param>
    private void AddItem(ref JsonData Item)
    {
        if (Item == null)
        {
            return;
        }
        ItemList.Clear();
        ItemsIDs.Clear();
        for (int i = 0; i < Item.Count; ++i)
        {
            JsonData item = Item[i];

            ItemData data = new ItemData();

            data.nID = int.Parse(item["Id"].ToString());
            data.strName = item["Name"].ToString();
            data.strIntro = item["Itemasdescribed"].ToString();
            data.nType = short.Parse(item["Type"].ToString());
            data.nCost = int.Parse(item["Cost"].ToString());
            // bool.Parse accepts only True or False in any casing. A JsonData boolean prints as
            // True or False, and a number such as 1 throws FormatException.
            data.bSell = bool.Parse(item["Cansold"].ToString());
            data.nNum = int.Parse(item["Stacknum"].ToString());
            data.strIcon = item["Icon"].ToString();
            data.lv = int.Parse(item["lv"].ToString());
            // "ifuse" is an integer flag: 0 gives false and any other value, such as 2, gives
            // true.
            data.bUse = System.Convert.ToBoolean(int.Parse(item["ifuse"].ToString()));//是否可以使用

            // ItemsIDs holds each ID once, even when the file repeats it.
            if (!ItemsIDs.Contains(data.nID))
            {
                ItemsIDs.Add(data.nID);
            }

            ItemData tmp = new ItemData();
            // A repeated Id keeps the first entry read; later duplicates are skipped instead of
            // throwing.
            bool flag = ItemList.TryGetValue(data.nID, out tmp);
            //本地文件中如果有添加的话加入ItemList
            if (!flag)
            {
                ItemList.Add(data.nID, data);
            }
        }
    }
    /// <summary>
    /// 加入升星数据
    /// </summary>
    /// <param name="shengxing"></param>
    private void AddShengXing(ref JsonData shengxing)
    {
        if (shengxing == null)
        {
            return;
        }
        ShengXing.Clear();

        for (int i = 0; i < shengxing.Count; ++i)
        {
            JsonData item = shengxing[i];
            ShengXingData data = new ShengXingData();

            // Rows are stored in a list and matched later on type and level together, so the same
            // level may appear under different types.
            data.nType = short.Parse(item["type"].ToString());
            data.nLevel = int.Parse(item["lv"].ToString());

            JsonData subitem = item["rate"];

            for (int j = 0; j < subitem.Count; ++j)
            {
                int rate = int.Parse(subitem[j].ToString());

                // Rates beyond GaiLv's length are dropped. For example, if GaiLv had three slots,
                // a rate array [10, 20, 30, 40] would keep 10, 20 and 30.
                if (j < data.GaiLv.Length)
                    data.GaiLv[j] = rate;
            }

            ShengXing.Add(data);
        }
    }

    private void AddLianHua(ref JsonData lianhua)
    {
        if (lianhua == null)
            return;
        LianHuaDict.Clear();

        for (int i = 0;i < lianhua.Count;++i )
        {
            JsonData item = lianhua[i];
            LianHuaData data = new LianHuaData();

            // Keyed by lv; a repeated level throws ArgumentException.
            data.nLevel = int.Parse(item["lv"].ToString());
            data.nRate = int.Parse(item["rate"].ToString());

            LianHuaDict.Add(data.nLevel, data);
        }
    }

    /// <summary>
    ///  ADD ACHIEVEMENT
    /// </summary>
    /// <param name="Achievement"></param>
    private void AddAchievement(ref JsonData Achievement)
    {
        if (Achievement == null)
        {
            return;
        }

        AchievementList.Clear();
        AchievementListNoAccess.Clear();

        for (int i = 0; i < Achievement.Count; ++i)
        {
            JsonData item = Achievement[i];

            AchievementData data = new AchievementData();

            data.nID                        = int.Parse(item["TaskID"].ToString());
            data.strName                    = item["TaskName"].ToString();
            data.strDemand                  = item["TaskNeed"].ToString();
            data.strProgress                = item["TaskPlan"].ToString();
            // A CanRepeat value of 0 or less means not repeatable; any positive value, such as 1,
            // makes the task repeatable.
            int nRepeat                     = int.Parse(item["CanRepeat"].ToString());
            if (nRepeat <= 0)
                data.bRepeat                = false;
            else
                data.bRepeat                = true;

            
            data.nType                      = short.Parse(item["Type"].ToString());
            data.nProgressNum               = int.Parse(item["PlanMumber"].ToString());

            data.nRewardType                = int.Parse(item["RewardType"].ToString());
            data.nRewardGoodId              = int.Parse(item["RewardGoods"].ToString());
            data.nPrepose                   = int.Parse(item["PreTask"].ToString());
            data.nPostposition              = int.Parse(item["NextTask"].ToString());
            data.strTaskName                = item["Name"].ToString();
            data.strIcon                    = item["image"].ToString();
			data.m_strAtlas					= item["tuji"].ToString();

            // The same object goes into both dictionaries under the same TaskID. A duplicate
            // TaskID throws at the first Add, before the second dictionary receives it.
            AchievementList.Add(data.nID, data);
            AchievementListNoAccess.Add(data.nID, data);
        }
    }


    /// <summary>
    /// Reads the "worldboss" array from the event object once, however many keys the object has.
    /// A repeated EventID inside that array makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private void AddChuMo(ref JsonData chumo)
    {
        if( chumo == null )
        {
            return;
        }

        ChuMoList.Clear();

        if (chumo.Count > 0)
        {
            JsonData wbArr = chumo["worldboss"];

            for (int j = 0; j < wbArr.Count; j++)
            {
                JsonData item = wbArr[j];
                ChuMoData chumo_Single = new ChuMoData();
                chumo_Single.nID = int.Parse(item["EventID"].ToString());
                chumo_Single.nLv = int.Parse(item["lvneed"].ToString());
                chumo_Single.strName = item["name"].ToString();
                chumo_Single.StartTimeHour1 = int.Parse(item["StartTimeHour1"].ToString());
                chumo_Single.StartTimeMinute1 = int.Parse(item["StartTimeMinute1"].ToString());
                chumo_Single.ContinuedTime1 = int.Parse(item["ContinuedTime1"].ToString());
                chumo_Single.StartTimeHour2 = int.Parse(item["StartTimeHour2"].ToString());
                chumo_Single.StartTimeMinute2 = int.Parse(item["StartTimeMinute2"].ToString());
                chumo_Single.ContinuedTime2 = int.Parse(item["ContinuedTime2"].ToString());

                // The key is read with the literal text "(Second)" as written in the table.
                chumo_Single.ReviveTime = int.Parse(item["ReviveTime(Second)"].ToString());

                // ifused and guai are copied by position into fixed arrays on ChuMoData, so longer
                // JSON arrays throw IndexOutOfRangeException. Reward entries are appended to a
                // list and have no length limit.
                JsonData ifuse = item["ifused"];
                for (int index = 0; index < ifuse.Count; index++)
                {
                    chumo_Single.ifused[index] = int.Parse(ifuse[index].ToString());
                }

                JsonData mGuai = item["guai"];
                for (int mGuaiIndex = 0; mGuaiIndex < mGuai.Count; mGuaiIndex++)
                {
                    chumo_Single.Guai[mGuaiIndex] = int.Parse(mGuai[mGuaiIndex].ToString());
                }

                JsonData reward = item["Reward"];
                for (int rewardIndex = 0; rewardIndex < reward.Count; rewardIndex++)
                {
                    ChuMoRewardData rewardSub = new ChuMoRewardData();
                    // Each reward band covers ranks from rankmin to rankmax with one item ID and
                    // quantity.
                    rewardSub.rankmin = int.Parse(reward[rewardIndex]["rankmin"].ToString());
                    rewardSub.rankmax = int.Parse(reward[rewardIndex]["rankmax"].ToString());
                    rewardSub.ItemId = int.Parse(reward[rewardIndex]["ItemID"].ToString());
                    rewardSub.ItemQuantity = int.Parse(reward[rewardIndex]["quantity"].ToString());

                    chumo_Single.Reward.Add(rewardSub);
                }
                ChuMoList.Add(chumo_Single.nID, chumo_Single);
            }
        }

    }

    private void AddExchange(ref JsonData chumoduihuan)
    {
        if (chumoduihuan == null)
            return;

        ChuMoDuiHuanList.Clear();

        for (int i = 0;i < chumoduihuan.Count; ++i)
        {
            JsonData item = chumoduihuan[i];

            ChuMoDuiHuanData chumoduihuan_Single = new ChuMoDuiHuanData();

            chumoduihuan_Single.nId = int.Parse(item["ID"].ToString());
            chumoduihuan_Single.nTargetId = int.Parse(item["targetId"].ToString());
            chumoduihuan_Single.DemandItemId = int.Parse(item["DemandItemId"].ToString());
            chumoduihuan_Single.Quantity = int.Parse(item["Quantity"].ToString());
            chumoduihuan_Single.nType = int.Parse(item["type"].ToString());

            ChuMoDuiHuanData tmp = new ChuMoDuiHuanData();
            // Example: if two exchange entries both need item 500, only the first is stored, under
            // key 500.
            bool flag = ChuMoDuiHuanList.TryGetValue(chumoduihuan_Single.DemandItemId, out tmp);
            //以DemandItemID为Key
            if (!flag)
            {
                ChuMoDuiHuanList.Add(chumoduihuan_Single.DemandItemId, chumoduihuan_Single);
            }
        }
    }

    void AddMailData(ref JsonData Mail)
    {
        if (Mail == null)
        {
            return;
        }

        MailList.Clear();

        for (int i = 0; i < Mail.Count; ++i)
        {
            JsonData item = Mail[i];

            MailData data           = new MailData();
            // Mail templates are keyed by ID; a repeated ID throws ArgumentException.
            data.m_nID              = int.Parse(item["ID"].ToString());
            data.m_strSender        = item["sender"].ToString();
            data.m_strTopic         = item["topic"].ToString();
            data.m_strContent       = item["content"].ToString();
            data.m_strDescribe      = item["describe"].ToString();

            MailList.Add(data.m_nID, data);
        }
    }

    /// <summary>
    /// 加梦想任务
    /// </summary>
    /// <param name="Dream">Dream.</param>
    void AddDreamData(ref JsonData Dream)
    {
        if (Dream == null)
        {
            return;
        }

        dreamList.Clear ();

        // Dream is a single object. The six cost values at its top level are read once and copied
        // into every DreamItem entry, so all dream tasks share the same costs.
        int costJiNeng = int.Parse (Dream ["CostJiNeng"].ToString ());
        int costYuanBao = int.Parse (Dream ["CostYuanBao"].ToString ());
        int costKaPai = int.Parse (Dream ["CostKaPai"].ToString ());
        int costQianBi = int.Parse (Dream ["CostQianBi"].ToString ());
        int costJingQi = int.Parse (Dream ["CostJingQi"].ToString ());
        int costJingYan = int.Parse (Dream ["CostJingYan"].ToString ());

        JsonData Dreams = Dream["DreamItem"];
        for (int i = 0; i < Dreams.Count; ++i)
        {
            DreamData subdream = new DreamData ();

            subdream.costJiNeng = costJiNeng;
            subdream.costYuanBao = costYuanBao;
            subdream.costKaPai = costKaPai;
            subdream.costQianBi = costQianBi;
            subdream.costJingQi = costJingQi;
            subdream.costJingYan = costJingYan;

            // Index is stored as read; dreamList keeps file order whatever the Index values are.
            subdream.index = int.Parse (Dreams [i] ["Index"].ToString ());
            subdream.taskName = Dreams [i] ["TaskName"].ToString ();
            subdream.taskTimes = int.Parse (Dreams [i] ["TaskTimes"].ToString ());
            subdream.dreamPoint = int.Parse (Dreams [i] ["DreamPoint"].ToString ());

            dreamList.Add (subdream);
        }
    }

    /// <summary>
    /// ADD FB
    /// </summary>
    /// <param name="FB"></param>
    private void AddFB(ref JsonData FB)
    {
        if (FB == null)
        {
            return;
        }

        FBList.Clear();

        for (int i = 0; i < FB.Count; ++i)
        {
            JsonData item = FB[i];

            FBData data = new FBData();

            data.nFBID = int.Parse(item["fubID"].ToString());
            data.strName = item["fbName"].ToString();
            data.strIcon1Name = item["ICON1"].ToString();
            data.strIcon2Name = item["ICON2"].ToString();
            data.nType = int.Parse(item["fbtype"].ToString());

            JsonData Restrict = item["Restrict"];
            // Restrict.fubID lists the prerequisite FB IDs that GetNotCompleteFB checks later,
            // where 0 means none.
            JsonData resFBID = Restrict["fubID"];

            for (int k = 0; k < resFBID.Count; ++k)
            {
                int nFBID = int.Parse(resFBID[k].ToString());

                data.ResFBID.Add(nFBID);
            }

            JsonData GuanQia = item["GuanQia"];

            // Stages are appended in file order, so a stage's position in GKList is the index the
            // stage getters take. The stage's "ID" goes into nGKID but is not used for lookup
            // here.
            for (int j = 0; j < GuanQia.Count; ++j)
            {
                JsonData tmp = GuanQia[j];

                GuanKa obj = new GuanKa();
                obj.nGKID = int.Parse(tmp["ID"].ToString());
                obj.strName = tmp["Name"].ToString();
                obj.nJingqi = int.Parse(tmp["jingqi"].ToString());
                obj.nType = int.Parse(tmp["type"].ToString());
                // The key is read as "desccribe", exactly as it appears in the table.
                obj.strIntro = tmp["desccribe"].ToString();
                obj.ZhenXingID = int.Parse(tmp["zhenxingID"].ToString());
                obj.GuanQiaType = int.Parse(tmp["guanqiatype"].ToString());
                obj.m_nLeftTimes = int.Parse(tmp["guanqiatimes"].ToString());

                JsonData speak = tmp["speak"];
                // The null checks let speak, character and image hold JSON null; the other arrays
                // in a stage are read without that check.
                if (speak != null)
                {
                    for (int x = 0; x < speak.Count; ++x)
                    {
                        string nSpeek = speak[x].ToString();

                        obj.strSpeak.Add(nSpeek);
                    }
                }


                JsonData character = tmp["character"];
                if (character != null)
                {
                    for (int x = 0; x < character.Count; ++x)
                    {
                        string strChar = character[x].ToString();

                        obj.strCharacter.Add(strChar);
                    }
                }


                JsonData image = tmp["image"];
                if (image != null)
                {
                    for (int x = 0; x < image.Count; ++x)
                    {
                        int nImage = int.Parse(image[x].ToString());

                        obj.nHeadId.Add(nImage);
                    }
                }

                JsonData mon = tmp["guai"];
                // At most nine monster IDs are copied, so a "guai" list of 11 keeps only its first
                // 9.
                for (int x = 0; x < mon.Count && x < 9; ++x)
                {
                    obj.Moster[x] = int.Parse(mon[x].ToString());
                }

                JsonData Restrict1 = tmp["Restrict"];
                // The stage restriction holds a level requirement plus lists of item IDs and stage
                // IDs, each copied in file order.
                obj.Restrict.nLV = int.Parse(Restrict1["Level"].ToString());

                JsonData Items = Restrict1["Item"];
                for (int k = 0; k < Items.Count; ++k)
                {
                    int nID = int.Parse(Items[k].ToString());

                    obj.Restrict.ItemID.Add(nID);
                }

                JsonData GuanKaIDs = Restrict1["GuanKaID"];
                for (int k = 0; k < GuanKaIDs.Count; ++k)
                {
                    int nID = int.Parse(GuanKaIDs[k].ToString());
                    obj.Restrict.GKID.Add(nID);
                }

                JsonData Reward = tmp["Reward"];
                obj.Reward.nExp = int.Parse(Reward["Exp"].ToString());
                obj.Reward.nMoney = int.Parse(Reward["Money"].ToString());

                // These locals are JSON arrays from the stage reward and shadow the class fields
                // of the same names; the class tables ItemList, CardList and EquipList are not
                // touched here.
                JsonData ItemList = Reward["Item"];
                for (int k = 0; k < ItemList.Count; ++k)
                {
                    int nID = int.Parse(ItemList[k].ToString());

                    obj.Reward.ItemList.Add(nID);
                }

                JsonData CardList = Reward["Card"];
                for (int k = 0; k < CardList.Count; ++k)
                {
                    // Card rewards are objects with a CardID field, unlike item and equip rewards,
                    // which are plain arrays of IDs.
                    JsonData card = CardList[k];
                    int nID = int.Parse(card["CardID"].ToString());

                    obj.Reward.CardList.Add(nID);
                }

                JsonData EquipList = Reward["Equip"];
                for (int k = 0; k < EquipList.Count; ++k)
                {
                    int nID = int.Parse(EquipList[k].ToString());

                    obj.Reward.EquipList.Add(nID);
                }

                // diaoluo1 to diaoluo3 fill DropId positions 0 to 2.
                obj.DropId[0] = int.Parse(tmp["diaoluo1"].ToString());
                obj.DropId[1] = int.Parse(tmp["diaoluo2"].ToString());
                obj.DropId[2] = int.Parse(tmp["diaoluo3"].ToString());

                data.GKList.Add(obj);
            }

            // A repeated fubID throws ArgumentException and leaves the FBs read so far in FBList.
            FBList.Add(data.nFBID, data);
        }
    }

    private void AddShop(ref JsonData Shop)
    {
        if (Shop == null)
        {
            return;
        }

        GoodsList.Clear();
        GoodsIDList.Clear();
        GoodsValue.Clear();

        for (int i = 0; i < Shop.Count; ++i)
        {
            JsonData item               = Shop[i];

            ShopData data               = new ShopData();
            data.GoodsID                = int.Parse(item["Id"].ToString());
            data.GoodsName              = item["Name"].ToString();
            data.BuyType                = int.Parse(item["buytype"].ToString());
            data.Money                  = int.Parse(item["money"].ToString());
            data.Icon                   = item["Icon"].ToString();
            data.Type                   = int.Parse(item["type"].ToString());
            data.Value                  = int.Parse(item["value"].ToString());
            data.Des                    = item["describe"].ToString();
			data.m_strAtlas				= item["tuji"].ToString();


            JsonData subitem            = item["yuanbao"];
            ArrayList list              = new ArrayList();
            for (int j = 0; j < subitem.Count; ++j)
            {
                int n                   = int.Parse(subitem[j].ToString());

                list.Add(n);
            }

            // The yuanbao array becomes an int[] through the ArrayList. ToArray(typeof(int)) needs
            // every element to be a boxed int, which int.Parse above guarantees.
            data.Ingot                  = list.ToArray(typeof(int)) as int[];
            // GoodsList.Add runs before the two parallel lists are appended, so if a duplicate Id
            // throws, GoodsIDList and GoodsValue still match entry for entry.
            GoodsList.Add(data.GoodsID, data);
            GoodsIDList.Add(data.GoodsID);
            GoodsValue.Add(data.Value);
        }
    }

    /// <summary>
    /// ADD MONSTER
    /// </summary>
    /// <param name="Monster"></param>
    private void AddMonster(ref JsonData Monster)
    {
        if (Monster == null)
        {
            return;
        }
        MonsterList.Clear();

        for (int i = 0; i < Monster.Count; ++i)
        {
            JsonData item               = Monster[i];

            MonsterData data            = new MonsterData();
            data.nID                    = int.Parse(item["Id"].ToString());
            data.strName                = item["Name"].ToString();
            data.nPhysicsattack         = int.Parse(item["Physicsattack"].ToString());
            data.nMagicattack           = int.Parse(item["Magicattack"].ToString());
            data.nDef                   = int.Parse(item["Def"].ToString());
            data.nMdef                  = int.Parse(item["Mdef"].ToString());
            data.nHitrate               = int.Parse(item["Hitrate"].ToString());
            // Monsters have four skill slots, filled from Skill1 to Skill4 at positions 0 to 3.
            data.SkillList[0]           = int.Parse(item["Skill1"].ToString());
            data.SkillList[1]           = int.Parse(item["Skill2"].ToString());
            data.SkillList[2]           = int.Parse(item["Skill3"].ToString());
            data.SkillList[3]           = int.Parse(item["Skill4"].ToString());
            data.strImg 				= item["image"].ToString();
            data.nType 					= int.Parse(item["type"].ToString());
            data.nPro 					= int.Parse(item["job"].ToString());
            data.strTuji				= item["imagetuji"].ToString();

            MonsterList.Add(data.nID, data);
        }
    }

    /// <summary>
    /// ADD SKILL
    /// </summary>
    /// <param name="Skill"></param>
    private void AddSkill(ref JsonData Skill)
    {
        if (Skill == null)
        {
            return;
        }

        SkillList.Clear();

        for (int i = 0; i < Skill.Count; ++i)
        {
            JsonData item               = Skill[i];

            SkillData data              = new SkillData();
            data.nID                    = int.Parse(item["Id"].ToString());
            data.StrName                = item["Name"].ToString();
            data.strDsc                 = item["describe"].ToString();
            data.nLV                    = int.Parse(item["Grade"].ToString());
            data.nMaximumgrade          = int.Parse(item["Maximumgrade"].ToString());
            data.nActType               = int.Parse(item["activetype"].ToString());
            data.nType                  = int.Parse(item["skilltype"].ToString());
            data.nStar                  = int.Parse(item["star"].ToString());
            data.nTarget                = int.Parse(item["target"].ToString());
            data.nStatusID1             = int.Parse(item["statustypeID1"].ToString());
            data.nStatusID2             = int.Parse(item["statustypeID2"].ToString());
            data.nSkillBag1             = int.Parse(item["skillbag1"].ToString());
            data.nSkillBag2             = int.Parse(item["skillbag2"].ToString());
            data.nAttackCount           = int.Parse(item["AttackCount"].ToString());
            data.nSelectRank            = int.Parse(item["SelectRank"].ToString());
            data.fDrains                = float.Parse(item["DrainsPercent"].ToString());
            data.nDrains                = int.Parse(item["DrainsNum"].ToString());
            int nRLive                  = 0;
            data.bRLive                 = nRLive == 0?false:true;
            data.fAttackPercentage      = float.Parse(item["AttackPercentage"].ToString());
            data.strRls                 = item["rls"].ToString();
            data.strTrc                 = item["trc"].ToString();
            data.strHit                 = item["hit"].ToString();
            data.strImgBig              = item["icon"].ToString();
            // ifclose and fenshen are integer flags: 0 gives false and any other value gives true.
            // The nRLive local is reused to hold each one in turn.
            nRLive                      = int.Parse(item["ifclose"].ToString());
            data.bClose                 = nRLive == 0 ? false : true;
            nRLive                      = int.Parse(item["fenshen"].ToString());
            data.bFenShen               = nRLive == 0 ? false : true;
			data.nWakeUpID				= int.Parse(item["wakeup"].ToString());
			data.m_strAtlas				= item["tuji"].ToString();

            SkillList.Add(data.nID, data);
        }
    }

    /// <summary>
    /// ADD STATUS
    /// </summary>
    /// <param name="Status"></param>
    private void AddStatus(ref JsonData Status)
    {
        if (Status == null)
        {
            return;
        }

        StatusList.Clear();

        for (int i = 0; i < Status.Count; ++i)
        {
            JsonData item = Status[i];
            // Null elements in the status array are skipped instead of parsed.
            if( null == item ) continue;
            StatusData data = new StatusData();
            data.nID                    = int.Parse(item["Id"].ToString());
            data.strName                = item["Name"].ToString();
            data.nstatustypeID          = int.Parse(item["statustypeID"].ToString());
            data.nLV                    = int.Parse(item["Grade"].ToString());
            data.nMaxLV                 = int.Parse(item["Maximumgrade"].ToString());
            data.strHit                 = item["stt"].ToString();
            data.nContinueRound         = int.Parse(item["continueround"].ToString());
            data.nTarget                = int.Parse(item["target"].ToString());

            StatusList.Add(data.nID, data);
        }
    }

    private void AddVip(ref JsonData vipValue)
    {
        if (vipValue == null)
        {
            return;
        }

        vipDataList.Clear();

        // The VIP node is a single object, not an array. Its eight thresholds go into one VipData,
        // and each level's content array yields one content object.
        VipData item = new VipData();
        item.Vip0_YuanBao = int.Parse(vipValue["Vip0_YuanBao"].ToString());
        item.Vip1_YuanBao = int.Parse(vipValue["Vip1_YuanBao"].ToString());
        item.Vip2_YuanBao = int.Parse(vipValue["Vip2_YuanBao"].ToString());
        item.Vip3_YuanBao = int.Parse(vipValue["Vip3_YuanBao"].ToString());
        item.Vip4_YuanBao = int.Parse(vipValue["Vip4_YuanBao"].ToString());
        item.Vip5_YuanBao = int.Parse(vipValue["Vip5_YuanBao"].ToString());
        item.Vip6_YuanBao = int.Parse(vipValue["Vip6_YuanBao"].ToString());
        item.Vip7_YuanBao = int.Parse(vipValue["Vip7_YuanBao"].ToString());
        vipDataList.Add(item);

        // Level 0 content is read from the key "VipO_Content" as written.
        JsonData vip0Content = vipValue["VipO_Content"];
        VipOContent vipOItem = new VipOContent();
        // An element's position decides the field it fills: 0 is read for jingqi, 1 for cishu1, 2
        // for cishu2 and 3 for qiangduo, and later elements are ignored. Each element must carry
        // the key for its position.
        for (int i = 0; i < vip0Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vipOItem.JingQi = vip0Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vipOItem.CiShu1 = vip0Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vipOItem.CiShu2 = vip0Content[i]["cishu2"].ToString();
                    break;
                case 3:
                    vipOItem.QiangDuo = vip0Content[i]["qiangduo"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip0ContentList.Add(vipOItem);

        JsonData vip1Content = vipValue["Vip1_Content"];
        Vip1Content vip1Item = new Vip1Content();
        // VIP1 and VIP2 read only positions 0 to 2, so a fourth element is ignored for these two
        // levels.
        for (int i = 0; i < vip1Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip1Item.JingQi = vip1Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip1Item.CiShu1 = vip1Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip1Item.CiShu2 = vip1Content[i]["cishu2"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip1ContentList.Add(vip1Item);

        JsonData vip2Content = vipValue["Vip2_Content"];
        Vip2Content vip2Item = new Vip2Content();
        for (int i = 0; i < vip2Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip2Item.JingQi = vip2Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip2Item.CiShu1 = vip2Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip2Item.CiShu2 = vip2Content[i]["cishu2"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip2ContentList.Add(vip2Item);

        JsonData vip3Content = vipValue["Vip3_Content"];
        Vip3Content vip3Item = new Vip3Content();
        for (int i = 0; i < vip3Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip3Item.JingQi = vip3Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip3Item.CiShu1 = vip3Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip3Item.CiShu2 = vip3Content[i]["cishu2"].ToString();
                    break;
                case 3:
                    vip3Item.QiangDuo = vip3Content[i]["qiangduo"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip3ContentList.Add(vip3Item);

        JsonData vip4Content = vipValue["Vip4_Content"];
        Vip4Content vip4Item = new Vip4Content();
        for (int i = 0; i < vip4Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip4Item.JingQi = vip4Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip4Item.CiShu1 = vip4Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip4Item.CiShu2 = vip4Content[i]["cishu2"].ToString();
                    break;
                case 3:
                    vip4Item.QiangDuo = vip4Content[i]["qiangduo"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip4ContentList.Add(vip4Item);

        JsonData vip5Content = vipValue["Vip5_Content"];
        Vip5Content vip5Item = new Vip5Content();
        for (int i = 0; i < vip5Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip5Item.JingQi = vip5Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip5Item.CiShu1 = vip5Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip5Item.CiShu2 = vip5Content[i]["cishu2"].ToString();
                    break;
                case 3:
                    vip5Item.QiangDuo = vip5Content[i]["qiangduo"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip5ContentList.Add(vip5Item);

        JsonData vip6Content = vipValue["Vip6_Content"];
        Vip6Content vip6Item = new Vip6Content();
        for (int i = 0; i < vip6Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip6Item.JingQi = vip6Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip6Item.CiShu1 = vip6Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip6Item.CiShu2 = vip6Content[i]["cishu2"].ToString();
                    break;
                case 3:
                    vip6Item.QiangDuo = vip6Content[i]["qiangduo"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip6ContentList.Add(vip6Item);

        JsonData vip7Content = vipValue["Vip7_Content"];
        Vip7Content vip7Item = new Vip7Content();
        for (int i = 0; i < vip7Content.Count; i++)
        {
            switch (i)
            {
                case 0:
                    vip7Item.JingQi = vip7Content[i]["jingqi"].ToString();
                    break;
                case 1:
                    vip7Item.CiShu1 = vip7Content[i]["cishu1"].ToString();
                    break;
                case 2:
                    vip7Item.CiShu2 = vip7Content[i]["cishu2"].ToString();
                    break;
                case 3:
                    vip7Item.QiangDuo = vip7Content[i]["qiangduo"].ToString();
                    break;
                default:
                    break;
            }
        }
        vip7ContentList.Add(vip7Item);
		
    }
	
	private void AddMsgBoxInfo(ref JsonData _msgBoxInfoValue)
	{
		if(_msgBoxInfoValue == null)
		{
			return;
		}
		
		MsgBoxInfoList.Clear();
		
		// The cast to MsgBoxInfo accepts any int, so an ID with no named enum member is still
		// stored under its numeric value.
		string szID = "ID";
		string szContent = "Content";
		for(int i=0; i<_msgBoxInfoValue.Count; ++i)
		{
			JsonData jd = _msgBoxInfoValue[i];
			MsgBoxInfoData mbfData = new MsgBoxInfoData(int.Parse(jd[szID].ToString()), jd[szContent].ToString());
			
			// When an ID repeats, the first entry read is kept and later ones are skipped without
			// an error.
			if(MsgBoxInfoList.ContainsKey((MsgBoxInfo)mbfData.ID) == false)
			{
				MsgBoxInfoList.Add((MsgBoxInfo)mbfData.ID, mbfData);
			}
		}
	}

	/// <summary>
	/// Adds the skill awake up info.
	/// </summary>
	/// <param name="_skillAwakeUp">Skill awake up.</param>
	private void AddSkillAwakeUpInfo(ref JsonData _skillAwakeUp)
	{
		if(_skillAwakeUp == null)
		{
			return;
		}
		
		SkillAwakeUpList.Clear();

		string szSKILLLV = "SkillLv";
		string szSKILLNAME = "SkillName";
		string szCARDSTARLV = "CardStarLv";
		string szSUM = "Sum";
		string szMONEY = "Money";
		for(int i=0; i<_skillAwakeUp.Count; ++i)
		{
			JsonData jd = _skillAwakeUp[i];
			SkillAwakeUp saufData = new SkillAwakeUp();
			
			saufData.SkillLv = int.Parse(jd[szSKILLLV].ToString());
			saufData.SKillName = jd[szSKILLNAME].ToString();

			saufData.CardStarLv = int.Parse(jd[szCARDSTARLV].ToString());
			saufData.Num = int.Parse(jd[szSUM].ToString());
			saufData.Money = int.Parse(jd[szMONEY].ToString());

			// Keyed by SkillLv, so each skill level has one row; a repeated SkillLv throws
			// ArgumentException.
			SkillAwakeUpList.Add(saufData.SkillLv,saufData);
		}
	}
    /// <summary>
    /// Gets the skill by I.
    /// </summary>
    /// <param name="nID">N I.</param>
    /// <param name="data">Data.</param>
    public bool GetSkillByID (int nID, out SkillData data)
    {
        return SkillList.TryGetValue(nID,out data);
    }

	/// <summary>
	/// Gets the monster by I.
	/// </summary>
	/// <param name="nID">N I.</param>
	/// <param name="data">Data.</param>
    public void GetMonsterByID(int nID,out MonsterData data)
    {
        // data is null when nID is missing, and that null is the only sign of a miss.
        MonsterList.TryGetValue(nID, out data);
    }

    public void GetGoodsByID(int nID, out ShopData data)
    {
        // Same lookup as GetGoods, but the result of TryGetValue is dropped, so callers detect a
        // miss only by data being null.
        GoodsList.TryGetValue(nID, out data);
    }

    private void AddPay(ref JsonData PayInterface)
    {
        if (PayInterface == null)
        {
            return;
        }

        // Both pay tables are rebuilt from scratch on each call.
        channel_data.Clear();
        paydata_list.Clear();

        for (int i = 0; i < PayInterface.Count; ++i)
        {
            JsonData item = PayInterface[i];

            PayInterfaceData data = new PayInterfaceData();

            data.code = int.Parse(item["code"].ToString());
            data.channel = int.Parse(item["channel"].ToString());
            data.name = item["name"].ToString();

            data.strUrl = item["strURL"].ToString();

            data.versionCheckURL = item["versionCheckURL"].ToString();
            data.forumUrl = item["forumUrl"].ToString();
            data.listUrl = item["listUrl"].ToString();
            data.className = item["className"].ToString();
            data.actionName = item["actionName"].ToString();
            data.pfUser = item["pfUser"].ToString();

            // Each flag is true only when the value prints exactly as "True". A JSON boolean true
            // prints that way, while a string "true" or a number 1 gives false.
            if (item["isLogin"].ToString() == "True")
            {
                data.isLogin = true;
            }
            else
            {
                data.isLogin = false;
            }

            if (item["isNeedReturn"].ToString() == "True")
            {
                data.isNeedReturn = true;
            }
            else
            {
                data.isNeedReturn = false;
            }

            if (item["isUpdate"].ToString() == "True")
            {
                data.isUpdate = true;
            }
            else
            {
                data.isUpdate = false;
            }

            if (item["isShowUpdateDialog"].ToString() == "True")
            {
                data.isShowUpdateDialog = true;
            }
            else
            {
                data.isShowUpdateDialog = false;
            }

            if (item["isPfHide"].ToString() == "True")
            {
                data.isPfHide = true;
            }
            else
            {
                data.isPfHide = false;
            }

            if (item["isLogout"].ToString() == "True")
            {
                data.isLogout = true;
            }
            else
            {
                data.isLogout = false;
            }
            
            if (item["isSaveActivity"].ToString() == "True")
            {
                data.isSaveActivity = true;
            }
            else
            {
                data.isSaveActivity = false;
            }

            if (item["isOwn"].ToString() == "True")
            {
                data.isOwn = true;
            }
            else
            {
                data.isOwn = false;
            }

            // channel_data is keyed by channel, so a repeated channel throws ArgumentException;
            // Awake needs an entry whose channel is 0.
            channel_data.Add(data.channel, data);
            paydata_list.Add(data.code, channel_data);
        }
    }

    private void AddPlatform(ref JsonData Platform)
    {
        // The method goes on only when the array has zero or one element; with more, it returns
        // and leaves payinterfaceList unchanged.
        if (Platform == null || Platform.Count > 1)
        {
            return;
        }

        payinterfaceList.Clear();

        for (int i = 0; i < Platform.Count; ++i )
        {
            // Reads element 0, the single entry allowed by the check above.
            JsonData item = Platform[0];
            PlatformData data = new PlatformData();
            data.pay_code = int.Parse(item["pay_code"].ToString());
            Debug.Log(data.pay_code);
            data.isDebug = int.Parse(item["isDebug"].ToString());
            data.channel = int.Parse(item["channel"].ToString());
            payinterfaceList.Add(data);
        }
        
    }


}
