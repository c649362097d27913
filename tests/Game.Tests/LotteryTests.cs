using UnityEngine;
using Xunit;

/// <summary>Job 29: card lottery (kaipaichoujiang).</summary>
public class LotteryTests
{
	[Fact]
	public void LotteryLooksDrawsOneAndAllWithConfirmBoxesAndCountsTimes()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Scene.Reply(game, 1304, "{'Type':1305,'Times':2}");
			GameObject main = Scene.Level("kaipaichoujiang", typeof(PumpCard));
			PumpCard p = main.GetComponent<PumpCard>();
			GameObject deck = Scene.At(main, "deck|Animation,CardEvent");
			deck.GetComponent<CardEvent>().m_pumpCard = p;
			p.m_cpCards = new Card_pump[3];
			for (int i = 0; i < 3; i++) p.m_cpCards[i] = Scene.At(deck, "card" + i + "|Card_pump,BoxCollider").GetComponent<Card_pump>();
			foreach (Card_pump c in p.m_cpCards) c.m_goBack = Scene.At(c.gameObject, "back");
			p.m_goEffect = Scene.At(Scene.Tree("!prefabs"), "fx|EffectLottery");
			Scene.At(main, "!m_goIBShuaXin");
			foreach (Card_pump c in p.m_cpCards) Scene.Fill(c);
			Scene.Fill(p);
			foreach (Card_pump c in new[] { p.m_cpCards[0], p.m_cpCards[1], p.m_cpCards[2], p.m_cpCardItem })
				foreach (string s in Scene.Stars("m_tfStar", "Sprite_")) Scene.At(c.gameObject, s);
			main.SetActive(true);
			Player.Frame(0.05f);
			Scene.Sent(game, 1304, "1304");
			game.RunUntil(() => p.m_ulLotteryTimes.text == "2");

			Scene.Reply(game, 1300, "{'Type':1301,'Cards':[10001,10004,10008]}");
			p.SendMessage("ClickRequireAllCard", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.ConfirmLookCard), Scene.Box(game));
			Scene.Sure(game);
			Scene.Sent(game, 1300, "1300");
			game.RunUntil(() => p.m_goIBShuaXin.activeSelf);
			Assert.Equal("dikuang_005", p.m_cpCards[2].m_usKuang.spriteName);

			p.SendMessage("RequireGetOneCard", p.m_cpCards[0].m_goTouch);
			Assert.Equal("default", deck.GetComponent<Animation>().lastPlayed);
			deck.SendMessage("ShowSelect");
			Assert.True(p.m_cpCards[1].collider.enabled);
			Scene.Reply(game, 1302, "{'Type':1303,'Cards':[10008,10001,10004]}", "{'Type':200,'AllCards':[{'SID':7,'Id':10008,'LK':0,'Lev':1,'Exp':0,'BV':150,'HP':400,'equip':[0,0,0,0],'skill':[],'AS':[0,0,0]}]}");
			p.SendMessage("ClickGetOneCard", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.ConfirmGetChaKan1Card), Scene.Box(game));
			Scene.Sure(game);
			Scene.Sent(game, 1302, "'LOTTERY':0");
			game.RunUntil(() => p.m_ulLotteryTimes.text == "1" && player.myCards.Count == 7);

			p.SendMessage("ClickRefCard", null);
			Scene.Reply(game, 1302, "{'Type':1303,'Cards':[10007]}");
			p.SendMessage("ClickGetAllCard", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.ConfirmGetBuKanCards), Scene.Box(game));
			Scene.Sure(game);
			Scene.Sent(game, 1302, "'LOTTERY':1");
			game.RunUntil(() => p.m_ulLotteryTimes.text == "0");
			Assert.True(p.PumpCardThree.activeSelf);
			Assert.Equal("本次抽取到5星:Spear Marshal", p.m_ulGetCardTips.text);
			p.SendMessage("ClickGetAllCard", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.TipNoTimes), Scene.Box(game));
			Scene.Push(game, "{'Type':202,'Changed':[{'Type':5,'Value':200}]}");
			Scene.Push(game, "{'Type':1305,'Times':1}");
			game.RunUntil(() => p.m_ulLotteryTimes.text == "1" && player.jewel == 200);
			p.SendMessage("ClickGetAllCard", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.NoYuanBao), Scene.Box(game));
			Assert.Empty(Player.Errors);
		}
	}
}
