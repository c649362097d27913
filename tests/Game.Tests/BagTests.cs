using UnityEngine;
using Xunit;

/// <summary>Job 22: the bag (beibao) lists, filters, locks, sells, uses and exchanges, against the stand-in server.</summary>
public class BagTests
{
	/// <summary>Opens the bag scene in the given bag state and return state, as the other screens do.</summary>
	internal static BagControl Open(Game game, int state = 0, int returnState = 0)
	{
		ComChainingDate com = game.Get<ComChainingDate>();
		com.gCurrBagState = state;
		com.gCurrBagReturnState = returnState;
		SelectType st = SelectType.GetInstance();
		st.m_arrCardSelect = new int[5];
		st.m_arrEquipSelect = new int[5];
		st.m_arrItemSelect = new int[2];
		st.InitSelectType();
		GameObject main = Scene.Level("beibao", typeof(BagControl), typeof(MsgSendBag));
		GameObject bag = Scene.At(Scene.Tree("UI Root (2D)"), "Camera/Anchor/PanelXMB/Bag");
		foreach (string t in new[] { "Card", "Equipment", "daoju" }) Scene.At(bag, t + "/View/Grid|UIGrid").transform.parent.gameObject.AddComponent<SpringPanel>();
		foreach (string b in new[] { "Card_B_Button", "Item_B_Button", "Equip_Button" })
			Scene.At(bag, "TopPanel/" + b + "|UIButton,BoxCollider").GetComponent<UIButton>().tweenTarget = Scene.At(bag, "TopPanel/" + b + "/Sprite (kapai1)|UISprite");
		Scene.At(bag, "xiaobiaoqian/Sum|UILabel");
		BagControl c = main.GetComponent<BagControl>();
		c.messageMain = main;
		c.CardFather = Scene.Go(bag, "Card/View/Grid").transform;
		c.EquipFather = Scene.Go(bag, "Equipment/View/Grid").transform;
		c.ItemFather = Scene.Go(bag, "daoju/View/Grid").transform;
		c.btnSale = Scene.At(bag, "Sale");
		c.m_goQueding = Scene.At(bag, "Queding");
		c.m_goArr_Left = Scene.At(bag, "Left");
		c.m_goArr_Right = Scene.At(bag, "Right");
		c.m_goCardButton = Scene.Go(bag, "TopPanel/Card_B_Button");
		c.m_goItemButton = Scene.Go(bag, "TopPanel/Item_B_Button");
		c.m_goEquipButton = Scene.Go(bag, "TopPanel/Equip_Button");
		c.m_ucSelectCard = Scene.Filters(Scene.At(bag, "Card/Filter"), 5, main, "OnClickSelectCard");
		c.m_ucSelectEquip = Scene.Filters(Scene.At(bag, "Equipment/Filter"), 5, main, "OnClickSelectEquip");
		c.m_ucSelectItem = Scene.Filters(Scene.At(bag, "daoju/Filter"), 2, main, "OnClickSelectItem");
		string[] common = { "|Press,UIButton", "Checkbox|UICheckbox", "Button_suo|Press,UIButton", "Button_suo/Sprite (suo)|UISprite", "Sprite (tuodongtiao)|UISprite" };
		c.CardPre = Scene.Tree("!carditem", common);
		foreach (string s in Scene.Stars("Xingxing", "Sprite")) Scene.At(c.CardPre, s);
		foreach (string s in new[] { "|>BtnKaPaiHorizontal", "Checkbox|>CheckKaPai", "Button_suo|>KaPaiSuo", "Face|UISprite", "Label(name)|UILabel", "Label(LV)|UILabel", "Label(money)|UILabel", "ditu|UISprite,Press>ClickCardFace" })
			Scene.At(c.CardPre, s);
		c.ItemPre = Scene.Tree("!item", common);
		foreach (string s in new[] { "|>BtnDaoJuHorizontal", "Checkbox|>CheckDaoJu", "Button_suo|>DaoJuSuo", "Sprite_ID|UISprite", "Label_Name|UILabel", "Label_cost|UILabel", "Label_Info|UILabel", "Button|Press>UseDaoJu", "Count/Label_Count|UILabel", "Count/Label_X|UILabel", "!Button_duihuan|Press>OnDuiHuanClick" })
			Scene.At(c.ItemPre, s);
		c.EquipPre = Scene.Tree("!equipitem", common);
		foreach (string s in Scene.Stars("Xingxing", "Sprite")) Scene.At(c.EquipPre, s);
		foreach (string s in new[] { "|>BtnZhuangBeiHorizontal", "Checkbox|>CheckZhuangBei", "Button_suo|>ZhuangBeiSuo", "Label_Name|UILabel", "Label_cost|UILabel", "Label_DF|UILabel", "btn_icon/Background|UISprite", "Sprite(waikuang)|UISprite" })
			Scene.At(c.EquipPre, s);
		main.SetActive(true);
		Player.Frame(0.05f);
		return c;
	}

	[Fact]
	public void BagListsFiltersLocksAndSellsCards()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			BagControl bag = Open(game);
			GameObject main = bag.messageMain, cards = bag.CardFather.gameObject;
			Assert.Equal("Swordsman", Scene.Get<UILabel>(cards, "1/Label(name)").text);
			Assert.Equal("6/50", Scene.Get<UILabel>(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag"), "xiaobiaoqian/Sum").text);
			bag.m_ucSelectCard[4].gameObject.SendMessage("OnClick");
			Assert.Null(cards.transform.Find("1"));
			Assert.Equal(1, PlayerPrefs.GetInt("PR_CARDSELECT5"));
			game.Server.SetReplies(215, "{\"Type\":216,\"ServerID\":4,\"Lock\":1}");
			Scene.Click(cards, "4/Button_suo");
			Assert.Contains("\"ServerID\":4,\"Lock\":1", game.Server.WaitFor(215, 2000));
			Assert.Equal("suo", Scene.Get<UISprite>(cards, "4/Button_suo/Sprite (suo)").spriteName);
			main.SendMessage("ChuShou", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.SelectSaledItem), Scene.Box(game));
			Scene.Click(cards, "6/Checkbox");
			main.SendMessage("ChuShou", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.LockItemCanntSale), Scene.Box(game));
			Scene.Click(cards, "6/Checkbox");
			Scene.Click(cards, "5/Checkbox");
			game.Server.SetReplies(203, "{\"Type\":201,\"AllCards\":[5]}");
			main.SendMessage("ChuShou", null);
			Scene.Sure(game);
			Assert.Contains("\"CardServerID\":[5]", game.Server.WaitFor(203, 2000));
			game.RunUntil(() => player.myCards.Count == 5 && cards.transform.Find("5") == null);
			Assert.Empty(bag.sellKaPaiList);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void BagSellsAndLocksEquipmentUsesItemsExchangesAndLeavesAvoidFight()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			PlayerPrefs.SetInt("PR_EQUIPSELECT5", 1);
			BagControl bag = Open(game);
			GameObject main = bag.messageMain, equips = bag.EquipFather.gameObject, items = bag.ItemFather.gameObject;
			main.SendMessage("BagQiehuan", bag.m_goEquipButton);
			Assert.Null(equips.transform.Find("101"));
			Assert.False(bag.m_ucSelectEquip[4].isChecked);
			Scene.Click(equips, "104/Checkbox");
			main.SendMessage("ChuShou", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.LockItemCanntSale), Scene.Box(game));
			Scene.Click(equips, "104/Checkbox");
			Scene.Click(equips, "102/Checkbox");
			game.Server.SetReplies(212, "{\"Type\":211,\"AllEquips\":[102]}");
			main.SendMessage("ChuShou", null);
			Scene.Sure(game);
			Assert.Contains("\"AllEquips\":[102]", game.Server.WaitFor(212, 2000));
			game.RunUntil(() => equips.transform.Find("102") == null);
			Scene.Click(equips, "104/Button_suo");
			Assert.Contains("\"ServerID\":104,\"Lock\":0", game.Server.WaitFor(219, 2000));
			game.Server.Send("{\"Type\":210,\"AllEquips\":[{\"ServerID\":105,\"Id\":20006,\"Locked\":0}]}");
			game.RunUntil(() => equips.transform.Find("105") != null);

			main.SendMessage("BagQiehuan", bag.m_goItemButton);
			game.Server.SetReplies(221, "{\"Type\":205,\"AllItems\":[{\"SID\":201,\"NUM\":4}]}");
			Scene.Click(items, "201/Button");
			Assert.Contains("\"ServerID\":201", game.Server.WaitFor(221, 2000));
			game.RunUntil(() => player.myItems[0].num == 4);
			Scene.Click(items, "202/Button_suo");
			Assert.Contains("\"ServerID\":202,\"Lock\":1", game.Server.WaitFor(217, 2000));
			game.Server.Send("{\"Type\":204,\"AllItems\":[{\"ServerID\":204,\"Id\":30301,\"Locked\":0,\"ItemNum\":10},{\"ServerID\":205,\"Id\":49512,\"Locked\":0,\"ItemNum\":1}]}");
			game.RunUntil(() => items.transform.Find("205") != null);
			Scene.Click(items, "204/Button_duihuan");
			Assert.Contains("\"Type\":806,\"ID\":1", game.Server.WaitFor(806, 2000));
			game.Server.Send("{\"Type\":202,\"Changed\":[{\"Type\":9,\"Value\":5},{\"Type\":18,\"Value\":1}]}");
			game.RunUntil(() => player.ItemBagMax == 5);
			Scene.Click(items, "205/Button");
			Assert.Equal("请先清理包裹再使用道具", Scene.Box(game));
			foreach (string b in new[] { "guanbi", "saodang", "zhandou" }) Scene.At(GameObject.Find("Messagebox"), "guankashuoming/Button_" + b + "|BoxCollider");
			Scene.Click(items, "204/Button_duihuan");
			Assert.True(game.Get<CommonData>().msgBoxCtr.BuyMsgBox.MsgBoxMainObj.activeSelf);

			main.SendMessage("UseAvoidFightCard");
			Scene.Sure(game);
			Assert.NotNull(game.Server.WaitFor(1106, 2000));
			Assert.Null(game.Server.WaitFor(806, 300));
			Assert.Empty(Player.Errors);
		}
	}
}
