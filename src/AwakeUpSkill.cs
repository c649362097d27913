/*
 * Drives the skill awakening screen for the card whose server id is in comDate.nCrBCardSeverId. It
 * shows that card's three talent skills, the awakening icons unlocked for the selected slot, the
 * chosen consumed card and the gold cost, and checks level, prerequisite, top-level and gold rules
 * before sending Skill_EatCard_C2S. Selection state (clicked slot, consumed card, selected skill
 * id) lives in the shared ComChainingDate component, so it survives a trip to the bag scene and
 * back. Awake fetches the shared components and calls InitSkill, which calls InitAwakeSkill; the
 * button handlers change the shared state and redraw; Update polls CommonData for a refresh flag
 * and rebuilds the view when it is raised.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 技能觉醒类.
/// </summary>
public class AwakeUpSkill : MonoBehaviour {
    /// <summary>
    /// One icon per talent skill of the current card; InitSkill greys each one and turns it white
    /// once that slot has a non-zero awakened skill id.
    /// </summary>
    public UISprite[] LVIcon;
    public int[] LVMax = new int[] { 5, 20, 50 }; 
	public UISprite CardIcon;						// 吞噬卡牌图标
	public Press AwakeUpBtn; 						// 觉醒按钮
	public UISprite[] LevelSkillIcon;				// 可觉醒技能图标  预制上设定了3个
	public UILabel m_ulSkillInfo;					// 技能说明

	public Card m_card;								// 卡牌数据管理类
	public UIAtlas m_uaBgAtlas; 
	public UILabel m_ulCost;						// 花费金额管理类
    public GameObject m_gFX_SkillPrefab;			// 特效预制


    public UILabel m_ulSkillName;                   //觉醒技能的名字


	private int clickSkillIndex = -1;				// 点击技能 3个ID
	/// <summary>
	/// 角色管理类
	/// </summary>
	private LocatValue playerValue;
    /// <summary>
    /// 数据加载类
    /// </summary>
	private LoadData loadData;
    /// <summary>
    /// 链接数据类
    /// </summary>
	private ComChainingDate comDate;
    /// <summary>
    /// 通用
    /// </summary>
	private CommonData comDateMsgBox;
    /// <summary>
    /// 信息接收类
    /// </summary>
	private MsgReceipt msgReceipt;
    /// <summary>
    /// 信息传送类
    /// </summary>
	private MsgSendHdeploy msgSend;
	/// <summary>
	/// 组件
	/// </summary>
	private GameObject gameobj;
	/// <summary>
	/// 是否觉醒了技能，特效标志
	/// </summary>
	private bool m_bIsAwakeSkill;

    /// <summary>
    /// Card levels at which slot 0 unlocks its 1st to 4th awakening icon; GetCanAwakeSkillCount
    /// counts how many are reached, and OnClickAwake and AwakeUpEvent use the 2nd to 4th as gates
    /// for the next awakening. The two groups below do the same for slots 1 and 2.
    /// </summary>
    private int CardAwakeSkill1_FirstLv = 5;   //1级技能第1次觉醒卡牌等级
    private int CardAwakeSkill1_SecondLv = 35;   //1级技能第2次觉醒卡牌等级
    private int CardAwakeSkill1_ThirdLv = 65;    //1级技能第3次觉醒卡牌等级
    private int CardAwakeSkill1_FourthLv = 90;    //1级技能第4次觉醒卡牌等级

    private int CardAwakeSkill2_FirstLv = 15;   //2级技能第1次觉醒卡牌等级
    private int CardAwakeSkill2_SecondLv = 45;   //2级技能第2次觉醒卡牌等级
    private int CardAwakeSkill2_ThirdLv = 70;    //2级技能第3次觉醒卡牌等级
    private int CardAwakeSkill2_FourthLv = 95;    //2级技能第4次觉醒卡牌等级

    private int CardAwakeSkill3_FirstLv = 25;   //3级技能第1次觉醒卡牌等级
    private int CardAwakeSkill3_SecondLv = 55;   //3级技能第2次觉醒卡牌等级
    private int CardAwakeSkill3_ThirdLv = 75;    //3级技能第3次觉醒卡牌等级
    private int CardAwakeSkill3_FourthLv = 100;    //3级技能第4次觉醒卡牌等级

	/// <summary>
	/// Every manager component comes from the persistent DontDestory object; if Find returns null,
	/// the GetComponent calls throw.
	/// </summary>
	void  Awake() {

		if( gameobj == null ){

			// 管理类
			gameobj = GameObject.Find("DontDestory");
            msgSend = new MsgSendHdeploy();
			playerValue = gameobj.GetComponent<LocatValue>();
			loadData = gameobj.GetComponent<LoadData>();
			comDate = gameobj.GetComponent<ComChainingDate>();
			comDateMsgBox = gameobj.GetComponent<CommonData>();
			msgReceipt = gameobj.GetComponent<MsgReceipt>();

			// Only logged; the method carries on and InitSkill still runs without a MsgReceipt.
			if (msgReceipt == null){
				Debug.Log ("is null");
			}

			// 初始化技能
			InitSkill();
		}
	}
	
    /// <summary>
    /// 初始化技能.
    /// </summary>
	void InitSkill() {

		// With no consumed card chosen, the card preview is cleared so an earlier selection does
		// not stay on screen.
		if( comDate.gCurEatSkillOfCardServerId == -1 ){
			m_card.Reset();
		}

		CardValue crrtCard = new CardValue();		// 用来当前装备卡牌动态类
		CardData card = new CardData();				// 用来当前装备卡牌静态数据类
		SkillData skill = new SkillData ();			// 技能表数据类
		// Fills crrtCard with the runtime data of the card being awakened; its id then selects the
		// static CardData whose TalentSkill array gives the three base skills.
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId, ref crrtCard);
		
		loadData.GetCard(crrtCard.id, out card);	// 查询卡牌静态数据
		
		// 填写卡牌技能图片
		for (int i = 0; i< 3; i++){
			
			// 技能静态数据
			if (!loadData.GetSkillByID(card.TalentSkill[i], out skill)){
				// Only logged; the loop still builds the icon from whatever skill holds after the
				// failed lookup.
				Debug.LogError("SkillData Err:"+card.TalentSkill[i]);
			}
			// Atlases are loaded by name from Resources/Skills/Prefabs using the skill's
			// m_strAtlas, so each skill needs a matching UIAtlas prefab there.
			UIAtlas atlas =  Resources.Load("Skills/Prefabs/"+ skill.m_strAtlas, typeof(UIAtlas) ) as UIAtlas;
			LVIcon[i].atlas = atlas;
			LVIcon[i].spriteName = skill.strImgBig;
			LVIcon[i].color = Color.grey;

			// 3个技能图片
			if (playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][i] != 0){
				LVIcon[i].color = Color.white;
			}

		}

        //选择一个技能进行觉醒
		if (comDate.gCurClickSkillIndexOfCard != -1) {
			InitAwakeSkill( comDate.gCurClickSkillIndexOfCard );
		}


		// 如果觉醒选择了一个技能
		if( comDate.gCurEatSkillOfCardServerId != -1 ){
			
			CardValue crrtCostCard = new CardValue();
			// The preview is only filled when the consumed card is found among the player's cards;
			// otherwise it is not updated.
			if( playerValue.GetCardBySeverID( comDate.gCurEatSkillOfCardServerId,ref crrtCostCard ) ){
				
				// 卡片信息
				m_card.SetInfo( crrtCostCard );
				
			}
			// The cost shown is for the next level: the slot's current awakened skill is looked
			// up, its nWakeUpID gives the next skill, and that skill's nLV keys
			// loadData.SkillAwakeUpList. This indexes by the clicked slot, so it relies on a slot
			// being selected whenever a consumed card is.
			loadData.GetSkillByID( playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard], out skill );
			// 金钱显示
			if( skill != null ){
				loadData.GetSkillByID(skill.nWakeUpID, out skill );
				SkillAwakeUp awake = new SkillAwakeUp();
				
				// 拿到金额花费
				if(skill != null && loadData.SkillAwakeUpList.TryGetValue( skill.nLV, out awake)){
					m_ulCost.text = awake.Money.ToString();
				}
			}else
				// 设置默认金额
				m_ulCost.text = "500";
			
		}

    } 

    /// <summary>
    /// 初始化可觉醒技能.
    /// </summary>
    /// <param name="index">Index.</param>
	private void InitAwakeSkill( int index ){
		CardValue crrtCard = new CardValue();		// 用来当前装备卡牌动态类
		SkillData skill = new SkillData ();			// 技能表数据类
		CardData card = new CardData();
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId, ref crrtCard);		// 根据卡牌server id 来拿到卡牌动态数据
		// 拿到需要升级技能的静态数据
		loadData.GetCard(crrtCard.id, out card);		// 查询卡牌静态数据
		// Labels start from the base talent skill; each unlocked icon below overwrites the
		// description with the skill that icon ends up showing.
		loadData.GetSkillByID( card.TalentSkill[comDate.gCurClickSkillIndexOfCard], out skill );
		
		m_ulSkillInfo.text = skill.strDsc;				/*变更为技能描述*/
        m_ulSkillName.text = skill.StrName;
		for (int i = 0; i < LevelSkillIcon.Length; i++) {

			// Only as many icons as thresholds the card level has reached are drawn. For example,
			// slot 0 at card level 40 gives 2 (40 ≥ 5 and ≥ 35 but < 65), so icons 0 and 1 show
			// skills and icon 2 gets the empty frame.
			if( i < GetCanAwakeSkillCount( crrtCard.level ) ){

				// gSelectedLevelUpSkillID is only refreshed inside this branch, so when the card
				// has reached no threshold it keeps the value from an earlier slot or call.
				comDate.gSelectedLevelUpSkillID = playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard];
				// 0 means the slot was never awakened, so the base skill is shown greyed.
				if( comDate.gSelectedLevelUpSkillID == 0 ){
					loadData.GetSkillByID( card.TalentSkill[comDate.gCurClickSkillIndexOfCard], out skill);
					LevelSkillIcon[i].color = Color.grey;
				}else{
					// skill is whatever was last loaded: the talent skill on the first pass, then
					// the awakened skill after the first unlocked icon. Icons whose index is below
					// its nLV light up.
					if( (skill.nLV ) > i ){
						loadData.GetSkillByID( comDate.gSelectedLevelUpSkillID, out skill);
						LevelSkillIcon[i].color = Color.white;
						// The effect plays once, on the icon for the newly reached level, and only
						// after OnClickAwake has raised m_bIsAwakeSkill; clearing the flag stops
						// later redraws from replaying it.
						if( skill.nLV - 1  == i && m_bIsAwakeSkill){
							m_bIsAwakeSkill = false;
							GameObject go = NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera"), m_gFX_SkillPrefab);
							go.transform.position = LevelSkillIcon[i].transform.position;
							go.transform.localPosition -= new Vector3( 0f, 0, 30000f );//调整一下z轴坐标，不然看不到特效
							Destroy(go, 2f);
						}
					}else{
						// A level not yet reached still shows the last loaded skill's picture,
						// greyed.
						LevelSkillIcon[i].color = Color.grey;
                        
					}
				}
				
				UIAtlas atlas =  Resources.Load("Skills/Prefabs/"+ skill.m_strAtlas, typeof(UIAtlas) ) as UIAtlas;
				LevelSkillIcon[i].atlas = atlas;
				LevelSkillIcon[i].spriteName = skill.strImgBig;

				m_ulSkillInfo.text = skill.strDsc;			/*变更为技能描述*/

			} else {
				// Slots beyond what the card level allows get the empty frame sprite from
				// m_uaBgAtlas, drawn at full colour.
				LevelSkillIcon[i].atlas = m_uaBgAtlas;
				LevelSkillIcon[i].spriteName = "xiaojinengkuangditu";
				LevelSkillIcon[i].color = Color.white;
			}
		}
	} 

    // 根据卡牌等级计算技能觉醒
    int GetCanAwakeSkillCount(int cardLV)
    {
        // Counts the thresholds of the selected slot that cardLV has reached, from 0 to 4. Each
        // test is a strict <, so reaching a threshold exactly counts it: slot 1 at level 45
        // returns 2. With no slot selected (-1), the default case returns 0.
        switch (comDate.gCurClickSkillIndexOfCard)
        {
            case 0:
                if (cardLV < CardAwakeSkill1_FirstLv)
                    return 0;
                if (cardLV < CardAwakeSkill1_SecondLv)
                    return 1;
                if (cardLV < CardAwakeSkill1_ThirdLv)
                    return 2;
                if (cardLV < CardAwakeSkill1_FourthLv)
                    return 3;
                return 4;
            case 1:
                if (cardLV < CardAwakeSkill2_FirstLv)
                    return 0;
                if (cardLV < CardAwakeSkill2_SecondLv)
                    return 1;
                if (cardLV < CardAwakeSkill2_ThirdLv)
                    return 2;
                if (cardLV < CardAwakeSkill2_FourthLv)
                    return 3;
                return 4;
            case 2:
                if (cardLV < CardAwakeSkill3_FirstLv)
                    return 0;
                if (cardLV < CardAwakeSkill3_SecondLv)
                    return 1;
                if (cardLV < CardAwakeSkill3_ThirdLv)
                    return 2;
                if (cardLV < CardAwakeSkill3_FourthLv) 
                    return 3;
                return 4;
            default: return 0;
        }
    }

	void Update () {
		
		// 合成恢复标志，更新觉醒界面
		if( comDateMsgBox.GetUpdateJueXing() ){
			CardValue cr = new CardValue();
			// The flag is cleared before rebuilding, so the refresh runs once per signal. Clearing
			// the consumed card makes InitSkill reset the preview and skip the cost block.
			comDateMsgBox.SetUpdateJueXing( false );
			comDate.gCurEatSkillOfCardServerId = -1;
			m_ulCost.text = string.Empty;
			InitSkill();
		}
	}

	/// <summary>
	/// 点击技能按钮1.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void BtnSkill1( GameObject obj ){
		
		// Clicking the slot that is already selected does nothing, so the chosen consumed card is
		// kept; picking a different slot clears the consumed card before redrawing. BtnSkill2 and
		// BtnSkill3 follow the same pattern.
		if ( comDate.gCurClickSkillIndexOfCard == 0) {
			return ;
		}

		comDate.gCurEatSkillOfCardServerId = -1;
		comDate.gCurClickSkillIndexOfCard = 0;
		InitAwakeSkill( comDate.gCurClickSkillIndexOfCard );
		
	}

	/// <summary>
	/// 点击技能按钮2.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void BtnSkill2(GameObject obj){
		
		if (comDate.gCurClickSkillIndexOfCard == 1) {
			return ;
		}

		comDate.gCurEatSkillOfCardServerId = -1;
		comDate.gCurClickSkillIndexOfCard = 1;
		InitAwakeSkill( comDate.gCurClickSkillIndexOfCard );
		
	}

	/// <summary>
	/// 点击技能按钮3.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void BtnSkill3( GameObject obj ){
		
		if( comDate.gCurClickSkillIndexOfCard == 2 ){
			return ;
		}

		comDate.gCurEatSkillOfCardServerId = -1;
		comDate.gCurClickSkillIndexOfCard = 2;
		InitAwakeSkill( comDate.gCurClickSkillIndexOfCard );
		
	}


    /// <summary>
    /// 点击技能觉醒.
    /// </summary>
	private void OnClickAwake(){

		// A consumed card is required before any other check.
		if( comDate.gCurEatSkillOfCardServerId == -1 ){
			comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"请选择一张吞噬卡牌" );
			return ;
		}

		SkillData skill = new SkillData();
		CardValue crrtCard = new CardValue();		// 用来当前装备卡牌动态类
		CardData card = new CardData();
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId, ref crrtCard);		// 根据卡牌server id 来拿到卡牌动态数据
		// 拿到需要升级技能的静态数据
		loadData.GetCard(crrtCard.id, out card);		// 查询卡牌静态数据
		

        // 判断卡牌等级是否够 
		if ( comDate.gSelectedLevelUpSkillID != 0) {
			// A non-zero id means the slot was awakened before, and its nLV picks the next
			// threshold: 1 needs the 2nd, 2 the 3rd, 3 the 4th. && binds tighter than ||, so each
			// level is paired with its own threshold. For example, slot 0 at nLV 2 with card level
			// 60 fails because 60 < 65; nLV 4 or higher passes.
			loadData.GetSkillByID( comDate.gSelectedLevelUpSkillID, out skill );

			switch (comDate.gCurClickSkillIndexOfCard)
			{
                case 0:
                    if (skill.nLV == 1 && crrtCard.level < CardAwakeSkill1_SecondLv || skill.nLV == 2 && crrtCard.level < CardAwakeSkill1_ThirdLv || skill.nLV == 3 && crrtCard.level < CardAwakeSkill1_FourthLv)
				    {
					    comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
					    return ;
				    }
				    break;
                case 1:
                    if (skill.nLV == 1 && crrtCard.level < CardAwakeSkill2_SecondLv || skill.nLV == 2 && crrtCard.level < CardAwakeSkill2_ThirdLv || skill.nLV == 3 && crrtCard.level < CardAwakeSkill2_FourthLv)
				    {
					    comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
					    return ;
				    }
				    break;
                case 2:
                    if (skill.nLV == 1 && crrtCard.level < CardAwakeSkill3_SecondLv || skill.nLV == 2 && crrtCard.level < CardAwakeSkill3_ThirdLv || skill.nLV == 3 && crrtCard.level < CardAwakeSkill3_FourthLv)
				    {
					    comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
					    return ;
				    }
				    break;       
			}
		} else {// 第一次觉醒 判断等级 5级开启第一次觉醒
			// A first awakening uses a fixed level 5 for every slot, not the per-slot first
			// thresholds.
			if (crrtCard.level < 5) {
				comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
				return ;
			}

			//  判断此技能是否可以进行没有觉醒如第三第二技能没有讲行觉醒时无法觉醒第二第三技能
			if( comDate.gCurClickSkillIndexOfCard > 0 ){
				
				// Slots 1 and 2 can only start once the previous slot has a non-zero awakened id.
				if ( playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][ comDate.gCurClickSkillIndexOfCard - 1 ] == 0) {
					comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"前置技能未觉醒\n无法觉醒" );
					return ;
				}
			}

		}
        
		// 是否达到宗师级别
		loadData.GetSkillByID(playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard], out skill);
		// A current skill whose nWakeUpID is 0, or whose next skill cannot be found, is at the top
		// level and cannot advance.
		if ( skill != null) {
			
			SkillData tmpSkill = new SkillData();

			loadData.GetSkillByID(skill.nWakeUpID, out tmpSkill );
			
			if( skill.nWakeUpID == 0 || tmpSkill == null ){
				comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"技能已到宗师级\n无法觉醒" );
				return ;
			}
			// 金额是否足够
			loadData.GetSkillByID(skill.nWakeUpID, out skill );
			// Gold is checked against the SkillAwakeUpList entry for the next skill's nLV; if
			// there is no entry, no gold check is made.
			SkillAwakeUp awakeUp = new SkillAwakeUp();
				
			// 拿到金额花费
			if(loadData.SkillAwakeUpList.TryGetValue( skill.nLV, out awakeUp)){
				// 金额是否足够
				if (playerValue.gold < awakeUp.Money) {
					comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"没有足够的金钱" );
					return ;
				}
			}
		}else{// 一次觉醒花费500 jingbi
			// 金额是否足够
			if (playerValue.gold < 500) {
				comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"没有足够的金钱" );
				return ;
			}
		}
		// Raised before sending so that the next InitAwakeSkill redraw plays the effect on the new
		// icon.
		m_bIsAwakeSkill = true;
		// Sent through the MsgSendHdeploy component on this GameObject, so the screen object must
		// carry one.
		gameObject.GetComponent<MsgSendHdeploy>().MsgSendToSever(MessageAll.Skill_EatCard_C2S);


	
	} 

    /// <summary>
    /// 技能觉醒.
    /// </summary>
	private void  AwakeUpEvent(){

		CardValue crrtCard = new CardValue();		// 用来当前装备卡牌动态类
		// level stays 1 if the consumed card is not found below, and the cost lookup then uses key
		// 2.
		int level = 1;

		// Only slots 1 and 2 get the top-level and placed-card checks. From here on the card being
		// awakened is keyed by comDate.gCurrBagClickCardSeverId.
		if ( ( comDate.gCurClickSkillIndexOfCard -1  ) >= 0 ){// 第2， 第3技能
			
			SkillData preSkill = new SkillData();
			int SkillID = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][ comDate.gCurClickSkillIndexOfCard ]; 
			
			CardValue tmpCard = new CardValue();
			playerValue.GetCardBySeverID( comDate.gCurrBagClickCardSeverId, ref tmpCard );
			
			loadData.GetSkillByID( SkillID, out preSkill );
            
			// 判断是否不是宗师级别
			if( preSkill != null ){
				
				SkillData tmpSkill = new SkillData();
				
				loadData.GetSkillByID( preSkill.nWakeUpID, out tmpSkill );
				
				if( preSkill.nWakeUpID == 0 || tmpSkill == null ){
					comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"技能已到宗师级\n无法觉醒" );
					return ;
				}
			}
            // 是否选择了觉醒技能的卡牌
			if ( CardIcon.GetComponent<UISprite>().spriteName == "kapai_dixq") {
				comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"请放入要被觉醒的卡牌" );
				return ;
			}
		}

        //限制检查
		if( comDate.gCurEatSkillOfCardServerId == -1 ){
			comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"请选择一张卡牌" );
			return ;
		}

        // 判断是否可以觉醒
		if( playerValue.GetCardBySeverID( comDate.gCurrBagClickCardSeverId, ref crrtCard ) ){
			
			SkillData tmpSkill = new SkillData();
			
			CardData card = new CardData();
			loadData.GetCard( crrtCard.id, out card );
			int skillID = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][ comDate.gCurClickSkillIndexOfCard ]; 
			
			loadData.GetSkillByID( skillID, out tmpSkill );
			
			// Uses the same threshold pairing as OnClickAwake, with level taken from the selected
			// skill's nLV.
			if ( comDate.gSelectedLevelUpSkillID != 0) {
				loadData.GetSkillByID( comDate.gSelectedLevelUpSkillID, out tmpSkill );
				level = tmpSkill.nLV;
				switch (comDate.gCurClickSkillIndexOfCard)
				{
				case 0:
                    if (level == 1 && crrtCard.level < CardAwakeSkill1_SecondLv || level == 2 && crrtCard.level < CardAwakeSkill1_ThirdLv || level == 3 && crrtCard.level < CardAwakeSkill1_FourthLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
						return ;
					}
					break;
				case 1:
                    if (level == 1 && crrtCard.level < CardAwakeSkill2_SecondLv || level == 2 && crrtCard.level < CardAwakeSkill2_ThirdLv || level == 3 && crrtCard.level < CardAwakeSkill2_FourthLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
						return ;
					}
					break;
				case 2:
                    if (level == 1 && crrtCard.level < CardAwakeSkill3_SecondLv || level == 2 && crrtCard.level < CardAwakeSkill3_ThirdLv || level == 3 && crrtCard.level < CardAwakeSkill3_FourthLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒" );
						return ;
					}
					break;
				}
			}
		}

        // 判断吞噬卡牌
		if( playerValue.GetCardBySeverID( comDate.gCurEatSkillOfCardServerId, ref crrtCard ) ){
			
			SkillData tmpSkill = new SkillData();
			// This is the consumed card's own awakened-id list, read at the selected slot.
			int[] AwakeUpList = playerValue.SkillAwakeUpList[comDate.gCurEatSkillOfCardServerId];
			// 判断左边技能是否有觉醒 若没有觉醒则判断的是合成表相应的卡牌而不是是技能对应卡牌
			if( AwakeUpList[comDate.gCurClickSkillIndexOfCard] == 0 ){// 技能没有
				
				CardData tarData = new CardData();
				
				if( loadData.GetCard( crrtCard.id , out tarData) ){
					
					if ( playerValue.GetCardBySeverID( comDate.gCurEatSkillOfCardServerId, ref crrtCard ) ) {
						if ( comDate.gSelectedLevelUpSkillID != 0) {
							loadData.GetSkillByID( comDate.gSelectedLevelUpSkillID, out tmpSkill );
							loadData.GetSkillByID( comDate.gSelectedLevelUpSkillID, out tmpSkill );
							level = tmpSkill.nLV ;
						}else
							level = 0;
						// 卡牌选择是否符合合成卡牌的类别
						if ( crrtCard.id != tarData.nWakeUpIDs[ level ] ) {
							comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"卡牌选择错误" );
							return ;
						}
					}
				}

			}else{// 技能有
				
				// Otherwise level becomes the nLV of the skill that the bag-clicked card's current
				// skill in this slot awakens into.
				int SkillID2 = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][ comDate.gCurClickSkillIndexOfCard ]; 
				loadData.GetSkillByID( SkillID2, out tmpSkill );
				int WakeUpSkillId = tmpSkill.nWakeUpID;
				
				loadData.GetSkillByID( WakeUpSkillId, out tmpSkill );
				level = tmpSkill.nLV ;
				
			}
		}
		

		SkillAwakeUp awake = new SkillAwakeUp();
		// 是否金额足够
		if( loadData.SkillAwakeUpList.TryGetValue( level+1, out awake ) ==  true){
			Debug.Log(playerValue.gold);
			if ( playerValue.gold < awake.Money ) {
				comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"没有足够的金钱" );
				return ;
			}
		}
		// After sending, the consumed card is cleared, so pressing again hits the select-a-card
		// check until a new card is chosen.
		gameObject.GetComponent<MsgSendHdeploy>().MsgSendToSever(MessageAll.Skill_EatCard_C2S);	
		// 置吞噬卡牌为空
		comDate.gCurEatSkillOfCardServerId = -1;
	} 

    /// <summary>
    /// 选择卡牌.
    /// </summary>
	private void SelectCard(){
		
		// A slot must be picked before going to the bag to choose a consumed card.
		if(comDate.gCurClickSkillIndexOfCard == -1 ){
			comDateMsgBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,"请选择要升级的技能" );
			return ;
		}
		
		// These values are stored on the shared ComChainingDate, so they outlive the scene load
		// into beibao.
		comDate.gCurrBagState = 1;
		comDate.gCurrBagReturnState = 5;
		Application.LoadLevel("beibao");
	} 

    /// <summary>
    /// 返回.
    /// </summary>
	private void BtnReturn(){
		
		// Clearing both selections makes the next visit start with no slot selected and with the
		// preview reset by InitSkill.
		comDate.gCurClickSkillIndexOfCard = -1;
		comDate.gCurEatSkillOfCardServerId = -1;
		Application.LoadLevel("Hdeploy");
		
	} 

}
