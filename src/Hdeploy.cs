/*
 * Drives a card detail screen in Unity: it shows one card's equipment, portrait, stars, skills and
 * awakening slots, computes and shows its stats and combat power, and routes button clicks to
 * other panels, message boxes, server requests or scenes. Start fetches shared components from the
 * persistent "DontDestory" object and, for state 2 or 3, calls RefreshHdeploy, which draws the
 * screen and then calls RefreshSwardValue for the numbers. Three panels, mainHdeploy, SkillInfo
 * and Talent, are switched by BtnSkill, RefreshSkillInfo and BtnReturn. The handlers talk to each
 * other through comDate fields, chiefly gCurrBagClickCardSeverId, gCurClickSkillIndexOfCard and
 * gBagEquipType, which must be set before a handler that reads them runs. Several handlers are
 * called by name, through Press.functionName or message box callbacks, so renaming them breaks
 * those links.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Its handlers are wired by method name from UI buttons and message boxes, so their names are part
/// of the scene setup.
/// </summary>
public class Hdeploy : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start and set as the Press target of the card and equipment buttons, so
    /// their clicks are sent to that object and not to this one.
    /// </summary>
    private GameObject messageMain;
    private GameObject msgObj;
    private GameObject temp;
    public GameObject playerJingQi;  
	/// <summary>
	/// The same three levels, 5, 15 and 25, are written as literals in RefreshHdeploy and
	/// ActiveSkill0 to ActiveSkill2, so changing this array alone does not move those thresholds.
	/// </summary>
	public int[] LV = { 5, 15, 25 }; 
	public GameObject mainHdeploy;
    //卡牌信息
    public UISprite CurSkillIcon;
	public UILabel CurSkillName;
	public UILabel CurSkillContent;
	public UISprite NextSkillIcon;
	public UILabel NextSkillName;
	public UILabel NextSkillContent;
	public UISprite NeedCardIcon;
	public UILabel NeedCardNum;
	public UILabel NeedMoney;
	public Press ReturnBtn;
    
    //技能信息
    public GameObject SkillInfo;
	public GameObject Talent;
	public UISprite TalentIcon;
	public UILabel TalentName;
    public UILabel TalentInfo;
    public UILabel NextTalentInfo;
	public Press TalentReturnBtn;
	public GameObject tianfuStarCur;
	public GameObject tianfuStar1;
	public GameObject tianfuStar2;
	public GameObject tianfuStar3;
	public GameObject tianfuStar4;
	public GameObject tianfuStar5;
    public GameObject jineng1;
    public GameObject jineng2;
    public GameObject jineng3;
    public GameObject jineng4;

    public UILabel CardName;
    public UILabel CardLv;
    public UILabel CardLeader;
    public UISprite NormalSKillIcon;
    /// <summary>
    /// RefreshHdeploy indexes slots 0 to 2, so it needs at least three entries, and each must carry
    /// a UIButton and a TweenColor component.
    /// </summary>
    public UISprite[] AwakeUpSKillIcon;
    private LocatValue playerValue;  
    private LoadData loadData;       
    private ComChainingDate comDate;
    private CommonData comDateMsgBox;
    private MsgReceipt msgReceipt;
    /// <summary>
    /// -1 means no card is shown. RefreshHdeploy sets it to the card's level, SelectWuQi,
    /// SelectZhuangBei and SelectZuoQi refuse to act while it is -1, and HZ2Bag passes it on as the
    /// bag's equipment level filter.
    /// </summary>
    private int currClickCardLv = -1;
    /// <summary>
    /// Every component is taken from the object named "DontDestory", so that object must exist with
    /// all five components before this scene starts. The fields must be filled before
    /// RefreshHdeploy runs, because it uses them all.
    /// </summary>
    void Start()
    {
        // Reset here so that an earlier value is never taken to mean a card is shown before a
        // refresh has run.
        currClickCardLv = -1;
        messageMain = GameObject.Find("MessageMain");
        GameObject go = GameObject.Find("DontDestory");
        temp = (GameObject)Resources.Load(@"changjing/dengjitishi/dengjitishi");
        playerValue = go.GetComponent<LocatValue>();
        loadData = go.GetComponent<LoadData>();
        comDate = go.GetComponent<ComChainingDate>();
        comDateMsgBox = go.GetComponent<CommonData>();
        msgReceipt = go.GetComponent<MsgReceipt>();
        // States 2 and 3 both draw the screen. State 1 and any other value leave the panels as the
        // scene laid them out.
        if (comDate.gCurHdeployState == 3)
        {
            RefreshHdeploy();
        }

        if (comDate.gCurHdeployState == 1)
        {

        }
        if (comDate.gCurHdeployState == 2)
        {
            RefreshHdeploy();
        }
    }

    /// <summary>
    /// Draws the screen for the card whose server id is in comDate.nCrBCardSeverId. It fills
    /// equipment slots, the frame and portrait, stars, the two skill slots and the three awakening
    /// slots. It then redraws equipment when returning from the bag and finally wires the return
    /// buttons and shows the main panel.
    /// </summary>
    void RefreshHdeploy()
    {
        // -1 means no card is selected. In that case only gSkillRestCardSeverId is cleared, and
        // the card, skill and awakening parts are skipped.
        if (comDate.nCrBCardSeverId != -1)//点击界面上卡牌
        {
            CardData cardData = new CardData();
            CardValue CV = new CardValue();
            Transform card_TS = mainHdeploy.transform.FindChild("kapai");//卡牌
            // A value of 1 is a view-only mode: the skill reset button is hidden and the weapon,
            // armor, mount and card buttons stop responding.
            if (comDate.gIsLookProperty == 1)
            {
                mainHdeploy.transform.FindChild("Button_czjn").gameObject.SetActive(false);
                mainHdeploy.transform.FindChild("Button_wuqi").GetComponent<UIButton>().isEnabled = false;
                mainHdeploy.transform.FindChild("Button_zhuangbei").GetComponent<UIButton>().isEnabled = false;
				mainHdeploy.transform.FindChild("Button_zuoqi").GetComponent<UIButton>().isEnabled = false;
                card_TS.GetComponent<UIButton>().isEnabled = false;
            }
            // Disabled whenever the child exists, whatever the mode.
            Transform gongming_TS = mainHdeploy.transform.FindChild("Button_fabao");//功铭
            if (gongming_TS != null)
            {
                gongming_TS.GetComponent<UIButton>().isEnabled = false;
            }
            // GetCardBySeverID fills CV by ref. When it fails, CV keeps its newly constructed
            // values, and the equipment, card and skill drawing below is skipped.
            if (playerValue.GetCardBySeverID(comDate.nCrBCardSeverId, ref CV))
            {
                // Zero marks an empty slot. The button each equipment is drawn into depends on its
                // nType, not on its index in the array.
                for (int i = 0; i < CV.equips.Length; i++)
                {
                    if (CV.equips[i] != 0)
                    {
                        EquipData equipData = new EquipData();
                        if (loadData.GetEquip(CV.equips[i], out equipData))
                        {
                            // Quality 1 to 5 picks background ICON_01 to ICON_05. For example,
                            // quality 3 gives ICON_03. Any other quality leaves the background as
                            // it was.
                            int quality = loadData.EquipList[CV.equips[i]].nQuality;
                            if (equipData.nType == (int)Property.EquipType.Wuqi)//点击界面上的武器
                            {
                                Transform FNumSpace_wuqi_TS = mainHdeploy.transform.FindChild("Button_wuqi");//武器
                                FNumSpace_wuqi_TS.FindChild("Sprite (wuqi)").GetComponent<UISprite>().spriteName = equipData.strImg;
                               
                                switch (quality)
                                {
                                    case 1: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_01"; break;
                                    case 2: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_02"; break;
                                    case 3: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_03"; break;
                                    case 4: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_04"; break;
                                    case 5: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_05"; break;
                                    default: break;
                                }
                                if (FNumSpace_wuqi_TS.GetComponent<Press>() != null)
                                {
                                    FNumSpace_wuqi_TS.GetComponent<Press>().target = messageMain;
                                }
                            }
                            else if (equipData.nType == (int)Property.EquipType.Zhuangbei)
                            {
                                Transform FNumSpace_zhuangbei_TS = mainHdeploy.transform.FindChild("Button_zhuangbei");//防具
                                FNumSpace_zhuangbei_TS.FindChild("Sprite (zhuangbei)").GetComponent<UISprite>().spriteName = equipData.strImg;
                                switch (quality)
                                {
                                    case 1: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_01"; break;
                                    case 2: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_02"; break;
                                    case 3: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_03"; break;
                                    case 4: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_04"; break;
                                    case 5: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_05"; break;
                                    default: break;
                                }
                                if (FNumSpace_zhuangbei_TS.GetComponent<Press>() != null)
                                {
                                    FNumSpace_zhuangbei_TS.GetComponent<Press>().target = messageMain;
                                }
                            }
							else if (equipData.nType == 3)
							{
								Transform FNumSpace_zuoqi_TS = mainHdeploy.transform.FindChild("Button_zuoqi");//坐骑
								FNumSpace_zuoqi_TS.FindChild("Sprite (zuoqi)").GetComponent<UISprite>().spriteName = equipData.strImg;
								switch (quality)
								{
									case 1: FNumSpace_zuoqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_01"; break;
									case 2: FNumSpace_zuoqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_02"; break;
									case 3: FNumSpace_zuoqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_03"; break;
									case 4: FNumSpace_zuoqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_04"; break;
									case 5: FNumSpace_zuoqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_05"; break;
									default: break;
								}
								if (FNumSpace_zuoqi_TS.GetComponent<Press>() != null)
								{
									FNumSpace_zuoqi_TS.GetComponent<Press>().target = messageMain;
								}
							}
                        }
                    }
                }
                // Everything drawn from here on needs the static card data for CV.id. If it is not
                // found, the name, level, frame and skills keep their previous contents.
                if (loadData.GetCard(CV.id, out cardData))
                {
                    CardName.text = cardData.strName;
                    CardLv.text = CV.level.ToString();
                    SetTalentSkill(cardData, CV);     
                    // Stores the card's profession in shared state for use outside this class.
                    comDate.gBagCardPro = cardData.nPro;
                    // Star count 1 to 5 picks frame dikuang_001 to dikuang_005. Other star counts
                    // keep the current frame.
                    if (cardData.nStar == 1)
                    {
                        card_TS.FindChild("Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_001";
                    }
                    else if (cardData.nStar == 2)
                    {
                        card_TS.FindChild("Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_002";
                    }
                    else if (cardData.nStar == 3)
                    {
                        card_TS.FindChild("Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_003";
                    }
                    else if (cardData.nStar == 4)
                    {
                        card_TS.FindChild("Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_004";
                    }
                    else if (cardData.nStar == 5)
                    {
                        card_TS.FindChild("Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_005";
                    }
                    UIAtlas atlas = null;
                    // The atlas is replaced only when one is found by that name. The sprite name
                    // is set either way, so with no atlas found it is looked up in whatever atlas
                    // the sprite already has.
                    comDateMsgBox.GetAtlasByName(cardData.strImgTuJi, out atlas);
                    if (atlas != null)
                    {
                        card_TS.FindChild("Sprite_kapai").GetComponent<UISprite>().atlas = atlas;
                    }
                    card_TS.FindChild("Sprite_kapai").GetComponent<UISprite>().spriteName = cardData.strImg;
                    Transform starSpace_TS = card_TS.FindChild("xingxing");
                    string spriteName = string.Empty;
                    // Turns on Sprite_1 to Sprite_nStar and never turns any off. For nStar 3 it
                    // activates Sprite_1, Sprite_2 and Sprite_3, and stars lit by an earlier
                    // refresh stay lit.
                    for (int i = 1; i < cardData.nStar + 1; i++)
                    {
                        spriteName = "Sprite_" + i;
                        starSpace_TS.FindChild(spriteName).gameObject.SetActive(true);
                    }

                    if (card_TS.GetComponent<Press>() != null)
                    {
                        card_TS.GetComponent<Press>().target = messageMain;
                    }

                    if (comDate.gIsLookProperty == 1)
                    {
                        card_TS.GetComponent<UIButton>().enabled = false;
                    }
                    // The stat block reads gCurrBagClickCardSeverId, not nCrBCardSeverId, so it
                    // shows the card held in that field.
                    RefreshSwardValue();

                    comDate.gSkillRestCardSeverId = CV.index;
                    // From here on the equipment buttons treat a card as shown.
                    currClickCardLv = CV.level;
                    SkillData skillData = new SkillData();
                    // Both skill buttons are disabled first and enabled again only for skills that
                    // load below. A card with one skill therefore leaves the second button
                    // disabled.
                    mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill1").GetComponent<UIButton>().isEnabled = false;
                    mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill2").GetComponent<UIButton>().isEnabled = false;
                    for (int i = 0; i < CV.Skill.Length; ++i)
                    {
                        // A skill id that does not resolve leaves skillData null, and that slot
                        // keeps its disabled state.
                        loadData.GetSkillByID(CV.Skill[i], out skillData);
                        if (skillData == null)
                        {
                            continue;
                        }
                        switch (i)
                        {
                            case 0:
                                // The icon takes the frame sprite's scale minus 12 on x and y, so
                                // it sits inside the frame. A frame of 100 by 100 gives an icon of
                                // 88 by 88.
                                Vector3 vec3 = mainHdeploy.transform.FindChild("skill").FindChild("Sprite (xiaojinengkuang01)").transform.localScale;
                                vec3.x -= 12;
                                vec3.y -= 12;
                                mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill1").GetComponent<UISprite>().spriteName = skillData.strImgBig;
                                mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill1").transform.localScale = vec3;
                                mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill1").GetComponent<UIButton>().isEnabled = true;
                                Transform xingxingSpace = mainHdeploy.transform.FindChild("skill").FindChild("xingxing_skill1");
                                if (xingxingSpace != null)
                                {
                                    // At most three level stars are lit. nLV 5 lights three, and
                                    // nLV 2 lights Sprite1 and Sprite2.
                                    int num = skillData.nLV;
                                    num = num > 3 ? 3 : num;
                                    for (int j = 0; j < num; j++)
                                    {
                                        string xingxingName = "Sprite" + (j + 1) + " (xingxing)";
                                        Transform xingxingXingXing_TS = xingxingSpace.FindChild(xingxingName);
                                        if (xingxingSpace != null)
                                        {
                                            xingxingXingXing_TS.gameObject.SetActive(true);
                                        }
                                    }
                                }
								// The skill's nStar is shown on a separate three-star row: 1 to 3
								// lit, and any other value hides all three.
								SetStarShow(skillData.nStar, tianfuStar1);
                                break;
                            case 1:
                                vec3 = mainHdeploy.transform.FindChild("skill").FindChild("Sprite (xiaojinengkuang02)").transform.localScale;
                                vec3.x -= 12;
                                vec3.y -= 12;
                                mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill2").GetComponent<UISprite>().spriteName = skillData.strImgBig;
                                mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill2").transform.localScale = vec3;
                                mainHdeploy.transform.FindChild("skill").FindChild("Sprite_skill2").GetComponent<UIButton>().isEnabled = true;
                                xingxingSpace = mainHdeploy.transform.FindChild("skill").FindChild("xingxing_skill2");
                                if (xingxingSpace != null)
                                {
                                    int num = skillData.nLV;
                                    num = num > 3 ? 3 : num;
                                    for (int j = 0; j < num; j++)
                                    {
                                        string xingxingName = "Sprite" + (j + 1) + " (xingxing)";
                                        Transform xingxingXingXing_TS = xingxingSpace.FindChild(xingxingName);
                                        if (xingxingSpace != null)
                                        {
                                            xingxingXingXing_TS.gameObject.SetActive(true);
                                        }
                                    }
                                }
								SetStarShow(skillData.nStar, tianfuStar2);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Looks the card data up again by CV.id, independently of the block above, to draw the
            // normal skill and the awakening slots.
            CardData CD = new CardData();
            if (loadData.GetCard(CV.id, out CD))
            {
                SkillData skill = new SkillData();
                // The level is read back from the label that was set from CV.level above, so it is
                // the level that was last displayed.
                int level = int.Parse(CardLv.text);
                // All three awakening slots are first reset to the empty frame sprite and
                // disabled. Only the slots unlocked by level are filled below.
                for (int i = 0; i < 3; i++)
                {
                    AwakeUpSKillIcon[i].spriteName = "xiaojinengkuangditu";
                    AwakeUpSKillIcon[i].GetComponent<UIButton>().isEnabled = false;
                }

                if (skill != null)
                {
                    loadData.GetSkillByID(CD.nNormalSkill, out skill);
                    NormalSKillIcon.spriteName = skill.strImgBig;
                }

                // Unlocked slots follow level: 5 to 14 unlocks slot 0, 15 to 24 unlocks slots 0
                // and 1, and 25 or more unlocks all three. At level 20, two icons show. Below 5,
                // all stay empty. Unlocked icons are gray unless the matching ActiveSkill entry is
                // nonzero, in which case they turn white.
                if (level >= 5 && level < 15)
                {
                    loadData.GetSkillByID(CD.TalentSkill[0], out skill);
                    AwakeUpSKillIcon[0].spriteName = skill.strImgBig;
                    AwakeUpSKillIcon[0].GetComponent<UIButton>().isEnabled = true;
                    AwakeUpSKillIcon[0].color = Color.gray;
                    // Gray is written to the sprite, the button's default color and both ends of
                    // the tween, so hover and press tweens keep the icon gray and do not restore
                    // white.
                    AwakeUpSKillIcon[0].GetComponent<UIButton>().defaultColor = Color.gray;
                    AwakeUpSKillIcon[0].GetComponent<TweenColor>().from = Color.gray;
                    AwakeUpSKillIcon[0].GetComponent<TweenColor>().to = Color.gray;
                    if (CV.ActiveSkill[0] != 0)
                    {
                        AwakeUpSKillIcon[0].GetComponent<UIButton>().defaultColor = Color.white;
                        AwakeUpSKillIcon[0].GetComponent<TweenColor>().from = Color.white;
                        AwakeUpSKillIcon[0].GetComponent<TweenColor>().to = Color.white;
                        AwakeUpSKillIcon[0].color = Color.white;
                    }
                }
                else if (level >= 15 && level < 25)
                {
                    for (int i = 0; i < 2; ++i)
                    {
                        loadData.GetSkillByID(CD.TalentSkill[i], out skill);
                        AwakeUpSKillIcon[i].spriteName = skill.strImgBig;
                        AwakeUpSKillIcon[i].GetComponent<UIButton>().isEnabled = true;
                        AwakeUpSKillIcon[i].color = Color.gray;
                        AwakeUpSKillIcon[i].GetComponent<UIButton>().defaultColor = Color.gray;
                        AwakeUpSKillIcon[i].GetComponent<TweenColor>().from = Color.gray;
                        AwakeUpSKillIcon[i].GetComponent<TweenColor>().to = Color.gray;
                        // For each unlocked slot i, this loop whitens every slot j whose
                        // ActiveSkill entry is nonzero, so the same slots are recolored once per
                        // i.
                        for (int j = 0; j < CV.ActiveSkill.Length; j++)
                        {
                            if (CV.ActiveSkill[j] != 0)
                            {
                                AwakeUpSKillIcon[j].GetComponent<UIButton>().defaultColor = Color.white;
                                AwakeUpSKillIcon[j].GetComponent<TweenColor>().from = Color.white;
                                AwakeUpSKillIcon[j].GetComponent<TweenColor>().to = Color.white;
                                AwakeUpSKillIcon[j].color = Color.white;
                            }
                        }
                    }
                }
                else if (level >= 25)
                {
                    for (int i = 0; i < 3; ++i)
                    {
                        loadData.GetSkillByID(CD.TalentSkill[i], out skill);
                        AwakeUpSKillIcon[i].spriteName = skill.strImgBig;
                        AwakeUpSKillIcon[i].GetComponent<UIButton>().isEnabled = true;
                        AwakeUpSKillIcon[i].color = Color.gray;
                        AwakeUpSKillIcon[i].GetComponent<UIButton>().defaultColor = Color.gray;
                        AwakeUpSKillIcon[i].GetComponent<TweenColor>().from = Color.gray;
                        AwakeUpSKillIcon[i].GetComponent<TweenColor>().to = Color.gray;
                        for (int j = 0; j < CV.ActiveSkill.Length; j++)
                        {
                            if (CV.ActiveSkill[j] != 0)
                            {
                                AwakeUpSKillIcon[j].GetComponent<UIButton>().defaultColor = Color.white;
                                AwakeUpSKillIcon[j].GetComponent<TweenColor>().from = Color.white;
                                AwakeUpSKillIcon[j].GetComponent<TweenColor>().to = Color.white;
                                AwakeUpSKillIcon[j].color = Color.white;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            comDate.gSkillRestCardSeverId = -1;
        }

        // Runs when coming back from the bag in equip mode (gCurrBagState 2) with an equipment
        // click recorded and the card found. Only weapon and armor buttons are redrawn here.
        CardValue bagCard = null;
        if (comDate.gCurrBagState == 2 && comDate.gCurrBagClickZhuangBeiId != -1 && playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref bagCard))//从背包界面返回
        {
            EquipData equipData = new EquipData();
            for (int i = 0; i < bagCard.equips.Length; i++)
            {
                int bagEquipId = bagCard.equips[i];           
                if (bagEquipId != 0)
                {
                    // Quality is read from EquipList by id before GetEquip confirms the id.
                    int quality = loadData.EquipList[bagEquipId].nQuality;
                    if (loadData.GetEquip(bagEquipId, out equipData))
                    {
                        if (equipData.nType == (int)Property.EquipType.Wuqi)
                        {
                            Transform FNumSpace_wuqi_TS = mainHdeploy.transform.FindChild("Button_wuqi");//武器
                            FNumSpace_wuqi_TS.FindChild("Sprite (wuqi)").GetComponent<UISprite>().spriteName = equipData.strImg;
                            {
                                switch (quality)
                                {
                                    case 1: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_01"; break;
                                    case 2: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_02"; break;
                                    case 3: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_03"; break;
                                    case 4: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_04"; break;
                                    case 5: FNumSpace_wuqi_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_05"; break;
                                    default: break;
                                }
                                if (FNumSpace_wuqi_TS.GetComponent<Press>() != null)
                                {
                                    FNumSpace_wuqi_TS.GetComponent<Press>().target = messageMain;
                                }

                            }
                        }
                        else if (equipData.nType == (int)Property.EquipType.Zhuangbei)
                        {
                            Transform FNumSpace_zhuangbei_TS = mainHdeploy.transform.FindChild("Button_zhuangbei");//防具
                            FNumSpace_zhuangbei_TS.FindChild("Sprite (zhuangbei)").GetComponent<UISprite>().spriteName = equipData.strImg;
                            {
                                switch (quality)
                                {
                                    case 1: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_01"; break;
                                    case 2: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_02"; break;
                                    case 3: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_03"; break;
                                    case 4: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_04"; break;
                                    case 5: FNumSpace_zhuangbei_TS.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ICON_05"; break;
                                    default: break;
                                }
                                if (FNumSpace_zhuangbei_TS.GetComponent<Press>() != null)
                                {
                                    FNumSpace_zhuangbei_TS.GetComponent<Press>().target = messageMain;
                                }

                            }
                        }
                    }
                }
            }
        }

        // Both return buttons call BtnReturn by name on this object.
        ReturnBtn.target = this.gameObject;
        ReturnBtn.functionName = "BtnReturn";
        TalentReturnBtn.target = this.gameObject;
        TalentReturnBtn.functionName = "BtnReturn";
        // Ends with the main panel visible and SkillInfo hidden. Talent is not changed here.
        mainHdeploy.SetActive(true);
        SkillInfo.SetActive(false);
    }

	/// <summary>
	/// Returns at once for null data. Otherwise it only looks the card's normal skill up into a
	/// local variable, so calling it changes nothing on screen.
	/// </summary>
	void SetTalentSkill(CardData data, CardValue card_value)
    {
        if (data == null)
        {
            return;
        }
        int roleSkillID = data.nNormalSkill;
        SkillData roleSkill = null;
        loadData.GetSkillByID(roleSkillID, out roleSkill);
    }

    /// <summary>
    /// Polls a flag in CommonData every frame. After the skill panel is redrawn the flag is
    /// cleared, so one set of the flag gives exactly one redraw.
    /// </summary>
    void Update()
    {
        if (comDateMsgBox.GetUpdateSkillInfo())
        {
            RefreshSkillInfo();
            comDateMsgBox.SetUpdateSkillInfo(false);
        }
    }

    /// <summary>
    /// Sets the bag to hero selection mode (bag state 1, return state 1) before loading the bag
    /// scene, which reads these flags.
    /// </summary>
    void SelectHero()
    {
        comDate.gCurrBagState = 1;
        comDate.IsSelectHeroScene = true;
        comDate.gCurrBagReturnState = 1;
        Application.LoadLevel("beibao");

    }

    /// <summary>
    /// Opens weapon handling only when a card is shown. Otherwise an error box tells the player to
    /// add a hero card.
    /// </summary>
    void SelectWuQi()
    {
        if (currClickCardLv != -1)
        {
            HuanZhuang(1);
        }
        else//添加卡牌......
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content, null, null);//添加卡牌......
        }
    }

    void SelectZhuangBei()
    {
        if (currClickCardLv != -1)
        {
            HuanZhuang(2);
        }
        else
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content, null, null);//添加卡牌......
        }

    }

    void SelectFaBao()
    {
    }
	/// <summary>
	/// Same as SelectWuQi, for the mount slot, type 3.
	/// </summary>
	void SelectZuoQi()
	{
		if (currClickCardLv != -1)
		{
			HuanZhuang(3);
		}
		else
		{
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content, null, null);//添加卡牌......
		}
	}

    void BtnSure()
    {
        Application.LoadLevel("zhuye");
    }

    void JNCZBtn()
    {
        Application.LoadLevel("Juexing");
    }

    /// <summary>
    /// BtnSkill1 to BtnSkill5 pass indexes 0 to 4 to BtnSkill.
    /// </summary>
    void BtnSkill1()
    {
        BtnSkill(0);
    }

    void BtnSkill2()
    {
        BtnSkill(1);
    }

    void BtnSkill3()
    {
        BtnSkill(2);
    }

    void BtnSkill4()
    {
        BtnSkill(3);
    }
    void BtnSkill5()
    {
        BtnSkill(4);
    }    
    /// <summary>
    /// Shows the Talent panel for skill _index of the clicked card and hides the other two. _index
    /// must be within CV.Skill. The next-level text is filled only when the skill's nWakeUpID
    /// resolves, so otherwise NextTalentInfo keeps its earlier text.
    /// </summary>
    void BtnSkill(int _index)
    {
        // A negative id means no card is selected, and the panels stay as they are.
        if (comDate.gCurrBagClickCardSeverId < 0)
        {
            return;
        }
        mainHdeploy.SetActive(false);
        SkillInfo.SetActive(false);
        Talent.SetActive(true);
        CardValue CV = new CardValue();
        if(playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV))
        {
            SkillData skillData = new SkillData();
            loadData.GetSkillByID(CV.Skill[_index], out skillData);
            if(skillData != null)
            {
                TalentIcon.spriteName = skillData.strImgBig;
                TalentName.text = skillData.StrName;
                TalentInfo.text = skillData.strDsc;
                SetStarShow(skillData.nStar, tianfuStarCur);
                SkillData nextSkillData = new SkillData();
                loadData.GetSkillByID(skillData.nWakeUpID, out nextSkillData);
                
                Debug.Log(skillData.nWakeUpID);
                if (nextSkillData != null)
                {
                    NextTalentInfo.text = nextSkillData.strDsc;
                    Debug.Log("2");
                }
                else
                {
                    Debug.Log("1");
                }
            }
        }
    }

    /// <summary>
    /// Opens the skill reset scene. A negative card id shows the add-hero-card error instead.
    /// Return state 1 is set so the other scene knows where to come back to.
    /// </summary>
    void TalentReset()
    {
        if (comDate.gCurrBagClickCardSeverId < 0)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content, null, null);
            return;
        }
        comDate.gCurrBagReturnState = 1;
        Application.LoadLevel("SkillReset");
    }

    /// <summary>
    /// Clears gCurEatSkillOfCardServerId, then blocks slot 0 below level 5. The level gate applies
    /// only when the card is found. If it is not found, ActiveSKill still runs and makes its own
    /// check of the id.
    /// </summary>
    void ActiveSkill0()
    {
        comDate.gCurEatSkillOfCardServerId = -1;
        CardValue CV = new CardValue();
        Debug.Log("CardLv.text" + CardLv.text);
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV) && int.Parse(CardLv.text) < 5)
        {
            return;
        }
        ActiveSKill(0);
    }

    /// <summary>
    /// Same as ActiveSkill0 for slot 1, with the gate at level 15.
    /// </summary>
    void ActiveSkill1()
    {
        comDate.gCurEatSkillOfCardServerId = -1;
        CardValue CV = new CardValue();
        
        Debug.Log("CardLv.text" + CardLv.text);
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV) && int.Parse(CardLv.text) < 15)
        {
            Debug.Log(int.Parse(CardLv.text));
            return;
        }
        ActiveSKill(1);
    }

    /// <summary>
    /// Same as ActiveSkill0 for slot 2, with the gate at level 25.
    /// </summary>
    void ActiveSkill2()
    {
        comDate.gCurEatSkillOfCardServerId = -1;
        CardValue CV = new CardValue();
        Debug.Log("CardLv.text" + CardLv.text);
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV) && int.Parse(CardLv.text) < 25)
        {
            return;
        }
        ActiveSKill(2);
    }

    /// <summary>
    /// Records the slot index and the slot's current skill id, read from
    /// SkillAwakeUpList[card][slot], in comDate for the server reply and for RefreshSkillInfo. It
    /// then sends the level-up request. It stops with an error box only when the current skill
    /// loads but has no wake-up target (nWakeUpID 0, or the target is not found). When the current
    /// id does not load, for example 0 for an unawakened slot, the request is still sent.
    /// </summary>
    void ActiveSKill(int _index)
    {
        if (comDate.gCurrBagClickCardSeverId == -1)
        {
            return;
        }
        comDate.gCurClickSkillIndexOfCard = _index;
        SkillData skillData = new SkillData();
        int skillID = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][comDate.gCurClickSkillIndexOfCard];
        comDate.gSelectedLevelUpSkillID = skillID;
        loadData.GetSkillByID(skillID, out skillData);
        if (skillData != null)
        {
            SkillData nextSkillData = new SkillData();
            loadData.GetSkillByID(skillData.nWakeUpID, out nextSkillData);
            if (skillData.nWakeUpID == 0 || nextSkillData == null)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "技能已到宗师级\n无法觉醒", null, null);
                return;
            }
        }
        this.gameObject.GetComponent<MsgSendHdeploy>().MsgSendToSever(MessageAll.Skill_NeedCardToLevelUp_C2S);
    }

    /// <summary>
    /// Called from Update when the flag is set. It fills the awakening panel for the slot in
    /// gCurClickSkillIndexOfCard and shows that panel. A current skill id of 0 means the slot is
    /// not yet awakened: the current side shows a placeholder, and the next side shows the card's
    /// talent skill for that slot.
    /// </summary>
    void RefreshSkillInfo()
    {
        string cardSpriteName = string.Empty;
        CardValue CV = new CardValue();
        SkillData skillData = new SkillData();
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV))
        {
            CardData cardData = new CardData();
            if (loadData.GetCard(CV.id, out cardData))
            {
                cardSpriteName = cardData.strIcon;
                NeedCardIcon.spriteName = cardData.strIcon;
            }
            //收取的技能ID
            int nSKillID = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][comDate.gCurClickSkillIndexOfCard];
            if (nSKillID == 0)
            {
                CurSkillIcon.spriteName = "daojudiwen";
                CurSkillName.text = "仙法新生";
                CurSkillContent.text = "以同类卡牌为引，开启战斗力的更高境界";
                loadData.GetSkillByID(cardData.TalentSkill[comDate.gCurClickSkillIndexOfCard], out skillData);
                NextSkillIcon.spriteName = skillData.strImgBig;
                NextSkillName.text = skillData.StrName;
                NextSkillContent.text = skillData.strDsc;
                // The gold cost is taken from loadData.SkillAwakeUpList keyed by the target
                // skill's nLV. A target with nLV 1 costs entry 1's Money.
                NeedMoney.text = loadData.SkillAwakeUpList[skillData.nLV].Money.ToString();//需要金币
            }
            else
            {
                loadData.GetSkillByID(nSKillID, out skillData);
                CurSkillIcon.spriteName = skillData.strImgBig;
                CurSkillName.text = skillData.StrName;
                CurSkillContent.text = skillData.strDsc;
                int DestSkillID = skillData.nWakeUpID;//下一个技能ID
                // 0 means the current skill has no further awakening, so the next-skill fields and
                // the cost are cleared.
                if (DestSkillID != 0)
                {
                    loadData.GetSkillByID(DestSkillID, out skillData);
                    NextSkillIcon.spriteName = skillData.strImgBig;
                    NextSkillName.text = skillData.StrName;
                    NextSkillContent.text = skillData.strDsc;
                    NeedMoney.text = loadData.SkillAwakeUpList[skillData.nLV].Money.ToString();//需要金币
                }
                else//下一个不存在
                {
                    NextSkillIcon.spriteName = "daojudiwen";
                    NextSkillName.text = string.Empty;
                    NextSkillContent.text = string.Empty;
                    NeedMoney.text = string.Empty;

                }


            }
        }

        // Runs even when the card lookup fails, so the panel opens with its earlier contents.
        mainHdeploy.SetActive(false);
        SkillInfo.SetActive(true);
    }

    /// <summary>
    /// Computes the clicked card's leadership, HP, both defenses, both attacks, hit and combat
    /// power, and writes them to labels under mainHdeploy. Nothing is written unless the card and
    /// its static data are found.
    /// </summary>
    public void RefreshSwardValue()
    {
        if (comDate.gCurrBagClickCardSeverId != -1)
        {
            CardData cardData = new CardData();
            CardValue CV = new CardValue();
            CardAbilityData data = new CardAbilityData();
            CardJobCoefData coefData = new CardJobCoefData();
            EquipData equipData = new EquipData();
            if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV))
            {
                if (loadData.GetCard(CV.id, out cardData))
                {
                    //领导力
                    int lingDaoli = playerValue.GetCardLeaderBySeverID(comDate.gCurrBagClickCardSeverId, CV.level);
                    //生命
                    int shengMing = 0;
                    //防法
                    int fangFa = 0;
                    //防物
                    int fangWu = 0;
					//物攻
					int wuGong = 0;
					//法攻
                    int faGong = 0;

                    // Base HP, defenses and computed attack come only when both the level ability
                    // table and the profession coefficients are found. Otherwise they stay 0
                    // before bonuses. The star and rarity indexes subtract 1, so nStar and
                    // nXiYouDu must be 1 or more. For example, base HP 100 times a coefficient of
                    // 1.2 times a rarity factor of 1.5 gives (int)180.
                    if (loadData.GetCardAbility(CV.level, out data) && loadData.GetCardJobCoef(cardData.nPro, out coefData))
                    {
                        shengMing = (int)(data.m_lStarData[cardData.nStar - 1].m_nHp *
                            playerValue.GetProfession(CV.level, coefData, 0) * loadData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);

                        // Both defenses start from the same m_nDef and differ only in the
                        // profession selector, 1 for magic and 2 for physical.
                        fangFa = (int)(data.m_lStarData[cardData.nStar - 1].m_nDef *
                            playerValue.GetProfession(CV.level, coefData, 1) * loadData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);

                        fangWu = (int)(data.m_lStarData[cardData.nStar - 1].m_nDef *
                            playerValue.GetProfession(CV.level, coefData, 2) * loadData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);

                        // Professions 1 to 11 take flat magic attack from the card and compute
                        // physical attack with selector 4. Professions 12 to 22 take flat physical
                        // attack and compute magic attack with selector 3. Any other profession
                        // leaves both at 0.
                        if (cardData.nPro > 0 && cardData.nPro <= 11)
                        {
                            faGong = cardData.nMagAtk;
                            wuGong = (int)(data.m_lStarData[cardData.nStar - 1].m_nAtk *
                                playerValue.GetProfession(CV.level, coefData, 4) * loadData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
                        }
                        else if (cardData.nPro > 11 && cardData.nPro <= 22)
                        {
                            wuGong = cardData.nPhyAtk;
                            faGong = (int)(data.m_lStarData[cardData.nStar - 1].m_nAtk *
                                playerValue.GetProfession(CV.level, coefData, 3) * loadData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
                        }
                    }
                    //命中
                    int mingZhong = (int)cardData.fHit;
                    //战力
                    int zhanDouLi = 0;

                    // The attribute attack bonus goes to physical attack only for profession 1.
                    // Every other profession adds it to magic attack.
                    if (cardData.nPro == 1)
                    {
                        wuGong += playerValue.GetATKByAttr(CV.level, cardData.nStar, cardData.nPro, cardData.nXiYouDu);
                    }
                    else
                    {
                        faGong += playerValue.GetATKByAttr(CV.level, cardData.nStar, cardData.nPro, cardData.nXiYouDu);
                    }
                    fangWu += playerValue.GetPDefenseByAttr(CV.level, cardData.nStar, cardData.nPro, cardData.nXiYouDu);
                    fangFa += playerValue.GetMDefenseByAttr(CV.level, cardData.nStar, cardData.nPro, cardData.nXiYouDu);

                    // Each nonzero equipment slot adds its flat bonuses. Hit is truncated after
                    // each addition, so fractional parts from equipment are dropped one by one.
                    for (int i = 0; i < CV.equips.Length; i++)
                    {
                        if (CV.equips[i] != 0)
                        {
                            if (loadData.GetEquip(CV.equips[i], out equipData))
                            {
                                fangFa += equipData.nMagDef;
                                faGong += equipData.nMagAtk;
                                mingZhong = (int)(mingZhong + equipData.fExact);
                                fangWu += equipData.nPhyDef;
                                wuGong += equipData.nPhyAtk;
                            }
                        }
                    }

                    //战斗力
                    int baocunSkillNum = 0;
                    // Counts the nonzero skill ids in the static card data, not in CV.Skill. Each
                    // one adds 20 to the power sum below.
                    for (int i = 0; i < cardData.SkillList.Count; i++)
                    {
                        int SkillID = cardData.SkillList[i];
                        if (SkillID != 0)
                        {
                            ++baocunSkillNum;
                        }
                    }

                    // Integer division truncates. For example, physical attack 100, 2 skills,
                    // physical defense 50, magic defense 30 and life 200 give 3 × (100 + 40 + 50 +
                    // 30) = 660, plus 200 = 860, and 860 / 5 = 172.
                    if (cardData.nPro > 0 && cardData.nPro <= 11)//物理
                    {
                        zhanDouLi = (3 * (wuGong + baocunSkillNum * 20 + fangWu + fangFa) + CV.life) / 5;
                    }
                    else//法术
                    {
                        // This uses the same formula as the physical branch, with magic attack in
                        // place of physical attack. Professions split at 11, as in the stat block
                        // above.
                        zhanDouLi = (3 * (faGong + baocunSkillNum * 20 + fangWu + fangFa) + CV.life) / 5;
                    }


                    // The stat labels are found by child name under mainHdeploy, so renaming those
                    // children breaks the display.
                    CardLeader.text = lingDaoli.ToString();
                    mainHdeploy.transform.FindChild("Label_shengming").GetComponent<UILabel>().text = shengMing.ToString();
                    mainHdeploy.transform.FindChild("Label_fafang").GetComponent<UILabel>().text = fangFa.ToString();
                    mainHdeploy.transform.FindChild("Label_fagong").GetComponent<UILabel>().text = faGong.ToString();
                    mainHdeploy.transform.FindChild("Label_minzhong").GetComponent<UILabel>().text = mingZhong.ToString();
                    mainHdeploy.transform.FindChild("Label_wufang").GetComponent<UILabel>().text = fangWu.ToString();
                    mainHdeploy.transform.FindChild("Label_wugong").GetComponent<UILabel>().text = wuGong.ToString();
                    mainHdeploy.transform.FindChild("Label_zhandouli").GetComponent<UILabel>().text = zhanDouLi.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Works as a back button in layers. With SkillInfo open, it returns to the main panel and
    /// clears the selected skill index. With Talent open, it returns to the main panel. Only from
    /// the main panel does it clear the hero selection flag and the clicked card id and leave the
    /// scene chosen by gHdeployReturnState.
    /// </summary>
    void BtnReturn()
    {
		if (mainHdeploy.activeSelf == false && SkillInfo.activeSelf == true)
        {
            comDate.gCurClickSkillIndexOfCard = -1;
			mainHdeploy.SetActive(true);
			SkillInfo.SetActive(false);
			
			return;
        }
		else if (mainHdeploy.activeSelf == false && Talent.activeSelf == true)
		{
			mainHdeploy.SetActive(true);
			SkillInfo.SetActive(false);
			Talent.SetActive(false);
			return;
		}
        comDate.IsSelectHeroScene = false;
        comDate.gCurrBagClickCardSeverId = -1;
        switch (comDate.gHdeployReturnState)
        {
            case 0: Application.LoadLevel("zhuye"); break;
            case 1: Application.LoadLevel("Hinfo"); break;
            case 2: Application.LoadLevel("beibao"); break;
            // State 3 and unknown states stay in this scene after the card id has already been
            // cleared.
            case 3: break;
            case 4: Application.LoadLevel("friend"); break;
            case 5: Application.LoadLevel("Addfriend"); break;
            case 6: Application.LoadLevel("Recommendfriend"); break;
            default: break;
        }
    }

    /// <summary>
    /// _equipType 1 is weapon, 2 is armor and 3 is mount, and the equipment slot is _equipType - 1.
    /// An occupied slot records the type and the equipped id in comDate and shows a box offering
    /// unequip or replace. An empty slot goes straight to the bag.
    /// </summary>
    void HuanZhuang(int _equipType)
    {
        CardValue CV = new CardValue();
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref CV))
        {
            if (CV.equips[_equipType - 1] != 0)
            {
                string equipName = string.Empty;
                switch (_equipType)
                {
                    case 1:
                        equipName = "您可以卸下武器或更换武器";
						comDate.gBagEquipType = _equipType;
						break;
                    case 2:
                        equipName = "您可以卸下防具或更换防具";
						comDate.gBagEquipType = _equipType;
						break;
                    case 3:
                        equipName = "您可以卸下坐骑或更换坐骑";
						comDate.gBagEquipType = _equipType;
						break;
                    default: Debug.LogError("Hdeploy HuanZhuang"); break;
                }
                comDate.gCardUnsnatchEquipSeverId = CV.equips[_equipType - 1];
                // The two buttons call XieEquip and HZ2Bag by name on this object. The
                // parameterless HZ2Bag relies on gBagEquipType set just above.
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_HZ, equipName, this.gameObject, "XieEquip", this.gameObject, "HZ2Bag");

            }
            else
            {
                HZ2Bag(_equipType);
            }
        }
    }

	/// <summary>
	/// Opens the bag in equip mode (state 2), which RefreshHdeploy checks on return, and filters
	/// equipment by the shown card's level. gBagEquipType must already be set by HuanZhuang or the
	/// overload below.
	/// </summary>
	void HZ2Bag()
	{
        comDate.gCurrBagState = 2;
		comDate.gCurrBagReturnState = 1; 
        
		comDate.gFilterEquipLv = currClickCardLv;
		Application.LoadLevel("beibao");
		comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
	}

	/// <summary>
	/// Sets the slot type first, for the empty-slot path that skips the message box.
	/// </summary>
	void HZ2Bag(int _equipType)
	{
		comDate.gBagEquipType = _equipType;
		HZ2Bag();
	}

    /// <summary>
    /// Unequips the slot in gBagEquipType. It puts the placeholder icon and background back on that
    /// button, hides the message box and sends the unequip request, so the screen changes before
    /// any reply arrives. A type outside 1 to 3 logs an error and changes nothing.
    /// </summary>
    void XieEquip()
    {
        string strEquipControlName = string.Empty;
        string strEquipControlbackground = string.Empty;
        string strEquipSpriteName = string.Empty;
        string strEquipBackground = string.Empty;
        string strEquipBackgroundSpriteName = string.Empty;
        switch(comDate.gBagEquipType)
        {
            case 1:
                strEquipControlName = "Button_wuqi";
                strEquipControlbackground = "Background";
                strEquipSpriteName = "Sprite (wuqi)";
                strEquipBackground = "wuqikuangdiwen";
                strEquipBackgroundSpriteName = "xioyudouicon_01";
                break;
            case 2:
                strEquipControlName = "Button_zhuangbei";
                strEquipControlbackground = "Background";
                strEquipSpriteName = "Sprite (zhuangbei)";
                strEquipBackground = "zhuangbeikuangdiwen";
                strEquipBackgroundSpriteName = "xioyudouicon_01";
                break;
            case 3:
                strEquipControlName = "Button_zuoqi";
                strEquipControlbackground = "Background";
                strEquipSpriteName = "Sprite (zuoqi)";
                strEquipBackground = "zhuangbeikuangdiwen";
                strEquipBackgroundSpriteName = "xioyudouicon_01";
                break;
            default:
                break;
        }
        if(string.IsNullOrEmpty(strEquipControlName)||string.IsNullOrEmpty(strEquipSpriteName)||string.IsNullOrEmpty(strEquipBackground))
        {
            Debug.LogError("Hdeploy XieEquip");
            return;
        }
        Transform strEquip = mainHdeploy.transform.FindChild(strEquipControlName);
        strEquip.FindChild(strEquipSpriteName).GetComponent<UISprite>().spriteName = strEquipBackground;
        strEquip.FindChild(strEquipControlbackground).GetComponent<UISprite>().spriteName = strEquipBackgroundSpriteName;
        comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
        this.gameObject.GetComponent<MsgSendHdeploy>().MsgSendToSever(MessageAll.Card_UnsnatchEquip_C2S);
    }

    //升级技能服务器回包更新界面
    void MsgEvent()
    {
        // Runs after the server replies to a level-up request. It shows the cards needed and looks
        // up the gold cost for the next level: a skill at level 2 reads entry 3. If there is no
        // such entry, NeedMoney keeps its text.
        string str = "x";
        NeedCardNum.text = str + playerValue.myCards[comDate.gCurrBagClickCardSeverId].ActiveSkillNeedCard[comDate.gCurClickSkillIndexOfCard];

        int CardSkillLv = playerValue.myCards[comDate.gCurrBagClickCardSeverId].ActiveSKillLv[comDate.gCurClickSkillIndexOfCard];
        SkillAwakeUp skillAwakeUp = new SkillAwakeUp();
        if (loadData.SkillAwakeUpList.TryGetValue(CardSkillLv + 1, out skillAwakeUp))
        {
            NeedMoney.text = skillAwakeUp.Money.ToString();
        }
    }
	/// <summary>
	/// n from 1 to 3 shows that many of the three stars under go and hides the rest. Any other n
	/// hides all three, and a null go changes nothing. The three children must exist under go.
	/// </summary>
	void SetStarShow(int n,GameObject go)
	{
		if (go != null)
		{
			switch (n)
			{
				case 1:
					go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
					go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(false);
					go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
					break;
				case 2:
					go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
					go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(true);
					go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
					break;
				case 3:
					go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
					go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(true);
					go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(true);
					break;
				default:
					go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(false);
					go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(false);
					go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
					break;
			}
		}
	}
}
