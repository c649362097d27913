// Shop (Mall), bag expansion and stamina (CheckPackage), dream sign-in (Dream),
// achievements (UIAchievement), each on the scene objects its code looks up.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopRewardTests
{
	static T Part<T>(GameObject parent, string name) where T : Component
	{
		return Game.Make(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>Enters the level and makes an inactive MessageMain with the given components.</summary>
	static GameObject Scene(string level, params System.Type[] components)
	{
		if (Application.loadedLevelName != level)
		{
			Application.LoadLevel(level);
			Player.Frame(0.05f);
		}
		GameObject main = new GameObject("MessageMain");
		main.SetActive(false);
		foreach (System.Type t in components) main.AddComponent(t);
		return main;
	}

	static MessageBoxCtr Boxes(Game game) { return game.Get<CommonData>().msgBoxCtr; }

	static string Text(Game game, MsgBoxInfo id) { return game.Get<LoadData>().MsgBoxInfoList[id].Content; }

	static void ClickBuyBox(Game game) { Boxes(game).BuyMsgBox.Btn[0].gameObject.SendMessage("OnClick"); }

	/// <summary>Enters the shop; once its Start has sent Tx 900, the server answers Rx 901 with the given times bought.</summary>
	static Mall Shop(Game game, string goodsTimes, params GameObject[] recharge)
	{
		// The page's root is created inactive so the fields below can be filled in before its
		// components' Awake and Start run; until it is switched on, nothing reads the template
		// row, the grid or the lists.
		GameObject main = Scene("Mall", typeof(SendMsgToServer));
		Mall mall = main.AddComponent<Mall>();
		GameObject row = new GameObject("IngotGoodsItem");
		// The row is only a template for the shop to copy, so it stays inactive. Its children
		// carry the names the shop looks up: three labels, the sprite, and the buy button whose
		// Press calls OnClickBuy.
		row.SetActive(false);
		foreach (string label in new[] { "Label(name)", "Label(money)", "Label(introduce)" }) Part<UILabel>(row, label);
		Part<UISprite>(row, "Sprite (41004)");
		Part<Press>(row, "Button_goumai").functionName = "OnClickBuy";
		mall.IngotGoodsItem = row;
		mall.IngotGoodsFather = Part<UIGrid>(null, "Grid").transform;
		mall.IngotGoodsItems = new List<GameObject>();
		mall.ReChargeItems = new List<GameObject>(recharge);
		// Switching the root on and stepping one frame lets Start run. The assertion that follows
		// waits up to two seconds for the Tx 900 request before the canned Rx 901 is pushed, so
		// the reply always arrives after the request.
		main.SetActive(true);
		Player.Frame(0.05f);
		Assert.NotNull(game.Server.WaitFor(900, 2000));
		game.Server.Send("{\"Type\":901,\"GoodsTimes\":[" + goodsTimes + "]}");
		return mall;
	}

	static Transform Row(Mall mall, int goodsId)
	{
		// Grid rows are named by the goods ID's position in LoadData.GoodsIDList, not by the ID
		// itself. If an ID is not in the list, IndexOf gives -1, Find("-1") returns null, and the
		// next Find throws.
		return mall.IngotGoodsFather.Find(GameObject.Find("DontDestory").GetComponent<LoadData>().GoodsIDList.IndexOf(goodsId).ToString());
	}

	static void Buy(Game game, Mall mall, int goodsId)
	{
		// Pressing the row's button opens the buy box. ClickBuyBox then presses its first button,
		// so Buy is the whole two-click path to a Tx 902, or to whatever refusal box the shop
		// shows instead.
		Row(mall, goodsId).Find("Button_goumai").gameObject.SendMessage("OnClick");
		ClickBuyBox(game);
	}

	static string Price(Mall mall, int goodsId) { return Row(mall, goodsId).Find("Label(money)").GetComponent<UILabel>().text; }

	/// <summary>Rx 202 as the server sends a change of the player's values (ChangeAtt, value pairs).</summary>
	static void Change(Game game, params int[] pairs)
	{
		string list = "";
		// Arguments are read as type and value pairs. For example, (Att_Jewel, 70) becomes
		// [{"Type":<Att_Jewel>,"Value":70}]. An odd count throws at pairs[i + 1].
		for (int i = 0; i < pairs.Length; i += 2) list += (i > 0 ? "," : "") + "{\"Type\":" + pairs[i] + ",\"Value\":" + pairs[i + 1] + "}";
		game.Server.Send("{\"Type\":202,\"Changed\":[" + list + "]}");
	}

	static void AddEquips(Game game, int count, int firstId)
	{
		string list = "";
		// ServerIDs run from firstId to firstId + count - 1, and every item has Id 20001 and is
		// unlocked. For example, (16, 300) sends ServerIDs 300 to 315. Callers keep their ranges
		// apart (300 and 400) so that the IDs do not overlap.
		for (int i = 0; i < count; i++) list += (i > 0 ? "," : "") + "{\"ServerID\":" + (firstId + i) + ",\"Id\":20001,\"Locked\":0}";
		game.Server.Send("{\"Type\":210,\"AllEquips\":[" + list + "]}");
	}

	[Fact]
	public void ShopPricesGoodsByTimesBoughtAndBuysOne()
	{
		using (Game game = new Game())
		{
			game.Login();
			// SetReplies makes the fake server answer each later Tx 902 with Result 1, so the
			// purchase here succeeds.
			game.Server.SetReplies(902, "{\"Type\":903,\"Result\":1}");
			Mall mall = Shop(game, "{\"GoodsID\":71103,\"Times\":2},{\"GoodsID\":71100,\"Times\":0}");
			// The prices asserted in these tests rise by 25 for each time bought: 71103 shows 100
			// after 2 purchases, 125 after 3 and 175 after 5, and 71105 shows 75 after 1. 71102 is
			// not in GoodsTimes and shows 40.
			game.RunUntil(() => Price(mall, 71103) == "100");
			Assert.Equal("40", Price(mall, 71102));
			Row(mall, 71103).Find("Button_goumai").gameObject.SendMessage("OnClick");
			Assert.Contains("Hero Bag +20", Boxes(game).BuyMsgBox.Content.text);
			// This reply is staged before the click so that the shop's refresh after BuyOK finds
			// the new count: Times 3 for 71103, which is then expected at 125.
			game.Server.SetReplies(900, "{\"Type\":901,\"GoodsTimes\":[{\"GoodsID\":71103,\"Times\":3},{\"GoodsID\":71100,\"Times\":0}]}");
			ClickBuyBox(game);
			Assert.Contains("\"GoodsID\":71103", game.Server.WaitFor(902, 2000));
			game.RunUntil(() => Boxes(game).ErrorMsgBox.Content.text == Text(game, MsgBoxInfo.BuyOK));
			Assert.NotNull(game.Server.WaitFor(900, 2000));
			game.RunUntil(() => Price(mall, 71103) == "125");
			Buy(game, mall, 71002);
			Assert.Contains("\"GoodsID\":71002", game.Server.WaitFor(902, 2000));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void ShopRefusesBoughtOutShortYuanbaoAndFullStaminaAndShowsServerRefusals()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Server.SetReplies(902, "{\"Type\":903,\"Result\":0}");
			// 71104 is sent as bought 10 times and is expected to be refused as bought out
			// (MaxBuy). 71105 at 75 is then refused while the player holds 70 jewels.
			Mall mall = Shop(game, "{\"GoodsID\":71103,\"Times\":5},{\"GoodsID\":71104,\"Times\":10},{\"GoodsID\":71105,\"Times\":1}");
			game.RunUntil(() => Price(mall, 71105) == "75");
			Buy(game, mall, 71104);
			Assert.Equal(Text(game, MsgBoxInfo.MaxBuy), Boxes(game).ErrorMsgBox.Content.text);
			Change(game, (int)ChangeAtt.Att_Jewel, 70);
			game.RunUntil(() => player.jewel == 70);
			Buy(game, mall, 71105);
			Assert.Equal(Text(game, MsgBoxInfo.NoYuanBao), Boxes(game).ErrorMsgBox.Content.text);
			Buy(game, mall, 71100);
			// This check looks for the shop's own fixed text rather than a MsgBoxInfo entry,
			// because this refusal is expected to come from the stamina check.
			Assert.Contains("精气已满", Boxes(game).ErrorMsgBox.Content.text);
			// A 300 ms wait with no Tx 902 shows that none of the three refusals above reached the
			// server.
			Assert.Null(game.Server.WaitFor(902, 300));
			Change(game, (int)ChangeAtt.Att_Jewel, 200);
			game.RunUntil(() => player.jewel == 200);
			// With 200 jewels, 71103 (bought 5 times, priced 175) is affordable, so the request
			// goes out and the server's Result 0 has to surface as BuyFail.
			Assert.Equal("175", Price(mall, 71103));
			Buy(game, mall, 71103);
			Assert.Contains("\"GoodsID\":71103", game.Server.WaitFor(902, 2000));
			game.RunUntil(() => Boxes(game).ErrorMsgBox.Content.text == Text(game, MsgBoxInfo.BuyFail));
			// A Result of 2 is expected to be shown as BagNoGrid, so the test checks a second
			// server refusal code after the first.
			game.Server.SetReplies(902, "{\"Type\":903,\"Result\":2}");
			Buy(game, mall, 71103);
			game.RunUntil(() => Boxes(game).ErrorMsgBox.Content.text == Text(game, MsgBoxInfo.BagNoGrid));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void RechargeGoesToTheSdkOnlyOnPlatform27AndCreditsNothing()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			LoadData data = game.Get<LoadData>();
			// The test waits for the address list to load, so that LoadData's pay tables exist
			// before the test edits entry 0 and slot 27.
			game.RunUntil(() => data.AddressList.Count > 0);
			game.Get<ComChainingDate>().IsVipChongZhiClic = true;
			Application.LoadLevel("Mall");
			Player.Frame(0.05f);
			// The recharge row is named "1" and given its own parent. Shop is called with no
			// GoodsTimes and this row as the only recharge item.
			GameObject row = Game.Make("1", new GameObject("ReChargePanel"));
			Part<Press>(row, "Button_goumai").functionName = "OnClickBuyIngot";
			Shop(game, "", row);
			LogCapture log = new LogCapture();
			System.IO.TextWriter stdout = System.Console.Out;
			// Standard output is redirected to read the payment call's log line. The finally block
			// restores it even when an assertion throws, so later tests still write to the real
			// console.
			System.Console.SetOut(log);
			try
			{
				// With the default pay code, the press must not reach the payment call. Only after
				// pay_code 27 and a logged-in PayInterfaceData at paydata_list[27][0] are set is
				// the call expected.
				row.transform.Find("Button_goumai").gameObject.SendMessage("OnClick");
				Assert.DoesNotContain("UCGameSdk", log.ToString());
				data.payinterfaceList[0].pay_code = 27;
				PayInterfaceData uc = new PayInterfaceData();
				uc.code = 27;
				uc.isLogin = true;
				data.paydata_list[27] = new Dictionary<int, PayInterfaceData> { { 0, uc } };
				row.transform.Find("Button_goumai").gameObject.SendMessage("OnClick");
				Assert.Contains("UCGameSdk.pay", log.ToString());
			}
			finally { System.Console.SetOut(stdout); }
			// After a short run, the jewels are still 500 and no Tx 902 has gone out: a recharge
			// press credits nothing locally and does not use the shop's buy message.
			game.Run(0.3f);
			Assert.Equal(500, player.jewel);
			Assert.Null(game.Server.WaitFor(902, 100));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void FullEquipBagBuysSpaceAndStaminaIsBought()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			CheckPackage check = game.Get<CheckPackage>();
			MessageBoxCtr boxes = Boxes(game);
			// The bag cap is 20 and the test waits for 20 equips, so the bag is full and
			// CheckedPackage("equip") returns true and offers the expansion.
			Change(game, (int)ChangeAtt.Att_EquipMax, 20);
			AddEquips(game, 16, 300);
			game.RunUntil(() => player.myEquips.Count == 20 && player.equipBagMax == 20);
			// Two replies are queued for the expansion's Tx 902: Result 1, then an Rx 202 change.
			// The test then waits for equipBagMax to reach 40.
			game.Server.SetReplies(902, "{\"Type\":903,\"Result\":1}", "{\"Type\":202,\"Changed\":[{\"Type\":14,\"Value\":40},{\"Type\":5,\"Value\":450}]}");
			Assert.True(check.CheckedPackage("equip"));
			Assert.Equal(Text(game, MsgBoxInfo.MoreEquip2HourDelete), boxes.BuyMsgBox.Content.text);
			ClickBuyBox(game);
			// The first click accepts the full-bag warning. The box is then expected to show the
			// expansion offer, whose text includes 50; the second click buys 71105.
			Assert.Contains("50", boxes.BuyMsgBox.Content.text);
			ClickBuyBox(game);
			Assert.Contains("\"GoodsID\":71105", game.Server.WaitFor(902, 2000));
			game.RunUntil(() => boxes.ErrorMsgBox.Content.text == Text(game, MsgBoxInfo.ExpansionOK) && player.equipBagMax == 40);
			// At 20 equips with a cap of 40, the bag is no longer full, so the check returns
			// false.
			Assert.False(check.CheckedPackage("equip"));
			check.ShowJingqiErrMessageBox();
			Assert.Equal(Text(game, MsgBoxInfo.MoreJingLi), boxes.BuyMsgBox.Content.text);
			ClickBuyBox(game);
			// The stamina offer is expected to be TipJingqi formatted with 10, and confirming it
			// sends goods 71100.
			Assert.Equal(string.Format(Text(game, MsgBoxInfo.TipJingqi), 10), boxes.BuyMsgBox.Content.text);
			ClickBuyBox(game);
			Assert.Contains("\"GoodsID\":71100", game.Server.WaitFor(902, 2000));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void RefusedExpansionLeavesLaterRepliesAloneAndNoOfferAtTheCap()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			CheckPackage check = game.Get<CheckPackage>();
			MessageBoxCtr boxes = Boxes(game);
			// With only 30 jewels, confirming the offer is expected to stop locally at NoYuanBao
			// rather than send a request.
			Change(game, (int)ChangeAtt.Att_EquipMax, 20, (int)ChangeAtt.Att_Jewel, 30);
			AddEquips(game, 16, 300);
			game.RunUntil(() => player.myEquips.Count == 20 && player.jewel == 30);
			Assert.True(check.CheckedPackage());
			ClickBuyBox(game);
			ClickBuyBox(game);
			Assert.Equal(Text(game, MsgBoxInfo.NoYuanBao), boxes.ErrorMsgBox.Content.text);
			// A Result 1 that arrives with no request pending must still be received (isComing),
			// but must not change the box to an expansion success.
			game.Server.Send("{\"Type\":903,\"Result\":1}");
			game.Run(0.3f);
			Assert.True(game.Get<MsgReceipt>().isComing);
			Assert.Equal(Text(game, MsgBoxInfo.NoYuanBao), boxes.ErrorMsgBox.Content.text);
			// At 100 equips with a cap of 100, the test expects no offer, no open buy box and no
			// Tx 902.
			Change(game, (int)ChangeAtt.Att_EquipMax, 100);
			AddEquips(game, 80, 400);
			game.RunUntil(() => player.myEquips.Count == 100 && player.equipBagMax == 100);
			boxes.ExitClick();
			Assert.False(check.CheckedPackage());
			Assert.False(boxes.BuyMsgBox.MsgBoxMainObj.activeSelf);
			Assert.Null(game.Server.WaitFor(902, 300));
			Assert.Empty(Player.Errors);
		}
	}

	static Dream DreamScene(Game game)
	{
		// The Dream page sits on its own inactive object so that its fields are set before its
		// Start sends Tx 1200. The root is activated first, then the page.
		GameObject main = Scene("xinyuan", typeof(AllMessage), typeof(MsgSendDream));
		GameObject page = new GameObject("Dream");
		page.SetActive(false);
		Dream dream = page.AddComponent<Dream>();
		dream.objDreamTask = Game.Make("Task", page);
		dream.objDreamSelect = Game.Make("Select", page);
		// The sign button lives at "baoxiangjiangli/Button_lingqu" under the task panel, which is
		// the path the test later finds.
		Game.Make("Button_lingqu", Game.Make("baoxiangjiangli", dream.objDreamTask), typeof(BoxCollider), typeof(UIButton));
		dream.dreamPointLbl = Game.Make("Points", dream.objDreamTask, typeof(UILabel));
		dream.dreamPointLblSelect = Game.Make("Points", dream.objDreamSelect, typeof(UILabel));
		dream.jingQiDT = Game.Make("Bar", dream.objDreamTask, typeof(UIFilledSprite));
		dream.lblJingQiNum = Game.Make("Stamina", dream.objDreamTask, typeof(UILabel));
		dream.jingQiDS = Game.Make("Bar", dream.objDreamSelect, typeof(UIFilledSprite));
		dream.lblJingQiNum2 = Game.Make("Stamina", dream.objDreamSelect, typeof(UILabel));
		main.SetActive(true);
		page.SetActive(true);
		Player.Frame(0.05f);
		return dream;
	}

	static string Label(GameObject label) { return label.GetComponent<UILabel>().text; }

	[Fact]
	public void DreamSignsTheDayRefreshesASlotAndPicksPrizes()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			// Replies are staged per request code. 1201 gives 25 points and marks the day
			// signable, 1205 sets the signed days to 3, 1203 sets the points to 30, and 1207
			// succeeds with 25 points left.
			game.Server.SetReplies(1200, "{\"Type\":1201,\"XYPoint\":25,\"QDDays\":2,\"CanQDDay\":1,\"QDs\":[0,1]}");
			game.Server.SetReplies(1204, "{\"Type\":1205,\"QDDays\":3}");
			game.Server.SetReplies(1202, "{\"Type\":1203,\"XYPoint\":30}");
			game.Server.SetReplies(1206, "{\"Type\":1207,\"Result\":1,\"XYPoint\":25}");
			Dream dream = DreamScene(game);
			Assert.NotNull(game.Server.WaitFor(1200, 2000));
			UIButton sign = dream.objDreamTask.transform.Find("baoxiangjiangli/Button_lingqu").GetComponent<UIButton>();
			game.RunUntil(() => Label(dream.dreamPointLbl) == "25" && sign.isEnabled);
			Assert.Equal("60/60", Label(dream.lblJingQiNum));
			// The sign button must disable itself at once, before the server's Rx 1205 arrives.
			dream.gameObject.SendMessage("QianDao", sign.gameObject);
			Assert.False(sign.isEnabled);
			Assert.NotNull(game.Server.WaitFor(1204, 2000));
			game.RunUntil(() => player.gDreamValue.nSignDays == 3);
			// The slot is identified by the clicked object's name, so an object named "2" is
			// expected to send QDType 2.
			dream.gameObject.SendMessage("QianDaoItem", Game.Make("2", dream.objDreamTask));
			Assert.Contains("\"QDType\":2", game.Server.WaitFor(1202, 2000));
			game.RunUntil(() => Label(dream.dreamPointLbl) == "30");
			dream.gameObject.SendMessage("XuXinYuan");
			Assert.True(dream.objDreamSelect.activeSelf);
			Assert.False(dream.objDreamTask.activeSelf);
			Assert.Equal("30", Label(dream.dreamPointLblSelect));
			Assert.Equal("60/60", Label(dream.lblJingQiNum2));
			dream.gameObject.SendMessage("JingQiBtn");
			Assert.Contains("\"CJType\":5", game.Server.WaitFor(1206, 2000));
			game.RunUntil(() => Boxes(game).ErrorMsgBox.Content.text == Text(game, MsgBoxInfo.DreamOK) && Label(dream.dreamPointLblSelect) == "25");
			dream.gameObject.SendMessage("KaPaiBtn");
			// With 25 points left, KaPaiBtn is refused locally with DreamNoPoint. JiNengBtn still
			// sends CJType 1, exactly once, which the second, empty wait confirms.
			Assert.Equal(Text(game, MsgBoxInfo.DreamNoPoint), Boxes(game).ErrorMsgBox.Content.text);
			dream.gameObject.SendMessage("JiNengBtn");
			Assert.Contains("\"CJType\":1", game.Server.WaitFor(1206, 2000));
			Assert.Null(game.Server.WaitFor(1206, 300));
			dream.gameObject.SendMessage("BackBtn");
			Assert.True(dream.objDreamTask.activeSelf);
			Assert.Empty(Player.Errors);
		}
	}

	static UIAchievement AchievementScene(Game game)
	{
		GameObject main = Scene("chengjiu", typeof(AchievementCtoSMessage));
		UIAchievement page = main.AddComponent<UIAchievement>();
		GameObject row = new GameObject("playerAchievement");
		row.SetActive(false);
		row.AddComponent<Press>();
		foreach (string sprite in new[] { "Sprite (AcPicture001)", "Sprite (chengmingzi)", "Sprite (dikuang)" }) Part<UISprite>(row, sprite);
		foreach (string label in new[] { "Label_chengjiushuoming", "Label_chengjiujindu", "Label_wupingshuliang" }) Part<UILabel>(row, label);
		// The finish sprite sits under a child Panel because the test reads "Panel/Sprite
		// (Finish)". The claim button's UIButtonMessage targets the page root's OnGetClick.
		Part<UISprite>(Game.Make("Panel", row, typeof(UIPanel)), "Sprite (Finish)");
		UIButtonMessage claim = Game.Make("Button_lingqu", row, typeof(BoxCollider), typeof(UIButton), typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
		claim.target = main;
		claim.functionName = "OnGetClick";
		page.playerAchievement = row;
		page.AchievementFather = Part<UIGrid>(null, "Grid").transform;
		page.allAchievement = new List<GameObject>();
		main.SetActive(true);
		Player.Frame(0.05f);
		return page;
	}

	static Transform Achievement(UIAchievement page, int id) { return page.AchievementFather.Find(id.ToString()); }

	[Fact]
	public void FinishedAchievementIsClaimedAndMarked()
	{
		using (Game game = new Game())
		{
			game.Login();
			UIAchievement page = AchievementScene(game);
			// Ten rows are expected to be built from the loaded data before any server update.
			Assert.Equal(10, page.allAchievement.Count);
			Assert.Equal("0/1", Achievement(page, 50005).Find("Label_chengjiujindu").GetComponent<UILabel>().text);
			Assert.False(Achievement(page, 50005).Find("Button_lingqu").gameObject.activeSelf);
			// A single Rx 602 marks 50005 finished and unclaimed, which should show its claim
			// button.
			game.Server.Send("{\"Type\":602,\"TaskID\":50005,\"Finished\":1,\"RewardYet\":0,\"Value\":1}");
			game.RunUntil(() => Achievement(page, 50005) != null && Achievement(page, 50005).Find("Button_lingqu").gameObject.activeSelf);
			Achievement(page, 50005).Find("Button_lingqu").gameObject.SendMessage("OnClick");
			Assert.Contains("\"TaskID\":50005", game.Server.WaitFor(603, 2000));
			Assert.Equal("yilingqu", Achievement(page, 50005).Find("Panel/Sprite (Finish)").GetComponent<UISprite>().spriteName);
			Assert.False(Achievement(page, 50005).Find("Button_lingqu").gameObject.activeSelf);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void ClaimChecksTheClickedAchievementOnly()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Server.SetReplies(603, "{\"Type\":604,\"TaskId\":50005,\"RewardYet\":1}");
			UIAchievement page = AchievementScene(game);
			// This batch includes 50099, for which no row exists, and the test still requires no
			// errors. 50003 is expected to show the "yiwancheng" sprite.
			game.Server.Send("{\"Type\":600,\"Tasks\":[{\"TaskID\":50003,\"Finished\":1,\"Value\":5},{\"TaskID\":50005,\"Finished\":1,\"Value\":1},{\"TaskID\":50099,\"Finished\":1,\"Value\":1}]}");
			game.RunUntil(() => Achievement(page, 50005) != null && Achievement(page, 50005).Find("Button_lingqu").gameObject.activeSelf);
			Assert.Equal("yiwancheng", Achievement(page, 50003).Find("Panel/Sprite (Finish)").GetComponent<UISprite>().spriteName);
			// Selecting 50003 or 50004 must send nothing; only the clicked 50005, which is
			// finished and unclaimed, sends Tx 603.
			page.SelectOneChengju(Achievement(page, 50003).gameObject);
			page.SelectOneChengju(Achievement(page, 50004).gameObject);
			Assert.Null(game.Server.WaitFor(603, 300));
			page.SelectOneChengju(Achievement(page, 50005).gameObject);
			Assert.Contains("\"TaskID\":50005", game.Server.WaitFor(603, 2000));
			// The staged Rx 604 sets RewardYet on the player's achievement 50005.
			game.RunUntil(() => player.myAchievement[50005].nRewardYet == 1);
			Assert.Empty(Player.Errors);
		}
	}
}

/// <summary>Standard output kept for a test to read; the socket and timer threads write to it too.</summary>
class LogCapture : System.IO.StringWriter
{
	/// <summary>
	/// Each write and the final read take the same lock, so output from the socket and timer
	/// threads does not interleave with a ToString in progress.
	/// </summary>
	public override void Write(char value) { lock (this) base.Write(value); }
	public override void Write(string value) { lock (this) base.Write(value); }
	public override void WriteLine(string value) { lock (this) base.WriteLine(value); }
	public override string ToString() { lock (this) return base.ToString(); }
}
