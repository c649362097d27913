/*
 * Drives a hero-card screen with two panels, one for picking a lead hero and one for picking team
 * members. Awake reads shared state from the persistent "DontDestory" object and copies the
 * player's five-slot team into CurrentFormation. It then shows one panel, chosen by flags in
 * ComChainingDate, and builds that panel's cards. Each rebuild destroys the objects in
 * allHinfoCards, clones a prefab for each owned card that passes the star filter and CheckRange,
 * and pads the list to four. A click either stores the card's server ID in ComChainingDate and
 * loads another scene, or edits the team and sends one change request for each slot that differs
 * before loading "zhuye".
 */
using UnityEngine;
using System.Collections.Generic;
// 调用别人的元素 需导入此命名空间
using LitJson;
using System.Text;

public class hinfoControl : MonoBehaviour {
    /// <summary>
    /// 武将英雄界面   主将部分
    /// </summary>
    public GameObject hinfoZhuJiangparent;	// 父节点
    /// <summary>
    /// Cloned once per card in the lead panel. Its children are found by fixed names such as
    /// "Label_lv", "Sprite (biankuang)" and "xingxing/Sprite_1", so renaming them in the prefab
    /// breaks the refresh.
    /// </summary>
    public GameObject HinfoZhuJiangPrefab;  // 主界面Prefab
    /// <summary>
    /// Parent of the lead-panel cards. Awake reads its UIGrid, which lays out the cards after each
    /// rebuild.
    /// </summary>
    public Transform HinfoZhuJiangPrefabFather; // Prefab的父类
    private UIGrid HinfoZhuJiangGrid;

    /// <summary>
    /// 武将英雄界面   对员部分
    /// </summary>
    public GameObject hinfoDuiYuanparent;	// 父节点
    /// <summary>
    /// Cloned once per card in the member panel. Besides the children the lead prefab needs, it
    /// must have a "Checkbox" child, because the refresh and OnActivate read and set that checkbox.
    /// </summary>
    public GameObject HinfoDuiYuanPrefab;  // 主界面Prefab
    /// <summary>
    /// Parent of the member-panel cards. Its UIGrid is read in Awake in the same way as the lead
    /// panel's.
    /// </summary>
    public Transform HinfoDuiYuanPrefabFather; // Prefab的父类
    private UIGrid HinfoDuiYuanGrid;

    /// <summary>
    /// Shared state that outlives this scene. It holds the flags that decide what a card click
    /// does, the paging counters, and the server IDs handed to the next scene.
    /// </summary>
    private ComChainingDate ComDate;        // 所有数据集

    private CommonData comDateBox;      // 通用数据集
    /// <summary>
    /// Supplies the owned cards (myCards), the saved team (zhengxings), the leadership cap (lead)
    /// and per-card leadership values.
    /// </summary>
    private LocatValue playerValue = null;      // 玩家静态数据
    private LoadData MyData = null;					// 卡片静态数据
    public GameObject messagemain;
    /// <summary>
    /// Sends team-change requests. It stays null when messagemain is not assigned.
    /// </summary>
    private HinfoMsgCtoS HinfoMsg;
    /// <summary>
    /// 所有碎片集合
    /// </summary>
    private List<GameObject> allHinfoCards = new List<GameObject>();

    /// <summary>
    /// Taken from the persistent object when it is found.
    /// </summary>
    private MsgReceipt myReceipt;   // 等待界面
    /// <summary>
    /// Star-filter checkboxes. The name of each box's parent is parsed as a 1-based index into
    /// SelectType's m_arrCardSelect.
    /// </summary>
    public UICheckbox[] m_ucSelectCard;
    public GameObject m_goArr_Left;
    public GameObject m_goArr_Right;

    /// <summary>
    /// Working copy of the five team slots, where -1 marks an empty slot. The member panel edits
    /// only this copy. Leadership and member counts are shown from it, and OnSureButtenClick
    /// compares it with the saved team.
    /// </summary>
    private int[] CurrentFormation = new int[5];        // 当前战斗队列

	/// <summary>
	/// Order matters here. playerValue, MyData and ComDate must be read before the panel refresh,
	/// because the refresh uses the paging state and both team arrays.
	/// </summary>
	void Awake() {
        // 找到武将英雄界面   主将部分
        if (HinfoZhuJiangPrefabFather) {
            HinfoZhuJiangGrid = HinfoZhuJiangPrefabFather.GetComponent<UIGrid>();
        }

        // 找到武将英雄界面   对员部分
        if (HinfoDuiYuanPrefabFather) {
            HinfoDuiYuanGrid = HinfoDuiYuanPrefabFather.GetComponent<UIGrid>();
        }

        // 找到DontDestory
		GameObject globalObj = GameObject.Find("DontDestory");
        playerValue		= globalObj.GetComponent<LocatValue>();
		MyData			= globalObj.GetComponent<LoadData>();
        ComDate         = globalObj.GetComponent<ComChainingDate>();
        // 碎片强化页数重置
        ComDate.m_nCurPage = 1;
        ComDate.m_nCurPageCount = 0;

        // 得到通用数据集
        comDateBox = globalObj.GetComponent<CommonData>();

		if (globalObj) {
			myReceipt = globalObj.GetComponent<MsgReceipt>();
		}
        // 找到主页面的脚本
        if (messagemain) {
            HinfoMsg = messagemain.GetComponent<HinfoMsgCtoS>();
        }

        // 队列初始化
        playerValue.zhengxings.CopyTo(CurrentFormation, 0);
        allHinfoCards.Clear();

        // The lead panel is shown for a lead pick from the main page, for a hero-upgrade pick, or
        // when RonglianUIClickIndex is 6. Every other entry shows the member panel.
        if (ComDate.ZhuYeMianHinfoClick[0] || ComDate.IsClickHinfoLvUp||ComDate.RonglianUIClickIndex==6) {
            hinfoZhuJiangparent.SetActive(true);
            hinfoDuiYuanparent.SetActive(false);
        } else {
            hinfoZhuJiangparent.SetActive(false);
            hinfoDuiYuanparent.SetActive(true);
        }

        // 刷新界面
        if (hinfoZhuJiangparent.activeSelf) {
            ReFreshZhuJiangCardHinfo();
            ReFreshZhuJiangTongShuaiLi();
        } else if (hinfoDuiYuanparent.activeSelf) {
            ReFreshDuiYuanCardHinfo();
            ReFreshDuiYuanTongShuaiLi();
            ReFreshDuiYuanChengYuan();
        }

		// The filter checkboxes are reset when the PlayerPrefs key holds "true" and initialised
		// otherwise.
		if (PlayerPrefs.GetString("XinShouYinDao") == "true") {
			SelectType.GetInstance().ResetSelectCard(m_ucSelectCard);
		} else {
			SelectType.GetInstance().InitSelectCard(m_ucSelectCard);
		}

	}


    /// <summary>
    /// Handler for a star-filter checkbox. Its parent's name is a 1-based slot, so a parent named
    /// "3" matches i = 2. The stored value is the inverse of the box: checked stores 0 and
    /// unchecked stores 1. The refresh skips any card whose slot holds 1, and the value is saved to
    /// PlayerPrefs so it carries into later sessions.
    /// </summary>
    private void OnClickSelectCard(bool isCheck)
    {
		Transform TransParent = UICheckbox.current.transform.parent;

		for(int i=0; i<m_ucSelectCard.Length; ++i)
		{
			// int.Parse throws if the parent's name is not a number.
			if(int.Parse(TransParent.name) - 1 == i)
			{
				// Writing to the slot before the refresh below matters, because the rebuild reads
				// m_arrCardSelect.
				SelectType.GetInstance().m_arrCardSelect[i] = isCheck ? 0 : 1 ;   // 取反显示
				PlayerPrefs.SetInt(SelectType.PR_CARDSELECT[i], SelectType.GetInstance().m_arrCardSelect[i]);

                // 刷新界面
                if (hinfoZhuJiangparent.activeSelf) {
                    ReFreshZhuJiangCardHinfo();
                    ReFreshZhuJiangTongShuaiLi();
                } else if (hinfoDuiYuanparent.activeSelf) {
                    ReFreshDuiYuanCardHinfo();
                    ReFreshDuiYuanTongShuaiLi();
                    ReFreshDuiYuanChengYuan();
                }
              break;
			}
		}

    }


    /// <summary>
    /// The clicked card's name is its server ID, set during the refresh. The ComDate flags are
    /// tested in a fixed order and only the first true one acts. Each branch stores the ID where
    /// the next scene reads it, then clears its own flag. LoadLevel does not return early from this
    /// method, so the clearing line after it still runs.
    /// </summary>
    public void SelectOneHinfo(GameObject Obj) {
        int ServerID = int.Parse(Obj.name);         // 找到碎片的服务器ID

        if (ComDate.IsClickHinfoLvUp) {  // 点击英雄的强化
            ComDate.SetSelectHinfoServerID(ServerID);
            // Empties earlier material picks so the upgrade scene starts with none chosen.
            ComDate.m_nArrSelectEatCardUID.Clear();
            Application.LoadLevel("Hupgrade2");
            ComDate.IsClickHinfoLvUp = false;
        } else if (ComDate.IsClickHinfoLvUpItem1) {      // 吃材料的第一个道具
            ComDate.LvUpHinfoItem1ServerID = ServerID;
            Application.LoadLevel("beibao");
            ComDate.IsClickHinfoLvUpItem1 = false;

        } else if (ComDate.IsClickHinfoLvUpItem2) {        // 吃材料的第二个道具
            ComDate.LvUpHinfoItem2ServerID = ServerID;
            Application.LoadLevel("beibao");
            ComDate.IsClickHinfoLvUpItem2 = false;

        } else if (ComDate.IsClickHinfoLvUpItem3) {        // 吃材料的第三个道具
            ComDate.LvUpHinfoItem3ServerID = ServerID;
            Application.LoadLevel("beibao");
            ComDate.IsClickHinfoLvUpItem3 = false;

        } else if(ComDate.RonglianUIClickIndex == 6) {  // 选择的是升星的英雄
            ComDate.ShengXingCardServerID = ServerID;
            ComDate.WhereToShengXing = 7;
            Application.LoadLevel("Ronglian");
            ComDate.RonglianUIClickIndex = -1;

        } else if (ComDate.ZhuYeMianHinfoClick[0]) {            // 上次是从主页面点击主将
            ComDate.ZhuYeMianHinfoClick[0] = false;
            int[] changeFmt = new int[5];                   // 新上场队伍包含此武将时，会有位置的变动
            playerValue.zhengxings.CopyTo(changeFmt, 0);

            for (int i = 0; i < changeFmt.Length; i++) {
                // A card that is already in the team is removed from its old slot so it does not
                // appear twice. For example, if the team is {10, 20, 30, -1, -1} and the player
                // picks 30, changeFmt becomes {30, 20, -1, -1, -1}. The previous lead, 10, is
                // dropped.
                if (changeFmt[i] == ServerID) {             // 剔除新队伍中已经包含本次上场的武将(以保证队伍中有5位武将)
                    changeFmt[i] = -1;                              
                }
            }

            // Slot 0 is overwritten whether or not the card was found in the team.
            changeFmt[0] = ServerID;                        // 点中的武将为主将

            // 计算领导力
            int currentLd = 0;
            // Sums the leadership of each slot by finding its server ID in myCards. A slot whose
            // ID matches no owned card adds nothing. Each card's float value is cut to an int
            // before it is added, so 4.7 counts as 4.
            for (int i = 0; i < 5; i++) {
                int changeSvID = changeFmt[i];
                for (int j = 0; j < playerValue.myCards.Count; j++) {
                    int cardIndex = playerValue.myCards[j].index;             // 每张卡的服务器ID
                    if (cardIndex == changeSvID) {
                        float ld = playerValue.GetCardLeaderBySeverID(cardIndex, playerValue.myCards[j].level);
                        currentLd += (int)ld;
                        break;
                    }
                }
            }

            // 超出人物等级的领导力，报错
            if (currentLd > playerValue.lead) {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoLeader].Content, null, null);
                ComDate.ZhuYeMianHinfoClick[0] = true;
                return;
            }

            // 服务器交换武将
            // 因为服务器更改队伍实质为交换某两个位置的武将，所以从下向上遍历，保证最终队列的顺序正确
            for (int i = 4; i >= 0; i--) {
                // With the example above, slots 2 (30 to -1) and 0 (10 to 30) differ, so two
                // requests go out, slot 2 first. The -1 for an emptied slot is sent as the ID.
                int changeSvID = changeFmt[i];              // 随机的武将
                int originalSvID = playerValue.zhengxings[i];       // 原来队伍中的武将
                if (changeSvID != originalSvID) {           // 如果武将不同，发送武将位置交换请求
                    // Index and ID are set before each SendMsg, one request per differing slot.
                    HinfoMsg.SetHinfoChangeIndex(i);
                    HinfoMsg.SetHinfoServerId(changeSvID);
                    HinfoMsg.SendMsg(MessageAll.Team_Hinfo_Change_C2S);
                }
            }
            // 上阵完后跳转到主页面
            Application.LoadLevel("zhuye");

        }
    }

    /// <summary>
    /// 刷新武将英雄界面主将的卡牌
    /// </summary>
    public void ReFreshZhuJiangCardHinfo() {
        // Counter is set to 0 before the loop, where CheckRange is called only for cards that
        // passed the data lookup and star filter. CheckPage then receives both arrows after the
        // loop.
        ComDate.m_nCurPageCount = 0;
        // 删除所有碎片
        for (int i = 0; i < allHinfoCards.Count; i++) {
            // DestroyImmediate removes the old cards now instead of at the end of the frame, so
            // they are not still under the grid when it lays out the new ones.
            DestroyImmediate(allHinfoCards[i].gameObject);
        }
        allHinfoCards.Clear();

        // In upgrade mode or with value 6, the title sprite is switched to "xuanzeyingxiong".
        if (ComDate.RonglianUIClickIndex == 6 || ComDate.IsClickHinfoLvUp) { // 升星时改变标题字样
            Transform titleTran = hinfoZhuJiangparent.transform.FindChild("TopPanel/Sprite (yingxiong2)");
            if (titleTran != null) {
                titleTran.GetComponent<UISprite>().spriteName = "xuanzeyingxiong";
            }
        }

        // 创建新碎片
        for (int i = 0; i < playerValue.myCards.Count; i++) {
            int cardID = playerValue.myCards[i].id;     // 每张卡的ID
            int cardIndex = playerValue.myCards[i].index;             // 每张卡的服务器ID
            // 在卡牌静态数据文件中寻找此卡牌
            CardData cardInfo = new CardData();
			// Owned cards that have no entry in the static card data are left out.
			if (MyData.GetCard(cardID, out cardInfo) == false) {
                continue;
            }

			// The filter slot is 5 minus the star count. A 5-star card reads slot 0 and a 1-star
			// card reads slot 4.
			if (SelectType.GetInstance().m_arrCardSelect[5 - cardInfo.nStar] == 1)
				continue;

            // Cards that CheckRange rejects are not built.
            if (!ComDate.CheckRange()) {
                continue;
            }

            int cLeader = playerValue.GetCardLeaderBySeverID(cardIndex, playerValue.myCards[i].level);

            int cardStar = cardInfo.nStar;

            GameObject cardHinfo = Instantiate(HinfoZhuJiangPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // The server ID as the object name is what SelectOneHinfo, OnActivate and the
            // ClickFace handlers parse back.
            cardHinfo.name = cardIndex.ToString();

                // 图标
                cardHinfo.transform.FindChild("Sprite_touxiang").GetComponent<UISprite>().spriteName = cardInfo.strIcon;
                // 名称
                cardHinfo.transform.FindChild("Label_name").GetComponent<UILabel>().text = cardInfo.strName;
                // 等级
                cardHinfo.transform.FindChild("Label_lv").GetComponent<UILabel>().text = playerValue.myCards[i].level.ToString();
                // 血量
                cardHinfo.transform.FindChild("Label_xueliang").GetComponent<UILabel>().text = playerValue.myCards[i].life.ToString();
                // 领导力
                cardHinfo.transform.FindChild("Label_lingdaoli").GetComponent<UILabel>().text = cLeader.ToString();
                // 战力
                cardHinfo.transform.FindChild("Label_zhanli").GetComponent<UILabel>().text = playerValue.myCards[i].battleValue.ToString();

            // 边框
            int carStar = MyData.CardList[cardID].nStar;
            // The star count here comes from CardList by card ID, apart from cardInfo. Stars 1 to
            // 5 map to "ICON_01" to "ICON_05". Any other value leaves the prefab's frame
            // unchanged.
            switch (carStar) {
                case 1:
                    cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_01";
                    break;
                case 2:
                    cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_02";
                    break;
                case 3:
                    cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_03";
                    break;
                case 4:
                    cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_04";
                    break;
                case 5:
                    cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_05";
                    break;
                default:
                    break;
            }
                // 图标消息 touxiangx
                cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messagemain;
            // 信息 具体的框体
                // 框体消息
                cardHinfo.transform.GetComponent<Press>().target = messagemain;

                // 锁图标
                Transform cardSuoTuTran = cardHinfo.transform.FindChild("Sprite (suotou)");
                // The lock icon is shown only when locket equals 1.
                if (playerValue.myCards[i].locket == 1) {
                    cardSuoTuTran.gameObject.SetActive(true);
                } else {
                    cardSuoTuTran.gameObject.SetActive(false);
                }

                        // 出战的状态
                        if (IsInTeam(cardIndex)) {
                            // In-team is tested against the saved zhengxings, not
                            // CurrentFormation.
                            cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().spriteName = "chuzhanzhong";
                            cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(true);
                        } else {
                            cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(false);

                        }

                // In upgrade mode or with value 6, the in-team marker is hidden again even if it
                // was set just above.
                if (ComDate.RonglianUIClickIndex == 6 || ComDate.IsClickHinfoLvUp) {
                    cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").gameObject.SetActive(false);
                }



                // 星级
                string strStar = string.Empty;
                // Sprite_1 to Sprite_5 are shown up to the star count. With 3 stars, Sprite_1 to
                // Sprite_3 are shown and Sprite_4 and Sprite_5 are hidden.
                for (int j = 1; j < 6; j++) {
                    strStar = "xingxing/Sprite_" + j.ToString();
                    if (j < cardStar + 1) {
                        cardHinfo.transform.FindChild(strStar).gameObject.SetActive(true);
                    } else {
                        cardHinfo.transform.FindChild(strStar).gameObject.SetActive(false);
                    }
                }

            // 加入背包
            cardHinfo.transform.parent = HinfoZhuJiangPrefabFather;
            // Reparenting keeps the world scale, so the local scale is set back to 1 to match the
            // grid.
            cardHinfo.transform.localScale = new Vector3(1f, 1f, 1f);

            cardHinfo.gameObject.SetActive(true);
            // Asks the grid to lay out again, with sorting turned on.
            HinfoZhuJiangGrid.repositionNow = true;
            HinfoZhuJiangGrid.sorted = true;

            allHinfoCards.Add(cardHinfo);
        }

        // Pads the list to four entries with blank prefabs, whose children are all hidden except
        // Label_lv. One real card gets three blanks, and four or more get none. The blanks go into
        // allHinfoCards so the next refresh destroys them.
        if (allHinfoCards.Count < 4) {
            int needAddcount = 4 - allHinfoCards.Count;
            for (int i = 0; i < needAddcount; i++) {
                GameObject cardHinfo = Instantiate(HinfoZhuJiangPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < cardHinfo.transform.childCount; j++) {
                    cardHinfo.transform.GetChild(j).gameObject.SetActive(false);
                }
                cardHinfo.transform.FindChild("Label_lv").gameObject.SetActive(true);
                // 加入背包
                cardHinfo.transform.parent = HinfoZhuJiangPrefabFather;
                cardHinfo.transform.localScale = new Vector3(1f, 1f, 1f);

                HinfoZhuJiangGrid.repositionNow = true;
                HinfoZhuJiangGrid.sorted = true;
                allHinfoCards.Add(cardHinfo);
            }

        }

        // Layout is requested again after padding so the blanks are placed too.
        ComDate.CheckPage(m_goArr_Left, m_goArr_Right);
        HinfoZhuJiangPrefabFather.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 刷新武将英雄界面队员的卡牌
    /// </summary>
    public void ReFreshDuiYuanCardHinfo() {
        // Builds the member panel in the same steps as the lead panel. The differences: the saved
        // lead card is left out, there is no title swap, the Press and Checkbox event targets are
        // set only when messagemain exists, and each checkbox starts checked when its card is in
        // the saved team.
        ComDate.m_nCurPageCount = 0;
        // 删除所有碎片
        for (int i = 0; i < allHinfoCards.Count; i++) {
            DestroyImmediate(allHinfoCards[i].gameObject);
        }
        allHinfoCards.Clear();

        // 创建新碎片
        for (int i = 0; i < playerValue.myCards.Count; i++) {
            int cardID = playerValue.myCards[i].id;     // 每张卡的ID
            int cardIndex = playerValue.myCards[i].index;             // 每张卡的服务器ID

            // Slot 0 of the saved team is excluded, so the lead cannot be unticked from this list.
            if (playerValue.zhengxings[0] == cardIndex) {       // 出战的武将为主将时跳过
                continue;
            }

            // 在卡牌静态数据文件中寻找此卡牌
            CardData cardInfo = new CardData();
			if (MyData.GetCard(cardID, out cardInfo) == false) {
                continue;
            }

			// Same filter slot rule as the lead panel: slot 5 minus stars.
			if (SelectType.GetInstance().m_arrCardSelect[5 - cardInfo.nStar] == 1)
				continue;
            // Cards that CheckRange rejects are not built.
            if (!ComDate.CheckRange()) {
                continue;
            }

            int cLeader = playerValue.GetCardLeaderBySeverID(cardIndex, playerValue.myCards[i].level);

            int cardStar = cardInfo.nStar;

            GameObject cardHinfo = Instantiate(HinfoDuiYuanPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            cardHinfo.name = cardIndex.ToString();

            // 图标
            cardHinfo.transform.FindChild("Sprite_touxiang").GetComponent<UISprite>().spriteName = cardInfo.strIcon;
            // 名称
            cardHinfo.transform.FindChild("Label_name").GetComponent<UILabel>().text = cardInfo.strName;
            // 等级
            cardHinfo.transform.FindChild("Label_lv").GetComponent<UILabel>().text = playerValue.myCards[i].level.ToString();
            // 血量
            cardHinfo.transform.FindChild("Label_xueliang").GetComponent<UILabel>().text = playerValue.myCards[i].life.ToString();
            // 领导力
            cardHinfo.transform.FindChild("Label_lingdaoli").GetComponent<UILabel>().text = cLeader.ToString();
            // 战力
            cardHinfo.transform.FindChild("Label_zhanli").GetComponent<UILabel>().text = playerValue.myCards[i].battleValue.ToString();

            // 边框
            int carStar = MyData.CardList[cardID].nStar;
                // Stars 1 to 5 pick "ICON_01" to "ICON_05". Other values keep the prefab's frame.
                switch (carStar) {
                    case 1:
                        cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_01";
                        break;
                    case 2:
                        cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_02";
                        break;
                    case 3:
                        cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_03";
                        break;
                    case 4:
                        cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_04";
                        break;
                    case 5:
                        cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_05";
                        break;
                    default:
                        break;
                }
            // 图标消息 
            if (messagemain != null) {
                cardHinfo.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messagemain;
                cardHinfo.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messagemain;
            }

            // 锁图标
            Transform cardSuoTuTran = cardHinfo.transform.FindChild("Sprite (suotou)");
            // The lock icon is shown only when locket is 1.
            if (playerValue.myCards[i].locket == 1) {
                cardSuoTuTran.gameObject.SetActive(true);
            } else {
                cardSuoTuTran.gameObject.SetActive(false);
            }

            // 出战的状态
            if (IsInTeam(cardIndex)) {
                cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().spriteName = "chuzhanzhong";
                cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(true);
                // The box's initial state comes from the saved team, while OnActivate later edits
                // CurrentFormation.
                cardHinfo.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = true;
            } else {
                cardHinfo.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(false);
                cardHinfo.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = false;
            }
            // 星级
            string strStar = string.Empty;
            // Shows Sprite_1 up to Sprite_(stars) and hides the rest.
            for (int j = 1; j < 6; j++) {
                strStar = "xingxing/Sprite_" + j.ToString();
                if (j < cardStar + 1) {
                    cardHinfo.transform.FindChild(strStar).gameObject.SetActive(true);
                } else {
                    cardHinfo.transform.FindChild(strStar).gameObject.SetActive(false);
                }
            }

            // 加入背包
            cardHinfo.transform.parent = HinfoDuiYuanPrefabFather;
            // Scale is set back to 1 after reparenting so the card matches the grid.
            cardHinfo.transform.localScale = new Vector3(1f, 1f, 1f);

            cardHinfo.gameObject.SetActive(true);

            HinfoDuiYuanGrid.repositionNow = true;
            HinfoDuiYuanGrid.sorted = true;

            allHinfoCards.Add(cardHinfo);
        }

        // Pads to four entries with blanks, as in the lead panel.
        if (allHinfoCards.Count < 4) {
            int needAddcount = 4 - allHinfoCards.Count;
            for (int i = 0; i < needAddcount; i++) {
                GameObject cardHinfo = Instantiate(HinfoDuiYuanPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < cardHinfo.transform.childCount; j++) {
                    cardHinfo.transform.GetChild(j).gameObject.SetActive(false);
                }
                cardHinfo.transform.FindChild("Label_lv").gameObject.SetActive(true);
                // 加入背包
                cardHinfo.transform.parent = HinfoDuiYuanPrefabFather;
                cardHinfo.transform.localScale = new Vector3(1f, 1f, 1f);

                HinfoDuiYuanGrid.repositionNow = true;
                HinfoDuiYuanGrid.sorted = true;
                allHinfoCards.Add(cardHinfo);
            }

        }
        // Both arrows go to CheckPage, then the grid lays out again after padding.
        ComDate.CheckPage(m_goArr_Left, m_goArr_Right);
        HinfoDuiYuanPrefabFather.GetComponent<UIGrid>().repositionNow = true;
    }


       /// <summary>
    /// 刷新武将英雄界面主将部分   统帅力
    /// </summary>
    public void ReFreshZhuJiangTongShuaiLi() {
        //临时统帅力
        int TmpLead = 0;
        // Sums the leadership of CurrentFormation and shows it as "sum/cap". Cards worth 12 and 8
        // with a cap of 25 show "20/25". The lead panel shows no colour even when the sum is over
        // the cap.
        for (int i = 0; i < 5; i++) {
            int changeSvID = CurrentFormation[i];
            for (int j = 0; j < playerValue.myCards.Count; j++) {
                int cardIndex = playerValue.myCards[j].index;             // 每张卡的服务器ID
                if (cardIndex == changeSvID) {
                    float ld = playerValue.GetCardLeaderBySeverID(cardIndex, playerValue.myCards[j].level);
                    TmpLead += (int)ld;
                    break;
                }
            }
        }

        Transform tongShuaiLiTran = hinfoZhuJiangparent.transform.FindChild("TopPanel/Label_tongshuaili");
        string strTongShuaiLi = TmpLead.ToString() + "/" + playerValue.lead.ToString();
        tongShuaiLiTran.GetComponent<UILabel>().text = strTongShuaiLi;
        tongShuaiLiTran.gameObject.SetActive(true);

    }

    /// <summary>
    /// 刷新武将英雄界面队员部分   统帅力
    /// </summary>
    public void ReFreshDuiYuanTongShuaiLi() {
        //临时统帅力
        int TmpLead = 0;
        // Same sum as the lead panel, built from the working team.
        for (int i = 0; i < 5; i++) {
            int changeSvID = CurrentFormation[i];
            for (int j = 0; j < playerValue.myCards.Count; j++) {
                int cardIndex = playerValue.myCards[j].index;             // 每张卡的服务器ID
                if (cardIndex == changeSvID) {
                    float ld = playerValue.GetCardLeaderBySeverID(cardIndex, playerValue.myCards[j].level);
                    TmpLead += (int)ld;
                    break;
                }
            }
        }

        Transform tongShuaiLiTran = hinfoDuiYuanparent.transform.FindChild("TopPanel/Label_tongshuaili");
        string strTongShuaiLi = string.Empty;
        // Over the cap, the sum is wrapped in a colour tag, so a sum of 30 with a cap of 25 shows
        // as "[FF0000]30[-]/25".
        if (TmpLead > playerValue.lead) {
            strTongShuaiLi = "[FF0000]" + TmpLead.ToString() + "[-]/" + playerValue.lead.ToString();
        } else {
            strTongShuaiLi = TmpLead.ToString() + "/" + playerValue.lead.ToString();
        }
        tongShuaiLiTran.GetComponent<UILabel>().text = strTongShuaiLi;
        tongShuaiLiTran.gameObject.SetActive(true);

    }

    /// <summary>
    /// 刷新武将英雄界面队员部分   出战武将数量
    /// </summary>
    public void ReFreshDuiYuanChengYuan() {
        // Counts the slots that are not -1, so {10, 20, -1, -1, -1} shows "2/5".
        int chengyuan = 0;
        for (int i = 0; i < 5; i++) {
            int changeSvID = CurrentFormation[i];
            if (changeSvID != -1) {
                chengyuan++;
            }
        }
        Transform chengyuanTran = hinfoDuiYuanparent.transform.FindChild("TopPanel/Label_chengyuan");
        string strChengYuan = string.Empty + chengyuan.ToString() + "/5";
        chengyuanTran.GetComponent<UILabel>().text = strChengYuan;
        chengyuanTran.gameObject.SetActive(true);

    }

    /// <summary>
    ///  判断碎片是否在队列中
    /// </summary>
    public bool IsInTeam(int nServerid) {
        // Checks only the saved team, zhengxings. A card ticked in the member panel but not yet
        // confirmed does not count.
        for (int i = 0; i < 5; i++) {
            int svId = playerValue.zhengxings[i];
            if (svId == nServerid) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 点击CheckBox修改队形   bool为TRUE时，被选中
    /// </summary>
    public void OnActivate(bool bChecked) {
        // 若Checkbox为选中状态   转换为选中时
        bool isChecked = bChecked;
        // When ticking, every checked box among the built cards is counted. More than four unticks
        // this box again and shows the team-full message, leaving CurrentFormation unchanged.
        if (isChecked) {
            int offcount = 0;
            for (int i = 0; i < allHinfoCards.Count; i++) {
                bool isSelected = allHinfoCards[i].gameObject.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked;
                if (isSelected) {
                    offcount++;
                }
            }

            // 队伍已满   轻提示‘队伍已满，请先撤下其他武将’
            if (offcount > 4) {
                UICheckbox.current.isChecked = false;
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.TeamFull].Content, null, null);
                return;
            }
        }

        // 转换服务器ID
        Transform TransParent = UICheckbox.current.transform.parent;
        // The box's parent card name gives the server ID. int.Parse throws if the name is not a
        // number.
        int CardIndex = int.Parse(TransParent.name);              // 碎片的服务器ID
        int SvIndex = -2;                                       // 默认值
        // SvIndex keeps -2 when no owned card has this ID.
        for (int i = 0; i < playerValue.myCards.Count; i++) {
            int cardIndex = playerValue.myCards[i].index;             // 每张卡的服务器ID
            if (cardIndex == CardIndex) {
                SvIndex = playerValue.myCards[i].index;
                break;
            }
        }

        if (isChecked) {            // 转换为选中时
            // 判断之前是否包含此武将碎片
            bool IsHava = false;            //  默认没有包含
            // A card already in the team is left where it is. Otherwise it takes the first -1
            // slot. Ticking 40 on {10, 20, -1, -1, -1} gives {10, 20, 40, -1, -1}. When no slot is
            // -1, the card is not added.
            for (int i = 0; i < 5; i++) {
                int svId = CurrentFormation[i];
                if (SvIndex == svId) {
                    IsHava = true;
                    break;
                }
            }
            if (!IsHava) {          // 若不含有，置入队伍中的空位中
                for (int i = 0; i < 5; i++) {
                    int svId = CurrentFormation[i];
                    if (svId == -1) {
                        CurrentFormation[i] = SvIndex;
                        break;
                    }
                }
            }
        } else {                        // 当Checkbox转换为不选中时（如果不是主将）
            // 找到撤下的武将位置，最后删掉原始队伍的武将碎片
            for (int i = 0; i < 5; i++) {
                int svId = CurrentFormation[i];
                if (SvIndex == svId) {
                    // Slot 0 holds the lead and cannot be emptied here, so the box is ticked
                    // again.
                    if (i == 0) {       // 主将不用撤
                        UICheckbox.current.isChecked = true;
                    } else {
                        // Leaves a gap that the next tick fills, because ticking takes the first
                        // -1 slot.
                        CurrentFormation[i] = -1;
                    }
                    break;
                }
            }
        }

        // 刷新统帅力
        ReFreshDuiYuanTongShuaiLi();
        // 刷新出战武将数量
        ReFreshDuiYuanChengYuan();

    }

    /// <summary>
    /// 点击确定按钮   发送修改队列的请求
    /// </summary>
    public void OnSureButtenClick() {
        // 计算修改后队伍的统帅力
        int TmpLead = 0;
        // Recomputes the working team's leadership, the same way as the label.
        for (int i = 0; i < 5; i++) {
            int changeSvID = CurrentFormation[i];
            for (int j = 0; j < playerValue.myCards.Count; j++) {
                int cardIndex = playerValue.myCards[j].index;             // 每张卡的服务器ID
                if (cardIndex == changeSvID) {
                    float ld = playerValue.GetCardLeaderBySeverID(cardIndex, playerValue.myCards[j].level);
                    TmpLead += (int)ld;
                    break;
                }
            }
        }

        // 超出人物等级的领导力，报错
        if (TmpLead > playerValue.lead) {
            // When over the cap, nothing is sent and the scene stays open.
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoLeader].Content, null, null);
            return;
        }

        // 服务器交换武将
        for (int i = 0; i < 5; i++) {
            // Slots are compared from 0 to 4 here, the opposite order from the lead pick in
            // SelectOneHinfo. An emptied slot is sent as -1.
            int changeSvID = CurrentFormation[i];              // 随机的武将
            int originalSvID = playerValue.zhengxings[i];       // 原来队伍中的武将
            if (changeSvID != originalSvID) {           // 如果武将不同，发送武将位置交换请求
                HinfoMsg.SetHinfoChangeIndex(i);
                HinfoMsg.SetHinfoServerId(changeSvID);
                HinfoMsg.SendMsg(MessageAll.Team_Hinfo_Change_C2S);
            }
        }

        // The main scene loads right after the requests are sent. No reply is awaited in this
        // method.
        Application.LoadLevel("zhuye");
    }

    // 主将左侧脸 点击回调
    private void ClickFaceZhuJiang(GameObject objGame) {
        // The clicked object's parent is the card, and its name is the server ID. The state values
        // are set before the scene load so that Hdeploy can read them.
        ComDate.gIsLookProperty = 0;	 // 进入 他人的卡牌信息界面，不进行保存
        ComDate.gCurHdeployState	= 3;		// 当前状态 从主页面进入
        ComDate.gHdeployReturnState = 1;		// 返回状态（他人卡牌信息消息界面拥有底部的确定按钮）      为1，表示进入 卡牌强化界面
        // 传入当前点击的卡牌的 服务器ID     ，保存此人的ID
        ComDate.nCrBCardSeverId = int.Parse(objGame.transform.parent.name);		// 保存当前列表中的某张卡牌的ID
        // The same ID is stored in both fields that Hdeploy may read.
        ComDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);

        Application.LoadLevel("Hdeploy");
    }

    /// <summary>
    /// Does the same as the lead-panel handler, for clicks in the member panel.
    /// </summary>
    private void ClickFaceDuiYuan(GameObject objGame) {
		ComDate.gIsLookProperty = 0;	 // 进入 他人的卡牌信息界面，不进行保存
        ComDate.gCurHdeployState = 3;		// 当前状态 从主页面进入
        ComDate.gHdeployReturnState = 1;		// 返回状态（他人卡牌信息消息界面拥有底部的确定按钮）      为1，表示进入 卡牌强化界面
        // 传入当前点击的卡牌的 服务器ID     ，保存此人的ID
        ComDate.nCrBCardSeverId = int.Parse(objGame.transform.parent.name);		// 保存当前列表中的某张卡牌的ID
        ComDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);

        Application.LoadLevel("Hdeploy");
    }

    private void OnPageDown() {
        // No bound is checked here. The visible panel is rebuilt for the new page, and CheckPage
        // updates the arrows.
        ComDate.m_nCurPage--;
        // 刷新界面
        if (hinfoZhuJiangparent.activeSelf) {
            ReFreshZhuJiangCardHinfo();
            ReFreshZhuJiangTongShuaiLi();
        } else if (hinfoDuiYuanparent.activeSelf) {
            ReFreshDuiYuanCardHinfo();
            ReFreshDuiYuanTongShuaiLi();
            ReFreshDuiYuanChengYuan();
        }
    }

    private void OnPageUp() {
        // No upper bound is checked here. The visible panel is rebuilt for the new page, and
        // CheckPage updates the arrows.
        ComDate.m_nCurPage++;
        // 刷新界面
        if (hinfoZhuJiangparent.activeSelf) {
            ReFreshZhuJiangCardHinfo();
            ReFreshZhuJiangTongShuaiLi();
        } else if (hinfoDuiYuanparent.activeSelf) {
            ReFreshDuiYuanCardHinfo();
            ReFreshDuiYuanTongShuaiLi();
            ReFreshDuiYuanChengYuan();
        }
    }
}
