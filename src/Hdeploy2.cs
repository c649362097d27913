/*
 * Shows one hero card's level, life, leader and attack values and its equipment slots, and sends
 * its buttons on to other scenes. Awake takes shared state from components on the persistent
 * "DontDestory" object and fills the view only for certain deploy and return states. InitHdeploy
 * finds the card by server id, and InitEquip paints its slots. Slot clicks go through HuanZhuang,
 * which either opens a message box whose buttons call XieEquip or HZ2Bag by name, or loads the bag
 * directly. The chosen slot type is kept in comDate.gBagEquipType for XieEquip and the bag scene.
 */
using UnityEngine;

public class Hdeploy2 : MonoBehaviour {
    private GameObject       messageMain;
    private LocatValue       playerValue = null;
    private LoadData         loadData;
    private ComChainingDate  comDate;
    private CommonData       comDateMsgBox;
    private MsgReceipt       msgReceipt;

    public Card     m_card;
    public UILabel  m_ulLv;
    public UILabel  m_ulHp;
    public UILabel  m_ulLeader;
    public UILabel  m_ulAtk;
	public UISprite m_usWeapon;
	public UISprite m_usArmor;
	public UISprite m_usHorse;
	public UISprite m_usTreasure;
    /// <summary>
    /// Level of the card on display, or -1 until InitHdeploy finds one. The three slot handlers do
    /// nothing but show an error while it is -1, and HZ2Bag passes it to the bag as gFilterEquipLv.
    /// </summary>
    private int currClickCardLv;

    void Awake() {
        // Reset before InitHdeploy runs, so a screen that ends up with no card keeps the slot
        // handlers blocked.
        currClickCardLv = -1;
        messageMain = GameObject.Find("MessageMain");
        GameObject of = GameObject.Find("DontDestory");
        playerValue = of.GetComponent<LocatValue>();
        loadData    = of.GetComponent<LoadData>();
        comDate     = of.GetComponent<ComChainingDate>();
        comDateMsgBox = of.GetComponent<CommonData>();
        msgReceipt  = of.GetComponent<MsgReceipt>();
        // Clears any skill slot picked earlier; MsgSendHdeploy uses this value as an index into
        // skill lists, so it must be set again before a skill message is sent.
        comDate.gCurClickSkillIndexOfCard = -1;

        // The view is filled only when the deploy state is 2 or 3 or the return state is 1 or 4.
        // Otherwise the widgets keep their scene defaults and currClickCardLv stays -1.
        if(comDate.gCurHdeployState == 3 ||
           comDate.gCurHdeployState == 2 ||
           comDate.gHdeployReturnState == 1 ||
           comDate.gHdeployReturnState == 4)
            InitHdeploy();

        // Cleared on every arrival; the handlers below set it to 1 again just before they load
        // another scene.
        comDate.gCurrBagReturnState = 0;
    }

    void SelectHero() {

        // All three flags are written before LoadLevel, because the bag scene reads them from the
        // persistent object.
        comDate.gCurrBagState = 1;
        comDate.IsSelectHeroScene = true;
        comDate.gCurrBagReturnState = 1;
        Application.LoadLevel("beibao");
    }
    //<! 以下是数据初始化部分
    void InitHdeploy() {
        // && binds tighter than ||, so this reads (state 3 with no nCrBCardSeverId) or (state 2
        // with gCurrBagClickCardId at -1). The second test reads gCurrBagClickCardId, while the
        // lookup below uses gCurrBagClickCardSeverId.
        if(comDate.nCrBCardSeverId == -1 &&
           comDate.gCurHdeployState == 3 ||
           comDate.gCurrBagClickCardId == -1 &&
           comDate.gCurHdeployState == 2)
            return;

        CardValue temp = null;
        // State 3 looks the card up by its server id; every other state looks up the card clicked
        // in the bag by its server id. The same && / || grouping applies, and a failed lookup
        // leaves the screen untouched.
        if(playerValue.GetCardBySeverID(comDate.nCrBCardSeverId, ref temp) &&
           comDate.gCurHdeployState == 3 ||
           playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref temp) &&
           comDate.gCurHdeployState != 3) {
            m_card.SetInfo(temp);
            m_ulLv.text     = temp.level.ToString();
            m_ulHp.text     = m_card.GetLife().ToString();
            m_ulLeader.text = m_card.GetLeader().ToString();
            // Shows the larger of the W and F attack values, and W's on a tie; for example W 120
            // and F 95 give "120".
            m_ulAtk.text    = (m_card.GetWAtk() >= m_card.GetFAtk() ?
			                   m_card.GetWAtk().ToString() :
			                   m_card.GetFAtk().ToString());

            InitEquip(temp);
            // The shown card's server id (its index) is passed on to the skill reset flow.
            comDate.gSkillRestCardSeverId = temp.index;

            // Storing a real level here unlocks the slot handlers.
            currClickCardLv = temp.level;
        }
    }

    void OnClickTalentReset() {
        // A negative bag selection means no card is chosen, so the AddHeroCard error text from the
        // message table is shown and the scene stays.
        if(comDate.gCurrBagClickCardSeverId < 0) {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
                                                   loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content);
            return;
        }

        comDate.gCurrBagReturnState = 1;
        Application.LoadLevel("SkillReset");
    }

    void OnClickSkill() {
        if(comDate.gCurrBagClickCardSeverId < 0) {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
                                                   loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content);
            return;
        }
        // Clears the consumed card choice before Juexing opens; MsgSendHdeploy later sends this
        // value as nCsmCardSvrId.
        comDate.gCurEatSkillOfCardServerId = -1;
        comDate.gCurrBagReturnState = 1;
        Application.LoadLevel("Juexing");
    }

    void BtnReturn() {
        comDate.IsSelectHeroScene = false;
        comDate.gCurrBagClickCardSeverId = -1;
        // Goes back to the scene stored in gHdeployReturnState. Value 0 leaves through LoadFX's
        // closing transition, and 3 or any unknown value stays on this screen.
        switch(comDate.gHdeployReturnState) {
        case 0:
            LoadFX.Instance.StartClose("zhuye");
            break;
        case 1:
            Application.LoadLevel("Hinfo");
            break;
        case 2:
            Application.LoadLevel("beibao");
            break;
        case 3:
            break;
        case 4:
            Application.LoadLevel("friend");
            break;
        case 5:
            Application.LoadLevel("Addfriend");
            break;
        case 6:
            Application.LoadLevel("Recommendfriend");
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Resets all four slot backgrounds to the empty frame, then paints one slot for each non-zero
    /// equip id by its nType. Only the backgrounds are reset, not the slot icons. Types other than
    /// 1 to 3 keep the empty frame, so the treasure slot is never painted here. A failed lookup
    /// logs and returns, and later equips stay unpainted.
    /// </summary>
    void InitEquip(CardValue cardValue) {
        //<! 还原图片
        UISlicedSprite weaponBg = m_usWeapon.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite armorBg  = m_usArmor.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite horseBg  = m_usHorse.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite treasureBg = m_usTreasure.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
        weaponBg.spriteName   = "xioyudouicon_01";
        armorBg.spriteName    = "xioyudouicon_01";
        horseBg.spriteName    = "xioyudouicon_01";
		treasureBg.spriteName = "xioyudouicon_01";

        EquipData equip = new EquipData();
		for (int i = 0; i < cardValue.equips.Length; i++) {
        if (cardValue.equips[i] == 0) continue;

        if (!loadData.GetEquip(cardValue.equips[i], out equip)) {
        Debug.LogError("EquipData Err:" + cardValue.equips[i]);
        return;
		}

        switch (equip.nType) {
        case 1: //! 武器
        // The frame name is built from the quality number; nQuality 3 gives "ICON_03".
        weaponBg.spriteName  = "ICON_0" + equip.nQuality;
        m_usWeapon.spriteName = equip.strImg;
        break;
        case 2: //! 防具
        armorBg.spriteName   = "ICON_0" + equip.nQuality;
        m_usArmor.spriteName = equip.strImg;
        break;
        case 3: //! 坐骑
        horseBg.spriteName   = "ICON_0" + equip.nQuality;
        m_usHorse.spriteName = equip.strImg;
        break;
		}
		}
    }
    //<! 更换装备
    void SelectWuQi() {
        // Slot type 1. This handler and the two below act only once a card is shown
        // (currClickCardLv is not -1); otherwise they show the AddHeroCard error.
        if(currClickCardLv != -1)
            HuanZhuang(1);
        else
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
                                                   loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content);
    }
    void SelectZhuangBei() {
        if(currClickCardLv != -1)
            HuanZhuang(2);
        else
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
                                                   loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content);
    }
    void SelectZuoQi() {
        if(currClickCardLv != -1)
            HuanZhuang(3);
        else
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
                                                   loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content);
    }

    /// <summary>
    /// _equipType runs from 1 to 3 and reads equips[_equipType - 1]; type 2, for example, reads
    /// equips[1]. An occupied slot stores its id and type and then asks whether to remove or
    /// replace it. An empty slot goes straight to the bag.
    /// </summary>
    void HuanZhuang(int _equipType) {
        CardValue cardValue = new CardValue();
        // Uses the bag's selected server id. If the lookup fails, nothing happens.
        if(playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref cardValue)) {
            if(cardValue.equips[_equipType - 1] != 0) {
                string tips = string.Empty;
                switch(_equipType) {
                case 1:
                    tips = "您可以卸下武器或更换武器";
                    comDate.gBagEquipType = _equipType;
                    break;
                case 2:
                    tips = "您可以卸下防具或更换防具";
                    comDate.gBagEquipType = _equipType;
                    break;
                case 3:
                    tips = "您可以卸下坐骑或更换坐骑";
                    comDate.gBagEquipType = _equipType;
                    break;
                // The three callers shown pass only 1, 2 or 3. On any other value, gBagEquipType
                // keeps its earlier value and tips stays empty.
                default:
                    Debug.LogError("Hdeploy HuanZhuang");
                    break;
                }
                // MsgSendHdeploy sends this id as EquipID when the player picks XieEquip.
                comDate.gCardUnsnatchEquipSeverId =
                    cardValue.equips[_equipType - 1];
                // The two buttons call XieEquip and HZ2Bag on this GameObject by method name, so
                // renaming either method breaks the box.
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_HZ, tips,
                                                    this.gameObject, "XieEquip",
                                                    this.gameObject, "HZ2Bag");
            }
            else {
                HZ2Bag(_equipType);
            }
        }
    }

    /// <summary>
    /// The parameterless overload is the message box callback. It relies on the gBagEquipType that
    /// HuanZhuang stored, and opens the bag in state 2, filtered to the card's level.
    /// </summary>
    void HZ2Bag() {
        comDate.gCurrBagState = 2;
        comDate.gCurrBagReturnState = 1;
        comDate.gFilterEquipLv = currClickCardLv;
        Application.LoadLevel("beibao");
        comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
    }

    /// <summary>
    /// Used for an empty slot. The type must be stored first, because the parameterless HZ2Bag does
    /// not take it.
    /// </summary>
    void HZ2Bag(int _equipType) {
        comDate.gBagEquipType = _equipType;
        HZ2Bag();
    }

    /// <summary>
    /// Message box callback. It restores the slot named by gBagEquipType to its empty frame and
    /// placeholder icon, closes the box, and asks a MsgSendHdeploy component on this same
    /// GameObject to send Card_UnsnatchEquip_C2S. The view changes before any server reply arrives.
    /// </summary>
    void XieEquip() {
        UISlicedSprite weaponBg = m_usWeapon.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite armorBg  = m_usArmor.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite horseBg  = m_usHorse.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite treasureBg = m_usTreasure.transform.parent.FindChild("Background").GetComponent<UISlicedSprite>();
        switch(comDate.gBagEquipType) {
        case 1://<! 武器
            weaponBg.spriteName  = "xioyudouicon_01";
            m_usWeapon.spriteName = "wuqikuangdiwen";
            break;
        case 2://<! 防具
            armorBg.spriteName   = "xioyudouicon_01";
            m_usArmor.spriteName =   "zhuangbeikuangdiwen";
            break;
        case 3://<! 坐骑
            horseBg.spriteName   = "xioyudouicon_01";
            m_usHorse.spriteName = "zuoqinicon";
            break;
        default: break;
        }
        comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
        gameObject.GetComponent<MsgSendHdeploy>().
            MsgSendToSever(MessageAll.Card_UnsnatchEquip_C2S);
    }
}
