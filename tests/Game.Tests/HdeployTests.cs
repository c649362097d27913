using UnityEngine;
using Xunit;

/// <summary>Job 25: hero detail (Hdeploy, Hdeploy2): stats, equipment change and removal, skill activation.</summary>
public class HdeployTests
{
	internal static Hdeploy Open()
	{
		GameObject main = Scene.Level("Hdeploy", typeof(Hdeploy), typeof(MsgSendHdeploy));
		Hdeploy h = main.GetComponent<Hdeploy>();
		h.AwakeUpSKillIcon = new UISprite[3];
		for (int i = 0; i < 3; i++) h.AwakeUpSKillIcon[i] = Scene.At(main, "awake" + i + "|UISprite,UIButton,TweenColor").GetComponent<UISprite>();
		Scene.Fill(h);
		foreach (string s in new[] { "kapai|UIButton,Press", "kapai/Sprite_biankuang|UISprite", "kapai/Sprite_kapai|UISprite", "Button_czjn", "skill/Sprite (xiaojinengkuang01)", "skill/Sprite (xiaojinengkuang02)",
			"skill/Sprite_skill1|UISprite,UIButton", "skill/Sprite_skill2|UISprite,UIButton", "Label_shengming|UILabel", "Label_fafang|UILabel", "Label_fagong|UILabel", "Label_minzhong|UILabel", "Label_wufang|UILabel", "Label_wugong|UILabel", "Label_zhandouli|UILabel" })
			Scene.At(h.mainHdeploy, s);
		foreach (string e in new[] { "wuqi", "zhuangbei", "zuoqi" })
			foreach (string s in new[] { "|UIButton,Press", "/Sprite (" + e + ")|UISprite", "/Background|UISprite" }) Scene.At(h.mainHdeploy, "Button_" + e + s);
		foreach (string s in Scene.Stars("kapai/xingxing", "Sprite_")) Scene.At(h.mainHdeploy, s);
		foreach (GameObject g in new[] { h.tianfuStar1, h.tianfuStar2, h.tianfuStarCur })
			for (int i = 1; i <= 3; i++) Scene.At(g, "Sprite" + i + " (xingxing)");
		main.SetActive(true);
		Player.Frame(0.05f);
		return h;
	}

	static string Label(Hdeploy h, string name) { return Scene.Get<UILabel>(h.mainHdeploy, name).text; }

	[Fact]
	public void DetailFromBagShowsStatsChangesAndRemovesWeapon()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Scene.At(game.DontDestory, "UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Essence|UIFilledSprite");
			Scene.At(game.DontDestory, "UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Label_jingyan|UILabel");
			Scene.Click(BagTests.Open(game).CardFather.gameObject, "6/ditu");
			Hdeploy h = Open();
			Assert.Equal("Water Sage", h.CardName.text);
			Assert.Equal("8", h.CardLeader.text);
			int magic = int.Parse(Label(h, "Label_fagong"));
			h.SendMessage("SelectWuQi", null);
			GameObject equips = BagTests.Open(game, 2, 1).EquipFather.gameObject;
			Game.Make("Info", null, typeof(PlayerInfo));
			Assert.Null(equips.transform.Find("101"));
			Scene.Reply(game, 213, "{'Type':211,'AllEquips':[102]}", "{'Type':208,'SID':6,'Id':10008,'LK':1,'Lev':1,'Exp':0,'BV':150,'HP':400,'equip':[20002,0,0,0],'skill':[]}");
			Scene.Click(equips, "102");
			Scene.Sent(game, 213, "'CardID':6,'EquipID':102");
			game.RunUntil(() => Application.loadedLevelName == "Hdeploy");
			h = Open();
			Assert.Equal(magic + 18, int.Parse(Label(h, "Label_fagong")));
			Assert.Equal("equip_20002", Scene.Get<UISprite>(h.mainHdeploy, "Button_wuqi/Sprite (wuqi)").spriteName);
			h.SendMessage("SelectWuQi", null);
			game.Get<CommonData>().msgBoxCtr.HZMsgBox.Btn[0].gameObject.SendMessage("OnClick");
			Scene.Sent(game, 229, "'CardID':6,'EquipID':20002");
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void DetailFromTeamActivatesSkillAndHdeploy2PicksArmour()
	{
		using (Game game = new Game())
		{
			game.Login();
			Scene.Click(HinfoTests.Open(game).HinfoDuiYuanPrefabFather.gameObject, "2/Sprite (biankuang)");
			Hdeploy h = Open();
			Assert.Equal("8", h.CardLv.text);
			h.SendMessage("ActiveSkill1", null);
			Assert.Null(game.Server.WaitFor(230, 200));
			Scene.Reply(game, 230, "{'Type':231,'SkillIds':[101]}");
			h.SendMessage("ActiveSkill0", null);
			Scene.Sent(game, 230, "'CardSvrId':2,'SkillIndex':0,'SkillId':101");
			game.RunUntil(() => h.SkillInfo.activeSelf);
			Assert.Equal("Iron Will I", h.NextSkillName.text);
			Assert.Equal("500", h.NeedMoney.text);

			GameObject main = Scene.Level("Hdeploy", typeof(Hdeploy2), typeof(MsgSendHdeploy));
			Hdeploy2 h2 = Scene.Fill(main.GetComponent<Hdeploy2>());
			Scene.At(main, "Background|UISlicedSprite");
			foreach (string s in Scene.Stars("m_card/m_trStar", "Sprite_")) Scene.At(main, s);
			main.SetActive(true);
			Assert.Equal("8", h2.m_ulLv.text);
			h2.SendMessage("SelectZhuangBei", null);
			GameObject equips = BagTests.Open(game, 2, 1).EquipFather.gameObject;
			Scene.Click(equips, "104");
			Assert.Equal(Scene.Text(game, MsgBoxInfo.ItemLock), Scene.Box(game));
			Scene.Click(equips, "103");
			Scene.Sent(game, 213, "'CardID':2,'EquipID':103");
			Assert.Empty(Player.Errors);
		}
	}
}
