// Jobs 22-29 (cards and bag) through the real classes, against the stand-in server.
using UnityEngine;
using Xunit;

public class BagTests : CardsTest
{
	[Fact]
	public void BagListsFiltersLocksAndSellsCards()
	{
		BagControl bag = Bag();
		GameObject main = bag.messageMain, cards = bag.CardFather.gameObject;
		Assert.Equal("6/50", Text(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag"), "xiaobiaoqian/Sum"));
		Do(bag.m_ucSelectCard[4], "OnClick");
		Gone(cards, "1");
		Assert.Equal(1, PlayerPrefs.GetInt("PR_CARDSELECT5"));
		Click(cards, "4/Button_suo");
		Sent(215, "'ServerID':4,'Lock':1");
		Do(bag, "ChuShou");
		Tip(MsgBoxInfo.SelectSaledItem);
		Click(cards, "6/Checkbox");
		Do(bag, "ChuShou");
		Tip(MsgBoxInfo.LockItemCanntSale);
		Click(cards, "6/Checkbox");
		Click(cards, "5/Checkbox");
		Reply(203, "{'Type':201,'AllCards':[5]}");
		Do(bag, "ChuShou");
		Sure();
		Sent(203, "'CardServerID':[5]");
		Until(() => player.myCards.Count == 5 && cards.transform.Find("5") == null);
	}

	[Fact]
	public void BagSellsAndLocksEquipmentUsesItemsExchangesAndLeavesAvoidFight()
	{
		PlayerPrefs.SetInt("PR_EQUIPSELECT5", 1);
		BagControl bag = Bag();
		GameObject equips = bag.EquipFather.gameObject, items = bag.ItemFather.gameObject;
		Do(bag, "BagQiehuan", bag.m_goEquipButton);
		Gone(equips, "101");
		Assert.False(bag.m_ucSelectEquip[4].isChecked);
		Click(equips, "104/Checkbox");
		Do(bag, "ChuShou");
		Tip(MsgBoxInfo.LockItemCanntSale);
		Click(equips, "104/Checkbox");
		Click(equips, "102/Checkbox");
		Reply(212, "{'Type':211,'AllEquips':[102]}");
		Do(bag, "ChuShou");
		Sure();
		Sent(212, "'AllEquips':[102]");
		Until(() => equips.transform.Find("102") == null);
		Click(equips, "104/Button_suo");
		Sent(219, "'ServerID':104,'Lock':0");
		Push("{'Type':210,'AllEquips':[{'ServerID':105,'Id':20006,'Locked':0}]}");
		Until(() => equips.transform.Find("105") != null);

		Do(bag, "BagQiehuan", bag.m_goItemButton);
		Reply(221, "{'Type':205,'AllItems':[{'SID':201,'NUM':4}]}");
		Click(items, "201/Button");
		Sent(221, "'ServerID':201");
		Click(items, "202/Button_suo");
		Sent(217, "'ServerID':202,'Lock':1");
		Push("{'Type':204,'AllItems':[{'ServerID':204,'Id':30301,'Locked':0,'ItemNum':10},{'ServerID':205,'Id':49512,'Locked':0,'ItemNum':1}]}");
		Until(() => items.transform.Find("205") != null && player.myItems[0].num == 4);
		Click(items, "204/Button_duihuan");
		Sent(806, "'ID':1");
		Att(9, 5);
		Click(items, "205/Button");
		Tip("请先清理包裹再使用道具");
		At(GameObject.Find("Messagebox"), "guankashuoming/Button_guanbi|BoxCollider;guankashuoming/Button_saodang|BoxCollider;guankashuoming/Button_zhandou|BoxCollider");
		Click(items, "204/Button_duihuan");
		Assert.True(game.Get<CommonData>().msgBoxCtr.BuyMsgBox.MsgBoxMainObj.activeSelf);
		NotSent(806);

		Att(18, 1);
		Do(bag, "UseAvoidFightCard");
		Sure();
		Sent(1106, "1106");
	}
}

public class HinfoTests : CardsTest
{
	[Fact]
	public void TeamTicksMembersChecksLeadershipAndSendsEachChangedSlot()
	{
		hinfoControl h = Hinfo();
		GameObject rows = h.HinfoDuiYuanPrefabFather.gameObject;
		Gone(rows, "1");
		Click(rows, "4/Checkbox");
		Click(rows, "2/Checkbox");
		Assert.Equal("3/5", Text(h.hinfoDuiYuanparent, "TopPanel/Label_chengyuan"));
		Click(rows, "5/Checkbox");
		Click(rows, "6/Checkbox");
		Click(rows, "2/Checkbox");
		Tip(MsgBoxInfo.TeamFull);
		Att(12, 10);
		h.OnSureButtenClick();
		Tip(MsgBoxInfo.NoLeader);
		NotSent(209);
		Att(12, 60);
		h.OnSureButtenClick();
		Sent(209, "'TeamIndex':1,'ServerID':5");
		Sent(209, "'TeamIndex':3,'ServerID':4");
		Sent(209, "'TeamIndex':4,'ServerID':6");
		Push("{'Type':214,'TeamInf':[1,5,3,4,6]}");
		Until(() => player.zhengxings[4] == 6 && Application.loadedLevelName == "zhuye");

		com.ZhuYeMianHinfoClick[0] = true;
		Hero("5");
		Sent(209, "'TeamIndex':1,'ServerID':-1");
		Sent(209, "'TeamIndex':0,'ServerID':5");
	}
}

public class LevelUpTests : CardsTest
{
	HinfoLvUpControl LevelUp()
	{
		GameObject main = Level("Hupgrade2", typeof(HinfoMsgCtoS), typeof(HinfoLvUpControl));
		HinfoLvUpControl up = main.GetComponent<HinfoLvUpControl>();
		up.m_HifoCards = new HifoCard[6];
		for (int i = 0; i < 6; i++) up.m_HifoCards[i] = Fill(At(main, "eat" + i + "|HifoCard").GetComponent<HifoCard>());
		Stars(Fill(up).m_card.m_trStar.gameObject, "Sprite_");
		return Open<HinfoLvUpControl>(main);
	}

	[Fact]
	public void LevelUpShowsGainOfFoodPickedInTheBagAndSends207()
	{
		com.IsClickHinfoLvUp = true;
		Hero("2");
		HinfoLvUpControl up = LevelUp();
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
		Assert.Equal("0[00ff10] +585[-]", up.m_ulExp.text);
		Assert.Equal("2340", up.m_ulCostMoney.text);
		Reply(207, "{'Type':201,'AllCards':[4,5]}", Card(2, 10002, 13));
		Do(up, "OnLvUpButtonClick");
		Sent(207, "'CardServerID':2,'NeedCards':[4,5]");
		Until(() => up.m_ulLevel.text == "13" && player.myCards.Count == 4);
	}

	[Fact]
	public void LevelUpRefusesWithoutGoldAndAtTheCardsMaxLevel()
	{
		com.SetSelectHinfoServerID(2);
		com.m_nArrSelectEatCardUID.Add(4);
		Att(4, 1000);
		HinfoLvUpControl up = LevelUp();
		Assert.Equal("8[00ff10] +3[-]", up.m_ulLevel.text);
		Do(up, "OnLvUpButtonClick");
		Tip("没有足够的金钱!");
		Att(4, 50000);
		Push(Card(2, 10002, 25));
		Until(() => player.myCards[1].level == 25);
		com.m_nArrSelectEatCardUID.Add(4);
		Do(LevelUp(), "OnLvUpButtonClick");
		Tip("等级已经达到满级!");
		NotSent(207);
	}
}

public class HdeployTests : CardsTest
{
	[Fact]
	public void DetailFromBagShowsStatsChangesAndRemovesWeapon()
	{
		At(game.DontDestory, "UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Essence|UIFilledSprite;UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Label_jingyan|UILabel");
		Click(Bag().CardFather.gameObject, "6/ditu");
		Hdeploy h = Detail();
		Assert.Equal("Water Sage", h.CardName.text);
		Assert.Equal("8", h.CardLeader.text);
		int magic = int.Parse(Text(h.mainHdeploy, "Label_fagong"));
		Do(h, "SelectWuQi");
		GameObject equips = Bag(2, 1).EquipFather.gameObject;
		Tree("Info", "|PlayerInfo");
		Gone(equips, "101");
		Reply(213, "{'Type':211,'AllEquips':[102]}", Card(6, 10008, 1, "20002,0,0,0"));
		Click(equips, "102");
		Sent(213, "'CardID':6,'EquipID':102");
		Until(() => Application.loadedLevelName == "Hdeploy");
		h = Detail();
		Assert.Equal(magic + 18, int.Parse(Text(h.mainHdeploy, "Label_fagong")));
		Assert.Equal("equip_20002", Get<UISprite>(h.mainHdeploy, "Button_wuqi/Sprite (wuqi)").spriteName);
		Do(h, "SelectWuQi");
		game.Get<CommonData>().msgBoxCtr.HZMsgBox.Btn[0].gameObject.SendMessage("OnClick");
		Sent(229, "'CardID':6,'EquipID':20002");
	}

	[Fact]
	public void DetailFromTeamActivatesSkillAndHdeploy2PicksArmour()
	{
		Hero("2/Sprite (biankuang)");
		Hdeploy h = Detail();
		Assert.Equal("8", h.CardLv.text);
		Do(h, "ActiveSkill1");
		NotSent(230);
		Reply(230, "{'Type':231,'SkillIds':[101]}");
		Do(h, "ActiveSkill0");
		Sent(230, "'CardSvrId':2,'SkillIndex':0,'SkillId':101");
		Until(() => h.SkillInfo.activeSelf);
		Assert.Equal("Iron Will I", h.NextSkillName.text);
		Assert.Equal("500", h.NeedMoney.text);

		GameObject main = Level("Hdeploy", typeof(Hdeploy2), typeof(MsgSendHdeploy));
		Stars(Fill(main.GetComponent<Hdeploy2>()).m_card.m_trStar.gameObject, "Sprite_");
		At(main, "Background|UISlicedSprite");
		Hdeploy2 h2 = Open<Hdeploy2>(main);
		Assert.Equal("8", h2.m_ulLv.text);
		Do(h2, "SelectZhuangBei");
		GameObject equips = Bag(2, 1).EquipFather.gameObject;
		Click(equips, "104");
		Tip(MsgBoxInfo.ItemLock);
		Click(equips, "103");
		Sent(213, "'CardID':2,'EquipID':103");
	}
}

public class AwakeTests : CardsTest
{
	AwakeUpSkill Juexing()
	{
		GameObject main = Level("Juexing", typeof(AwakeUpSkill), typeof(MsgSendHdeploy));
		At(Tree("UI Root (2D)"), "Camera");
		AwakeUpSkill a = main.GetComponent<AwakeUpSkill>();
		a.LVIcon = new UISprite[3];
		a.LevelSkillIcon = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			a.LVIcon[i] = At(main, "lv" + i + "|UISprite").GetComponent<UISprite>();
			a.LevelSkillIcon[i] = At(main, "level" + i + "|UISprite").GetComponent<UISprite>();
		}
		Stars(Fill(a).m_card.m_trStar.gameObject, "Sprite_");
		return Open<AwakeUpSkill>(main);
	}

	[Fact]
	public void AwakeningChecksFoodGoldAndLevelAndSends232()
	{
		Push("{'Type':200,'AllCards':[" + Card(7, 10002, 1) + "," + Card(8, 10002, 1) + "]}");
		Until(() => player.myCards.Count == 8);
		Hero("2/Sprite (biankuang)");
		Do(Detail(), "JNCZBtn");
		AwakeUpSkill a = Juexing();
		Do(a, "OnClickAwake");
		Tip("请选择一张吞噬卡牌");
		Assert.Equal("Iron Will I", a.m_ulSkillName.text);
		Do(a, "SelectCard");
		GameObject cards = Bag(1, 5).CardFather.gameObject;
		Gone(cards, "2");
		Click(cards, "7");
		a = Juexing();
		Assert.Equal("500", a.m_ulCost.text);
		Att(4, 100);
		Do(a, "OnClickAwake");
		Tip("没有足够的金钱");
		Att(4, 50000);
		Reply(232, "{'Type':201,'AllCards':[7]}", "{'Type':233,'CardSvrId':2,'SkillIds':[101,0,0]}");
		Do(a, "OnClickAwake");
		Sent(232, "'CardSvrId':2,'nCsmCardSvrId':7,'SkillIndex':0,'SkillId':101");
		Until(() => a.LevelSkillIcon[0].color == Color.white && a.m_ulCost.text == "");
		Do(a, "SelectCard");
		Click(Bag(1, 5).CardFather.gameObject, "8");
		Do(Juexing(), "OnClickAwake");
		Tip("卡牌等级不够\n无法觉醒");
	}
}

public class SkillResetTests : CardsTest
{
	[Fact]
	public void SkillResetChecksChoiceAndYuanbaoAndSends226()
	{
		Push(Card(2, 10002, 8, "0,0,0,0", "11,101"));
		Until(() => player.myCards[1].Skill[1] == 101);
		Hero("2/Sprite (biankuang)");
		Do(Detail(), "TalentReset");
		GameObject main = Level("SkillReset", typeof(MsgSengSkillRest));
		SkillRest r = Fill(At(main, "SkillRest|SkillRest").GetComponent<SkillRest>());
		At(r.objSkillRest, "Panel_shuoming/Label_jinengshuoming1|UILabel;Panel_shuoming/Label_jinengshuoming2|UILabel;Sprite_skillicon0|UISprite;Button_chongzhi|UIButton;Button_item|UIButton");
		for (int i = 1; i <= 5; i++)
			At(r.objSkillRest, "Sprite (skill" + i + ")|UISprite;Checkbox_" + i + "|UICheckbox>OnCheckBox" + i).GetComponent<UICheckbox>().eventReceiver = r.gameObject;
		foreach (GameObject g in new[] { r.tianfuStar1, r.tianfuStar2, r.tianfuStar3, r.tianfuStar4, r.tianfuStar5, r.beforetianfuStar, r.aftertianfuStar })
			At(g, "Sprite1 (xingxing);Sprite2 (xingxing);Sprite3 (xingxing)");
		Open<MsgSengSkillRest>(main);
		Do(r, "BtnChongZhi");
		Tip(MsgBoxInfo.SelectResetSkill);
		Click(r.objSkillRest, "Checkbox_3");
		Assert.False(Get<UICheckbox>(r.objSkillRest, "Checkbox_3").isChecked);
		Click(r.objSkillRest, "Checkbox_1");
		Assert.StartsWith("Fury Strike:", Text(r.objSkillRest, "Panel_shuoming/Label_jinengshuoming1"));
		Att(5, 100);
		Do(r, "BtnChongZhi");
		Tip(MsgBoxInfo.NoYuanBao);
		Att(5, 500);
		Reply(226, "{'Type':227,'CardServerID':2,'SkillID':12,'SkillIndex':0}");
		Do(r, "BtnChongZhi");
		Tip("是否花费150元宝");
		Sure();
		Sent(226, "'CardServerID':2,'SkillIndex':0");
		Until(() => Get<UISprite>(r.objSkillRest, "Sprite (skill1)").spriteName == "skill_12");
		Click(r.objSkillRest, "Checkbox_2");
		Do(r, "BtnChongZhi");
		Sure();
		Sent(226, "'CardServerID':2,'SkillIndex':1");
	}
}

public class RonglianTests : CardsTest
{
	RonglianControl Ronglian()
	{
		GameObject main = Level("Ronglian", typeof(RonglianControl), typeof(RonglianCtoSMsg));
		At(main, "ShengxingJingQi|UIFilledSprite;LianHuaJingQi|UIFilledSprite;ShengxingJingQiLable|UILabel;LianHuaJingQiLable|UILabel");
		RonglianControl r = Fill(main.GetComponent<RonglianControl>());
		string lh = "Label_xiaohaoqian|UILabel;Label(jieguoxianshi)|UILabel;Label(shuzi)|UILabel;U6/Sprite6 (yxdiwen)|UISprite;U6/Button_6/Background", sx = "kapai/Sprite_job;kapai/jingying;kapai/Sprite_kapai|UISprite;kapai/Sprite_biankuang|UISprite;Label_xiaohaoqian|UILabel;Label(shuzi)|UILabel";
		foreach (int i in new[] { 1, 2, 3, 4, 5, 7 }) lh += ";U" + i + "/Sprite" + i + " (yxdiwen)|UISprite;U" + i + "/Button_" + i + "/Background|UISprite;U" + i + "/Button_" + i + "/Sprite (jihao)";
		for (int i = 1; i <= 6; i++) sx += ";U" + i + "/Button_hero/Sprite|UISprite;U" + i + "/Button_hero/Sprite (jihao)";
		At(At(r.LianhuaSurface, "lianhuaChild"), lh);
		GameObject child = At(r.ShengxingSurface, "shengxingChild");
		At(child, sx);
		Stars(child, "kapai/xingxing/Sprite_");
		return Open<RonglianControl>(main);
	}

	RonglianControl Pick(string sid)
	{
		Click(Bag(3, com.gCurrBagReturnState).ItemFather.gameObject, sid);
		return Ronglian();
	}

	[Fact]
	public void RefineFillsSlotsFromTheBagShowsRateAndTheMadeItem()
	{
		Push("{'Type':204,'AllItems':[{'ServerID':206,'Id':30201,'Locked':0,'ItemNum':1},{'ServerID':207,'Id':30201,'Locked':0,'ItemNum':1},{'ServerID':208,'Id':30202,'Locked':0,'ItemNum':1}]}");
		Until(() => player.myItems.Count == 6);
		RonglianControl r = Ronglian();
		Do(r, "OnLianHuaControlClick");
		Do(r, "OnLianHuaClick");
		NotSent(222);
		Do(r, "OnUi1Click");
		r = Pick("206");
		GameObject lh = r.LianhuaSurface;
		Assert.Equal("20 %", Text(lh, "lianhuaChild/Label(shuzi)"));
		Assert.Equal("100", Text(lh, "lianhuaChild/Label_xiaohaoqian"));
		Do(r, "OnUi2Click");
		GameObject items = Bag(3, 2).ItemFather.gameObject;
		Gone(items, "208");
		Gone(items, "206");
		r = Pick("207");
		lh = r.LianhuaSurface;
		Assert.Equal("40 %", Text(lh, "lianhuaChild/Label(shuzi)"));
		Reply(222, "{'Type':223,'Result':0,'GenItemID':30101}");
		Do(r, "OnLianHuaClick");
		Sent(222, "'SXDChips':[206,207,-1,-1,-1,-1]");
		Until(() => Get<UISprite>(lh, "lianhuaChild/U6/Sprite6 (yxdiwen)").spriteName == "item_30101");
		Assert.Equal("0", Text(lh, "lianhuaChild/Label_xiaohaoqian"));
	}

	[Fact]
	public void StarUpNeedsACardRefusesTopStarAndSends224()
	{
		Push("{'Type':204,'AllItems':[{'ServerID':209,'Id':30104,'Locked':0,'ItemNum':1},{'ServerID':210,'Id':30105,'Locked':0,'ItemNum':1}]}");
		Until(() => player.myItems.Count == 5);
		RonglianControl r = Ronglian();
		Do(r, "OnShengXingControlClick");
		Do(r, "OnUi1Click");
		Tip(MsgBoxInfo.SelectUpStarCard);
		Do(r, "OnShengXingKaPaiClick");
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
		Assert.Null(Bag(3, 3).ItemFather.Find("203"));
		r = Pick("209");
		Assert.Equal("25%", Text(r.ShengxingSurface, "shengxingChild/Label(shuzi)"));
		Do(r, "OnUi2Click");
		r = Pick("210");
		Assert.Equal("30%", Text(r.ShengxingSurface, "shengxingChild/Label(shuzi)"));
		Reply(224, "{'Type':225,'Result':0}");
		Do(r, "OnShengXingClick");
		Sent(224, "'Items':[209,210,-1,-1,-1,-1],'Card':4");
		Until(() => com.ShengXingItemSID[0] == -1);
	}
}

public class LotteryTests : CardsTest
{
	[Fact]
	public void LotteryLooksDrawsOneAndAllWithConfirmBoxesAndCountsTimes()
	{
		Reply(1304, "{'Type':1305,'Times':2}");
		GameObject main = Level("kaipaichoujiang", typeof(PumpCard));
		PumpCard p = main.GetComponent<PumpCard>();
		GameObject deck = At(main, "!m_goIBShuaXin;deck|Animation,CardEvent");
		deck.GetComponent<CardEvent>().m_pumpCard = p;
		p.m_cpCards = new Card_pump[3];
		for (int i = 0; i < 3; i++) (p.m_cpCards[i] = At(deck, "card" + i + "|Card_pump,BoxCollider").GetComponent<Card_pump>()).m_goBack = At(deck, "card" + i + "/back");
		p.m_goEffect = At(Tree("!prefabs"), "fx|EffectLottery");
		foreach (Card_pump c in p.m_cpCards) Stars(Fill(c).m_tfStar.gameObject, "Sprite_");
		Stars(Fill(p).m_cpCardItem.m_tfStar.gameObject, "Sprite_");
		Open<PumpCard>(main);
		Sent(1304, "1304");
		Until(() => p.m_ulLotteryTimes.text == "2");

		Reply(1300, "{'Type':1301,'Cards':[10001,10004,10008]}");
		Do(p, "ClickRequireAllCard");
		Tip(MsgBoxInfo.ConfirmLookCard);
		Sure();
		Sent(1300, "1300");
		Until(() => p.m_goIBShuaXin.activeSelf);
		Assert.Equal("dikuang_005", p.m_cpCards[2].m_usKuang.spriteName);

		Do(p, "RequireGetOneCard", p.m_cpCards[0].m_goTouch);
		deck.SendMessage("ShowSelect");
		Assert.True(p.m_cpCards[1].collider.enabled);
		Reply(1302, "{'Type':1303,'Cards':[10008,10001,10004]}", "{'Type':200,'AllCards':[" + Card(7, 10008, 1) + "]}");
		Do(p, "ClickGetOneCard");
		Tip(MsgBoxInfo.ConfirmGetChaKan1Card);
		Sure();
		Sent(1302, "'LOTTERY':0");
		Until(() => p.m_ulLotteryTimes.text == "1" && player.myCards.Count == 7);

		Do(p, "ClickRefCard");
		Reply(1302, "{'Type':1303,'Cards':[10007]}");
		Do(p, "ClickGetAllCard");
		Tip(MsgBoxInfo.ConfirmGetBuKanCards);
		Sure();
		Sent(1302, "'LOTTERY':1");
		Until(() => p.m_ulLotteryTimes.text == "0");
		Assert.True(p.PumpCardThree.activeSelf);
		Assert.Equal("本次抽取到5星:Spear Marshal", p.m_ulGetCardTips.text);
		Do(p, "ClickGetAllCard");
		Tip(MsgBoxInfo.TipNoTimes);
		Att(5, 200);
		Push("{'Type':1305,'Times':1}");
		Until(() => p.m_ulLotteryTimes.text == "1");
		Do(p, "ClickGetAllCard");
		Tip(MsgBoxInfo.NoYuanBao);
	}
}
