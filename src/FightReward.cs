/*
 * Builds the after-fight reward screen from data held by components on the persistent
 * "DontDestory" object. Awake reads the fight result, the fight drops and the stage reward, then
 * fills the map-name sprite, up to eight icon slots, and the level, money and experience labels.
 * SetRewardShow fills the slots in a fixed order: stage items, cards, equipment, then fight drops.
 * All four groups share one slot counter, so later groups only get the slots earlier ones left
 * free. Update checks two flags on CommonData every frame and loads another scene when one is set,
 * and GoGKScene picks the next step by fight type, then resets the type to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightReward : MonoBehaviour {
    /// <summary>
    /// Loading indicator: Awake hides it, and GoGKScene shows it while the stage-load message is
    /// sent for fight types 1 and 5.
    /// </summary>
    public GameObject LoadEffect;
	/// <summary>
	/// Hidden only when a fight of type 3 ends with no icon shown.
	/// </summary>
	public GameObject ItemTile;
    /// <summary>
    /// kapai supplies card images, equipAltas equipment images and tools item icons; frame sprites
    /// keep their own atlas and only have their sprite name changed.
    /// </summary>
    public UIAtlas kapai;
    public UIAtlas equipAltas;
    public UIAtlas tools;

    /// <summary>
    /// Child named "Panel"; every label and sprite lookup goes through it, and the display methods
    /// return at once when it is missing.
    /// </summary>
    private Transform panel;
    private CommonData common;
    private LoadData myData;
    private LocatValue playerValue;
    /// <summary>
    /// Copied from CommonData.IsWin in Awake and handed to SetRewardShow.
    /// </summary>
    private bool bWin = false;
    /// <summary>
    /// Fetched after SetRewardShow has run in Awake; only GoGKScene uses it.
    /// </summary>
    private SendMsgInFB send;
    /// <summary>
    /// Replaced in Awake by CommonData.GetFightDrop; each entry's Type decides whether nID is an
    /// amount or an id.
    /// </summary>
    private List<DropData> fightdrop = new List<DropData>();

    /// <summary>
    /// 图标：Frame
    /// </summary>
    public GameObject[] IconFrame = new GameObject[8];
    /// <summary>
    /// 图片：Texture
    /// </summary>
    public GameObject[] IconTex = new GameObject[8];
    /// <summary>
    /// 关卡奖励
    /// </summary>
    private RewardData GkReward = new RewardData();

    /// <summary>
    /// The order of steps matters here: reward data must be loaded before SetRewardShow reads
    /// fightdrop, bWin and GkReward. If DontDestory is not found, all three keep their field
    /// initial values.
    /// </summary>
    void Awake()
    {
        panel = gameObject.transform.FindChild("Panel");
        GameObject com = GameObject.Find("DontDestory");
        if (null != com)
        {
            common = com.GetComponent<CommonData>();
            myData = com.GetComponent<LoadData>();
            playerValue = com.GetComponent<LocatValue>();

            // These out calls overwrite the field initializers, which is why SetRewardShow
            // null-checks fightdrop and GkReward before using them.
            common.GetFightDrop(out fightdrop);
            bWin = common.IsWin();
            // The stage reward is looked up by the current FB and GK ids held in CommonData.
            myData.GetGuankaReward(common.GetCurFBID(), common.GetCurGKID(), out GkReward);
        }
        if (null != LoadEffect)
        {
            LoadEffect.SetActive(false);
        }

        RefreshMapName();
        SetRewardShow(bWin);
        send = gameObject.GetComponent<SendMsgInFB>();

        common.ShowBox = true;
    }

    /// <summary>
    /// 刷新地图名字
    /// </summary>
    private void RefreshMapName()
    {
        if (null == panel)
            return;
        int curfbid;
        UIAtlas atlas;
        // Only fight types 1 and 3 change the "dituming" sprite; any other type leaves it as set
        // in the scene.
        switch (common.GetFightType())
        {
            case 1:
                curfbid = common.GetCurFBID();
                atlas = null;
                common.GetAtlasByName("guanka", out atlas);
                panel.FindChild("dituming").GetComponent<UISprite>().atlas = atlas;
                Debug.Log("nID:" + curfbid);
                // For type 1 the sprite name is the current FB id as text, e.g. id 12 selects
                // sprite "12" in the "guanka" atlas.
                panel.FindChild("dituming").GetComponent<UISprite>().spriteName = curfbid.ToString();
                break;
            case 3:
                atlas = null;
                common.GetAtlasByName("boss", out atlas);
                panel.FindChild("dituming").GetComponent<UISprite>().atlas = atlas;
                panel.FindChild("dituming").GetComponent<UISprite>().spriteName = "chumo";
                break;
        }
    }

    /// <summary>
    /// 更新OBJ等级和经验
    /// </summary>
    private void RefreshLV()
    {
        int v = playerValue.nowExp;
        int v2 = playerValue.fullExp;
        // A full-exp of 0 is replaced by 1 so the division below cannot divide by zero. For
        // example, nowExp 30 and fullExp 120 give a fill of 0.25, while fullExp 0 gives a fill
        // equal to nowExp.
        v2 = (v2 == 0) ? 1 : v2;
        // Both operands are cast to float; integer division would give 0 for any partial bar.
        panel.FindChild("FilledSprite (Gstiao)").GetComponent<UIFilledSprite>().fillAmount = (float)v / (float)v2;
    }

    /// <summary>
    /// The counter num indexes IconFrame/IconTex and advances only when the slot's texture object
    /// has a UISprite. A slot without one is hidden again and reused by the next reward. Money and
    /// experience are summed from the stage reward plus drops of Type 0 and 1.
    /// </summary>
    private void SetRewardShow(bool bWin)
    {
        if (null == panel)
            return;
        int addMoney = 0;
        int addExp = 0;
        int num = 0;
        // Rewards are listed on a win, and for fight type 5 whatever the result.
        if (bWin || common.GetFightType() == 5)
        {
            if (GkReward != null)
            {
                addMoney += GkReward.nMoney;
                addExp += GkReward.nExp;
                if (GkReward.ItemList != null)
                {
                    // Checking num < 8 in the loop condition stops at the eighth shown icon,
                    // matching the eight-element slot arrays.
                    for (int i = 0; i < GkReward.ItemList.Count && num < 8; i++)
                    {
                        int itemID = GkReward.ItemList[i];
                        ItemData item = new ItemData();
                        // Entries whose lookup leaves the item null are skipped without using a
                        // slot.
                        myData.GetItem(itemID, out item);
                        if (item == null)
                            continue;
                        IconFrame[num].SetActive(true);
                        IconTex[num].SetActive(true);
                        UISprite sprite = IconTex[num].GetComponent<UISprite>();
                        if (null == sprite)
                        {
                            IconFrame[num].SetActive(false);
                            IconTex[num].SetActive(false);
                        }
                        else
                        {
                            sprite.atlas = tools;
                            sprite.spriteName = item.strIcon;
                            num++;
                        }
                    }
                }
                if (GkReward.CardList != null)
                {
                    for (int i = 0; i < GkReward.CardList.Count && num < 8; i++)
                    {
                        int cardID = GkReward.CardList[i];
                        CardData card = new CardData();
                        myData.GetCard(cardID, out card);
                        if (card == null)
                            continue;
                        // Quality is read from the star value in LoadData.CardList indexed by the
                        // card id, not from the out copy.
                        int quality = myData.CardList[cardID].nStar;
                        IconFrame[num].SetActive(true);
                        IconTex[num].SetActive(true);
                        UISprite sprite = IconTex[num].GetComponent<UISprite>();
                        UISprite sprite2 = IconFrame[num].GetComponent<UISprite>();
                        if (null == sprite)
                        {
                            IconFrame[num].SetActive(false);
                            IconTex[num].SetActive(false);
                        }
                        else
                        {
                            sprite.atlas = kapai;
                            sprite.spriteName = card.strImg;
                            // Frame sprite ICON_01 to ICON_05 follows quality 1 to 5; any other
                            // value leaves the frame's current sprite name unchanged.
                            switch (quality)
                            {
                                case 1:
                                    sprite2.spriteName = "ICON_01";
                                    break;
                                case 2:
                                    sprite2.spriteName = "ICON_02";
                                    break;
                                case 3:
                                    sprite2.spriteName = "ICON_03";
                                    break;
                                case 4:
                                    sprite2.spriteName = "ICON_04";
                                    break;
                                case 5:
                                    sprite2.spriteName = "ICON_05";
                                    break;
                                default:
                                    break;
                            }
                            num++;
                        }
                    }
                }
                if (GkReward.EquipList != null)
                {
                    for (int i = 0; i < GkReward.EquipList.Count && num < 8; i++)
                    {
                        int equipID = GkReward.EquipList[i];
                        EquipData equip = new EquipData();
                        myData.GetEquip(equipID, out equip);
                        if (equip == null)
                            continue;
                        // Equipment quality comes from nQuality in LoadData.EquipList and maps to
                        // the frame names the same way card stars do.
                        int quality = myData.EquipList[equipID].nQuality;
                        IconFrame[num].SetActive(true);
                        IconTex[num].SetActive(true);
                        UISprite sprite = IconTex[num].GetComponent<UISprite>();
                        UISprite sprite2 = IconFrame[num].GetComponent<UISprite>();
                        if (null == sprite)
                        {
                            IconFrame[num].SetActive(false);
                            IconTex[num].SetActive(false);
                        }
                        else
                        {
                            sprite.atlas = equipAltas;
                            sprite.spriteName = equip.strImg;
                            switch (quality)
                            {
                                case 1:
                                    sprite2.spriteName = "ICON_01";
                                    break;
                                case 2:
                                    sprite2.spriteName = "ICON_02";
                                    break;
                                case 3:
                                    sprite2.spriteName = "ICON_03";
                                    break;
                                case 4:
                                    sprite2.spriteName = "ICON_04";
                                    break;
                                case 5:
                                    sprite2.spriteName = "ICON_05";
                                    break;
                                default:
                                    break;
                            }
                            num++;
                        }
                    }
                }
            }

            if (null != fightdrop && fightdrop.Count > 0)
            {
                // Drops of type 0 or 1 are always added to the totals; icon drops are skipped
                // once eight icons are shown.
                for (int i = 0; i < fightdrop.Count; i++)
                {
                    int Type = fightdrop[i].Type;
                    if (Type > 1 && num >= 8)
                        continue;
                    // For Type 0 and 1, nID is an amount rather than an id, so a drop {Type 1, nID
                    // 50} adds 50 money. Types above 4 match no branch and are ignored.
                    if (Type == 0)
                        addExp += fightdrop[i].nID;
                    else if (Type == 1)//金币 直接添加
                        addMoney += fightdrop[i].nID;
                    else if (Type == 2)
                    {
                        int cardID = fightdrop[i].nID;
                        CardData card = new CardData();
                        // Here the bool result of the lookup decides the skip, while the
                        // stage-reward loops test the out value for null instead.
                        if (!myData.GetCard(cardID, out card))
                            continue;
                        int quality = myData.CardList[cardID].nStar;
                        IconFrame[num].SetActive(true);
                        IconTex[num].SetActive(true);
                        UISprite sprite = IconTex[num].GetComponent<UISprite>();
                        UISprite sprite2 = IconFrame[num].GetComponent<UISprite>();
                        if (null == sprite)
                        {
                            IconFrame[num].SetActive(false);
                            IconTex[num].SetActive(false);
                        }
                        else
                        {
                            switch (quality)
                            {
                                case 1:
                                    sprite2.spriteName = "ICON_01";
                                    break;
                                case 2:
                                    sprite2.spriteName = "ICON_02";
                                    break;
                                case 3:
                                    sprite2.spriteName = "ICON_03";
                                    break;
                                case 4:
                                    sprite2.spriteName = "ICON_04";
                                    break;
                                case 5:
                                    sprite2.spriteName = "ICON_05";
                                    break;
                                default:
                                    break;
                            }
                            sprite.atlas = kapai;
                            sprite.spriteName = card.strImg;
                            num++;
                        }

                    }
                    else if (Type == 3)
                    {
                        int itemID = fightdrop[i].nID;
                        ItemData item = new ItemData();
                        if (!myData.GetItem(itemID, out item))
                            continue;
                        IconFrame[num].SetActive(true);
                        IconTex[num].SetActive(true);
                        UISprite sprite = IconTex[num].GetComponent<UISprite>();
                        if (null == sprite)
                        {
                            IconFrame[num].SetActive(false);
                            IconTex[num].SetActive(false);
                        }
                        else
                        {
                            sprite.atlas = tools;
                            sprite.spriteName = item.strIcon;
                            num++;
                        }
                    }
                    else if (Type == 4)
                    {
                        int equipID = fightdrop[i].nID;
                        EquipData equip = new EquipData();
                        if (!myData.GetEquip(equipID, out equip))
                            continue;
                        // As with stage equipment, the frame picks ICON_01 to ICON_05 from
                        // nQuality, and the texture is set from the equipment atlas.
                        int quality = myData.EquipList[equipID].nQuality;
                        IconFrame[num].SetActive(true);
                        IconTex[num].SetActive(true);
                        UISprite sprite = IconTex[num].GetComponent<UISprite>();
                        UISprite sprite2 = IconFrame[num].GetComponent<UISprite>();
                        if (null == sprite)
                        {
                            IconFrame[num].SetActive(false);
                            IconTex[num].SetActive(false);
                        }
                        else
                        {
                            switch (quality)
                            {
                                case 1:
                                    sprite2.spriteName = "ICON_01";
                                    break;
                                case 2:
                                    sprite2.spriteName = "ICON_02";
                                    break;
                                case 3:
                                    sprite2.spriteName = "ICON_03";
                                    break;
                                case 4:
                                    sprite2.spriteName = "ICON_04";
                                    break;
                                case 5:
                                    sprite2.spriteName = "ICON_05";
                                    break;
                                default:
                                    break;
                            }
                            sprite.atlas = equipAltas;
                            sprite.spriteName = equip.strImg;
                            num++;
                        }
                    }
                }
            }
        }

        // This runs whenever no slot was filled, including on a loss. Fight type 3 hides ItemTile;
        // any other type puts the "yiwusuohuo" sprite in slot 0.
        if (num == 0)
        {
            if (common.GetFightType() == 3)
            {
                if (null != ItemTile)
                    ItemTile.SetActive(false);
            }
            else
            {
                IconFrame[num].SetActive(true);
                IconTex[num].SetActive(true);
                UISprite sprite = IconTex[num].GetComponent<UISprite>();
                if (null == sprite)
                {
                    IconFrame[num].SetActive(false);
                    IconTex[num].SetActive(false);
                }
                else
                {
                    // No atlas is assigned here, so the name is resolved in whatever atlas slot
                    // 0's sprite already has.
                    sprite.spriteName = "yiwusuohuo";
                    num++;
                }
            }
        }

        if (null != panel)
        {
            // The level comes straight from LocatValue, while money and experience are the totals
            // summed above; RefreshLV then sets the experience bar.
            panel.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.level.ToString();
            panel.FindChild("Label_jinbi").GetComponent<UILabel>().text = addMoney.ToString();
            panel.FindChild("Label_jingyan").GetComponent<UILabel>().text = addExp.ToString();
            RefreshLV();
        }
    }

    /// <summary>
    /// Fight types 1 and 5 ask SendMsgInFB to load the current FB and show LoadEffect, type 2 does
    /// nothing, and type 3 loads a scene directly.
    /// </summary>
    private void GoGKScene()
    {
        switch (common.GetFightType())
        {
            case 1:
            case 5:
                send.SetLoadFBID(common.GetCurFBID());
                send.SendMsg(MessageAll.FB_Load);
                LoadEffect.SetActive(true);
                break;
            case 2:
                break;
            case 3:
                Application.LoadLevel("shijieboss");
                break;
        }

        // The reset runs for every fight type, including values no case matches.
        common.SetFightType(-1);
    }

    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // This check comes first and also clears IsUpdateGK, so when both flags are set in the
        // same frame only the "huodong" scene is loaded.
        if (common.IsHuodongBack())
        {
            common.SetIsHuodongBack(false);
            common.SetIsUpdateGK(false);
            Application.LoadLevel("huodong");
        }
        if (common.IsUpdateGK())
        {
            common.SetIsUpdateGK(false);
            Application.LoadLevel("Gate");
        }
	}
}
