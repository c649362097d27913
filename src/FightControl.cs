/*
 * Sets up and runs a card battle scene. At wake it maps nine formation indices onto eighteen
 * numbered slots under BattleParent. It then creates one card object for each occupied enemy and
 * own slot, using data from the LoadData, LocatValue and CommonData components on the persistent
 * DontDestory object. Each card is stored in memberlist under its slot number, which the boss
 * index, the slot lookups and the camp queries all share. Update runs a three-state machine: ready
 * starts a coroutine that drops the cards into place and then switches to fighting, while fighting
 * and end each start one FightIng coroutine once. Battle speed lives in CommonData.FightSpeed and
 * is applied through Time.timeScale, which goes back to 1 when the component is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Bundles the five values for one hit: a ResultData, an ActionData, two GameObjects and a
/// SkillData. The constructor assigns its arguments in order to result, Act, obj, tar and skill.
/// </summary>
[System.Serializable]
public struct HitPrams
{
    public ResultData result;
    public ActionData Act;
    public GameObject obj;
    public GameObject tar;
    public SkillData skill;
    public HitPrams(ResultData parms, ActionData parms1, GameObject parms2, GameObject parms3, SkillData parms4)
    {
        result = parms;
        Act = parms1;
        obj = parms2;
        tar = parms3;
        skill = parms4;
    }
}


/// <summary>
/// Needs a FightIng component on the same GameObject and a scene object named DontDestory, because
/// Awake calls GetComponent on the result of GameObject.Find and throws a null reference if that
/// object is missing.
/// </summary>
public class FightControl : MonoBehaviour {

    private LocatValue playValue;
    private LoadData myData;
    private GameObject GameMain;
    /// <summary>
    /// Passed to CardScale.SetShakeObj for own cards in the second and third rows. Start replaces
    /// it with the spawned scene effect when there is one.
    /// </summary>
    public GameObject shake;

	/// <summary>
	/// Its children are named by slot number, "0" to "17". Setformation finds each slot by that
	/// name and parents the card under it.
	/// </summary>
	public GameObject BattleParent;
	public GameObject battleobj;

	private Vector3 vecCenterPos;
    private CommonData common;
    public UIAtlas kapai;
    /// <summary>
    /// Atlases by name, filled in Awake with only the "kapai" atlas when one is assigned. A card
    /// whose atlas name is anything else keeps the prefab's atlas.
    /// </summary>
    private Dictionary<string, UIAtlas> AtlasList;
    public GameObject FightCardPre;
    private FightIng fight;
    /// <summary>
    /// Phases read by Update. PlayerCardDown moves the state from ready to fighting.
    /// </summary>
    public enum BattleState
    {
        ready = 0,
        fighting = 1,
        end = 2,
    }

    public Transform goSpeedSprite;
    /// <summary>
    /// Applied to Time.timeScale in Awake, then replaced in Start by the saved
    /// CommonData.FightSpeed.
    /// </summary>
    public float TimeScale = 1;

	void Awake() 
	{
        // Speed table indexed by curSpeedIndex: 1x, 1.5x and 2x.
        speed[0] = 1f;
        speed[1] = 1.5f;
        speed[2] = 2f;

        Time.timeScale = TimeScale;
		
       fight = this.gameObject.GetComponent<FightIng>();
       AtlasList = new Dictionary<string, UIAtlas>();
       memberlist = new Dictionary<int, GameObject>();

       // Formation index i (0 to 8) maps to slot Self[i] for own cards and Enemy[i] for enemy
       // cards. The 18 slots therefore form three rows of six, with columns 0 to 2 own and 3 to 5
       // enemy. For example, index 4 is own slot 7 and enemy slot 10.
       Self = new int[3 * 3] { 0, 1, 2, 6, 7, 8, 12, 13, 14 };
       Enemy = new int[3 * 3] { 3, 4, 5, 9, 10, 11, 15, 16, 17 };
       SelfCard = new Vector3[3 * 3];
       EnemyCard = new Vector3[3 * 3];

        // -1 means no boss. Setformation sets it to the enemy slot of a monster of type 3.
        nBossIndex = -1;
        
        GameMain = GameObject.Find("DontDestory");
       myData = GameMain.GetComponent<LoadData>();
        playValue = GameMain.GetComponent<LocatValue>();
        
        common = GameMain.GetComponent<CommonData>();
        
        if (kapai != null)
        {
            AtlasList.Add("kapai", kapai);
        }

        // Runs in Awake so memberlist is filled before the first Update starts the drop-in
        // coroutine.
        Setformation();
    }

    //////////////清理战斗使用的卡牌实例////////////////
    private void   ClearMemberList()
    {
      // Destroys every card object and empties the map, so a rebuild in Setformation does not hit
      // duplicate keys in Dictionary.Add.
      if (memberlist == null)
        return;
       foreach(KeyValuePair<int, GameObject> pair in memberlist)
        Destroy(pair.Value);
      memberlist.Clear();
    }

    /////////////通过index获取 卡牌gameobject////////////
    public void GetMemberById(int nID, out GameObject obj)
    {
        // obj comes back null when no card occupies slot nID. The key is a slot number, not a
        // formation index.
        memberlist.TryGetValue(nID, out obj);
    }

    /////////////战斗加速////////////////////////////////
    private void FightSpeedUp(GameObject obj)
    {
        // Cycles 0, 1, 2 and back to 0. From index 2 the next call gives speed 1 and sprite X1.
        curSpeedIndex++;

        if (curSpeedIndex > 2)
        {
            curSpeedIndex = 0;
        }
        if (obj != null)
            obj.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "X" + (curSpeedIndex + 1);
       
        // Stored in CommonData so Start in the next battle restores the same speed and button
        // sprite.
        common.FightSpeed = speed[curSpeedIndex];
        Time.timeScale = common.FightSpeed;
        Debug.Log(Time.timeScale);
    }
    private readonly float[] speed = new float[3];
    /// <summary>
    /// Card objects keyed by slot number, 0 to 17.
    /// </summary>
    private Dictionary<int, GameObject> memberlist;
    private int[] Self;
    private int[] Enemy;
    /// <summary>
    /// Target positions per formation index for the drop-in animation, filled by GetCardNextPos.
    /// </summary>
    private Vector3[] SelfCard;
    private Vector3[] EnemyCard;
    private int nBossIndex;
    /// <summary>
    /// Index into speed. Start sets it from the saved speed.
    /// </summary>
    private int curSpeedIndex;

    ////////////卡牌布阵/////////////////////
    private void Setformation()
    {
        ClearMemberList();
        // The team leader arrives as a slot number and is converted to a formation index so it can
        // be compared with i. It stays -1 if that slot is not an own slot.
        int Index = GetCurIndexByPos(common.GetTeamLeader());
        for (int i = 0; i < 9; i++)
        {
          
            // Enemy side: an id above zero means this enemy formation index is occupied.
            int Id = common.GetFormationbyIndex(i);
            if (Id > 0)
            {
                Transform EnemyFormation = BattleParent.transform.FindChild(Enemy[i].ToString());
                GameObject cardObj = Instantiate(FightCardPre, Vector3.zero, Quaternion.identity) as GameObject;
                string strtmp = "job_";
                string strResource = string.Empty;

                Transform touxiangsprite = cardObj.transform.FindChild("Sprite_touxiang");
				UISprite OutSprite = null;
                if (touxiangsprite != null)
				{
					OutSprite = touxiangsprite.GetComponent<UISprite>();
				}
                // Star drives the quality frame and the high-level marker below. It stays 0 if the
                // data lookup returns null or the fight type matches no case.
                int Star = 0;
                // Default enemy scale. A boss gets 1 x 1 instead.
                Vector3 vec = new Vector3(0.5f, 0.5f, 1f);
                // Fight type 2 uses player card data for enemies, while types 1, 3 and 4 use
                // monster data.
                switch (common.GetFightType())
                {
                    case 2:
                        {
                            CardData data = new CardData();
                            myData.GetCard(Id, out data);
                            
                            if (data != null)
                            {
                                strtmp += data.nPro.ToString();
                                strResource = data.strImg;
                            }
                            if (data == null) break;

                            Transform xing = cardObj.transform.FindChild("PanelXing/xingxing");
                            // Turns on one star sprite per star level, Sprite_1 up to
                            // Sprite_nStar.
                            for (int tt = 0; tt < data.nStar; tt++)
                            {
                                string strSprite = "Sprite_" + (tt + 1);
                                xing.FindChild(strSprite).gameObject.SetActive(true);
                            }
                            UIAtlas atlas = null;
                            AtlasList.TryGetValue(data.strImgTuJi, out atlas);
                            if (atlas != null)
                            {
                                OutSprite.atlas = atlas;
                            }
                            Star = data.nStar;
                            
                            // Clamps Star to at least one, so the frame name below is never
                            // dikuang_000 for card data.
                            if (Star < 1) Star = 1;
                            break;
                        }
                    case 1:
                    case 3:
                    case 4:
                        {
                            MonsterData data = new MonsterData();
                            myData.GetMonsterByID(Id, out data);
                            if (data != null)
                                strResource = data.strImg;
                            if (data == null) break;
                            // Monster type 1 uses its profession and one star. Type 2 shows at
                            // four stars. Type 3 shows at four stars, full scale, and is recorded
                            // as the boss. Any other type keeps Star 0.
                            switch (data.nType)
                            {
                                case 1:
                                    Star = 1;
                                    strtmp += data.nPro.ToString();
                                    break;
                                case 2:
                                    Star = 4;
                                    strtmp += "4"; break;
                                case 3:
                                    Star = 4; vec.x = 1; vec.y = 1;
                                    strtmp += "5";
                                    nBossIndex = Enemy[i];
                                    break;
                            }
                            UIAtlas atlas = null;
                            AtlasList.TryGetValue(data.strTuji, out atlas);
                            if (atlas != null)
                            {
                                OutSprite.atlas = atlas;
                            }

                            // Monsters hide the whole star panel.
                            cardObj.transform.FindChild("PanelXing").gameObject.SetActive(false);
                           
                            break;
                        }
                }

                strtmp = string.Empty;
                // Builds the quality frame name from Star; for example, Star 4 gives dikuang_004.
                strtmp = "dikuang_00" + Star.ToString();
                cardObj.transform.FindChild("Sprite_pinzhi").GetComponent<UISprite>().spriteName = strtmp;

                // Cards of four or more stars show the gaojikapai child. It is switched off
                // explicitly otherwise, so the prefab's default state does not matter.
                if (Star >= 4)
                {
                    cardObj.transform.FindChild("gaojikapai").gameObject.SetActive(true);
                }
                else
                {
                    cardObj.transform.FindChild("gaojikapai").gameObject.SetActive(false);
                }
                
                if (touxiangsprite != null)
                {
                    touxiangsprite.GetComponent<UISprite>().spriteName = strResource;

                    Rect rtmp = touxiangsprite.GetComponent<UISprite>().GetAtlasSprite().outer;
                }
                // The slot's world position is written as localPosition while the card has no
                // parent yet, so it equals the world position. Assigning the parent afterwards
                // keeps that world position.
                cardObj.transform.localPosition = EnemyFormation.position;
                cardObj.transform.parent = EnemyFormation;
                cardObj.transform.localScale = vec;
                cardObj.SetActive(true);
                // Dictionary.Add throws if the slot already holds a card, which ClearMemberList
                // prevents on a rebuild.
                memberlist.Add(Enemy[i], cardObj);
            }

            // Own side: a value of zero or more is a server-side card id for this formation index.
            int MyId = common.GetMyFormationIndex(i);
            if (MyId >= 0)
            {
                CardValue cardvalue = new CardValue();
                CardData data = new CardData();
                
                // For the friend's index no lookup is made, so data stays the freshly constructed
                // CardData with its default field values.
                if (i != common.GetFriendIndex())
                {
                    // A null result skips only the own card for this index. The enemy card for the
                    // same index has already been placed above.
                    playValue.GetCardBySeverID(MyId, ref cardvalue);
                    if(cardvalue == null)
                    {
                        continue;
                    }
                    myData.GetCard(cardvalue.id, out data);
                }
                if(data!=null)
                {
                    
                    Transform SelfFormation = BattleParent.transform.FindChild(Self[i].ToString());
                    GameObject cardObj = Instantiate(FightCardPre, Vector3.zero, Quaternion.identity) as GameObject;
                    if (cardObj == null)
                    {
                        continue;
                    }
                    // Marks the leader's card with the duizhang sprite.
                    if (i == Index)
                    {
                        UISprite Source = cardObj.transform.FindChild("Sprite_laiyuan").GetComponent<UISprite>();
                        if (Source != null)
                        {
                            Source.spriteName = "duizhang";
                            Source.gameObject.SetActive(true);
                        }
                    }

                    string strtmp = "job_" + data.nPro.ToString();
                    strtmp = "dikuang_00" + data.nStar.ToString();

                    cardObj.transform.FindChild("Sprite_pinzhi").GetComponent<UISprite>().spriteName = strtmp;
                    if (data.nStar >= 4)
                    {
                        cardObj.transform.FindChild("gaojikapai").gameObject.SetActive(true);
                    }
                    else
                    {
                        cardObj.transform.FindChild("gaojikapai").gameObject.SetActive(false);
                    }

                    Transform touxiangsprite = cardObj.transform.FindChild("Sprite_touxiang");
                    if (touxiangsprite != null)
                    {
                        UIAtlas atlas = null;
                        AtlasList.TryGetValue(data.strImgTuJi, out atlas);
							if( atlas != null )
							{
								touxiangsprite.GetComponent<UISprite>().atlas = atlas;
							}
                        touxiangsprite.GetComponent<UISprite>().spriteName = data.strImg;

                        Rect rtmp = touxiangsprite.GetComponent<UISprite>().GetAtlasSprite().outer;
                    }
                   

                    Transform xing = cardObj.transform.FindChild("PanelXing/xingxing");
                    for(int tt = 0; tt < data.nStar; tt++)
                    {
                        string strSprite = "Sprite_" + (tt + 1);
                        xing.FindChild(strSprite).gameObject.SetActive(true);
                    }
                    
                    cardObj.transform.localPosition = SelfFormation.position;
                    cardObj.transform.parent = SelfFormation;
                    // Own cards start at 0.6 scale. PlayerCardDown later animates them to 0.58 x
                    // 0.48.
                    cardObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    cardObj.SetActive(true);
                    memberlist.Add(Self[i], cardObj);
                }
            }
        }
    }
    ////////////获取卡牌偏移后的最终位置//////////
    private void GetCardNextPos()
    {
        // Targets are taken from each card's parent slot world position: own cards go 1400 units
        // above it and enemy cards 1100 below. For example, a slot at y 100 gives an own target at
        // y 1500 and an enemy target at y -1000.
        for (int i = 0; i < 9; i++)
        {
            if (memberlist.ContainsKey(Self[i]))
            {
                GameObject obj = null;
                memberlist.TryGetValue(Self[i], out obj);
                if (obj == null)
                {
                    continue;
                }
                SelfCard[i] = obj.transform.parent.position;
                SelfCard[i].y += 1400f;
            }
            if (memberlist.ContainsKey(Enemy[i]))
            {
                GameObject obj = null;
                memberlist.TryGetValue(Enemy[i], out obj);
                if (obj == null)
                {
                    continue;
                }
                EnemyCard[i] = obj.transform.parent.position;
                EnemyCard[i].y -= 1100f;
            }
        }
    }
    /// <summary>
    /// Each flag makes Update start its coroutine only once.
    /// </summary>
    private bool m_bIsCardsDown;

    private bool m_bIsStartFight;
    private bool m_bIsFinishedBattle;

	/// <summary>
	/// After a 0.5-second wait, animates cards into place one at a time, 0.2 seconds apart. Own
	/// rows go first (formation indices 0-2, 3-5, 6-8), then enemy rows in the same order. The
	/// waits scale with Time.timeScale, so at speed 2 each step takes 0.1 real seconds. When done,
	/// it switches the state to fighting.
	/// </summary>
	private IEnumerator PlayerCardDown()
    {      
        // Set before the first yield. StartCoroutine runs up to that yield at once, so the next
        // Update sees the flag and does not start a second copy.
        m_bIsCardsDown = true;
        GetCardNextPos();
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 3; i++)
            {
                if (memberlist.ContainsKey(Self[i]))
                {
                    GameObject obj = null;
                    memberlist.TryGetValue(Self[i], out obj);
                    if (obj == null)
                    {
                        continue;
                    }
                    Vector3 pos = SelfCard[i];
                    // The own first row aims 20 units above its target, the third row 20 below,
                    // and the middle row exactly on it.
                    pos.y += 20f;
                    CardScale card = obj.GetComponent<CardScale>();
                    // Each card gets its slot object, a final scale of 0.58 x 0.48 and the target
                    // position. SetShakeObj is not called for this row.
                    card.SetData(obj.transform.parent.gameObject, new Vector3(0.58f, 0.48f, 1f), pos, 3);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            for (int i = 3; i < 6; i++)
            {
                if (memberlist.ContainsKey(Self[i]))
                {
                    GameObject obj = null;
                    memberlist.TryGetValue(Self[i], out obj);
                    if (obj == null)
                    {
                        continue;
                    }
                    Vector3 pos = SelfCard[i];
                    pos.y -= 900f;
                    CardScale card = obj.GetComponent<CardScale>();
                    card.SetData(obj.transform.parent.gameObject, new Vector3(0.58f, 0.48f, 1f), SelfCard[i], 3);
                    // Own cards in rows two and three are given the shake object.
                    card.SetShakeObj(shake);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            for (int i = 6; i < 9; i++)
            {
                if (memberlist.ContainsKey(Self[i]))
                {
                    GameObject obj = null;
                    memberlist.TryGetValue(Self[i], out obj);
                    if (obj == null)
                    {
                        continue;
                    }
                    Vector3 pos = SelfCard[i];
                    pos.y -= 20f;
                    CardScale card = obj.GetComponent<CardScale>();
                    card.SetData(obj.transform.parent.gameObject, new Vector3(0.58f, 0.48f, 1f), pos, 3);
                    card.SetShakeObj(shake);
                    yield return new WaitForSeconds(0.2f);
                }
            }

            for (int i = 0; i < 3; i++)
            {
               if (memberlist.ContainsKey(Enemy[i]))
                {
                    GameObject obj = null;
                    memberlist.TryGetValue(Enemy[i], out obj);
                    if (obj == null)
                    {
                        continue;
                    }
                    Vector3 pos = EnemyCard[i];
                    pos.y -= 20f;
                    CardScale card = obj.GetComponent<CardScale>();
                    // The boss card scales to 0.7 x 0.7 instead of the regular 0.58 x 0.48.
                    if (nBossIndex != -1 && nBossIndex == Enemy[i])
                    { card.SetData(obj.transform.parent.gameObject, new Vector3(0.7f, 0.7f, 1f), pos, 3); }
                    else
                    {
                        card.SetData(obj.transform.parent.gameObject, new Vector3(0.58f, 0.48f, 1f), pos, 3);
                    }
                    // Enemy cards have their shake object cleared.
                    card.SetShakeObj(null);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            for (int i = 3; i < 6; i++)
            {
               if (memberlist.ContainsKey(Enemy[i]))
               {
                    GameObject obj = null;
                    memberlist.TryGetValue(Enemy[i], out obj);
                    if (obj == null)
                    {
                        continue;
                    }
                    Vector3 pos = EnemyCard[i];
                    CardScale card = obj.GetComponent<CardScale>();
                    if (nBossIndex != -1 && nBossIndex == Enemy[i])
                    { card.SetData(obj.transform.parent.gameObject, new Vector3(0.7f, 0.7f, 1f), pos, 3); }
                    else
                    {
                        card.SetData(obj.transform.parent.gameObject, new Vector3(0.58f, 0.48f, 1f), pos, 3);
                    }
                    card.SetShakeObj(null);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            for (int i = 6; i < 9; i++)
            {
                if (memberlist.ContainsKey(Enemy[i]))
                {
                    GameObject obj = null;
                    memberlist.TryGetValue(Enemy[i], out obj);
                    if (obj == null)
                    {
                        continue;
                    }
                    Vector3 pos = EnemyCard[i];
                    pos.y +=  20f;
                    CardScale card = obj.GetComponent<CardScale>();
                    if (nBossIndex != -1 && nBossIndex == Enemy[i])
                    { card.SetData(obj.transform.parent.gameObject, new Vector3(0.7f, 0.7f, 1f), pos, 3); }
                    else
                    {
                        card.SetData(obj.transform.parent.gameObject, new Vector3(0.58f, 0.48f, 1f), pos, 3);
                    }
                    card.SetShakeObj(null);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            yield return new WaitForSeconds(0.2f);
            // Moves the state machine on, so the next Update starts the fight coroutine.
            battleState = BattleState.fighting;
    }

    public int GetBossIndex()
    {
        return nBossIndex;
    }
    /// <summary>
    /// Starts in ready, so the first Update launches PlayerCardDown.
    /// </summary>
    public BattleState battleState = BattleState.ready;
    
    

    void Start () {

        m_bIsCardsDown = false;
        m_bIsStartFight = false;
        m_bIsFinishedBattle = false;

        // A scene effect handed over through CommonData is spawned under battleobj and becomes the
        // shake object. Clearing it afterwards means each handed-over effect is used for one
        // battle only.
        GameObject tmp = common.GetCurSeceneEFfect();
        if (tmp != null)
        {
            GameObject sceneEffect = Instantiate(tmp, new Vector3(0, 0, 443f), Quaternion.identity) as GameObject;
            if (sceneEffect != null)
            {
                sceneEffect.transform.parent = battleobj.transform;
                sceneEffect.transform.localScale = new Vector3(0.00119f, 0.00053f, 1);
                sceneEffect.SetActive(true);
                shake = sceneEffect;
            }
        }
        common.SetCurSeceneEffect(null);

        // Finds which table entry equals the saved speed; for example, a saved 1.5 gives index 1
        // and sprite X2. If none matches, ig stays 0, curSpeedIndex keeps its default of 0 and the
        // button shows X0.
        int ig = 0;
       for(int i = 0; i < 3; i++)
        {
            if (common.FightSpeed == speed[i])
            {
                curSpeedIndex = i;
                ig = i + 1;
            }
        }
        goSpeedSprite.FindChild("Background").GetComponent<UISprite>().spriteName = "X" + ig;

        Time.timeScale = common.FightSpeed;
    }

    void OnDisable()
    {
        // Restores normal time so scenes loaded after the battle do not run at battle speed.
        Time.timeScale = 1;
    }

	void Update()
	{
        // Forces a full garbage collection every 50th frame.
        if (Time.frameCount % 50 == 0)
        {
            System.GC.Collect();
        }
        // Each branch starts its coroutine once, guarded by its flag. Nothing in this class sets
        // end; that state is reached only by assigning the public battleState field.
        switch (battleState)
		{
		case BattleState.ready:
			{
				if (m_bIsCardsDown == false)
				{
					StartCoroutine(PlayerCardDown());
				}
			}
			break;
		case BattleState.fighting:
			{
				if (m_bIsStartFight == false)
				{   
                    m_bIsStartFight = true;
                    // Both coroutines receive the FightIng component's own fightdata.
                    StartCoroutine(fight.Fighting(fight.fightdata));
				}
			}
			break;
		case BattleState.end:
			{
				if (m_bIsFinishedBattle == false)
				{
					m_bIsFinishedBattle = true;
					StartCoroutine( fight.FinishBattle(fight.fightdata));
				}
			}
			break;
		}
	}
    /// <summary>
    /// Returns -1 for positions outside 0 to 17, 0 for own slots and 1 for the rest; for example, 7
    /// gives 0 and 9 gives 1.
    /// </summary>
    public int GetCampByPos(int nPos)
    {
        if (nPos < 0 || nPos > 17)
        {
            return -1;
        }
        for(int i = 0; i < 9; i++)
        {
            if(Self[i]==nPos)
            {
                return 0;
            }
        }
        return 1;
    }
    /// <summary>
    /// Maps a slot number back to its own-side formation index; for example, 12 gives 6. Enemy
    /// slots and unknown numbers give -1.
    /// </summary>
    public int GetCurIndexByPos(int nPos)
    {
        for (int i = 0; i < 9; i++)
        {
            if (nPos == Self[i])
            {
                return i;
            }
        }
        return -1;
    }
}
