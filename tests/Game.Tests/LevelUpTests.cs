using UnityEngine;
using Xunit;

/// <summary>Job 24: card level-up (Hupgrade2), food picked in the bag.</summary>
public class LevelUpTests
{
	static HinfoLvUpControl Open()
	{
		GameObject main = Scene.Level("Hupgrade2", typeof(HinfoMsgCtoS), typeof(HinfoLvUpControl));
		HinfoLvUpControl up = main.GetComponent<HinfoLvUpControl>();
		up.m_HifoCards = new HifoCard[6];
		for (int i = 0; i < 6; i++) up.m_HifoCards[i] = Scene.Fill(Scene.At(main, "eat" + i + "|HifoCard").GetComponent<HifoCard>());
		Scene.Fill(up);
		foreach (string s in Scene.Stars("m_card/m_trStar", "Sprite_")) Scene.At(main, s);
		main.SetActive(true);
		return up;
	}

	[Fact]
	public void LevelUpShowsGainOfPickedFoodAndSends207()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Get<ComChainingDate>().IsClickHinfoLvUp = true;
			Scene.Click(HinfoTests.Open(game).HinfoZhuJiangPrefabFather.gameObject, "2");
			HinfoLvUpControl up = Open();
			Assert.Equal("8", up.m_ulLevel.text);
			up.gameObject.SendMessage("OnLvUpButtonClick");
			Assert.Equal("请选择要吞噬的卡牌!", Scene.Box(game));
			up.gameObject.SendMessage("OnClickCard");
			GameObject cards = BagTests.Open(game, 1, 6).CardFather.gameObject;
			Assert.Null(cards.transform.Find("6"));
			Assert.Null(cards.transform.Find("2"));
			Scene.Click(cards, "4/Checkbox");
			Scene.Click(cards, "5/Checkbox");
			GameObject.Find("MessageMain").SendMessage("OnClickQueding");
			up = Open();
			Assert.Equal("8[00ff10] +5[-]", up.m_ulLevel.text);
			Assert.Equal("0[00ff10] +585[-]", up.m_ulExp.text);
			Assert.Equal("2340", up.m_ulCostMoney.text);
			Scene.Reply(game, 207, "{'Type':201,'AllCards':[4,5]}", "{'Type':208,'SID':2,'Id':10002,'LK':0,'Lev':13,'Exp':35,'BV':500,'HP':900,'equip':[0,0,0,0],'skill':[]}");
			up.gameObject.SendMessage("OnLvUpButtonClick");
			Scene.Sent(game, 207, "'CardServerID':2,'NeedCards':[4,5]");
			game.RunUntil(() => up.m_ulLevel.text == "13");
			Assert.Equal(4, player.myCards.Count);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void LevelUpRefusesWithoutGoldAndAtTheCardsMaxLevel()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			ComChainingDate com = game.Get<ComChainingDate>();
			com.SetSelectHinfoServerID(2);
			com.m_nArrSelectEatCardUID.Add(4);
			Scene.Push(game, "{'Type':202,'Changed':[{'Type':4,'Value':1000}]}");
			game.RunUntil(() => player.gold == 1000);
			HinfoLvUpControl up = Open();
			Assert.Equal("8[00ff10] +3[-]", up.m_ulLevel.text);
			up.gameObject.SendMessage("OnLvUpButtonClick");
			Assert.Equal("没有足够的金钱!", Scene.Box(game));
			Scene.Push(game, "{'Type':202,'Changed':[{'Type':4,'Value':50000}]}");
			Scene.Push(game, "{'Type':208,'SID':2,'Id':10002,'LK':0,'Lev':25,'Exp':0,'BV':500,'HP':900,'equip':[0,0,0,0],'skill':[]}");
			game.RunUntil(() => player.myCards[1].level == 25 && player.gold == 50000);
			com.m_nArrSelectEatCardUID.Add(4);
			up = Open();
			up.gameObject.SendMessage("OnLvUpButtonClick");
			Assert.Equal("等级已经达到满级!", Scene.Box(game));
			Assert.Null(game.Server.WaitFor(207, 200));
		}
	}
}
