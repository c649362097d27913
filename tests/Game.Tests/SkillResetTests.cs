using UnityEngine;
using Xunit;

/// <summary>Job 27: skill reset (SkillReset).</summary>
public class SkillResetTests
{
	[Fact]
	public void SkillResetChecksChoiceAndYuanbaoAndSends226()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Scene.Push(game, "{'Type':208,'SID':2,'Id':10002,'LK':0,'Lev':8,'Exp':0,'BV':350,'HP':800,'equip':[0,0,0,0],'skill':[11,101]}");
			game.RunUntil(() => player.myCards[1].Skill[1] == 101);
			Scene.Click(HinfoTests.Open(game).HinfoDuiYuanPrefabFather.gameObject, "2/Sprite (biankuang)");
			HdeployTests.Open().SendMessage("TalentReset", null);
			GameObject main = Scene.Level("SkillReset", typeof(MsgSengSkillRest));
			SkillRest r = Scene.Fill(Scene.At(main, "SkillRest|SkillRest").GetComponent<SkillRest>());
			foreach (string s in new[] { "Panel_shuoming/Label_jinengshuoming1|UILabel", "Panel_shuoming/Label_jinengshuoming2|UILabel", "Sprite_skillicon0|UISprite", "Button_chongzhi|UIButton", "Button_item|UIButton" })
				Scene.At(r.objSkillRest, s);
			for (int i = 1; i <= 5; i++)
			{
				Scene.At(r.objSkillRest, "Sprite (skill" + i + ")|UISprite");
				Scene.At(r.objSkillRest, "Checkbox_" + i + "|UICheckbox>OnCheckBox" + i).GetComponent<UICheckbox>().eventReceiver = r.gameObject;
			}
			foreach (GameObject g in new[] { r.tianfuStar1, r.tianfuStar2, r.tianfuStar3, r.tianfuStar4, r.tianfuStar5, r.beforetianfuStar, r.aftertianfuStar })
				for (int i = 1; i <= 3; i++) Scene.At(g, "Sprite" + i + " (xingxing)");
			main.SetActive(true);
			Player.Frame(0.05f);
			r.SendMessage("BtnChongZhi", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.SelectResetSkill), Scene.Box(game));
			Scene.Click(r.objSkillRest, "Checkbox_3");
			Assert.False(Scene.Get<UICheckbox>(r.objSkillRest, "Checkbox_3").isChecked);
			Scene.Click(r.objSkillRest, "Checkbox_1");
			Assert.StartsWith("Fury Strike:", Scene.Get<UILabel>(r.objSkillRest, "Panel_shuoming/Label_jinengshuoming1").text);
			Scene.Push(game, "{'Type':202,'Changed':[{'Type':5,'Value':100}]}");
			game.RunUntil(() => player.jewel == 100);
			r.SendMessage("BtnChongZhi", null);
			Assert.Equal(Scene.Text(game, MsgBoxInfo.NoYuanBao), Scene.Box(game));
			player.jewel = 500;
			Scene.Reply(game, 226, "{'Type':227,'CardServerID':2,'SkillID':12,'SkillIndex':0}");
			r.SendMessage("BtnChongZhi", null);
			Assert.Equal("是否花费150元宝", Scene.Box(game));
			Scene.Sure(game);
			Scene.Sent(game, 226, "'CardServerID':2,'SkillIndex':0");
			game.RunUntil(() => Scene.Get<UISprite>(r.objSkillRest, "Sprite (skill1)").spriteName == "skill_12");
			Scene.Click(r.objSkillRest, "Checkbox_2");
			r.SendMessage("BtnChongZhi", null);
			Scene.Sure(game);
			Scene.Sent(game, 226, "'CardServerID':2,'SkillIndex':1");
			Assert.Empty(Player.Errors);
		}
	}
}
