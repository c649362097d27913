using UnityEngine;
using Xunit;

/// <summary>Job 28: refine (Lianhua) and star-up (Shengxing) in Ronglian, slots filled from the bag and Hinfo.</summary>
public class RonglianTests
{
	static RonglianControl Open()
	{
		GameObject main = Scene.Level("Ronglian", typeof(RonglianControl), typeof(RonglianCtoSMsg));
		RonglianControl r = main.GetComponent<RonglianControl>();
		foreach (string s in new[] { "ShengxingJingQi|UIFilledSprite", "LianHuaJingQi|UIFilledSprite", "ShengxingJingQiLable|UILabel", "LianHuaJingQiLable|UILabel" }) Scene.At(main, s);
		Scene.Fill(r);
		foreach (string s in new[] { "Label_xiaohaoqian|UILabel", "Label(jieguoxianshi)|UILabel", "Label(shuzi)|UILabel", "U6/Sprite6 (yxdiwen)|UISprite", "U6/Button_6/Background" })
			Scene.At(r.LianhuaSurface, "lianhuaChild/" + s);
		foreach (int i in new[] { 1, 2, 3, 4, 5, 7 })
			foreach (string s in new[] { "/Sprite" + i + " (yxdiwen)|UISprite", "/Button_" + i + "/Background|UISprite", "/Button_" + i + "/Sprite (jihao)" })
				Scene.At(r.LianhuaSurface, "lianhuaChild/U" + i + s);
		foreach (string s in new[] { "kapai/Sprite_job", "kapai/jingying", "kapai/Sprite_kapai|UISprite", "kapai/Sprite_biankuang|UISprite", "Label_xiaohaoqian|UILabel", "Label(shuzi)|UILabel" })
			Scene.At(r.ShengxingSurface, "shengxingChild/" + s);
		foreach (string s in Scene.Stars("shengxingChild/kapai/xingxing", "Sprite_")) Scene.At(r.ShengxingSurface, s);
		for (int i = 1; i <= 6; i++)
			foreach (string s in new[] { "Sprite|UISprite", "Sprite (jihao)" }) Scene.At(r.ShengxingSurface, "shengxingChild/U" + i + "/Button_hero/" + s);
		main.SetActive(true);
		return r;
	}

	static RonglianControl Pick(Game game, string sid)
	{
		Scene.Click(BagTests.Open(game, 3, game.Get<ComChainingDate>().gCurrBagReturnState).ItemFather.gameObject, sid);
		return Open();
	}

	static string Text(GameObject surface, string path) { return Scene.Get<UILabel>(surface, path).text; }

	[Fact]
	public void RefineFillsSlotsFromTheBagShowsRateAndTheMadeItem()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Scene.Push(game, "{'Type':204,'AllItems':[{'ServerID':206,'Id':30201,'Locked':0,'ItemNum':1},{'ServerID':207,'Id':30201,'Locked':0,'ItemNum':1},{'ServerID':208,'Id':30202,'Locked':0,'ItemNum':1}]}");
			game.RunUntil(() => player.myItems.Count == 6);
			RonglianControl r = Open();
			r.SendMessage("OnLianHuaControlClick", null);
			r.SendMessage("OnLianHuaClick", null);
			Assert.Null(game.Server.WaitFor(222, 200));
			r.SendMessage("OnUi1Click", null);
			r = Pick(game, "206");
			GameObject lh = r.LianhuaSurface;
			Assert.Equal("20 %", Text(lh, "lianhuaChild/Label(shuzi)"));
			Assert.Equal("100", Text(lh, "lianhuaChild/Label_xiaohaoqian"));
			r.SendMessage("OnUi2Click", null);
			GameObject items = BagTests.Open(game, 3, 2).ItemFather.gameObject;
			Assert.Null(items.transform.Find("208"));
			Assert.Null(items.transform.Find("206"));
			r = Pick(game, "207");
			lh = r.LianhuaSurface;
			Assert.Equal("40 %", Text(lh, "lianhuaChild/Label(shuzi)"));
			Scene.Reply(game, 222, "{'Type':223,'Result':0,'GenItemID':30101}");
			r.SendMessage("OnLianHuaClick", null);
			Scene.Sent(game, 222, "'SXDChips':[206,207,-1,-1,-1,-1]");
			game.RunUntil(() => Scene.Get<UISprite>(lh, "lianhuaChild/U6/Sprite6 (yxdiwen)").spriteName == "item_30101");
			Assert.Equal("0", Text(lh, "lianhuaChild/Label_xiaohaoqian"));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void StarUpNeedsACardRefusesTopStarAndSends224()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Scene.Push(game, "{'Type':204,'AllItems':[{'ServerID':209,'Id':30104,'Locked':0,'ItemNum':1},{'ServerID':210,'Id':30105,'Locked':0,'ItemNum':1}]}");
			game.RunUntil(() => player.myItems.Count == 5);
			RonglianControl r = Open();
			r.SendMessage("OnShengXingControlClick", null);
			r.SendMessage("OnUi1Click", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.SelectUpStarCard), Scene.Box(game));
			r.SendMessage("OnShengXingKaPaiClick", null);
			Scene.Click(HinfoTests.Open(game).HinfoZhuJiangPrefabFather.gameObject, "5");
			Open().SendMessage("OnUi1Click", null);
			Pick(game, "210").SendMessage("OnShengXingClick", null);
			Assert.Equal("你的英雄已经是最高星级了!", Scene.Box(game));
			GameObject.Find("MessageMain").SendMessage("OnShengXingKaPaiClick");
			Scene.Click(HinfoTests.Open(game).HinfoZhuJiangPrefabFather.gameObject, "4");
			r = Open();
			GameObject sx = r.ShengxingSurface;
			Assert.Equal("900", Text(sx, "shengxingChild/Label_xiaohaoqian"));
			r.SendMessage("OnUi1Click", null);
			GameObject items = BagTests.Open(game, 3, 3).ItemFather.gameObject;
			Assert.Null(items.transform.Find("203"));
			r = Pick(game, "209");
			Assert.Equal("25%", Text(r.ShengxingSurface, "shengxingChild/Label(shuzi)"));
			r.SendMessage("OnUi2Click", null);
			r = Pick(game, "210");
			Assert.Equal("30%", Text(r.ShengxingSurface, "shengxingChild/Label(shuzi)"));
			Scene.Reply(game, 224, "{'Type':225,'Result':0}");
			r.SendMessage("OnShengXingClick", null);
			Scene.Sent(game, 224, "'Items':[209,210,-1,-1,-1,-1],'Card':4");
			game.RunUntil(() => game.Get<ComChainingDate>().ShengXingItemSID[0] == -1);
			Assert.Empty(Player.Errors);
		}
	}
}
