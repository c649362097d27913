/*
 * Runs a card level-up screen. It shows the selected card's level, experience and stats, fills
 * slots with the cards chosen to be eaten, and previews the level and stats they would give.
 * InitHinfoLvUp writes base numbers into the labels, and then SetPrivewInfo parses those labels to
 * add green "+n" values, so that order must hold. The level-up button sends Card_LvUp_C2S through
 * HinfoMsgCtoS and spawns an effect. When MsgReceipt.CardAttrChange is set, Update animates the
 * experience bar through the gained levels and then rebuilds the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class HinfoLvUpControl : MonoBehaviour {
    private ComChainingDate ComDate = null;
    private LocatValue playerValue = null;
    private LoadData MyData = null;
    private HinfoMsgCtoS HinfoMsg = null;
    private MsgReceipt myReceipt;
    public Card m_card;
    private CommonData comDateBox;

    public UILabel m_ulLevel;
    public UILabel m_ulHp;
    public UILabel m_ulAtk_w;
    public UILabel m_ulAtk_f;
    public UIFilledSprite m_ufsExp_current;
    public UIFilledSprite m_ufsExp_privew;
    public UILabel m_ulExp;
    public UILabel m_ulMaxLevelExp;

    /// <summary>
    /// Level the bar animation has reached. SetPrivewInfo starts it at the card's level, and
    /// StartLevelUp counts it up to m_nPrivewLv.
    /// </summary>
    private int m_nCurrentLv = 0;
    private int m_nPrivewLv = 0;

    /// <summary>
    /// Fill the current bar had before any cards are eaten; the animation stops at this fill on the
    /// last level.
    /// </summary>
    private float m_fExpPre = 0;

    /// <summary>
    /// False while the bar animates, then true once it ends. It is set false only in Awake, so
    /// after one animation has run, later attribute changes rebuild the screen at once.
    /// </summary>
    private bool m_bSwitchLevelUp = false;

    public HifoCard[] m_HifoCards;
    public UILabel m_ulCostMoney;

    public GameObject m_gFX_levelupPrefab;
    private GameObject m_gFX_levelup;

    public List<HifoCard> allHinfoCards = new List<HifoCard>();

    void Awake() {
        m_bSwitchLevelUp = false;
        m_ufsExp_current.fillAmount = 0;

        GameObject IdCard = GameObject.Find("DontDestory");
        HinfoMsg = (GameObject.Find("MessageMain")).GetComponent<HinfoMsgCtoS>();
        playerValue = IdCard.GetComponent<LocatValue>();
        MyData = IdCard.GetComponent<LoadData>();
        ComDate = IdCard.GetComponent<ComChainingDate>();
        comDateBox = IdCard.GetComponent<CommonData>();
        if(IdCard) {
            myReceipt = IdCard.GetComponent<MsgReceipt>();
        }

        // Slot bag indices are cleared each time the scene loads.
        for(int i = 0; i < m_HifoCards.Length; i++) {
            m_HifoCards[i].m_nBagIndex = -1;
        }


        m_nPrivewLv = 0;
        InitHinfoLvUp();
        InitEatCard();
    }

    /// <summary>
    /// Polls MsgReceipt.CardAttrChange every frame. While the flag is set, StartLevelUp animates
    /// the bar until m_bSwitchLevelUp turns true. On the next frame the effect is destroyed, the
    /// flag is cleared and the screen is rebuilt from the updated card.
    /// </summary>
    void Update() {
        if(myReceipt.CardAttrChange == true) {
            m_ufsExp_privew.fillAmount = 0;
            if(m_bSwitchLevelUp == false) {
                StartLevelUp();
            }
            else {
                if(m_gFX_levelup != null) {
                    Destroy(m_gFX_levelup);
                    m_gFX_levelup = null;
                }

                myReceipt.CardAttrChange = false;
                InitHinfoLvUp();
                InitEatCard();
            }
        }
    }

    /// <summary>
    /// For each level still to gain, the bar fills at 4 per second and wraps to 0, raising
    /// m_nCurrentLv each time. On the final level it fills at 1 per second until it reaches
    /// m_fExpPre. Going from level 10 to a preview of 12 gives two wraps of about a quarter second
    /// each. If m_nPrivewLv were below m_nCurrentLv, neither branch would run.
    /// </summary>
    void StartLevelUp() {
        if(m_nPrivewLv > m_nCurrentLv) {
            m_ufsExp_current.fillAmount += Time.deltaTime * 4;
            if(m_ufsExp_current.fillAmount >= 1) {
                m_nCurrentLv ++;
                m_ufsExp_current.fillAmount = 0;
            }

        }
        else if(m_nPrivewLv == m_nCurrentLv) {
            m_ufsExp_current.fillAmount += Time.deltaTime;
            if(m_ufsExp_current.fillAmount >= m_fExpPre)
                m_bSwitchLevelUp = true;
        }
    }

    public void InitHinfoLvUp() {
        int nServerID = ComDate.GetSelectHinfoServerID();
        // With no card selected, the labels and bars keep their scene defaults.
        if(nServerID == -1) {
            return;
        }
        for(int i = 0; i < playerValue.myCards.Count; i++) {
            int index = playerValue.myCards[i].index;
            if(nServerID == index) {
                int cardid = playerValue.myCards[i].id;

                CardData tempCardData = new CardData();
                CardAbilityData tempCardAbility = new CardAbilityData();
                CardJobCoefData tempJobCoefData = new CardJobCoefData();

                if(MyData.GetCard(cardid, out tempCardData) == false)
                    break;

                m_card.SetInfo(playerValue.myCards[i]);

                int lvup_exp = playerValue.GetLvExpByAttr(playerValue.myCards[i].level, tempCardData.nXiYouDu);
                // Clamped to at least 1 so that the fill ratio below stays finite.
                lvup_exp = lvup_exp <= 0 ? 1 : lvup_exp;
                int w_atk = tempCardData.nPhyAtk;
                int m_atk = tempCardData.nMagAtk;
                int hp = tempCardData.nLife;

                m_ulLevel.text = playerValue.myCards[i].level.ToString();
                m_ulExp.text = playerValue.myCards[i].experience.ToString();
                // Experience still needed to reach the card's maximum level, as counted by
                // GetMaxLvNeedExp.
                m_ulMaxLevelExp.text = GetMaxLvNeedExp(tempCardData, playerValue.myCards[i].level, playerValue.myCards[i].experience).ToString();

                m_ulHp.text = m_card.GetLife().ToString();
                m_ulAtk_w.text = m_card.GetWAtk().ToString();
                m_ulAtk_f.text = m_card.GetFAtk().ToString();
                // Levels 20, 35, 50, 65 and 80 for stars 1 to 5 show a full bar instead of a
                // ratio; only an exact match counts.
                if((tempCardData.nStar == 1 && playerValue.myCards[i].level == 20) ||
                    (tempCardData.nStar == 2 && playerValue.myCards[i].level == 35) ||
                    (tempCardData.nStar == 3 && playerValue.myCards[i].level == 50) ||
                    (tempCardData.nStar == 4 && playerValue.myCards[i].level == 65) ||
                    (tempCardData.nStar == 5 && playerValue.myCards[i].level == 80))
                    m_ufsExp_current.fillAmount = 1;
                else
                    m_ufsExp_current.fillAmount = (float)playerValue.myCards[i].experience / (float)lvup_exp;

                m_ufsExp_privew.fillAmount = 0;
                break;
            }
        }
    }

    public void InitEatCard() {
        // Slot i shows the i-th chosen card's icon with a frame named "ICON_0" plus its star
        // count. Slots past the list length hide the icon and reset the frame. Chosen cards beyond
        // the slot count are not shown, but SetPrivewInfo still counts them.
        for(int i = 0; i < m_HifoCards.Length; i++) {
            if(i < ComDate.m_nArrSelectEatCardUID.Count) {
                m_HifoCards[i].m_usIcon.gameObject.SetActive(true);
                CardData cardEnity = new CardData();
                int indexNum = GetCardIndex(ComDate.m_nArrSelectEatCardUID[i]);
                if(MyData.GetCard(playerValue.myCards[indexNum].id, out cardEnity)) {
                    m_HifoCards[i].m_usIcon.spriteName = cardEnity.strIcon;
                    m_HifoCards[i].m_usKuang.spriteName = "ICON_0" + cardEnity.nStar;
                }
            }
            else {
                m_HifoCards[i].m_usIcon.gameObject.SetActive(false);
                m_HifoCards[i].m_usKuang.spriteName = "xioyudouicon_01";
            }
        }

        // With nothing to eat there is no preview, and the labels keep the base values.
        if(ComDate.m_nArrSelectEatCardUID.Count == 0)
            return;

        CardData tempCardData = new CardData();
        int tempIndex = GetCardIndex(ComDate.GetSelectHinfoServerID());
        if(MyData.GetCard(playerValue.myCards[tempIndex].id, out tempCardData)) {
            SetPrivewInfo(tempIndex, tempCardData);
        }
    }

    /// <summary>
    /// Linear search by server index; returns -1 when no card matches.
    /// </summary>
    int GetCardIndex(int uID) {
        for(int i = 0; i < playerValue.myCards.Count; i++) {
            if(uID == playerValue.myCards[i].index)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Adds up the experience from each eaten card (the experience needed to reach its level plus
    /// its table nExp) and the card's current experience, then climbs levels. Example: 100 exp at a
    /// level needing 300, plus 500 eaten, gives 600; that passes one level and leaves 300; if the
    /// next level needs 400, the preview stops there with the bar at 0.75. On reaching nLvMax, exp
    /// is set to the requirement of the level just passed.
    /// </summary>
    void SetPrivewInfo(int index, CardData m_CardData) {
        CardData tempCardData = new CardData();
        CardAbilityData tempCardAbility = new CardAbilityData();
        CardJobCoefData tempJobCoefData = new CardJobCoefData();

        int exp_count = 0;
        int exp = 0;
        int level = playerValue.myCards[index].level;
        int w_atk = m_CardData.nPhyAtk;
        int m_atk = m_CardData.nMagAtk;
        int hp = m_CardData.nLife;

        foreach(int cardUID in ComDate.m_nArrSelectEatCardUID) {
            if(MyData.GetCard(playerValue.myCards[GetCardIndex(cardUID)].id, out tempCardData)) {
                exp_count += GetCardAllExp(tempCardData, playerValue.myCards[GetCardIndex(cardUID)].level) + tempCardData.nExp;
            }
        }
        exp = exp_count + playerValue.myCards[index].experience;

        while(true) {
            int totalExp = playerValue.GetLvExpByAttr(level, m_CardData.nXiYouDu);
            if(exp < totalExp)
                break;

            exp -= totalExp;

            level++;
            if(CheckLv(m_CardData.nLvMax, level)) {
                exp = totalExp;
                break;
            }
        }

        m_nPrivewLv = level;

        // Stats at the preview level come from the ability table and the profession coefficient
        // table; if either lookup fails, the labels keep only the level and experience previews.
        if(MyData.GetCardAbility(level, out tempCardAbility) == false ||
            MyData.GetCardJobCoef(m_CardData.nPro, out tempJobCoefData) == false) {
            Debug.LogError("卡牌能力或者职业系数表读取错误");
            return;
        }

        // nPro 1 to 11 recomputes W attack with coefficient slot 4, and 12 to 22 recomputes F
        // attack with slot 3. Other professions keep the base table attack. Life always uses slot
        // 0. The nStar - 1 and nXiYouDu - 1 indices need both values to be at least 1.
        if(m_CardData.nPro > 0 && m_CardData.nPro <= 11) {
            w_atk = (int)(tempCardAbility.m_lStarData[m_CardData.nStar - 1].m_nAtk
                          * playerValue.GetProfession(level, tempJobCoefData, 4) * MyData.m_CardRareCoefData.m_fArrRareCoef[m_CardData.nXiYouDu - 1]);
        }
        else if(m_CardData.nPro > 11 && m_CardData.nPro <= 22) {
            m_atk = (int)(tempCardAbility.m_lStarData[m_CardData.nStar - 1].m_nAtk
                          * playerValue.GetProfession(level, tempJobCoefData, 3) * MyData.m_CardRareCoefData.m_fArrRareCoef[m_CardData.nXiYouDu - 1]);
        }
        hp = (int)(tempCardAbility.m_lStarData[m_CardData.nStar - 1].m_nHp
                   * playerValue.GetProfession(level, tempJobCoefData, 0) * MyData.m_CardRareCoefData.m_fArrRareCoef[m_CardData.nXiYouDu - 1]);


        // Equipment adds to attack only, not life; ids that GetEquip cannot find are skipped.
        for(int i = 0; i < playerValue.myCards[index].equips.Length; i++) {
            EquipData equipEntity = new EquipData();
            int equipid = playerValue.myCards[index].equips[i];
            if(MyData.GetEquip(equipid, out equipEntity) == false)
                continue;
            w_atk += equipEntity.nPhyAtk;
            m_atk += equipEntity.nMagAtk;
        }

        // Cost is 4 gold per eaten experience point, not counting the card's own experience; 500
        // eaten costs 2000. OnLvUpButtonClick parses this label to check gold.
        m_ulCostMoney.text = (exp_count * 4).ToString();

        // The labels get NGUI colour markup. int.Parse needs each label to still hold the plain
        // number InitHinfoLvUp wrote, so running this twice without InitHinfoLvUp would throw a
        // FormatException.
        m_ulExp.text = int.Parse(m_ulExp.text) + "[00ff10] +" + exp_count + "[-]";
        m_ulLevel.text = int.Parse(m_ulLevel.text) + "[00ff10] +" + (level - playerValue.myCards[index].level) + "[-]";

        // If the level does not change, the bar keeps its old ratio; otherwise it starts from 0
        // for the animation.
        if(level == playerValue.myCards[index].level) {
            m_ufsExp_current.fillAmount = (float)playerValue.myCards[index].experience / (float)playerValue.GetLvExpByAttr(playerValue.myCards[index].level, m_CardData.nXiYouDu);
        }
        else
            m_ufsExp_current.fillAmount = 0;

        m_fExpPre = m_ufsExp_current.fillAmount;
        m_nCurrentLv = playerValue.myCards[index].level;

        m_ufsExp_privew.fillAmount = (float)exp / (float)playerValue.GetLvExpByAttr(level, m_CardData.nXiYouDu);


        // Each delta is the preview value minus the base value shown on the label.
        m_ulAtk_w.text = int.Parse(m_ulAtk_w.text) + "[00ff10] +" + (w_atk - int.Parse(m_ulAtk_w.text)) + "[-]";
        m_ulAtk_f.text = int.Parse(m_ulAtk_f.text) + "[00ff10] +" + (m_atk - int.Parse(m_ulAtk_f.text)) + "[-]";
        m_ulHp.text = int.Parse(m_ulHp.text) + "[00ff10] +" + (hp - int.Parse(m_ulHp.text)) + "[-]";
    }

    bool CheckLv(int _maxLv, int _lv) {
        if(_lv >= _maxLv)
            return true;
        return false;
    }

    public void OnKapaiClick() {
        if(ComDate != null)
            ComDate.IsClickHinfoLvUp = true;
        Application.LoadLevel("Hinfo");
    }

    public void OnBackClick() {
        if(ComDate)
            ComDate.LvUpHinfoServerID = -1;
        Application.LoadLevel("zhuye");
    }

    /// <summary>
    /// The rest of the current level plus every level from lv + 1 up to nLvMax - 1. For level 10
    /// with a maximum of 12, this is need(10) - currentExp + need(11).
    /// </summary>
    private int GetMaxLvNeedExp(CardData cardData, int lv, int currentExp) {
        int CardExp = playerValue.GetLvExpByAttr(lv, cardData.nXiYouDu) - currentExp;
        for(int i = lv + 1; i < cardData.nLvMax; ++i) {
            CardExp += playerValue.GetLvExpByAttr(i, cardData.nXiYouDu);
        }

        return CardExp;
    }

    private int GetCardAllExp(CardData cardData, int currentLv) {
        int CardExp = 0;
        // Sums levels 1 to currentLv - 1, so a level 1 card gives 0.
        for(int i = 1; i < currentLv; ++i) {
            CardExp += playerValue.GetLvExpByAttr(i, cardData.nXiYouDu);
        }

        return CardExp;
    }

    private void OnClickCard() {
        if(ComDate.GetSelectHinfoServerID() == -1) {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要升级的卡牌!");
            return;
        }

        // Return state 6 and bag state 1 are written before the bag scene loads, because the bag
        // reads them from the persistent object.
        ComDate.gCurrBagReturnState = 6;
        ComDate.gCurrBagState = 1;
        Application.LoadLevel("beibao");
    }

    /// <summary>
    /// Checks in order: a card is selected, the eat list is not empty, gold covers the cost label,
    /// and the card is below nLvMax. It then sends one request for each card entry whose index
    /// matches.
    /// </summary>
    private void OnLvUpButtonClick() {
        if(ComDate.GetSelectHinfoServerID() == -1) {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要升级的卡牌!");
            return;
        }
        if(ComDate.m_nArrSelectEatCardUID.Count == 0) {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要吞噬的卡牌!");
            return;
        }
        if(playerValue.gold < int.Parse(m_ulCostMoney.text)) {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有足够的金钱!");
            return;
        }
        for(int i = 0; i < playerValue.myCards.Count; i++) {
            if(ComDate.GetSelectHinfoServerID() == playerValue.myCards[i].index) {
                CardData tempCardData = new CardData();
                if(MyData.GetCard(playerValue.myCards[i].id, out tempCardData)) {
                    if(playerValue.myCards[i].level >= tempCardData.nLvMax) {
                        comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级已经达到满级!");
                        return;
                    }
                    HinfoMsg.SetHinfoChangeIndex(ComDate.GetSelectHinfoServerID());
                    HinfoMsg.SendMsg(MessageAll.Card_LvUp_C2S);

                    // The effect is kept in m_gFX_levelup so that Update can destroy it after the
                    // animation. The offset moves it up 400 and back 60000 on z.
                    m_gFX_levelup = NGUITools.AddChild(m_card.transform.parent.gameObject, m_gFX_levelupPrefab);
                    m_gFX_levelup.transform.localPosition -= new Vector3(0, -400, 60000);
                }
            }
        }
    }
}
