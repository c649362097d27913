// Main page and shell, each run through the real scripts with a logged-in player.
using System.Linq;
using UnityEngine;
using Xunit;
using static Shell;

public class NavigationTests
{
	[Fact]
	public void BarHidesOnLoginAndFightAndItsButtonsLoadScenesThroughTheCurtain()
	{
		using (Game game = new Game())
		{
			game.Login();
			Shell shell = new Shell(game);
			// UI_Button is expected under the persistent root after login; Shell does not build
			// it.
			Transform bar = game.DontDestory.transform.FindChild("UI_Button");
			Transform buttons = bar.FindChild("Buttons_Camera/Anchor/Buttons");
			Assert.False(bar.gameObject.activeSelf);
			shell.Load("denglu");
			Assert.False(bar.gameObject.activeSelf);
			shell.Load("zhuye");
			Assert.True(bar.gameObject.activeSelf);
			// One object carries four scripts, so a single frame shows what each one finds: the
			// bar's camera for UIStretch and the persistent root as Press's target.
			GameObject ui = Game.Make("Stretch", shell.Anchor, typeof(UIStretch), typeof(FindCamera), typeof(Press), typeof(MessageTarget));
			Player.Frame(0.05f);
			Assert.Equal("Buttons_Camera", ui.GetComponent<UIStretch>().uiCamera.name);
			Assert.Same(game.DontDestory, ui.GetComponent<Press>().target);
			Click(buttons, "Button_FB");
			// The curtain's collider turns on as soon as the click lands, before the level
			// changes, and turns off again after the load.
			Assert.True(LoadFX.Instance.m_collider.enabled);
			game.RunUntil(() => Application.loadedLevelName == "fb");
			game.RunUntil(() => !LoadFX.Instance.m_collider.enabled);
			// After the load, the home button targets the new level's MessageMain.
			Assert.Same(shell.Main, buttons.FindChild("Button_HomePage").GetComponent<UIButtonMessage>().target);
			Click(buttons, "Button_HomePage");
			game.RunUntil(() => Application.loadedLevelName == "zhuye");
			game.RunUntil(() => !LoadFX.Instance.m_collider.enabled);
			// The current screen's own button does nothing.
			Click(buttons, "Button_HomePage");
			// A full second with the collider still off shows that no load started.
			game.Run(1);
			Assert.False(LoadFX.Instance.m_collider.enabled);

			// The reply for type 701 is set before the request, so the activity data for FBID
			// 70010 comes back.
			game.Server.SetReplies(701, Q("{'Type':700,'FBID':70010,'Finished':0,'LeftTime':0,'GuanQia':[]}"));
			shell.Main.SendMessage("ToPantaoyuan");
			Assert.Contains("\"FBID\":70010", game.Server.WaitFor(701, 2000));
			// IsHuodongBack turning true marks the reply as handled; one more frame lets the level
			// change to huodong3.
			game.RunUntil(() => game.Get<CommonData>().IsHuodongBack());
			Player.Frame(0.05f);
			Assert.Equal("huodong3", Application.loadedLevelName);
			shell.Main.SendMessage("LoadWuZhong");
			Assert.Contains("\"FBID\":70013", game.Server.WaitFor(701, 2000));
			shell.Load("Fight");
			Assert.False(bar.gameObject.activeSelf);
			Assert.Empty(Player.Errors);
		}
	}
}

public class MusicTests
{
	[Fact]
	public void MainOrBattleMusicPlaysBySceneAndMusicStopSilencesIt()
	{
		using (Game game = new Game())
		{
			game.Login();
			Shell shell = new Shell(game);
			game.Run(0.1f);
			// After 0.1 seconds on the boot level, main music is on and battle music is off.
			Assert.True(shell.MainMusic.activeSelf && !shell.BattleMusic.activeSelf);
			shell.Load("Fight");
			Assert.True(!shell.MainMusic.activeSelf && shell.BattleMusic.activeSelf);
			// music_stop takes effect within a frame, and the later level load does not turn the
			// sources back on.
			PlayerPrefs.SetInt("music_stop", 1);
			Player.Frame(0.05f);
			Assert.False(shell.MainMusic.activeSelf || shell.BattleMusic.activeSelf);
			shell.Load("zhuye");
			Assert.False(shell.MainMusic.activeSelf || shell.BattleMusic.activeSelf);
			PlayerPrefs.SetInt("music_stop", 0);
			Player.Frame(0.05f);
			Assert.True(shell.MainMusic.activeSelf && !shell.BattleMusic.activeSelf);
		}
	}
}

public class MainPageTests
{
	[Fact]
	public void MainPageShowsTeamAndPlayerFollowsChangesAndRoutesButtons()
	{
		using (Game game = new Game())
		{
			game.Login();
			Shell shell = new Shell(game);
			shell.Load("zhuye");
			Transform top = shell.Top.transform;
			// Slots 1 and 3 show their heroes' icons; slot 4 has no hero, so its face is hidden.
			Assert.Equal("icon_10001 icon_10004", top.FindChild("1/Face").GetComponent<UISprite>().spriteName + " " + top.FindChild("3/Face").GetComponent<UISprite>().spriteName);
			Assert.False(top.FindChild("4/Face").gameObject.activeSelf);
			// LV of slots 1 and 3, then leadership used/max, then power.
			Assert.Equal("10 6 30/60 1800", Text(top, "1/LV", "3/LV", "Commandersum", "Sword"));
			// 0.12 is the logged-in player's exp fraction; the third argument compares to 3
			// decimal places.
			Assert.Equal(0.12f, top.FindChild("Cultivation").GetComponent<UIFilledSprite>().fillAmount, 3);
			Assert.Equal("vip0", shell.VipBadge.spriteName);
			Transform a = shell.Anchor.transform;
			Assert.Equal("Tester 50000 10", Text(a, "Name", "Money", "Level"));

			// Exp, power, money, level, jewel, stamina, full stamina 0 (counts as 1), VIP tier.
			game.Server.Send(Changed(2, 500, 10, 2500, 4, 777, 1, 11, 5, 42, 6, 30, 7, 0, 15, 3));
			// Money changing shows the message was applied; one more frame lets the other labels
			// catch up.
			game.RunUntil(() => Text(a, "Money") == "777");
			Player.Frame(0.05f);
			Assert.Equal("11 42 2500", Text(a, "Level", "Jewel", "PanelXMB/Homepage/TopPanel/Sword"));
			// 500 exp fills half the bar at level 11, so that level's full exp is 1000.
			Assert.Equal(0.5f, top.FindChild("Cultivation").GetComponent<UIFilledSprite>().fillAmount, 3);
			Transform stamina = game.DontDestory.transform.FindChild("UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu");
			Assert.Equal("30/0", Text(stamina, "Label_jingyan"));
			// Full stamina 0 counts as 1, so the bar is full while the label still shows 30/0.
			Assert.Equal(1f, stamina.FindChild("Essence").GetComponent<UIFilledSprite>().fillAmount);

			// Plunder is not yet open: its tip shows for half a second and the page stays.
			Click(a, "Button_fight");
			Assert.Equal("zanweikaifang", GameObject.Find("dengjitishi(Clone)/Sprite_kaifang").GetComponent<UISprite>().spriteName);
			game.Run(0.6f);
			// 0.6 seconds is past the tip's half second, so its clone is gone.
			Assert.Null(GameObject.Find("dengjitishi(Clone)"));
			Assert.Equal("zhuye", Application.loadedLevelName);

			Click(a, "Button_xinyuan");
			// Type 1200 is sent before the level changes to xinyuan.
			Assert.NotNull(game.Server.WaitFor(1200, 2000));
			game.RunUntil(() => Application.loadedLevelName == "xinyuan");
			shell.Load("zhuye");
			// The tier 3 set earlier shows once the page is loaded again.
			Assert.Equal("vip3", shell.VipBadge.spriteName);

			// Leaving fight protection: refused when not protected, else asked and sent.
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			shell.Main.SendMessage("UseAvoidFightCard");
			Assert.Equal(game.Get<LoadData>().MsgBoxInfoList[MsgBoxInfo.MianZhan].Content, boxes.ErrorMsgBox.Content.text);
			// Type 18 with value 1 turns protection on; the test waits until GetAvoidFight reports
			// it.
			game.Server.Send(Changed(18, 1));
			game.RunUntil(() => game.Get<CommonData>().GetAvoidFight());
			shell.Main.SendMessage("UseAvoidFightCard");
			// The confirm box's first button sends type 1106.
			boxes.SureMsgBox.Btn[0].gameObject.SendMessage("OnClick");
			Assert.NotNull(game.Server.WaitFor(1106, 2000));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void BattleResultRollsGoldExpAndLevelFromBeforeTheBattle()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Shell shell = new Shell(game);
			NotesPlayerInfo notes = game.Get<NotesPlayerInfo>();
			// These are the values the result screen rolls from: money 50000, level 10, and exp
			// 400 of 1000.
			notes.BeforeMoney = player.gold;
			notes.BeforeLevel = player.level;
			notes.BeforeExp = 400;
			notes.BeforeFullExp = 1000;
			game.Server.Send(Changed(4, 50300, 2, 900));
			game.RunUntil(() => player.nowExp == 900);
			shell.Load("FightBalance");
			// 3.2 seconds covers the roll up to its end values.
			game.Run(3.2f);
			// Gold gained is 50300 - 50000 = 300 and exp gained is 900 - 400 = 500; the bar ends
			// at 900 / 1000 = 0.9.
			Assert.Equal("50300 300 500", Text(shell.Anchor.transform, "Money", "GetGold", "GetExp"));
			Assert.Equal(0.9f, shell.ExpBar.fillAmount, 3);

			// A level up: the old bar's rest plus the new level's exp.
			notes.BeforeExp = 800;
			// Level 11 with 100 exp into it, and type 3 = 2000 as the new level's full exp.
			game.Server.Send(Changed(1, 11, 2, 100, 3, 2000));
			game.RunUntil(() => player.level == 11);
			shell.Load("FightBalance");
			game.Run(3.2f);
			Assert.Equal("11 300", Text(shell.Anchor.transform, "Level", "GetExp"));
			// The old bar's rest is 1000 - 800 = 200, plus 100 gives 300; the bar shows 100 / 2000
			// = 0.05.
			Assert.Equal(0.05f, shell.ExpBar.fillAmount, 3);
			Assert.Empty(Player.Errors);
		}
	}
}

public class ChatTests
{
	[Fact]
	public void ChatOpensSendsShowsLinesAndNoticeScrolls()
	{
		using (Game game = new Game())
		{
			game.Login();
			Shell shell = new Shell(game);
			shell.Load("zhuye");
			Transform chat = shell.Chat.transform, ditu = chat.FindChild("liaotian/ditu");
			Assert.False(shell.Chat.activeSelf);
			Click(shell.Anchor.transform, "Button_chat");
			Assert.True(shell.Chat.activeSelf);
			// Opening chat sends type 1002; closing it at the end sends 1003.
			Assert.NotNull(game.Server.WaitFor(1002, 2000));

			UIInput input = ditu.FindChild("Input").GetComponent<UIInput>();
			input.text = "hello all";
			Click(ditu, "Button_huiche");
			// The channel starts at 1, and the field is cleared after sending.
			Assert.Contains("\"ChatType\":1,\"Content\":\"hello all\"", game.Server.WaitFor(1000, 2000));
			Assert.Equal("", input.text);
			// Only colour codes: nothing is sent and the field keeps the focus.
			input.text = "[ff0000][-]";
			Click(ditu, "Button_huiche");
			// The field keeps its focus; the final count of two type 1000 messages shows this one
			// was not sent.
			Assert.True(input.selected);
			Click(chat, "liaotian/Button_menpai");
			input.text = "sect";
			Click(ditu, "Button_huiche");
			Assert.Contains("\"ChatType\":2,\"Content\":\"sect\"", game.Server.WaitFor(1000, 2000));

			UILabel lines = ditu.FindChild("TextList").GetComponent<UILabel>();
			game.Server.Send(Q("{'Type':1001,'ChatType':1,'SenderName':'Bob','Content':'hi'}"));
			game.Server.Send(Q("{'Type':1001,'ChatType':2,'SenderName':'Ann','Content':'yo'}"));
			// While on channel 2, only the channel-2 line shows; Button_quanbu then lists both
			// lines with their channel tags.
			game.RunUntil(() => lines.text.Contains("Ann"));
			Assert.DoesNotContain("Bob", lines.text);
			Click(chat, "liaotian/Button_quanbu");
			Assert.Contains("【世界】Bob：hi", lines.text);
			Assert.Contains("【门派】Ann：yo", lines.text);

			UILabel notice = shell.Notice.GetComponent<UILabel>();
			// ChatType 3 goes to the scrolling notice and, once the notice clears, into the chat
			// list with its own tag.
			game.Server.Send(Q("{'Type':1001,'ChatType':3,'SenderName':'','Content':'Restart soon'}"));
			game.RunUntil(() => notice.text == "Restart soon");
			float x = shell.Notice.transform.position.x;
			game.Run(1.2f);
			Assert.True(shell.Notice.transform.position.x < x);
			// The second argument raises the wait limit so both scroll loops can finish.
			game.RunUntil(() => notice.text == "", 30);
			Assert.Contains("【系统】：Restart soon", lines.text);

			Click(ditu, "Button_fanhui");
			Assert.False(shell.Chat.activeSelf);
			Assert.NotNull(game.Server.WaitFor(1003, 2000));
			// Exactly two chat messages went out: the line sent on channel 1 and the line sent on
			// channel 2.
			Assert.Equal(2, game.Server.Received.Count(m => GameServer.TypeOf(m) == 1000));
			Assert.Empty(Player.Errors);
		}
	}
}

public class TutorialTests
{
	/// <summary>
	/// The tutorial dialog's text, or null when no active dialog exists at that path.
	/// </summary>
	static string Dialog()
	{
		GameObject dialog = GameObject.Find("UI Root (2D)/Camera/Anchor/DialogGroup/dialog");
		return dialog == null ? null : Text(dialog.transform, "Lbl_neirong");
	}

	[Fact]
	public void NewPlayerIsLedStepByStepUntilSkipped()
	{
		using (Game game = new Game())
		{
			game.Login();
			Shell shell = new Shell(game);
			game.Get<XinShouYinDao>().NewWizard();
			LoadData data = game.Get<LoadData>();
			// Step 0 waits for the main page.
			shell.Load("fb");
			game.Run(0.2f);
			Assert.Null(Dialog());
			shell.Load("zhuye");
			game.RunUntil(() => Dialog() == data.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao0].Content);
			Transform top = shell.Top.transform;
			Assert.NotNull(top.FindChild("1/arrows"));
			// While step 0 points at slot 1, slot 2's collider is off, so slot 2 cannot be
			// clicked.
			Assert.False(top.FindChild("2").GetComponent<BoxCollider>().enabled);

			Click(top, "1");
			game.RunUntil(() => Dialog() == data.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao1].Content);
			GameObject.Find("UI Root (2D)/Camera/Anchor/DialogGroup/dialog/Button_skip").SendMessage("OnClick");
			// Skipping writes the flag as the string "false"; the next load shows no dialog and
			// turns slot 2's collider back on.
			Assert.Equal("false", PlayerPrefs.GetString("XinShouYinDao"));
			shell.Load("zhuye");
			game.Run(0.2f);
			Assert.Null(Dialog());
			Assert.True(shell.Top.transform.FindChild("2").GetComponent<BoxCollider>().enabled);

			// Step 5 points at the dungeon button of the host's bar.
			PlayerPrefs.SetString("XinShouYinDao", "true");
			// With the flag back on and sequence 5, the next main page load resumes at step 5.
			PlayerPrefs.SetInt("sequence", 5);
			shell.Load("zhuye");
			game.RunUntil(() => Dialog() == data.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao5].Content);
			Assert.NotNull(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_FB/arrows"));
			Assert.Empty(Player.Errors);
		}
	}
}

public class SettingsTests
{
	[Fact]
	public void TogglesSetTheirPrefsAndBindingSavesTheAccount()
	{
		using (Game game = new Game())
		{
			game.Login();
			Shell shell = new Shell(game);
			shell.Load("xitongshezhi");
			// The default checkbox states are music and effects on, tutorial off.
			Assert.True(shell.MusicBox.isChecked && shell.EffectBox.isChecked && !shell.LeadBox.isChecked);
			Click(shell.MusicBox.transform, "");
			Assert.Equal(1, PlayerPrefs.GetInt("music_stop"));
			// Turning music off stops the main music's AudioSource at once, not only the pref.
			Assert.False(shell.MainMusic.GetComponent<AudioSource>().isPlaying);
			Click(shell.MusicBox.transform, "");
			Assert.Equal(0, PlayerPrefs.GetInt("music_stop"));
			Click(shell.EffectBox.transform, "");
			Assert.Equal(1, PlayerPrefs.GetInt("effect_stop"));

			// The tutorial switch writes the flag the tutorial reads, and the page reads it back.
			PlayerPrefs.SetInt("sequence", 9);
			Click(shell.LeadBox.transform, "");
			Assert.Equal("true", PlayerPrefs.GetString("XinShouYinDao"));
			Assert.Equal(5, PlayerPrefs.GetInt("sequence"));
			shell.Load("xitongshezhi");
			Assert.True(shell.LeadBox.isChecked);
			Click(shell.LeadBox.transform, "");
			Assert.Equal("false", PlayerPrefs.GetString("XinShouYinDao"));

			shell.Main.SendMessage("OnClickAccountNum");
			Assert.Equal("10001", Text(shell.Anchor.transform, "Account/CDkey/Label"));
			Click(shell.ChangeBtn.transform, "");
			shell.InputAccount.text = "newname";
			shell.InputPassword.text = "wrong";
			// Result 1 is a refusal: an error box shows and no username is saved. Result 0 then
			// saves the name, password, bind flag and sys_info1.
			game.Server.SetReplies(1600, Q("{'Type':1601,'Result':1}"));
			shell.Main.SendMessage("EnsureChange");
			Assert.Contains("\"AccName\":\"newname\",\"Password\":\"wrong\"", game.Server.WaitFor(1600, 2000));
			game.RunUntil(() => game.Get<CommonData>().msgBoxCtr.ErrorMsgBox.MsgBoxMainObj.activeSelf);
			Assert.Equal("", PlayerPrefs.GetString("username"));
			shell.InputPassword.text = "pass1";
			game.Server.SetReplies(1600, Q("{'Type':1601,'Result':0}"));
			shell.Main.SendMessage("EnsureChange");
			game.RunUntil(() => PlayerPrefs.GetString("username") == "newname");
			Assert.Equal("pass1", PlayerPrefs.GetString("userPassWord"));
			Assert.Equal(1, PlayerPrefs.GetInt("bind_account"));
			Assert.Equal("newname", PlayerPrefs.GetString("sys_info1"));
			// Once the account is bound, the change button is hidden.
			Assert.False(shell.ChangeBtn.activeSelf);
			Assert.Empty(Player.Errors);
		}
	}
}

public class VipTests
{
	[Fact]
	public void VipPageShowsCurrentAndNextTierAndRechargeGoesToTheShop()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Shell shell = new Shell(game);
			LoadData data = game.Get<LoadData>();
			shell.Load("Vip");
			// Tier 0 shows vip0 as the current tier and vip1 as the next.
			Assert.Equal("vip0 vip1", shell.Fore.spriteName + " " + shell.Back.spriteName);
			Assert.EndsWith("\n" + data.vip0ContentList[0].QiangDuo, Text(shell.Anchor.transform, "foreText"));
			game.Server.Send(Changed(15, 3));
			game.RunUntil(() => player.gVipLv == 3);
			shell.Load("Vip");
			Assert.Equal("vip3 vip4", shell.Fore.spriteName + " " + shell.Back.spriteName);
			Assert.StartsWith(data.vip3ContentList[0].JingQi + "\n", Text(shell.Anchor.transform, "foreText"));
			Assert.StartsWith(data.vip4ContentList[0].JingQi + "\n", Text(shell.Anchor.transform, "backText"));
			// A tier outside 0-7 shows the first badges and leaves the texts as they were.
			game.Server.Send(Changed(15, 9));
			game.RunUntil(() => player.gVipLv == 9);
			shell.Load("Vip");
			Assert.Equal("vip0 ", shell.Fore.spriteName + " " + Text(shell.Anchor.transform, "foreText"));
			// Chongzhi loads Mall and sets IsVipChongZhiClic, which the test reads on
			// ComChainingDate.
			shell.Main.SendMessage("Chongzhi");
			Player.Frame(0.05f);
			Assert.Equal("Mall", Application.loadedLevelName);
			Assert.True(game.Get<ComChainingDate>().IsVipChongZhiClic);
			Assert.Empty(Player.Errors);
		}
	}
}
