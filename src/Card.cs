/*
 * Computes a card's combat stats from table data and shows its icon, frame, stars, name and
 * description. SetInfo looks the card up by ID and, for each stat, takes a per-star base value,
 * scales it by a level-tiered job coefficient from GetProfession and a rarity coefficient, then
 * adds equipment bonuses and reads leadership. The results land in the fields inherited from
 * CardAttribute and are read back through the Get methods. Reset restores default sprites and
 * hides every star, but it leaves the stat fields untouched.
 */
using UnityEngine;

public class Card : CardAttribute
{
    public UISprite m_usIcon;                    // 卡牌图标
    public UISprite m_usKuang;                  //卡牌框
    public UISprite m_usDi;                     //卡牌底框
    public Transform m_trStar;                  //星级父物体
    public UILabel m_ulName;                    // 卡牌名字
    public UILabel m_ulCardInfo;                //卡牌描述信息
    public GameObject m_goCardFX;               //卡牌特效

    //重置卡牌
    public void Reset()
    {
        //关闭掉所有星星显示
        foreach (Transform star in m_trStar)
        {
            star.gameObject.SetActive(false);
        }

        m_usIcon.spriteName = "kapai_dixq";             //卡牌图片
        m_usKuang.spriteName = "dikuang_001";           //卡牌底图
    }
    //设置卡牌显示
    public void SetInfo(CardValue cardValue)
    {
        // These fresh instances are only placeholders: each LoadData lookup below overwrites them
        // through its out parameter.
        CardData cardData = new CardData();
        CardAbilityData CardAbilityData = new CardAbilityData();
        CardJobCoefData CardJobCoefData = new CardJobCoefData();
        CrdLeaderShipData CrdLeaderShipData = new CrdLeaderShipData();
        // When the card ID is not found, nothing is computed or displayed, and the stat fields
        // keep whatever values they already had.
        if (LoadData.Instance.GetCard(cardValue.id, out cardData))
        {
            if (LoadData.Instance.GetCardAbility(cardValue.level, out CardAbilityData)
                && LoadData.Instance.GetCardJobCoef(cardData.nPro, out CardJobCoefData))
            {
                //物理伤害
                if (cardData.nPro > 0 && cardData.nPro <= 11)
                {
                    // nStar and nXiYouDu are 1-based, hence the -1 when indexing. For example, a
                    // base attack of 100, a job coefficient of 1.5 and a rarity coefficient of 1.2
                    // give 180. The int cast truncates, so 179.9 becomes 179.
                    m_nAtk_w = (int)((CardAbilityData.m_lStarData[cardData.nStar - 1].m_nAtk
                               * GetProfession(cardValue.level, CardJobCoefData, 4))
                               * LoadData.Instance.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
                    // Only the primary attack type is scaled; the other attack comes straight from
                    // the card table. A profession outside 1–22 enters neither branch, so neither
                    // attack is reassigned and only life and the two defenses are recomputed.
                    m_nAtk_f = cardData.nMagAtk;
                }
                //法术伤害
                else if (cardData.nPro > 11 && cardData.nPro <= 22)
                {
                    m_nAtk_f = (int)((CardAbilityData.m_lStarData[cardData.nStar - 1].m_nAtk
                               * GetProfession(cardValue.level, CardJobCoefData, 3))
                               * LoadData.Instance.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
                    m_nAtk_w = cardData.nPhyAtk;
                }
                //生命
                m_nLife = (int)((CardAbilityData.m_lStarData[cardData.nStar - 1].m_nHp
                                * GetProfession(cardValue.level, CardJobCoefData, 0))
                                * LoadData.Instance.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
                //物理防守
                m_nDef_w = (int)((CardAbilityData.m_lStarData[cardData.nStar - 1].m_nDef
                                 * GetProfession(cardValue.level, CardJobCoefData, 2))
                                 * LoadData.Instance.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
                //法术防守
                m_nDef_f = (int)((CardAbilityData.m_lStarData[cardData.nStar - 1].m_nDef
                                 * GetProfession(cardValue.level, CardJobCoefData, 1))
                                 * LoadData.Instance.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
            }
            else
            {
                // If either lookup fails, the stats keep their previous values, but the equipment,
                // leadership and display steps below still run.
                Debug.LogError("CardAbility or CardJobCoef Err");
            }

            //装备加成
            for (int i = 0; i < cardValue.equips.Length; i++)
            {
                EquipData equipData = new EquipData();
                int equips = cardValue.equips[i];
                if (LoadData.Instance.GetEquip(equips, out equipData))
                {
                    // Equipment adds to both attacks and both defenses, never to life or
                    // leadership. An equipment ID the lookup does not find is skipped.
                    m_nAtk_w += equipData.nPhyAtk;
                    m_nAtk_f += equipData.nMagAtk;
                    m_nDef_w += equipData.nPhyDef;
                    m_nDef_f += equipData.nMagDef;
                }
            }
            //统领
            if (LoadData.Instance.GetCrdLeaderShipData(cardValue.level, out CrdLeaderShipData))
            {
                // The leadership row is chosen by card level, and the column within it by star
                // count.
                m_nLeader = CrdLeaderShipData.CrdLeaderShip[cardData.nStar - 1];
            }
            else
            {
                Debug.LogError("CardLeaderShip Err");
            }
            //卡牌图标
            if (m_usIcon)
            {
                m_usIcon.spriteName = cardData.strImg;
            }
            //卡牌框显示
            if (m_usKuang)
            {
                // The frame sprite name is the prefix plus the star count, e.g. 3 stars gives
                // "dikuang_003".
                m_usKuang.spriteName = "dikuang_00" + cardData.nStar;
            }
            
            //播放卡牌特效
            if(cardData.nStar >= 4)
            {
                // The effect object is shown for 4 stars and above, and hidden for fewer.
                m_goCardFX.SetActive(true);
            }else
            {
                m_goCardFX.SetActive(false);
            }
            //星星显示
            if (m_trStar)
            {
                string spName = string.Empty;
                // Children named Sprite_1 to Sprite_5 are toggled so that the first nStar of them
                // show. For example, 3 stars shows 1–3 and hides 4–5; a star count above 5 shows
                // all five.
                for (int i = 1; i <= 5; i++)
                {
                    spName = "Sprite_" + i.ToString();
                    if (i <= cardData.nStar)
                        m_trStar.FindChild(spName).gameObject.SetActive(true);
                    else
                        m_trStar.FindChild(spName).gameObject.SetActive(false);
                }
            }
            //卡牌名称显示
            if (m_ulName)
            {
                m_ulName.text = cardData.strName;
            }
            //卡牌描述信息
            if (m_ulCardInfo)
            {
                m_ulCardInfo.text = cardData.m_strDescribe;
            }
        }
        else
        {
            Debug.LogError("Card ID Err:" + cardValue.id);
        }
    }
    //取得卡牌系数信息
    private float GetProfession(int _lv, CardJobCoefData _cardJobCoefData, int _xishu)
    {
        int lv = 0;
        // Level tiers are 1–30 → 0, 31–60 → 1 and 61–100 → 2; level 45, for example, uses row 1. A
        // level of 0, a negative level or one above 100 matches no range and keeps tier 0.
        if (_lv > 0 && _lv <= 30)
        {
            lv = 0;
        }
        else if (_lv > 30 && _lv <= 60)
        {
            lv = 1;
        }
        else if (_lv > 60 && _lv <= 100)
        {
            lv = 2;
        }
        // SetInfo passes 0 for life, 1 for magic defense, 2 for physical defense, 3 for magic
        // attack and 4 for physical attack. Any other selector returns 0, which would zero the
        // scaled stat.
        switch (_xishu)
        {
            case 0:
                //hp
                return _cardJobCoefData.m_lJobCoefData[lv].m_fHpxihu;
            case 1:
                //法防
                return _cardJobCoefData.m_lJobCoefData[lv].m_fMdxishu;
            case 2:
                //物防
                return _cardJobCoefData.m_lJobCoefData[lv].m_fPdxishu;
            case 3:
                //法攻
                return _cardJobCoefData.m_lJobCoefData[lv].m_fMaxxishu;
            case 4:
                //物攻
                return _cardJobCoefData.m_lJobCoefData[lv].m_fPaxishu;
        }
        return 0;
    }

    /// <summary>
    /// These getters return the fields exactly as SetInfo last left them, with no recomputation.
    /// </summary>
    public int GetLife()
    {
        return m_nLife;
    }
    public int GetWAtk()
    {
        return m_nAtk_w;
    }
    public int GetFAtk()
    {
        return m_nAtk_f;
    }
    public int GetWDef()
    {
        return m_nDef_w;
    }
    public int GetFDef()
    {
        return m_nDef_f;
    }
    public int GetLeader()
    {
        return m_nLeader;
    }
}
