using UnityEngine;
using Xunit;

/// <summary>Job 23: team selection (Hinfo).</summary>
public class HinfoTests
{
	internal static hinfoControl Open(Game game)
	{
		GameObject main = Scene.Level("Hinfo", typeof(hinfoControl), typeof(HinfoMsgCtoS));
		hinfoControl h = main.GetComponent<hinfoControl>();
		string[] row = { "|Press>SelectOneHinfo", "Sprite_touxiang|UISprite", "Label_name|UILabel", "Label_lv|UILabel", "Label_xueliang|UILabel", "Label_lingdaoli|UILabel", "Label_zhanli|UILabel",
			"Sprite (biankuang)|UISprite,Press", "Sprite (suotou)|UISprite", "chuzhan/Sprite (chuzhanzhong)|UISprite", "Checkbox|UICheckbox>OnActivate" };
		h.HinfoZhuJiangPrefab = Scene.Tree("!zhujiang", row);
		h.HinfoDuiYuanPrefab = Scene.Tree("!duiyuan", row);
		Scene.At(h.HinfoZhuJiangPrefab, "Sprite (biankuang)|>ClickFaceZhuJiang");
		Scene.At(h.HinfoDuiYuanPrefab, "Sprite (biankuang)|>ClickFaceDuiYuan");
		foreach (string s in Scene.Stars("xingxing", "Sprite_")) { Scene.At(h.HinfoZhuJiangPrefab, s); Scene.At(h.HinfoDuiYuanPrefab, s); }
		h.hinfoZhuJiangparent = Scene.Tree("ZhuJiang", "TopPanel/Label_tongshuaili|UILabel");
		h.hinfoDuiYuanparent = Scene.Tree("DuiYuan", "TopPanel/Label_tongshuaili|UILabel", "TopPanel/Label_chengyuan|UILabel");
		h.HinfoZhuJiangPrefabFather = Scene.At(h.hinfoZhuJiangparent, "Grid|UIGrid").transform;
		h.HinfoDuiYuanPrefabFather = Scene.At(h.hinfoDuiYuanparent, "Grid|UIGrid").transform;
		h.messagemain = main;
		h.m_ucSelectCard = Scene.Filters(Scene.Tree("Filter"), 5, main, "OnClickSelectCard");
		h.m_goArr_Left = Scene.Tree("Left");
		h.m_goArr_Right = Scene.Tree("Right");
		main.SetActive(true);
		return h;
	}

	[Fact]
	public void TeamTicksMembersChecksLeadershipAndSendsEachChangedSlot()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			hinfoControl h = Open(game);
			GameObject rows = h.HinfoDuiYuanPrefabFather.gameObject;
			Assert.Null(rows.transform.Find("1"));
			Scene.Click(rows, "4/Checkbox");
			Scene.Click(rows, "2/Checkbox");
			Assert.Equal("3/5", Scene.Get<UILabel>(h.hinfoDuiYuanparent, "TopPanel/Label_chengyuan").text);
			Scene.Click(rows, "5/Checkbox");
			Scene.Click(rows, "6/Checkbox");
			Scene.Click(rows, "2/Checkbox");
			Assert.Equal(Scene.Text(game, MsgBoxInfo.TeamFull), Scene.Box(game));
			Assert.False(Scene.Get<UICheckbox>(rows, "2/Checkbox").isChecked);
			Scene.Push(game, "{'Type':202,'Changed':[{'Type':12,'Value':10}]}");
			game.RunUntil(() => player.lead == 10);
			h.OnSureButtenClick();
			Assert.Equal(Scene.Text(game, MsgBoxInfo.NoLeader), Scene.Box(game));
			Assert.Null(game.Server.WaitFor(209, 200));
			player.lead = 60;
			Scene.Reply(game, 209, "{'Type':214,'TeamInf':[1,5,3,4,6]}");
			h.OnSureButtenClick();
			Scene.Sent(game, 209, "'TeamIndex':1,'ServerID':5");
			Scene.Sent(game, 209, "'TeamIndex':3,'ServerID':4");
			Scene.Sent(game, 209, "'TeamIndex':4,'ServerID':6");
			game.RunUntil(() => player.zhengxings[4] == 6 && Application.loadedLevelName == "zhuye");

			game.Get<ComChainingDate>().ZhuYeMianHinfoClick[0] = true;
			h = Open(game);
			Scene.Click(h.HinfoZhuJiangPrefabFather.gameObject, "5");
			Scene.Sent(game, 209, "'TeamIndex':1,'ServerID':-1");
			Scene.Sent(game, 209, "'TeamIndex':0,'ServerID':5");
			Assert.Empty(Player.Errors);
		}
	}
}
