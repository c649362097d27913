// Friends, mail and sect (jobs 30-35): each screen is built as its script looks it up, driven as NGUI
// drives it, with the player logged in through the stand-in server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendTests
{
	[Fact]
	public void FriendListShowsLoginFriendsPagesThemAndFollowsRx400_401_411()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Server.Send(Ui.People(400, 20001, 11));
			game.RunUntil(() => player.myFriends.Count == 12);
			Friend list = OpenFriend(game);
			Assert.Equal("Tester", Ui.Text(list.UILable_myID));
			Assert.Equal("12/100", Ui.Text(list.lblShowFriendLimit));
			Assert.Equal("1/2", Ui.Text(list.lblShowPage));
			Assert.Equal(10, Ui.Names(list.allFriends).Length);
			GameObject friend = Ui.Row(list.allFriends, "Name", "Friend");
			Assert.Equal("9", Ui.Text(friend, "Lv"));
			Assert.Equal(Ui.Icon(game, 10002), Ui.Sprite(friend, "Sprite (10001)"));
			Assert.Equal("OffLinePic", Ui.Sprite(Ui.Row(list.allFriends, "Name", "P20001"), "Sprite (10001)"));
			list.gameObject.SendMessage("RightArrow");
			Assert.Equal("2/2", Ui.Text(list.lblShowPage));
			Assert.Equal(new[] { "20010", "20011" }, Ui.Names(list.allFriends));
			game.Server.Send(Ui.J("{'Type':401,'PID':20011}"));
			game.RunUntil(() => Ui.Names(list.allFriends).Length == 1);
			game.Server.Send(Ui.Refresh(1, 0));
			game.RunUntil(() => player.myFriends[0].friendlv == 5);
			list.gameObject.SendMessage("LeftArrow");
			friend = Ui.Row(list.allFriends, "Name", "Friend");
			Assert.Equal("5", Ui.Text(friend, "Lv"));
			Ui.Click(friend, "Button_guanli");
			Assert.Equal(10002, game.Get<MsgReceipt>().clickControlFriID);
			game.Run(0.05f);
			Assert.Equal("Controlfriend", Application.loadedLevelName);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void FriendLimitFollowsRx202AndFriendsWithUnknownCardsGetNoRow()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Server.Send(Ui.J("{'Type':202,'Changed':[{'Type':13,'Value':30}]}"));
			game.Server.Send(Ui.J("{'Type':400,'AllFriends':[{" + Ui.Person(20001, "Ghost", 1).Replace("10003", "99999") + "}]}"));
			game.RunUntil(() => player.gFriendMax == 30 && player.myFriends.Count == 2);
			Friend list = OpenFriend(game);
			Assert.Equal("2/30", Ui.Text(list.lblShowFriendLimit));
			Assert.Equal(new[] { "10002" }, Ui.Names(list.allFriends));
			list.gameObject.SendMessage("LeftArrow");
			list.gameObject.SendMessage("RightArrow");
			Assert.Equal("1/1", Ui.Text(list.lblShowPage));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void AddFriendSearchesSendsTheRequestAndAnswersApplicants()
	{
		using (Game game = new Game())
		{
			game.Login();
			UIInput input;
			AddFriend add = OpenAdd(game, out input);
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			game.Server.SetReplies(415, Ui.J("{'Type':416,'Result':0,'Name':'Bob'}"));
			input.text = "Bob";
			add.gameObject.SendMessage("SearchBtn");
			Assert.Contains("\"PlyName\":\"Bob\"", game.Server.WaitFor(415, 2000));
			game.RunUntil(() => boxes.SureMsgBox.MsgBoxMainObj.activeSelf);
			Assert.Equal("Add Bob as a friend?", boxes.SureMsgBox.Content.text);
			boxes.SureMsgBox.Btn[0].gameObject.SendMessage("OnClick");
			Assert.Contains("\"PlyName\":\"Bob\"", game.Server.WaitFor(402, 2000));
			game.Server.Send(Ui.J("{'Type':404," + Ui.Person(30001, "Ann", 1) + "}"));
			game.Server.Send(Ui.J("{'Type':404," + Ui.Person(30002, "Cid", 0) + "}"));
			game.Server.Send(Ui.J("{'Type':404," + Ui.Person(30003, "Dee", 1) + "}"));
			game.RunUntil(() => Ui.Names(add.allFriends).Length == 3);
			GameObject cid = Ui.Row(add.allFriends, "Name", "Cid");
			Assert.False(cid.transform.Find("Button_tongyi").gameObject.activeSelf);
			Ui.Click(Ui.Row(add.allFriends, "Name", "Ann"), "Button_tongyi");
			Assert.Contains("\"PID\":\"30001\"", game.Server.WaitFor(406, 2000));
			Ui.Click(cid, "Button_jujue");
			Assert.Contains("\"PID\":\"30002\"", game.Server.WaitFor(407, 2000));
			game.Server.Send(Ui.J("{'Type':405,'PID':30003}"));
			game.RunUntil(() => Ui.Names(add.allFriends).Length == 0);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void SearchRefusesEmptyOwnAndFriendNamesAndReportsUnknownPlayers()
	{
		using (Game game = new Game())
		{
			game.Login();
			UIInput input;
			AddFriend add = OpenAdd(game, out input);
			UILabel box = game.Get<CommonData>().msgBoxCtr.ErrorMsgBox.Content;
			Func<string, string> search = name => { input.text = name; add.gameObject.SendMessage("SearchBtn"); return box.text; };
			Assert.Equal(Ui.Info(game, MsgBoxInfo.PutFriendID), search(""));
			Assert.Equal(Ui.Info(game, MsgBoxInfo.AddFriendWithoutMySelf), search("Tester"));
			Assert.Equal(Ui.Info(game, MsgBoxInfo.AlreadyYourFriend), search("Friend"));
			Assert.Null(game.Server.WaitFor(415, 300));
			game.Server.SetReplies(415, Ui.J("{'Type':416,'Result':1}"));
			search("Zed");
			game.RunUntil(() => box.text == Ui.Info(game, MsgBoxInfo.NoPlayerWrongID));
		}
	}

	[Fact]
	public void RecommendedFriendsRefreshAddAndDropPlayersAlreadyAsking()
	{
		using (Game game = new Game())
		{
			game.Login();
			game.Server.Send(Ui.J("{'Type':404," + Ui.Person(40002, "P40002", 1) + "}"));
			game.RunUntil(() => game.Get<LocatValue>().myApplyFriends.Count == 1);
			game.Server.SetReplies(408, Ui.People(409, 40001, 3));
			GameObject main = Ui.Open("Recommendfriend", typeof(RecommendFriend), typeof(MsgSendFriend));
			RecommendFriend rec = main.GetComponent<RecommendFriend>();
			rec.playerFriendPrefab = Ui.Prefab("Cardlv", "Label_lv", "Label_name", "Label_zhanli", "Sprite (10001)", "Sprite (biankuang)=ClickCardFace", "Button_tianjia=ClickAgreeAddFriend");
			rec.itemFriendFather = Ui.Grid(main);
			Ui.Lists(rec);
			game.Run(0.1f);
			Assert.NotNull(game.Server.WaitFor(408, 2000));
			game.RunUntil(() => Ui.Names(rec.allFriends).Length == 2);
			GameObject first = Ui.Row(rec.allFriends, "Label_name", "P40001");
			Assert.Equal(Ui.Icon(game, 10003), Ui.Sprite(first, "Sprite (10001)"));
			Ui.Click(first, "Button_tianjia");
			Assert.Contains("\"PlyName\":\"P40001\"", game.Server.WaitFor(402, 2000));
			game.Server.Send(Ui.J("{'Type':410,'PID':40003}"));
			game.RunUntil(() => Ui.Names(rec.allFriends).Length == 0);
			game.Server.SetReplies(408, Ui.People(409, 50001, 2));
			rec.gameObject.SendMessage("ClickRefreshBtn");
			game.RunUntil(() => Ui.Names(rec.allFriends).Length == 2);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void ControlFriendGivesAndTakesEnergyMailsAndDeletes()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Server.Send(Ui.Refresh(1, 0));
			game.RunUntil(() => player.myFriends[0].JingQiFriend == 1);
			ControlFriend ctl = OpenControl(game);
			Assert.Equal("Friend", Ui.Text(ctl.managerFace, "Label_name"));
			Assert.Equal(Ui.Icon(game, 10003), Ui.Sprite(ctl.managerFace, "Button/Sprite (yxdiwen)"));
			UIButton give = Ui.Button(ctl, "Button_juanzengjingqi"), take = Ui.Button(ctl, "Button_xinajingqi");
			Assert.True(give.isEnabled && take.isEnabled);
			ctl.gameObject.SendMessage("JuanZengJingQiBtn");
			Assert.Contains("\"PID\":\"10002\"", game.Server.WaitFor(412, 2000));
			ctl.gameObject.SendMessage("XiNaJingQiBtn");
			Assert.Contains("\"PID\":\"10002\"", game.Server.WaitFor(413, 2000));
			Assert.False(give.isEnabled || take.isEnabled);
			ctl.gameObject.SendMessage("QianLiChuanYinBtn");
			ComChainingDate com = game.Get<ComChainingDate>();
			Assert.Equal(new object[] { 2, 10002L, "Friend" }, new object[] { com.gMailState, com.gMailReplyId, com.gMailReplyName });
			game.Run(0.05f);
			Assert.Equal("mail", Application.loadedLevelName);
			ctl = OpenControl(game);
			ctl.gameObject.SendMessage("GePaoDuanYiBtnBtn");
			Assert.Contains("\"PID\":\"10002\"", game.Server.WaitFor(414, 2000));
			Assert.Empty(player.myFriends);
			game.Run(0.05f);
			Assert.Equal("friend", Application.loadedLevelName);
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void EnergyButtonsFollowTheFriendsStateAndTheDailyLimits()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			UILabel box = game.Get<CommonData>().msgBoxCtr.ErrorMsgBox.Content;
			game.Server.Send(Ui.J("{'Type':202,'Changed':[{'Type':16,'Value':4},{'Type':17,'Value':6}]}"));
			game.RunUntil(() => player.gJQEnrolNum == 6);
			ControlFriend ctl = OpenControl(game);
			Assert.False(Ui.Button(ctl, "Button_xinajingqi").isEnabled);
			ctl.gameObject.SendMessage("JuanZengJingQiBtn");
			Assert.Equal(Ui.Info(game, MsgBoxInfo.MaxJuanZengTimes), box.text);
			game.Server.Send(Ui.Refresh(1, 1));
			game.RunUntil(() => player.myFriends[0].JingQiSelf == 1);
			ctl = OpenControl(game);
			Assert.False(Ui.Button(ctl, "Button_juanzengjingqi").isEnabled);
			ctl.gameObject.SendMessage("XiNaJingQiBtn");
			Assert.Equal(Ui.Info(game, MsgBoxInfo.MaxXiNaTimes), box.text);
			Assert.Null(game.Server.WaitFor(m => m.Contains("\"Type\":41"), 300));
		}
	}

	static Friend OpenFriend(Game game)
	{
		GameObject main = Ui.Open("friend", typeof(Friend), typeof(MsgSendFriend));
		Friend list = main.GetComponent<Friend>();
		list.playerFriend = Ui.Prefab("Name", "Cardlv", "Lv", "Sword", "Lbl_vipdengji", "Sprite (10001)", "Sprite (biankuang)=ClickCardFace", "Sprite (vip)", "Sprite (bishoutu)", "Sprite (LV1)", "Button_guanli=ClickControlFriend");
		list.itemFriendFather = Ui.Grid(main);
		list.UILable_myID = Ui.Node(main, "MyID");
		list.lblShowFriendLimit = Ui.Node(main, "Limit");
		list.lblShowPage = Ui.Node(main, "Page");
		Ui.Lists(list);
		game.Run(0.1f);
		return list;
	}

	static AddFriend OpenAdd(Game game, out UIInput input)
	{
		GameObject main = Ui.Open("Addfriend", typeof(AddFriend), typeof(MsgSendFriend));
		GameObject at = null;
		foreach (string part in "UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input".Split('/')) at = Game.Make(part, at);
		input = at.AddComponent<UIInput>();
		AddFriend add = main.GetComponent<AddFriend>();
		add.playerFriendPrefab = Ui.Prefab("Name", "Cardlv", "Lv", "Sword", "Label_vipdengji", "Label_ji", "Sprite (10001)", "Sprite (kuang)=ClickCardFace", "Sprite (LV1)", "Sprite (bishoutu)", "Sprite (vip)", "Button_jujue=RefuseRequest", "Button_tongyi=AgreeRequest");
		add.itemFriendFather = Ui.Grid(main);
		Ui.Lists(add);
		game.Run(0.1f);
		return add;
	}

	static ControlFriend OpenControl(Game game)
	{
		game.Get<MsgReceipt>().clickControlFriID = 10002;   // as the friend list's manage button leaves it
		GameObject main = Ui.Open("Controlfriend", typeof(ControlFriend), typeof(MsgSendFriend));
		ControlFriend ctl = main.GetComponent<ControlFriend>();
		ctl.managerFace = Ui.Tree(main, "Face", "Button_juanzengjingqi", "Button_xinajingqi", "Label_name", "Sprite_touxiang", "Sprite(waikuang)");
		Ui.Tree(ctl.managerFace, "Button", "Sprite (yxdiwen)", "Background");
		ctl.objShowMsg = Ui.Node(main, "Msg");
		game.Run(0.1f);
		return ctl;
	}
}

public class MailTests
{
	[Fact]
	public void MailListsDeletesReadsRepliesWritesAndTakesAttachments()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			game.Server.Send(Ui.J("{'Type':500,'Mail':[{" + Row("m1", "", 1) + "},{" + Row("m2", "Friend", 21) + "}]}"));
			game.RunUntil(() => player.myMailValue.Count == 2);
			Mail mail = OpenMail(game);
			UILabel box = game.Get<CommonData>().msgBoxCtr.ErrorMsgBox.Content;
			GameObject sys = Ui.Row(mail.allMails, "Label_neirong", "Battle reward");
			Assert.Equal(new[] { "m1", "西游斗创世系统" }, new[] { sys.name, Ui.Text(sys, "Label_name") });
			Assert.Equal(Ui.Icon(game, 10002), Ui.Sprite(Ui.Row(mail.allMails, "Label_name", "Friend"), "Sprite_touxiang"));
			game.Server.Send(Ui.J("{'Type':503," + Row("m3", "Bob", 21) + "}"));
			game.RunUntil(() => Ui.Names(mail.allMails).Length == 3);
			game.Server.SetReplies(504, Ui.J("{'Type':505,'ID':['m3']}"));
			Ui.Click(Ui.Row(mail.allMails, "Label_name", "Bob"), "Button_delete");
			Assert.Contains("\"ID\":[\"m3\"]", game.Server.WaitFor(504, 2000));
			game.RunUntil(() => Ui.Names(mail.allMails).Length == 2);
			game.Server.SetReplies(506, Read("m2", 10002, 21, 0, 0));
			Ui.Click(Ui.Row(mail.allMails, "Label_name", "Friend"));
			Assert.Contains("\"ID\":\"m2\"", game.Server.WaitFor(506, 2000));
			game.RunUntil(() => Ui.Text(mail.mailContent, "Label(neirong)") == "hello");
			Assert.True(mail.huifuButton.activeSelf && !mail.lingquButton.activeSelf);
			mail.gameObject.SendMessage("MailContentReply");
			Assert.Equal("Friend", Ui.Text(mail.mailReply, "Input_shoujianren"));
			game.Server.SetReplies(501, Ui.J("{'Type':509,'Result':0}"));
			Write(mail, null, "Re: Hi", "thanks");
			Assert.Contains("\"ReceiverPID\":\"10002\",\"Title\":\"Re: Hi\",\"Content\":\"thanks\"", game.Server.WaitFor(501, 2000));
			game.RunUntil(() => box.text == Ui.Info(game, MsgBoxInfo.MailSendOK));
			mail.gameObject.SendMessage("WriteMail");
			game.Server.SetReplies(508, Ui.J("{'Type':509,'Result':2}"));
			Write(mail, "Bob", "Hi", "there");
			Assert.Contains("\"Name\":\"Bob\"", game.Server.WaitFor(508, 2000));
			game.RunUntil(() => box.text == Ui.Info(game, MsgBoxInfo.NoZhangHao));
			game.Server.SetReplies(506, Read("m1", 0, 1, 30001, 2));
			Ui.Click(Ui.Row(mail.allMails, "Label_name", "西游斗创世系统"));
			game.RunUntil(() => mail.wupin1.activeSelf);
			Assert.Equal(new[] { "Your battle reward is attached.", "X2" }, new[] { Ui.Text(mail.mailContent, "Label(neirong)"), Ui.Text(mail.wupin1, "Label(zhuliang)") });
			Assert.True(mail.lingquButton.activeSelf && !mail.wupin2.activeSelf);
			game.Server.SetReplies(510, Ui.J("{'Type':513,'ID':['m1']}"));
			mail.gameObject.SendMessage("GetMailItem");
			Assert.Contains("\"ID\":\"m1\"", game.Server.WaitFor(510, 2000));
			game.RunUntil(() => player.myMailValue.Count == 1);
			mail.gameObject.SendMessage("MailContentReturn");
			game.Run(0.1f);
			Assert.Equal(new[] { "m2" }, Ui.Names(mail.allMails));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void MailChecksEmptyFieldsAndBagSpaceBeforeSending()
	{
		using (Game game = new Game())
		{
			game.Login();
			game.Server.Send(Ui.J("{'Type':500,'Mail':[{" + Row("m1", "", 4) + "}]}"));
			game.RunUntil(() => game.Get<LocatValue>().myMailValue.Count == 1);
			ComChainingDate com = game.Get<ComChainingDate>();
			com.gMailState = 2;   // as the friend's mail button leaves it
			com.gMailReplyId = 10002;
			com.gMailReplyName = "Friend";
			Mail mail = OpenMail(game);
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			Assert.True(mail.objReplyMail.activeSelf);
			Assert.Equal("Friend", Ui.Text(mail.mailReply, "Input_shoujianren"));
			Func<string, string, string, string> send = (to, title, body) => { Write(mail, to, title, body); return boxes.ErrorMsgBox.Content.text; };
			Assert.Equal(Ui.Info(game, MsgBoxInfo.TitleEmpty), send(null, "", "body"));
			Assert.Equal(Ui.Info(game, MsgBoxInfo.ContentEmpty), send(null, "Hi", ""));
			Write(mail, null, "Hi", "body");
			Assert.Contains("\"ReceiverPID\":\"10002\"", game.Server.WaitFor(501, 2000));
			mail.gameObject.SendMessage("WriteMail");
			Assert.Equal(Ui.Info(game, MsgBoxInfo.ReceiverEmpty), send("", "Hi", "body"));
			Assert.Equal("自己不能发给自己", send("Tester", "Hi", "body"));
			Assert.Equal(Ui.Info(game, MsgBoxInfo.TitleEmpty), send("Bob", "", "body"));
			Assert.Equal(Ui.Info(game, MsgBoxInfo.ContentEmpty), send("Bob", "Hi", ""));
			Assert.Null(game.Server.WaitFor(508, 300));
			game.Server.SetReplies(506, Read("m1", 0, 4, 30001, 60));
			Ui.Click(Ui.Row(mail.allMails, "Label_name", "西游斗创世系统"));
			game.RunUntil(() => mail.lingquButton.activeSelf);
			mail.gameObject.SendMessage("GetMailItem");
			Assert.Equal(Ui.Info(game, MsgBoxInfo.MoreItem2HourDelete), boxes.BuyMsgBox.Content.text);
			Assert.Contains("\"Result\":1", game.Server.WaitFor(511, 2000));
			Assert.Null(game.Server.WaitFor(510, 300));
			Assert.Empty(Player.Errors);
		}
	}

	static string Row(string id, string sender, int sign)
	{
		return Ui.J("'ID':'" + id + "','IfRead':0,'SenderName':'" + sender + "','Title':'Hi','Sign':" + sign);
	}

	/// <summary>Rx 507 with one attachment (type 2 = item, none when id is 0) and two empty slots.</summary>
	static string Read(string id, long sender, int sign, int item, int num)
	{
		string empty = "{'Type':0,'ID':0,'Num':0}";
		return Ui.J("{'Type':507,'ID':'" + id + "','SenderPID':" + sender + ",'Sign':" + sign + ",'Content':'hello','Item':[{'Type':2,'ID':" + item + ",'Num':" + num + "}," + empty + "," + empty + "]}");
	}

	/// <summary>Fills the form (the receiver only when given) and presses send.</summary>
	static void Write(Mail mail, string to, string title, string body)
	{
		if (to != null) Ui.SetInput(mail.mailReply, "Input_shoujianren", to);
		Ui.SetInput(mail.mailReply, "Input_zhuti", title);
		Ui.SetInput(mail.mailReply, "Input_neirong", body);
		mail.gameObject.SendMessage("FaSongMail");
	}

	static Mail OpenMail(Game game)
	{
		GameObject main = Ui.Open("mail", typeof(Mail), typeof(MsgSendMail));
		Mail mail = main.GetComponent<Mail>();
		mail.mailPrefab = Ui.Prefab("=ReadCurrMail", "Label_name", "Label_neirong", "Sprite_touxiang", "Button_delete=DelMailBtn", "Sprite (tuodongtiao)");
		mail.itemMailFather = Ui.Grid(main);
		mail.objGetMail = Ui.Node(main, "List");
		mail.objMailContent = Ui.Node(main, "Read");
		mail.objReplyMail = Ui.Node(main, "Write");
		mail.objTip = Ui.Node(main, "Tip");
		mail.mailContent = Ui.Tree(mail.objMailContent, "Content", "Label(fajianren)", "Label(zhuti)", "Label(neirong)");
		mail.mailReply = Ui.Tree(mail.objReplyMail, "Reply", "Input_zhuti", "Input_neirong", "Input_shoujianren");
		mail.lingquButton = Ui.Node(mail.objMailContent, "Take");
		mail.huifuButton = Ui.Node(mail.objMailContent, "Reply");
		mail.wupin1 = Ui.Tree(mail.objMailContent, "Item1", "Sprite (wuping)", "Label(zhuliang)");
		mail.wupin2 = Ui.Tree(mail.objMailContent, "Item2", "Sprite (wuping)", "Label(zhuliang)");
		mail.wupin3 = Ui.Tree(mail.objMailContent, "Item3", "Sprite (wuping)", "Label(zhuliang)");
		Ui.Lists(mail);
		game.Run(0.1f);
		return mail;
	}
}

/// <summary>Builds the screen objects the scripts look up and the replies the stand-in server sends.</summary>
public static class Ui
{
	public static string J(string json) { return json.Replace('\'', '"'); }

	public static string Person(long pid, string name, int online)
	{
		return J("'PID':" + pid + ",'Name':'" + name + "','Level':5,'CardID':10003,'CardLevel':4,'IsOnline':" + online + ",'BattleValue':900,'VipLv':0");
	}

	/// <summary>An AllFriends list of n players from pid on, the first one offline.</summary>
	public static string People(int type, long pid, int n)
	{
		return J("{'Type':" + type + ",'AllFriends':[" + string.Join(",", Enumerable.Range(0, n).Select(i => "{" + Person(pid + i, "P" + (pid + i), i == 0 ? 0 : 1) + "}")) + "]}");
	}

	/// <summary>Rx 411 for the sample friend, online, with the energy flags given.</summary>
	public static string Refresh(int jingQiFriend, int jingQiSelf)
	{
		return J("{'Type':411,'AllFriends':[{" + Person(10002, "Friend", 1) + ",'JingQiFriend':" + jingQiFriend + ",'JingQiSelf':" + jingQiSelf + "}]}");
	}

	public static string Info(Game game, MsgBoxInfo id) { return game.Get<LoadData>().MsgBoxInfoList[id].Content; }

	public static string Icon(Game game, int card) { return game.Get<LoadData>().CardList[card].strIcon; }

	/// <summary>Leaves the current scene for level and makes its MessageMain with the given components.</summary>
	public static GameObject Open(string level, params Type[] components)
	{
		Application.LoadLevel(level);
		Player.Frame(0.05f);
		return Game.Make("MessageMain", null, components);
	}

	/// <summary>A widget: label, sprite and button in one ("Input..." also a text field, "CheckBox" a checkbox).</summary>
	public static GameObject Node(GameObject parent, string name)
	{
		GameObject go = Game.Make(name, parent, typeof(UILabel), typeof(UISprite), typeof(Press), typeof(UIButton));
		if (name.StartsWith("Input")) go.AddComponent<UIInput>();
		if (name == "CheckBox") go.AddComponent<UICheckbox>();
		return go;
	}

	public static GameObject Tree(GameObject parent, string name, params string[] children)
	{
		GameObject go = Node(parent, name);
		foreach (string c in children) Node(go, c);
		return go;
	}

	/// <summary>A prefab, kept out of the scene under an inactive holder; "child=Function" sets a Press's function, "=Function" the row's.</summary>
	public static GameObject Prefab(params string[] children)
	{
		GameObject holder = Game.Make("Prefabs");
		holder.SetActive(false);
		GameObject row = Node(holder, "Row");
		foreach (string spec in children)
		{
			string[] p = spec.Split('=');
			GameObject go = p[0].Length == 0 ? row : Node(row, p[0]);
			if (p.Length > 1) go.GetComponent<Press>().functionName = p[1];
		}
		return row;
	}

	public static Transform Grid(GameObject parent) { return Game.Make("Grid", parent, typeof(UIGrid)).transform; }

	/// <summary>Empty lists for the component's list fields, as a scene's saved component has them.</summary>
	public static void Lists(Component c)
	{
		foreach (var f in c.GetType().GetFields().Where(f => f.FieldType == typeof(List<GameObject>)))
			f.SetValue(c, new List<GameObject>());
	}

	public static string Text(GameObject go, string path = null) { return (path == null ? go.transform : go.transform.Find(path)).GetComponent<UILabel>().text; }

	public static string Sprite(GameObject go, string path) { return go.transform.Find(path).GetComponent<UISprite>().spriteName; }

	public static UIButton Button(ControlFriend c, string path) { return c.managerFace.transform.Find(path).GetComponent<UIButton>(); }

	public static void SetInput(GameObject go, string path, string text) { go.transform.Find(path).GetComponent<UIInput>().text = text; }

	/// <summary>The names of the live rows that are not blank fillers.</summary>
	public static string[] Names(List<GameObject> rows)
	{
		return rows.Where(r => r).Select(r => r.name).Where(n => !n.EndsWith("(Clone)")).ToArray();
	}

	public static GameObject Row(List<GameObject> rows, string label, string text)
	{
		return rows.First(r => r && r.transform.Find(label) != null && Text(r, label) == text && r.transform.Find(label).gameObject.activeSelf);
	}

	/// <summary>A click on the row, or on its child, as NGUI sends it.</summary>
	public static void Click(GameObject row, string child = null)
	{
		(child == null ? row : row.transform.Find(child).gameObject).SendMessage("OnClick");
	}
}
