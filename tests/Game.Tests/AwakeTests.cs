using UnityEngine;
using Xunit;

/// <summary>Job 26: skill awakening (Juexing), the food card picked in the bag.</summary>
public class AwakeTests
{
	static AwakeUpSkill Open()
	{
		GameObject main = Scene.Level("Juexing", typeof(AwakeUpSkill), typeof(MsgSendHdeploy));
		Scene.At(Scene.Tree("UI Root (2D)"), "Camera");
		AwakeUpSkill a = main.GetComponent<AwakeUpSkill>();
		a.LVIcon = new UISprite[3];
		a.LevelSkillIcon = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			a.LVIcon[i] = Scene.At(main, "lv" + i + "|UISprite").GetComponent<UISprite>();
			a.LevelSkillIcon[i] = Scene.At(main, "level" + i + "|UISprite").GetComponent<UISprite>();
		}
		Scene.Fill(a);
		foreach (string s in Scene.Stars("m_card/m_trStar", "Sprite_")) Scene.At(main, s);
		main.SetActive(true);
		return a;
	}

	static void Food(Game game, string sid)
	{
		Scene.Click(BagTests.Open(game, 1, 5).CardFather.gameObject, sid);
	}

	[Fact]
	public void AwakeningChecksFoodSlotGoldAndLevelAndSends232()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Scene.Push(game, "{'Type':200,'AllCards':[{'SID':7,'Id':10002,'LK':0,'Lev':1,'Exp':0,'BV':90,'HP':200,'equip':[0,0,0,0],'skill':[],'AS':[0,0,0]},{'SID':8,'Id':10002,'LK':0,'Lev':1,'Exp':0,'BV':90,'HP':200,'equip':[0,0,0,0],'skill':[],'AS':[0,0,0]}]}");
			game.RunUntil(() => player.myCards.Count == 8);
			Scene.Click(HinfoTests.Open(game).HinfoDuiYuanPrefabFather.gameObject, "2/Sprite (biankuang)");
			HdeployTests.Open().SendMessage("JNCZBtn", null);
			AwakeUpSkill a = Open();
			a.SendMessage("OnClickAwake", null);
			Assert.Equal("请选择一张吞噬卡牌", Scene.Box(game));
			a.SendMessage("BtnSkill1", null);
			Assert.Equal("Iron Will I", a.m_ulSkillName.text);
			a.SendMessage("SelectCard", null);
			Assert.Null(BagTests.Open(game, 1, 5).CardFather.Find("2"));
			Food(game, "7");
			a = Open();
			Assert.Equal("500", a.m_ulCost.text);
			Scene.Push(game, "{'Type':202,'Changed':[{'Type':4,'Value':100}]}");
			game.RunUntil(() => player.gold == 100);
			a.SendMessage("OnClickAwake", null);
			Assert.Equal("没有足够的金钱", Scene.Box(game));
			player.gold = 50000;
			Scene.Reply(game, 232, "{'Type':201,'AllCards':[7]}", "{'Type':233,'CardSvrId':2,'SkillIds':[101,0,0]}");
			a.SendMessage("OnClickAwake", null);
			Scene.Sent(game, 232, "'CardSvrId':2,'nCsmCardSvrId':7,'SkillIndex':0,'SkillId':101");
			game.RunUntil(() => a.LevelSkillIcon[0].color == Color.white && a.m_ulCost.text == "");
			a.SendMessage("SelectCard", null);
			Food(game, "8");
			a = Open();
			a.SendMessage("OnClickAwake", null);
			Assert.Equal("卡牌等级不够\n无法觉醒", Scene.Box(game));
			Assert.Empty(Player.Errors);
		}
	}
}
