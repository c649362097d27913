/*
 * Drives a card level-up preview screen. One panel shows a selected card's current level, stats,
 * portrait, experience bar and star frame. A second panel shows the values the card would reach
 * after spending its stored experience. Awake must run first, because it looks up the shared
 * components on the scene objects MessageMain and DontDestory, and finds the two panel roots by
 * full hierarchy path. RefreshHinfoPreview1 finds the card whose index matches the selected server
 * ID and derives its stats from the card record, the level ability table, a profession coefficient
 * and a rarity coefficient, adds equipment bonuses, then repeats the work at the preview level.
 * RefJingQi maps the player's current and full strength onto a fill bar and a label, and
 * OnBackButtonClick switches to the Hupgrade scene.
 */
using UnityEngine;

public class HinfoPreviewControl : MonoBehaviour
{
	/// <summary>
	/// These five references are filled in Awake: the message component comes from MessageMain and
	/// the other four come from DontDestory.
	/// </summary>
	private CommonData comDateBox;
    private ComChainingDate ComDate;
	private HinfoMsgCtoS HinfoMsg;
	private LocatValue playerValue;
	private LoadData MyData;
    /// <summary>
    /// Inspector-assigned widgets. RefJingQi drives the first two; the rest show the selected
    /// card's current level, stats, portrait and experience bar.
    /// </summary>
    public Transform HinfoLvUpJingqi;           //jing qi tiao
    public Transform HinfoLvUpJingqiLable;		//jing qi tiao shu zi miao shu
    public Transform HinfoLvUpLv;
    public Transform HinfoLvUpLife;
    public Transform HinfoLvUpwg;
    public Transform HinfoLvUpFg;
    public Transform HinfoLvUpWf;
    public Transform HinfoLvUpFf;
    public Transform HinfoLvUpZdl;
    public Transform HinfoLvUpMdl;
    public Transform HinfoLvUpKaPai;
    public Transform HinfoLvUpGstiao;          //gong shi tiao

    /// <summary>
    /// Preview counterparts of the widgets above, filled with values computed at the level the card
    /// would reach.
    /// </summary>
    public Transform HinfoLvUpLv2;
    public Transform HinfoLvUpLife2;
    public Transform HinfoLvUpwg2;
    public Transform HinfoLvUpFg2;
    public Transform HinfoLvUpWf2;
    public Transform HinfoLvUpFf2;
    public Transform HinfoLvUpZdl2;
    public Transform HinfoLvUpMdl2;
    public Transform HinfoLvUpKaPai2;
    public Transform HinfoLvUpGstiao2;

    /// <summary>
    /// Roots of the current and preview card panels; their child star sprites and frame sprite are
    /// reached by relative path.
    /// </summary>
    private GameObject Upgrade1;
    private GameObject Upgrade2;


    void Awake () 
	{
		// GameObject.Find returns null when no active object has the name, so a missing
		// MessageMain or DontDestory makes the following GetComponent calls throw.
		GameObject go=GameObject.Find ("MessageMain");
		HinfoMsg=go.GetComponent<HinfoMsgCtoS>();

		GameObject go2=GameObject.Find("DontDestory");
		playerValue=go2.GetComponent<LocatValue>();
		MyData=go2.GetComponent<LoadData>();
		ComDate = go2.GetComponent<ComChainingDate>();
		
		comDateBox = go2.GetComponent<CommonData> ();

        // Found by full hierarchy path, which GameObject.Find only resolves for active objects. If
        // any segment is renamed or inactive, these fields stay null and RefreshHinfoPreview1
        // fails when it calls FindChild on them.
        Upgrade1 = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/herolvup/Upgrade_1");
        Upgrade2 = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/herolvup/Upgrade_2");
    }

    /// <summary>
    /// Fills the strength bar with nowStrength divided by fullStrength; for example, 30 of 60 gives
    /// 0.5.
    /// </summary>
    private void RefJingQi ()
	{
		int fullStrength = playerValue.fullStrength;
        // A full strength of zero or less becomes 1 only for the division, so the fill gets
        // nowStrength itself rather than dividing by zero. The label below still prints the raw
        // fullStrength.
        fullStrength = fullStrength <= 0 ? 1 : fullStrength;
		// Either widget may be left unassigned; each one is updated only when present.
		if(HinfoLvUpJingqi!=null)
		{
            HinfoLvUpJingqi.GetComponent<UIFilledSprite>().fillAmount= playerValue.nowStrength/(float)fullStrength;//01改
		}
		if(HinfoLvUpJingqiLable!=null)
		{
			string strength=playerValue.nowStrength.ToString()+"/"+playerValue.fullStrength.ToString();
            HinfoLvUpJingqiLable.GetComponent<UILabel>().text=strength;//01改
		}
	}

	/// <summary>
	/// Application.LoadLevel replaces the current scene with Hupgrade, so this object is unloaded
	/// along with the scene.
	/// </summary>
	public void OnBackButtonClick () 
	{
        Application.LoadLevel("Hupgrade");
    }

    public void RefreshHinfoPreview1()
    {
        // The selected ID is compared with each owned card's index field, not with its id field.
        int selectIndex = ComDate.GetSelectHinfoServerID();

        for (int i = 0; i < playerValue.myCards.Count; i++)
        {
            int indexNumerc = playerValue.myCards[i].index;
            if (selectIndex == indexNumerc)
            {
                int cardid = playerValue.myCards[i].id;
                CardData carditem = new CardData();
                // If the card record is missing from the loaded data, the search ends without
                // touching any widget.
                if (!MyData.GetCard(cardid, out carditem))
                {
                    break;
                }

                int star = carditem.nStar;
               
                string path = string.Empty;
                // Activates star sprites 1 to star; for example, a 3-star card turns on Sprite_1,
                // Sprite_2 and Sprite_3, and a star of zero or less activates none. This loop only
                // switches sprites on.
                for (int a = 1; a < (star + 1); a++)
                {                       
                    path = "kapai/xingxing/Sprite_" + a.ToString();
                    Upgrade1.transform.FindChild(path).gameObject.SetActive(true);
                }

                // Star values 1 to 5 pick frames dikuang_001 to dikuang_005; any other value
                // leaves the frame sprite as it was.
                if (star == 1)
                {
                    Upgrade1.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_001";
                }
                else if (star == 2)
                {
                    Upgrade1.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_002";
                }
                else if (star == 3)
                {
                    Upgrade1.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_003";
                }
                else if (star == 4)
                {
                    Upgrade1.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_004";
                }
                else if (star == 5)
                {
                    Upgrade1.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_005";
                }              

                // Requirement for the card's current level, clamped to at least 1 so the bar fill
                // below never divides by zero.
                int needExp = playerValue.GetLvExpByAttr(playerValue.myCards[i].level, carditem.nXiYouDu);
                needExp = needExp <= 0 ? 1 : needExp;

                //---***---得到底牌数据，并且计算出来值付给生命 物功 物防 魔防 魔功 命中
                int life = carditem.nLife;
                // These card-record values are the fallback: they stay in use when either the
                // ability table lookup or the job coefficient lookup fails.
                int pa = carditem.nPhyAtk;
                int ma = carditem.nMagAtk;
                int pd = carditem.nDef;
                int md = carditem.nMdef;
                float exActive = carditem.fHit;

                CardAbilityData Abilitydata = new CardAbilityData();
                CardJobCoefData Job = new CardJobCoefData();
                // Both lookups must succeed. Each derived stat is the table value for the card's
                // star (index nStar - 1), times the profession coefficient, times the rarity
                // coefficient (index nXiYouDu - 1), truncated to int. So nStar and nXiYouDu must
                // both be at least 1 and within their arrays.
                if (MyData.GetCardAbility(playerValue.myCards[i].level, out Abilitydata) &&
                    MyData.GetCardJobCoef(carditem.nPro, out Job))
                {
                    // The third GetProfession argument selects the coefficient: 0 for life, 1 for
                    // magic defence, 2 for physical defence, 3 for magic attack and 4 for physical
                    // attack. Both defences start from the same m_nDef table value.
                    life = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nHp 
                                * playerValue.GetProfession(playerValue.myCards[i].level, Job, 0) 
                                * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    md = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nDef 
                               * playerValue.GetProfession(playerValue.myCards[i].level, Job, 1) 
                               * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    pd = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nDef 
                              * playerValue.GetProfession(playerValue.myCards[i].level, Job, 2) 
                              * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);

                    // 这只是检查当前等级下，根据美女的职业来看它读的哪一个数值
                    if (carditem.nPro > 0 && carditem.nPro <= 11)
                    {
                        ma = carditem.nMagAtk;
                        pa = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nAtk 
                                   * playerValue.GetProfession(playerValue.myCards[i].level, Job, 4) 
                                   * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    }
                    else if (carditem.nPro > 11 && carditem.nPro <= 22)
                    {
                        pa = carditem.nPhyAtk;
                        ma = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nAtk
                                   * playerValue.GetProfession(playerValue.myCards[i].level, Job, 3) 
                                   * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    }
                }

                // Equipment ids that GetEquip cannot resolve are skipped. Each resolved item adds
                // its defences, attacks and accuracy on top of the derived stats.
                for (int k = 0; k < playerValue.myCards[i].equips.Length; k++)
                {
                    EquipData equips = new EquipData();
                    int equipsId = playerValue.myCards[i].equips[k];

                    if (!MyData.GetEquip(equipsId, out equips))
                    {
                        continue;
                    }

                    pd += equips.nPhyDef;
                    md += equips.nMagDef;
                    pa += equips.nPhyAtk;
                    ma += equips.nMagAtk;
                    exActive += equips.fExact;
                }              
                                
                // The level, life and power labels read values stored on the owned card. The
                // attack, defence and hit labels show the values computed above.
                HinfoLvUpLv.GetComponent<UILabel>().text = playerValue.myCards[i].level.ToString();   //01改
                HinfoLvUpLife.GetComponent<UILabel>().text = playerValue.myCards[i].life.ToString();   //01改
                HinfoLvUpwg.GetComponent<UILabel>().text = pa.ToString(); //01改
                HinfoLvUpFg.GetComponent<UILabel>().text = ma.ToString(); //01改
                HinfoLvUpWf.GetComponent<UILabel>().text = pd.ToString();    //01改
                HinfoLvUpFf.GetComponent<UILabel>().text = md.ToString();    //01改
                HinfoLvUpZdl.GetComponent<UILabel>().text = playerValue.myCards[i].battleValue.ToString();  //01改
                HinfoLvUpMdl.GetComponent<UILabel>().text = exActive.ToString();  //01改

                UIAtlas nowAtlas = null;
                // If no atlas matches the card's atlas name, the sprite keeps its previous atlas
                // and only the sprite name changes.
                comDateBox.GetAtlasByName(carditem.strImgTuJi, out nowAtlas);
                if (nowAtlas != null)
                {
                    HinfoLvUpKaPai.GetComponent<UISprite>().atlas = nowAtlas;
                }
                HinfoLvUpKaPai.GetComponent<UISprite>().spriteName = carditem.strImg;   //01改

                // For example, 40 experience against a requirement of 100 fills the bar to 0.4.
                HinfoLvUpGstiao.GetComponent<UIFilledSprite>().fillAmount = (float)playerValue.myCards[i].experience / (float)needExp; //01改
             
                int previewExp = 0;                
                int cardLv = playerValue.myCards[i].level;
                int AddExp = 0;                
                // AddExp is zero, so the preview levels the card using only the experience it
                // already holds.
                int exp = playerValue.myCards[i].experience + AddExp;                
                // Each pass spends one level's requirement and moves up a level, until the
                // remaining experience cannot pay for the next one. For example, with 150 exp and
                // steps of 100 then 120, the card gains one level and 50 is left over. The loop
                // also ends when GetLvExpByAttr returns a requirement that is not positive.
                while (true)             
                {                                            
                    int needLvExp = playerValue.GetLvExpByAttr(cardLv,carditem.nXiYouDu);
                    if (needLvExp <= 0 || exp < needLvExp)
                    {
                        break;
                    }
                    exp -= needLvExp;
                    cardLv += 1;                      
                }
               
                previewExp = exp;
                // Each star count caps the level: 20, 35, 50, 65 and 80 for one to five stars.
                // When the loop reaches or passes the cap, the level is pulled back to the cap and
                // the leftover is replaced by that level's full requirement, so the bar shows full
                // when the requirement is positive. For example, a 2-star card that would reach 37
                // is shown at 35 with a full bar. Other star values get no cap.
                if (carditem.nStar == 1)
                {
                    if (cardLv >= 20)
                    {
                        cardLv = 20;
                        previewExp = playerValue.GetLvExpByAttr(cardLv,carditem.nXiYouDu);                        
                    }                   
                }
                else if (carditem.nStar == 2)
                {
                    if (cardLv >= 35)
                    {
                        cardLv = 35;
                        previewExp = playerValue.GetLvExpByAttr(cardLv, carditem.nXiYouDu);
                    }
                }
                else if (carditem.nStar == 3)
                {
                    if (cardLv >= 50)
                    {
                        cardLv = 50;
                        previewExp = playerValue.GetLvExpByAttr(cardLv, carditem.nXiYouDu);
                    }
                }
                else if (carditem.nStar == 4)
                {
                    if (cardLv >= 65)
                    {
                        cardLv = 65;
                        previewExp = playerValue.GetLvExpByAttr(cardLv, carditem.nXiYouDu);
                    }
                }
                else if (carditem.nStar == 5)
                {
                    if (cardLv >= 80)
                    {
                        cardLv = 80;
                        previewExp = playerValue.GetLvExpByAttr(cardLv, carditem.nXiYouDu);
                    }
                }

                // Clamped the same way as needExp, so the preview fill never divides by zero.
                int previewNeedExp = playerValue.GetLvExpByAttr(cardLv,carditem.nXiYouDu);
                previewNeedExp = previewNeedExp <= 0 ? 1 : previewNeedExp;        

                // Same fallback rule as the current-stat block, but the table lookups and
                // coefficients use the preview level cardLv.
                int preLife = carditem.nLife;
                int prePa = carditem.nPhyAtk;
                int preMa = carditem.nMagAtk;
                int preDef = carditem.nDef;
                int preMdef = carditem.nMdef;
                float preHit = carditem.fHit;

                int prePower = 0;

                if (MyData.GetCardAbility(cardLv, out Abilitydata) &&
                    MyData.GetCardJobCoef(carditem.nPro, out Job))
                {
                   
                    preLife = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nHp
                                    * playerValue.GetProfession(cardLv, Job, 0) 
                                    * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    preMdef = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nDef 
                                    * playerValue.GetProfession(cardLv, Job, 1) 
                                    * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    preDef = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nDef 
                                   * playerValue.GetProfession(cardLv, Job, 2) 
                                   * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);

                    // ^这只是检查当前等级下，根据美女的职业来看它读的哪一个数值
                    if (carditem.nPro > 0 && carditem.nPro <= 11)
                    {
                        preMa = carditem.nMagAtk;
                        prePa = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nAtk
                                      * playerValue.GetProfession(cardLv, Job, 4) 
                                      * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    }
                    else if (carditem.nPro > 11 && carditem.nPro <= 22)
                    {
                        prePa = carditem.nPhyAtk;
                        preMa = (int)(Abilitydata.m_lStarData[carditem.nStar - 1].m_nAtk
                                      * playerValue.GetProfession(cardLv, Job, 3)
                                      * MyData.m_CardRareCoefData.m_fArrRareCoef[carditem.nXiYouDu - 1]);
                    }
                }
                // Only the preview side adds these per-level defence bonuses from LocatValue. They
                // are added on top of the derived or fallback defences, even when the table
                // lookups failed.
                preDef += playerValue.GetPDefenseByAttr(cardLv, star, carditem.nPro, carditem.nXiYouDu);
                preMdef += playerValue.GetMDefenseByAttr(cardLv, star, carditem.nPro, carditem.nXiYouDu);

                //------装备进入等级提升带来的数值变化----------//
                for (int j = 0; j < playerValue.myCards[i].equips.Length; j++)
                {
                    EquipData equips = new EquipData();
                    int equipsId = playerValue.myCards[i].equips[j];

                    if (!MyData.GetEquip(equipsId, out equips))
                    {
                        continue;
                    }

                    preDef += equips.nPhyDef;
                    preMdef += equips.nMagDef;
                    prePa += equips.nPhyAtk;
                    preMa += equips.nMagAtk;
                    preHit += equips.fExact;
                }

                //---------计算技能的提升--------//
                int skillNum = 0;
                // A skill id of zero marks an empty slot and is not counted.
                for (int j = 0; j < carditem.SkillList.Count; j++)
                {
                    int skillid = carditem.SkillList[j];
                    if (skillid != 0)
                        skillNum++;
                }
                // Professions 1 to 11 use physical attack for the power rating; every other
                // profession uses magic attack. Each non-empty skill adds 20 before the weighting.
                // For example, 100 attack, 2 skills, 50 and 50 defence and 500 life give
                // (3*240+500)/5 = 244.
                if (carditem.nPro > 0 && carditem.nPro <= 11)
                {
                    // Integer division truncates, so a weighted sum of 1224 gives 244 rather than
                    // 244.8.
                    prePower = (3 * (prePa + skillNum * 20 + preDef + preMdef) + preLife) / 5;
                }
                else
                {
                    prePower = (3 * (preMa + skillNum * 20 + preDef + preMdef) + preLife) / 5;
                }
                
                  

                HinfoLvUpLv2.GetComponent<UILabel>().text = cardLv.ToString();
                HinfoLvUpLife2.GetComponent<UILabel>().text = preLife.ToString();
                HinfoLvUpwg2.GetComponent<UILabel>().text = prePa.ToString();
                HinfoLvUpFg2.GetComponent<UILabel>().text = preMa.ToString();
                HinfoLvUpWf2.GetComponent<UILabel>().text = preDef.ToString();
                HinfoLvUpFf2.GetComponent<UILabel>().text = preMdef.ToString();
                HinfoLvUpZdl2.GetComponent<UILabel>().text = prePower.ToString();
                HinfoLvUpMdl2.GetComponent<UILabel>().text = preHit.ToString();

                // Uses the same atlas and sprite name as the current panel, so the portrait does
                // not change with the level.
                UIAtlas nowAtlas2 = null;
                comDateBox.GetAtlasByName(carditem.strImgTuJi, out nowAtlas2);
                if (nowAtlas2 != null)
                {
                    HinfoLvUpKaPai2.GetComponent<UISprite>().atlas = nowAtlas2;
                }
                HinfoLvUpKaPai2.GetComponent<UISprite>().spriteName = carditem.strImg;
               
                HinfoLvUpGstiao2.GetComponent<UIFilledSprite>().fillAmount = (float)previewExp / (float)previewNeedExp;          
                path = string.Empty;
                // Preview stars use the Sprite2_ names under Upgrade2, and this loop likewise only
                // switches them on.
                for (int a = 1; a < (star + 1); a++)
                {                   
                    path = "kapai/xingxing/Sprite2_" + a.ToString();
                    Upgrade2.transform.FindChild(path).gameObject.SetActive(true);
                }


                if (star == 1)
                {
                    Upgrade2.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_001";
                }
                else if (star == 2)
                {
                    Upgrade2.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_002";
                }
                else if (star == 3)
                {
                    Upgrade2.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_003";
                }
                else if (star == 4)
                {
                    Upgrade2.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_004";
                }
                else if (star == 5)
                {
                    Upgrade2.transform.FindChild("kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_005";
                }

                    // Only the first card whose index matches is shown; the search stops here.
                    break;
            }
        }     
    }

}
