// Cards and bag through the real classes, against the stand-in server.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the bag screen through its card page and then its equipment and item pages, checking each
/// step's tip, outgoing message and resulting list.
/// </summary>
public class BagTests : CardsTest
{
	[Fact]
	public void CardsFilterLockSell()
	{
		BagControl bag = Bag();
		GameObject cards = bag.CardFather.gameObject;
		// The filter at index 4 is expected to be saved as 1 under PR_CARDSELECT5, so the key's
		// suffix is the index plus one.
		Do(bag.m_ucSelectCard[4], "OnClick");
		Gone(cards, "1");
		Assert.Equal(1, PlayerPrefs.GetInt("PR_CARDSELECT5"));
		// Card 4 is locked and expected to go out as message 215 with Lock 1. Selling is then
		// tried three times: with nothing checked, with card 6 checked, and with only card 5
		// checked.
		Click(cards, "4/Button_suo");
		Sent(215, "'ServerID':4,'Lock':1");
		Do(bag, "ChuShou");
		Tip(MsgBoxInfo.SelectSaledItem);
		Click(cards, "6/Checkbox");
		Do(bag, "ChuShou");
		Tip(MsgBoxInfo.LockItemCanntSale);
		// Card 6's checkbox is clicked a second time so that only card 5 is checked when the sale
		// goes through.
		Click(cards, "6/Checkbox");
		Click(cards, "5/Checkbox");
		// The reply is queued before the sale, so it is already in place when 203 goes out. The
		// card counts as sold once its row 5 has left the list.
		Reply(203, "{'Type':201,'AllCards':[5]}");
		Do(bag, "ChuShou");
		Sure();
		Sent(203, "'CardServerID':[5]");
		Until(() => cards.transform.Find("5") == null);
	}

	[Fact]
	public void EquipmentItemsExchangeAvoidFight()
	{
		// Set before Bag() builds the screen, so the saved equipment filter value is already
		// present when the bag opens.
		PlayerPrefs.SetInt("PR_EQUIPSELECT5", 1);
		BagControl bag = Bag();
		GameObject equips = bag.EquipFather.gameObject, items = bag.ItemFather.gameObject;
		Do(bag, "BagQiehuan", bag.m_goEquipButton);
		Gone(equips, "101");
		Click(equips, "102/Checkbox");
		Reply(212, "{'Type':211,'AllEquips':[102]}");
		Do(bag, "ChuShou");
		Sure();
		Sent(212, "'AllEquips':[102]");
		Until(() => equips.transform.Find("102") == null);

		Do(bag, "BagQiehuan", bag.m_goItemButton);
		// The NUM of 4 in this reply is the value the wait below checks on player.myItems[0].
		Reply(221, "{'Type':205,'AllItems':[{'SID':201,'NUM':4}]}");
		Click(items, "201/Button");
		Sent(221, "'ServerID':201");
		Items(204, 30301, 205, 49512);
		Until(() => items.transform.Find("205") != null && player.myItems[0].num == 4);
		Click(items, "204/Button_duihuan");
		Sent(806, "'ID':1");
		// Under this attribute value, using item 205 is expected to end in the tip below rather
		// than in a sent message.
		Att(9, 5);
		Click(items, "205/Button");
		Tip("请先清理包裹再使用道具");

		// Only after Att(18, 1) is the avoid-fight card expected to reach a confirmation and send
		// 1106.
		Att(18, 1);
		Do(bag, "UseAvoidFightCard");
		Sure();
		Sent(1106, "1106");
	}
}

/// <summary>
/// Picks team members on the formation screen. It checks the TeamFull and NoLeader refusals before
/// three 209 messages go out and the team push returns to zhuye.
/// </summary>
public class HinfoTests : CardsTest
{
	[Fact]
	public void TeamMembersLeadershipSend209()
	{
		hinfoControl h = Hinfo();
		GameObject rows = h.HinfoDuiYuanPrefabFather.gameObject;
		Gone(rows, "1");
		Click(rows, "4/Checkbox");
		Click(rows, "2/Checkbox");
		Click(rows, "5/Checkbox");
		Click(rows, "6/Checkbox");
		// This fifth checkbox click, on row 2 again, is the one expected to raise the TeamFull
		// tip.
		Click(rows, "2/Checkbox");
		Tip(MsgBoxInfo.TeamFull);
		// With Att(12, 10), confirming is refused with NoLeader and no 209 is sent. The same call
		// sends once Att(12, 60) is set.
		Att(12, 10);
		h.OnSureButtenClick();
		Tip(MsgBoxInfo.NoLeader);
		NotSent(209);
		Att(12, 60);
		h.OnSureButtenClick();
		Sent(209, "'TeamIndex':1,'ServerID':5");
		Sent(209, "'TeamIndex':3,'ServerID':4");
		Sent(209, "'TeamIndex':4,'ServerID':6");
		// Each sent ServerID sits at its TeamIndex in this list: index 1 holds 5, index 3 holds 4
		// and index 4 holds 6. That is why zhengxings[4] is expected to be 6.
		Push("{'Type':214,'TeamInf':[1,5,3,4,6]}");
		Until(() => player.zhengxings[4] == 6 && Application.loadedLevelName == "zhuye");
	}
}

public class LevelUpTests : CardsTest
{
	/// <summary>
	/// Builds the Hupgrade2 level with its message and control components and adds star sprites to
	/// the shown card. It is called again after each bag visit and before each later attempt.
	/// </summary>
	HinfoLvUpControl LevelUp()
	{
		GameObject main = Level("Hupgrade2", typeof(HinfoMsgCtoS), typeof(HinfoLvUpControl));
		Stars(Fill(main.GetComponent<HinfoLvUpControl>()).m_card.m_trStar.gameObject, "Sprite_");
		return Open<HinfoLvUpControl>(main);
	}

	[Fact]
	public void GainCostLevelLimit207()
	{
		com.IsClickHinfoLvUp = true;
		Hero("2");
		HinfoLvUpControl up = LevelUp();
		// The level shows 8 alone. After cards 4 and 5 are chosen it shows 8 with a green +5, and
		// the reply's level 13 is exactly 8 + 5.
		Assert.Equal("8", up.m_ulLevel.text);
		Do(up, "OnLvUpButtonClick");
		Tip("请选择要吞噬的卡牌!");
		Do(up, "OnClickCard");
		GameObject cards = Bag(1, 6).CardFather.gameObject;
		Gone(cards, "6");
		Gone(cards, "2");
		Click(cards, "4/Checkbox");
		Click(cards, "5/Checkbox");
		GameObject.Find("MessageMain").SendMessage("OnClickQueding");
		up = LevelUp();
		Assert.Equal("8[00ff10] +5[-]", up.m_ulLevel.text);
		Assert.Equal("2340", up.m_ulCostMoney.text);
		Reply(207, "{'Type':201,'AllCards':[4,5]}", Card(2, 10002, 13));
		Do(up, "OnLvUpButtonClick");
		Sent(207, "'CardServerID':2,'NeedCards':[4,5]");
		// player.myCards drops from 6 to 4 as the two eaten cards leave.
		Until(() => up.m_ulLevel.text == "13" && player.myCards.Count == 4);
		// Card 3 is put straight into the selection list rather than picked in the bag. It is
		// added again before the second attempt as well.
		com.m_nArrSelectEatCardUID.Add(3);
		// With Att(4, 100) the attempt is refused with the tip below. After Att(4, 50000), the
		// only refusal left is the one for card 2 at level 25, and no 207 goes out.
		Att(4, 100);
		Do(LevelUp(), "OnLvUpButtonClick");
		Tip("没有足够的金钱!");
		Att(4, 50000);
		Push(Card(2, 10002, 25));
		Until(() => player.myCards[1].level == 25);
		com.m_nArrSelectEatCardUID.Add(3);
		Do(LevelUp(), "OnLvUpButtonClick");
		Tip("等级已经达到满级!");
		NotSent(207);
	}
}

/// <summary>
/// Opens card details from the bag and from the team. It covers the second detail view, equipping
/// and unequipping a weapon, and activating a skill.
/// </summary>
public class HdeployTests : CardsTest
{
	[Fact]
	public void FromBagStatsEquipUnequip()
	{
		// Card 7 joins the six existing cards, hence the wait for a count of 7.
		Push("{'Type':200,'AllCards':[" + Card(7, 10008, 4) + "]}");
		Until(() => player.myCards.Count == 7);
		Click(Bag().CardFather.gameObject, "7/ditu");
		// The Hdeploy2 view opened from card 7's row is expected to show that card's level of 4.
		GameObject second = Level("Hdeploy", typeof(Hdeploy2));
		At(second, "Background|UISlicedSprite");
		Stars(Fill(second.GetComponent<Hdeploy2>()).m_card.m_trStar.gameObject, "Sprite_");
		Assert.Equal("4", Open<Hdeploy2>(second).m_ulLv.text);
		Click(Bag().CardFather.gameObject, "6/ditu");
		Hdeploy h = Detail();
		Assert.Equal("Water Sage", h.CardName.text);
		// The magic stat is read before equipping so that the later check can expect it raised by
		// exactly 18 once 20002 is worn.
		int magic = int.Parse(Text(h.mainHdeploy, "Label_fagong"));
		Do(h, "SelectWuQi");
		GameObject equips = Bag(2, 1).EquipFather.gameObject;
		Tree("Info", "|PlayerInfo");
		Gone(equips, "101");
		// The reply returns card 6 with 20002 first in its equipment string. The weapon button is
		// then expected to show equip_20002.
		Reply(213, "{'Type':211,'AllEquips':[102]}", Card(6, 10008, 1, "20002,0,0,0"));
		Click(equips, "102");
		Sent(213, "'CardID':6,'EquipID':102");
		Until(() => Application.loadedLevelName == "Hdeploy");
		h = Detail();
		Assert.Equal(magic + 18, int.Parse(Text(h.mainHdeploy, "Label_fagong")));
		Assert.Equal("equip_20002", Get<UISprite>(h.mainHdeploy, "Button_wuqi/Sprite (wuqi)").spriteName);
		Do(h, "SelectWuQi");
		// Selecting the weapon slot again opens the HZMsgBox. Its first button confirms, and 229
		// is sent with the worn 20002.
		game.Get<CommonData>().msgBoxCtr.HZMsgBox.Btn[0].gameObject.SendMessage("OnClick");
		Sent(229, "'CardID':6,'EquipID':20002");
	}

	[Fact]
	public void FromTeamActivateSkill230()
	{
		Hero("2/Sprite (biankuang)");
		Hdeploy h = Detail();
		Assert.Equal("8", h.CardLv.text);
		// Skill slot 1 sends nothing. Slot 0 sends 230 with skill 101, after which the info panel
		// shows the next skill name and a cost of 500.
		Do(h, "ActiveSkill1");
		NotSent(230);
		Reply(230, "{'Type':231,'SkillIds':[101]}");
		Do(h, "ActiveSkill0");
		Sent(230, "'CardSvrId':2,'SkillIndex':0,'SkillId':101");
		Until(() => h.SkillInfo.activeSelf);
		Assert.Equal("Iron Will I", h.NextSkillName.text);
		Assert.Equal("500", h.NeedMoney.text);
	}
}

/// <summary>
/// Runs the awakening screen reached from card 2's detail: choosing a food card, awakening skill
/// 101, a refused second attempt, selecting skill 2, and reopening after return.
/// </summary>
public class AwakeTests : CardsTest
{
	/// <summary>
	/// Builds the Juexing level with its two scripts, a camera under the 2D root and the card's
	/// star sprites. It is rebuilt after every bag pick or return.
	/// </summary>
	AwakeUpSkill Juexing()
	{
		GameObject main = Level("Juexing", typeof(AwakeUpSkill), typeof(MsgSendHdeploy));
		At(Tree("UI Root (2D)"), "Camera");
		Stars(Fill(main.GetComponent<AwakeUpSkill>()).m_card.m_trStar.gameObject, "Sprite_");
		return Open<AwakeUpSkill>(main);
	}

	[Fact]
	public void FoodLevelSend232()
	{
		// Two more level 1 cards of kind 10002 bring the count from 6 to 8.
		Push("{'Type':200,'AllCards':[" + Card(7, 10002, 1) + "," + Card(8, 10002, 1) + "]}");
		Until(() => player.myCards.Count == 8);
		Hero("2/Sprite (biankuang)");
		Do(Detail(), "JNCZBtn");
		AwakeUpSkill a = Juexing();
		Do(a, "OnClickAwake");
		// Awakening with no food card chosen is refused with the tip below.
		Tip("请选择一张吞噬卡牌");
		Assert.Equal("Iron Will I", a.m_ulSkillName.text);
		Do(a, "SelectCard");
		GameObject cards = Bag(1, 5).CardFather.gameObject;
		Gone(cards, "2");
		Click(cards, "7");
		a = Juexing();
		Assert.Equal("500", a.m_ulCost.text);
		// Both replies are queued before the click. One removes card 7 and the other sets card 2's
		// skills to 101, 0, 0, after which the first skill icon turns white and the cost label
		// empties.
		Reply(232, "{'Type':201,'AllCards':[7]}", "{'Type':233,'CardSvrId':2,'SkillIds':[101,0,0]}");
		Do(a, "OnClickAwake");
		Sent(232, "'CardSvrId':2,'nCsmCardSvrId':7,'SkillIndex':0,'SkillId':101");
		Until(() => a.LevelSkillIcon[0].color == Color.white && a.m_ulCost.text == "");
		Do(a, "SelectCard");
		// Card 8 has the same kind and level as card 7, yet this attempt is expected to be refused
		// with the level tip.
		Click(Bag(1, 5).CardFather.gameObject, "8");
		a = Juexing();
		Do(a, "OnClickAwake");
		Tip("卡牌等级不够\n无法觉醒");
		Do(a, "BtnSkill2");
		// Pushing skills 101, 201, 0 after BtnSkill2 is expected to set gSelectedLevelUpSkillID to
		// 201, the second entry.
		Push("{'Type':233,'CardSvrId':2,'SkillIds':[101,201,0]}");
		Until(() => com.gSelectedLevelUpSkillID == 201);
		// Returning drops the chosen food card too, so the screen opens again from the detail.
		Do(a, "SelectCard");
		Click(Bag(1, 5).CardFather.gameObject, "8");
		a = Juexing();
		Do(a, "BtnReturn");
		Do(Detail(), "JNCZBtn");
		a = Juexing();
		// No error may have been logged across all of these screen rebuilds.
		Assert.Empty(Player.Errors);
	}
}

/// <summary>
/// Resets one of card 2's skills through the SkillReset level. It passes the no-selection and
/// currency refusals before the 150 confirmation sends 226.
/// </summary>
public class SkillResetTests : CardsTest
{
	[Fact]
	public void ChoiceYuanbaoSend226()
	{
		// Card 2 is given skills 11 and 101. The wait on Skill[1] ensures the push has landed
		// before the detail opens.
		Push(Card(2, 10002, 8, "0,0,0,0", "11,101"));
		Until(() => player.myCards[1].Skill[1] == 101);
		Hero("2/Sprite (biankuang)");
		Do(Detail(), "TalentReset");
		GameObject main = Level("SkillReset", typeof(MsgSengSkillRest));
		SkillRest r = Fill(At(main, "SkillRest|SkillRest").GetComponent<SkillRest>());
		At(r.objSkillRest, "Panel_shuoming/Label_jinengshuoming1;Panel_shuoming/Label_jinengshuoming2;Sprite_skillicon0;Button_chongzhi|UIButton;Button_item|UIButton");
		// Each of the five checkboxes reports to the SkillRest object, so clicking Checkbox_1
		// reaches it and fills the first description label.
		for (int i = 1; i <= 5; i++)
			At(r.objSkillRest, "Sprite (skill" + i + ");Checkbox_" + i + "|UICheckbox>OnCheckBox" + i).GetComponent<UICheckbox>().eventReceiver = r.gameObject;
		// These are seven star groups of three sprites each.
		foreach (GameObject g in new[] { r.tianfuStar1, r.tianfuStar2, r.tianfuStar3, r.tianfuStar4, r.tianfuStar5, r.beforetianfuStar, r.aftertianfuStar })
			At(g, "Sprite1 (xingxing);Sprite2 (xingxing);Sprite3 (xingxing)");
		Open<MsgSengSkillRest>(main);
		Do(r, "BtnChongZhi");
		Tip(MsgBoxInfo.SelectResetSkill);
		Click(r.objSkillRest, "Checkbox_1");
		Assert.StartsWith("Fury Strike:", Text(r.objSkillRest, "Panel_shuoming/Label_jinengshuoming1"));
		// The attempt with Att(5, 100) gets NoYuanBao. With Att(5, 500) it reaches the
		// confirmation for 150.
		Att(5, 100);
		Do(r, "BtnChongZhi");
		Tip(MsgBoxInfo.NoYuanBao);
		Att(5, 500);
		// Skill 12 at index 0 replaces the icon named Sprite (skill1), since the sprite names
		// count slots from 1.
		Reply(226, "{'Type':227,'CardServerID':2,'SkillID':12,'SkillIndex':0}");
		Do(r, "BtnChongZhi");
		Tip("是否花费150元宝");
		Sure();
		Sent(226, "'CardServerID':2,'SkillIndex':0");
		Until(() => Get<UISprite>(r.objSkillRest, "Sprite (skill1)").spriteName == "skill_12");
	}
}

/// <summary>
/// Drives the fusion screen's refine and star-up pages, filling slots from the bag and checking
/// rates, costs, sent slot arrays and results.
/// </summary>
public class RonglianTests : CardsTest
{
	RonglianControl Ronglian()
	{
		GameObject main = Level("Ronglian", typeof(RonglianControl), typeof(RonglianCtoSMsg));
		At(main, "ShengxingJingQi|UIFilledSprite;LianHuaJingQi|UIFilledSprite;ShengxingJingQiLable|UILabel;LianHuaJingQiLable|UILabel");
		RonglianControl r = Fill(main.GetComponent<RonglianControl>());
		string lh = "Label_xiaohaoqian;Label(jieguoxianshi);Label(shuzi);U6/Sprite6 (yxdiwen);U6/Button_6/Background", sx = "kapai/Sprite_job;kapai/jingying;kapai/Sprite_kapai;kapai/Sprite_biankuang;Label_xiaohaoqian;Label(shuzi)";
		// Slots 1 to 5 and 7 get a background, a button background and a mark sprite. Slot 6 gets
		// only the first two, and it is where the refined result later shows.
		foreach (int i in new[] { 1, 2, 3, 4, 5, 7 }) lh += ";U" + i + "/Sprite" + i + " (yxdiwen);U" + i + "/Button_" + i + "/Background;U" + i + "/Button_" + i + "/Sprite (jihao)";
		// The star-up child has six hero slots, each with a button sprite and a mark sprite.
		for (int i = 1; i <= 6; i++) sx += ";U" + i + "/Button_hero/Sprite;U" + i + "/Button_hero/Sprite (jihao)";
		At(At(r.LianhuaSurface, "lianhuaChild"), lh);
		GameObject child = At(r.ShengxingSurface, "shengxingChild");
		At(child, sx);
		Stars(child, "kapai/xingxing/Sprite_");
		return Open<RonglianControl>(main);
	}

	/// <summary>
	/// Picks item sid in the bag opened with the current gCurrBagReturnState, then rebuilds the
	/// fusion screen the bag returns to.
	/// </summary>
	RonglianControl Pick(string sid)
	{
		Click(Bag(3, com.gCurrBagReturnState).ItemFather.gameObject, sid);
		return Ronglian();
	}

	[Fact]
	public void RefineSlotsRateResult()
	{
		// 206 and 207 share kind 30201, while 208 is 30202.
		Items(206, 30201, 207, 30201, 208, 30202);
		RonglianControl r = Ronglian();
		Do(r, "OnLianHuaControlClick");
		Do(r, "OnLianHuaClick");
		// Refining with no chip placed sends nothing.
		NotSent(222);
		Do(r, "OnUi1Click");
		r = Pick("206");
		GameObject lh = r.LianhuaSurface;
		Do(r, "OnUi2Click");
		// With 206 already in slot 1, the bag for slot 2 is expected to hide both 208 and 206.
		GameObject items = Bag(3, 2).ItemFather.gameObject;
		Gone(items, "208");
		Gone(items, "206");
		r = Pick("207");
		lh = r.LianhuaSurface;
		// Two chips give a shown rate of 40 %.
		Assert.Equal("40 %", Text(lh, "lianhuaChild/Label(shuzi)"));
		Reply(222, "{'Type':223,'Result':0,'GenItemID':30101}");
		Do(r, "OnLianHuaClick");
		// All six chip slots are sent, with -1 marking each empty one.
		Sent(222, "'SXDChips':[206,207,-1,-1,-1,-1]");
		// The result item 30101 appears in slot 6, and the cost label drops to 0.
		Until(() => Get<UISprite>(lh, "lianhuaChild/U6/Sprite6 (yxdiwen)").spriteName == "item_30101");
		Assert.Equal("0", Text(lh, "lianhuaChild/Label_xiaohaoqian"));
	}

	[Fact]
	public void StarUpCardTopStarSend224()
	{
		Items(209, 30104, 210, 30105);
		RonglianControl r = Ronglian();
		Do(r, "OnShengXingControlClick");
		Do(r, "OnUi1Click");
		Tip(MsgBoxInfo.SelectUpStarCard);
		Do(r, "OnShengXingKaPaiClick");
		// Card 5 is expected to be at top star, so item 210 is refused. Card 4 is picked next,
		// costing 900 and giving 25% with item 209.
		Hero("5");
		Do(Ronglian(), "OnUi1Click");
		r = Pick("210");
		Do(r, "OnShengXingClick");
		Tip("你的英雄已经是最高星级了!");
		Do(r, "OnShengXingKaPaiClick");
		Hero("4");
		r = Ronglian();
		Assert.Equal("900", Text(r.ShengxingSurface, "shengxingChild/Label_xiaohaoqian"));
		Do(r, "OnUi1Click");
		r = Pick("209");
		Assert.Equal("25%", Text(r.ShengxingSurface, "shengxingChild/Label(shuzi)"));
		Reply(224, "{'Type':225,'Result':0}");
		Do(r, "OnShengXingClick");
		// The reply with Result 0 is expected to clear the first star-up slot back to -1.
		Sent(224, "'Items':[209,-1,-1,-1,-1,-1],'Card':4");
		Until(() => com.ShengXingItemSID[0] == -1);
	}
}

/// <summary>
/// Runs the lottery: the times query on open, looking at all cards, drawing one, and drawing the
/// rest until no times are left.
/// </summary>
public class LotteryTests : CardsTest
{
	[Fact]
	public void LookDrawOneAndAllTimes()
	{
		// The times reply is queued before the level opens, since opening sends 1304 and the label
		// must then read 2.
		Reply(1304, "{'Type':1305,'Times':2}");
		GameObject main = Level("kaipaichoujiang", typeof(PumpCard), typeof(Animation), typeof(CardEvent));
		PumpCard p = main.GetComponent<PumpCard>();
		// CardEvent is linked to the PumpCard by hand before the level opens.
		main.GetComponent<CardEvent>().m_pumpCard = p;
		p.m_goEffect = At(Tree("!prefabs"), "fx|EffectLottery");
		At(main, "!m_goIBShuaXin");
		foreach (Card_pump c in Fill(p).m_cpCards) Stars(At(c.gameObject, "back;|BoxCollider").GetComponent<Card_pump>().m_tfStar.gameObject, "Sprite_");
		Stars(p.m_cpCardItem.m_tfStar.gameObject, "Sprite_");
		Open<PumpCard>(main);
		Sent(1304, "1304");
		Until(() => p.m_ulLotteryTimes.text == "2");

		// Looking at all cards needs a confirmation, after which the refresh button appears.
		Reply(1300, "{'Type':1301,'Cards':[10001,10004,10008]}");
		Do(p, "ClickRequireAllCard");
		Tip(MsgBoxInfo.ConfirmLookCard);
		Sure();
		Sent(1300, "1300");
		Until(() => p.m_goIBShuaXin.activeSelf);

		Do(p, "RequireGetOneCard", p.m_cpCards[0].m_goTouch);
		main.SendMessage("ShowSelect");
		Reply(1302, "{'Type':1303,'Cards':[10008,10001,10004]}", "{'Type':200,'AllCards':[" + Card(7, 10008, 1) + "]}");
		// Drawing one sends LOTTERY 0. Times fall from 2 to 1, and the second reply adds card 7.
		Do(p, "ClickGetOneCard");
		Tip(MsgBoxInfo.ConfirmGetChaKan1Card);
		Sure();
		Sent(1302, "'LOTTERY':0");
		Until(() => p.m_ulLotteryTimes.text == "1" && player.myCards.Count == 7);

		Do(p, "ClickRefCard");
		Reply(1302, "{'Type':1303,'Cards':[10007]}");
		// Drawing the rest sends LOTTERY 1 and brings times to 0. The three-card view then shows
		// the 5-star tip.
		Do(p, "ClickGetAllCard");
		Tip(MsgBoxInfo.ConfirmGetBuKanCards);
		Sure();
		Sent(1302, "'LOTTERY':1");
		Until(() => p.m_ulLotteryTimes.text == "0");
		Assert.True(p.PumpCardThree.activeSelf);
		Assert.Equal("本次抽取到5星:Spear Marshal", p.m_ulGetCardTips.text);
		// With no times left, a further draw-all gets TipNoTimes.
		Do(p, "ClickGetAllCard");
		Tip(MsgBoxInfo.TipNoTimes);
	}
}
