// Friends, mail and sect: each screen is built as its script looks it up and driven as
// NGUI drives it, with the player logged in through the stand-in server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts logged in, with one friend, "Friend" with PID 10002, already in
/// player.myFriends. The assertions below (the 13 count and the 10002 rows) depend on that starting
/// friend.
/// </summary>
public class FriendTests : Screens
{
	[Fact]
	public void FriendListPagesFriendsAndFollowsRx400_401_411()
	{
		// A 202 change of kind 13 sets the friend limit; the wait below checks it as gFriendMax ==
		// 30.
		Push("{'Type':202,'Changed':[{'Type':13,'Value':30}]}");
		// Eleven friends with PIDs 20001 to 20011 and names P20001 to P20011; only the first,
		// 20001, is offline.
		Push(People(400, 20001, 11));
		// Ghost's Person fragment has 'CardID':10003 replaced, so this row carries card 99999, an
		// ID the other rows do not use.
		Push("{'Type':400,'AllFriends':[{" + Person(20012, "Ghost", 1).Replace("10003", "99999") + "}]}");
		// The count of 13 is the starting friend, the eleven pushed above and Ghost.
		Until(() => player.myFriends.Count == 13 && player.gFriendMax == 30);
		Friend list = OpenFriend();
		// Reads "Tester" as the shown name, 13 of 30 friends, and page one of two.
		Assert.Equal(new[] { "Tester", "13/30", "1/2" }, new[] { Text(list.UILable_myID), Text(list.lblShowFriendLimit), Text(list.lblShowPage) });
		Assert.Equal(10, Names(list.allFriends).Length);
		GameObject friend = Row(list.allFriends, "Name", "Friend");
		Assert.Equal("9", Text(friend, "Lv"));
		// An online friend shows its card's icon (card 10002 here), while offline P20001 shows
		// OffLinePic in the same sprite.
		Assert.Equal(Icon(10002), Sprite(friend, "Sprite (10001)"));
		Assert.Equal("OffLinePic", Sprite(Row(list.allFriends, "Name", "P20001"), "Sprite (10001)"));
		// Two presses from page one must still read 2/2, so the right arrow stops at the last
		// page.
		Do(list, "RightArrow");
		Do(list, "RightArrow");
		Assert.Equal("2/2", Text(list.lblShowPage));
		Assert.Equal(new[] { "20010", "20011" }, Names(list.allFriends));
		// 401 names one PID to drop, and the last page shrinks to the single row 20010.
		Push("{'Type':401,'PID':20011}");
		Until(() => Names(list.allFriends).Length == 1);
		// The 411 refresh brings Friend back with Level 5 (from Person), so the list's 9 from
		// login must change to 5.
		Push(Refresh(1, 0));
		Until(() => player.myFriends[0].friendlv == 5);
		Do(list, "LeftArrow");
		friend = Row(list.allFriends, "Name", "Friend");
		Assert.Equal("5", Text(friend, "Lv"));
		// The manage button records the friend's PID in MsgReceipt, and the Controlfriend level
		// loads only after one more frame.
		Click(friend, "Button_guanli");
		Assert.Equal(10002, game.Get<MsgReceipt>().clickControlFriID);
		game.Run(0.05f);
		Assert.Equal("Controlfriend", Application.loadedLevelName);
	}

	[Fact]
	public void SearchSendsRequestAndApplicantsAreAnswered()
	{
		UIInput input;
		AddFriend add = OpenAdd(out input);
		Reply(415, "{'Type':416,'Result':0,'Name':'Bob'}");
		input.text = "Bob";
		Do(add, "SearchBtn");
		Sent(415, "'PlyName':'Bob'");
		// A found player is offered as a confirm box; its first button sends the 402 friend
		// request below.
		Until(() => Boxes.SureMsgBox.MsgBoxMainObj.activeSelf);
		Assert.Equal("Add Bob as a friend?", Boxes.SureMsgBox.Content.text);
		Click(Boxes.SureMsgBox.Btn[0].gameObject);
		Sent(402, "'PlyName':'Bob'");
		// Three 404 applicants arrive; Cid's online flag is 0.
		Push("{'Type':404," + Person(30001, "Ann", 1) + "}");
		Push("{'Type':404," + Person(30002, "Cid", 0) + "}");
		Push("{'Type':404," + Person(30003, "Dee", 1) + "}");
		Until(() => Names(add.allFriends).Length == 3);
		GameObject cid = Row(add.allFriends, "Name", "Cid");
		// Cid is offline, so its agree button stays hidden, though the refuse button still works.
		Assert.False(cid.transform.Find("Button_tongyi").gameObject.activeSelf);
		Click(Row(add.allFriends, "Name", "Ann"), "Button_tongyi");
		// The applicant's PID goes out quoted as a string, '30001', not as a number.
		Sent(406, "'PID':'30001'");
		Click(cid, "Button_jujue");
		Sent(407, "'PID':'30002'");
		// After agreeing to Ann and refusing Cid, the 405 for Dee is what takes the last row away.
		Push("{'Type':405,'PID':30003}");
		Until(() => Names(add.allFriends).Length == 0);
	}

	[Fact]
	public void SearchRefusesEmptyOwnAndFriendNames()
	{
		UIInput input;
		AddFriend add = OpenAdd(out input);
		// Each call types a name, presses search and returns whatever the error box then shows.
		Func<string, string> search = name => { input.text = name; Do(add, "SearchBtn"); return Error; };
		Assert.Equal(Info(MsgBoxInfo.PutFriendID), search(""));
		Assert.Equal(Info(MsgBoxInfo.AddFriendWithoutMySelf), search("Tester"));
		Assert.Equal(Info(MsgBoxInfo.AlreadyYourFriend), search("Friend"));
		// The three refused names must not have reached the server at all.
		None(415);
		// A 416 with Result 1 is shown as the wrong-ID message, and only after the reply arrives.
		Reply(415, "{'Type':416,'Result':1}");
		search("Zed");
		Until(() => Error == Info(MsgBoxInfo.NoPlayerWrongID));
	}

	[Fact]
	public void RecommendedFriendsRefreshAndAdd()
	{
		// P40002 is pushed as an applicant before the screen opens; it is also among the three
		// recommended below, and only two rows are expected.
		Push("{'Type':404," + Person(40002, "P40002", 1) + "}");
		Until(() => player.myApplyFriends.Count == 1);
		GameObject main = Open("Recommendfriend", typeof(RecommendFriend), typeof(MsgSendFriend));
		RecommendFriend rec = main.GetComponent<RecommendFriend>();
		// Row template: "Sprite (biankuang)=ClickCardFace" gives that child a Press that calls
		// ClickCardFace, and the add button calls ClickAgreeAddFriend.
		rec.playerFriendPrefab = Prefab("Cardlv", "Label_lv", "Label_name", "Label_zhanli", "Sprite (10001)", "Sprite (biankuang)=ClickCardFace", "Button_tianjia=ClickAgreeAddFriend");
		rec.itemFriendFather = Grid(main);
		Fields(rec, main, "lblShowPage");
		Lists(rec);
		Player.Frame(0.05f);
		// The frame above ran Start, which asks for recommendations with 408.
		Sent(408);
		Push(People(409, 40001, 3));    // answered between frames, as the list is read in Start and Update
		Await(() => player.myRecommendFriends.Count == 3);
		Until(() => Names(rec.allFriends).Length == 2);
		GameObject first = Row(rec.allFriends, "Label_name", "P40001");
		Assert.Equal(Icon(10003), Sprite(first, "Sprite (10001)"));
		Click(first, "Button_tianjia");
		Sent(402, "'PlyName':'P40001'");
		Push("{'Type':410,'PID':40003}");
		// 40001 is dropped by the add click and 40003 by the 410 push, which leaves one entry and
		// no rows shown.
		Await(() => player.myRecommendFriends.Count == 1);    // removed between frames, as Update reads the list
		Until(() => Names(rec.allFriends).Length == 0);
		Do(rec, "ClickRefreshBtn");
		Sent(408);
		Push(People(409, 50001, 2));
		Await(() => player.myRecommendFriends.Count == 2);
		Until(() => Names(rec.allFriends).Length == 2);
		// Twelve arriving after Start make two pages, and the second one is reachable.
		Do(rec, "ClickRefreshBtn");
		Sent(408);
		Push(People(409, 60001, 12));
		Await(() => player.myRecommendFriends.Count == 12);
		// Twelve entries at ten per page give "1/2", and the second page holds the last two.
		Until(() => Text(rec.lblShowPage) == "1/2");
		Do(rec, "RightArrow");
		Assert.Equal("2/2", Text(rec.lblShowPage));
		Assert.Equal(2, Names(rec.allFriends).Length);
	}

	[Fact]
	public void ManageGivesTakesMailsAndDeletes()
	{
		// JingQiFriend 1 on the refresh turns on the take button below.
		Push(Refresh(1, 0));
		Until(() => player.myFriends[0].JingQiFriend == 1);
		ControlFriend ctl = OpenControl();
		Assert.Equal("Friend", Text(ctl.managerFace, "Label_name"));
		Assert.Equal(Icon(10003), Sprite(ctl.managerFace, "Button/Sprite (yxdiwen)"));
		// Both buttons are found under managerFace by these paths; Button reads their UIButton.
		UIButton give = Button(ctl, "Button_juanzengjingqi"), take = Button(ctl, "Button_xinajingqi");
		Assert.True(give.isEnabled && take.isEnabled);
		Do(ctl, "JuanZengJingQiBtn");
		Sent(412, "'PID':'10002'");
		Do(ctl, "XiNaJingQiBtn");
		Sent(413, "'PID':'10002'");
		// Each button turns itself off once pressed, before any answer comes back.
		Assert.False(give.isEnabled || take.isEnabled);
		// The mail button leaves state 2 and the friend's PID and name in ComChainingDate, where
		// the mail screen reads them on opening.
		Do(ctl, "QianLiChuanYinBtn");
		ComChainingDate com = game.Get<ComChainingDate>();
		Assert.Equal(new object[] { 2, 10002L, "Friend" }, new object[] { com.gMailState, com.gMailReplyId, com.gMailReplyName });
		game.Run(0.05f);
		Assert.Equal("mail", Application.loadedLevelName);
		// Deleting a friend empties myFriends at once, with no server answer, then returns to the
		// friend level.
		Do(OpenControl(), "GePaoDuanYiBtnBtn");
		Sent(414, "'PID':'10002'");
		Assert.Empty(player.myFriends);
		game.Run(0.05f);
		Assert.Equal("friend", Application.loadedLevelName);
	}

	[Fact]
	public void EnergyButtonsFollowStateAndDailyLimit()
	{
		// A 202 change of kind 16 sets gJQEnrowNum, which the give button checks as a daily count.
		Push("{'Type':202,'Changed':[{'Type':16,'Value':4}]}");
		Until(() => player.gJQEnrowNum == 4);
		ControlFriend ctl = OpenControl();
		// No refresh was pushed, so there is nothing to take and the take button starts disabled.
		Assert.False(Button(ctl, "Button_xinajingqi").isEnabled);
		Do(ctl, "JuanZengJingQiBtn");
		Assert.Equal(Info(MsgBoxInfo.MaxJuanZengTimes), Error);
		// Over the limit, the give press shows MaxJuanZengTimes and sends no 412.
		None(412);
	}

	/// <summary>
	/// Builds the friend screen's inspector fields, then runs one frame so Friend.Start sees them
	/// filled.
	/// </summary>
	Friend OpenFriend()
	{
		GameObject main = Open("friend", typeof(Friend), typeof(MsgSendFriend));
		Friend list = main.GetComponent<Friend>();
		// Children named only, such as "Lv", are plain widgets; "name=Function" children get a
		// Press that calls that function.
		list.playerFriend = Prefab("Name", "Cardlv", "Lv", "Sword", "Lbl_vipdengji", "Sprite (10001)", "Sprite (biankuang)=ClickCardFace", "Sprite (vip)", "Sprite (bishoutu)", "Sprite (LV1)", "Button_guanli=ClickControlFriend");
		list.itemFriendFather = Grid(main);
		Fields(list, main, "UILable_myID", "lblShowFriendLimit", "lblShowPage");
		Lists(list);
		Player.Frame(0.05f);
		return list;
	}

	AddFriend OpenAdd(out UIInput input)
	{
		GameObject main = Open("Addfriend", typeof(AddFriend), typeof(MsgSendFriend)), at = null;
		// Builds the chain UI Root (2D) to Input, each part parented under the one before it, and
		// ends with the Input leaf that AddFriend looks up by path.
		foreach (string part in "UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input".Split('/')) at = Game.Make(part, at);
		input = at.AddComponent<UIInput>();
		AddFriend add = main.GetComponent<AddFriend>();
		add.playerFriendPrefab = Prefab("Name", "Cardlv", "Lv", "Sword", "Label_vipdengji", "Label_ji", "Sprite (10001)", "Sprite (kuang)=ClickCardFace", "Sprite (LV1)", "Sprite (bishoutu)", "Sprite (vip)", "Button_jujue=RefuseRequest", "Button_tongyi=AgreeRequest");
		add.itemFriendFather = Grid(main);
		Lists(add);
		Player.Frame(0.05f);
		return add;
	}

	ControlFriend OpenControl()
	{
		game.Get<MsgReceipt>().clickControlFriID = 10002;   // as the friend list's manage button leaves it
		GameObject main = Open("Controlfriend", typeof(ControlFriend), typeof(MsgSendFriend));
		ControlFriend ctl = main.GetComponent<ControlFriend>();
		// The face panel carries the give and take buttons and the friend's name label.
		ctl.managerFace = Tree(main, "Face", "Button_juanzengjingqi", "Button_xinajingqi", "Label_name", "Sprite_touxiang", "Sprite(waikuang)");
		// Adds the "Button/Sprite (yxdiwen)" path, where the friend's card icon is shown.
		Tree(ctl.managerFace, "Button", "Sprite (yxdiwen)", "Background");
		ctl.objShowMsg = Node(main, "Msg");
		Player.Frame(0.05f);
		return ctl;
	}

	/// <summary>
	/// Node gives every widget a UIButton, so any path under managerFace has one.
	/// </summary>
	static UIButton Button(ControlFriend ctl, string path) { return ctl.managerFace.transform.Find(path).GetComponent<UIButton>(); }
}

/// <summary>
/// Mails are built by Letter with Title 'Hi', and read replies by Read, whose Content is 'hello'.
/// </summary>
public class MailTests : Screens
{
	[Fact]
	public void MailListsDeletesReadsRepliesWritesAndTakes()
	{
		// m1 has an empty sender and Sign 1, and m2 comes from Friend with Sign 21.
		Push("{'Type':500,'Mail':[{" + Letter("m1", "", 1) + "},{" + Letter("m2", "Friend", 21) + "}]}");
		Until(() => player.myMailValue.Count == 2);
		Mail mail = OpenMail();
		// The system mail shows "Battle reward" as its text, its row is renamed to the mail ID,
		// and it shows SystemSender although the sender it was sent with is empty.
		GameObject sys = Row(mail.allMails, "Label_neirong", "Battle reward");
		Assert.Equal(new[] { "m1", SystemSender }, new[] { sys.name, Text(sys, "Label_name") });
		Push("{'Type':503," + Letter("m3", "Bob", 21) + "}");
		Until(() => Names(mail.allMails).Length == 3);
		Reply(504, "{'Type':505,'ID':['m3']}");
		Click(Row(mail.allMails, "Label_name", "Bob"), "Button_delete");
		Sent(504, "'ID':['m3']");
		Until(() => Names(mail.allMails).Length == 2);
		// Clicking a row calls ReadCurrMail through the row's own Press, which sends 506 with the
		// mail ID as a string.
		Click(Row(mail.allMails, "Label_name", "Friend"));
		Sent(506, "'ID':'m2'");
		Answer(Read("m2", 10002, 21, 0, 0));
		Until(() => Text(mail.mailContent, "Label(neirong)") == "hello");
		// A player's mail with no item shows reply and hides the take button.
		Assert.True(mail.huifuButton.activeSelf && !mail.lingquButton.activeSelf);
		// a system mail read next leaves nobody to reply to
		Click(Row(mail.allMails, "Label_name", SystemSender));
		Sent(506, "'ID':'m1'");
		Answer(Read("m1", 0, 1, 30001, 3));
		Until(() => Text(mail.wupin1, "Label(zhuliang)") == "X3");
		Do(mail, "MailContentReply");
		// After reading a system mail, reply neither shows the reply button nor opens the reply
		// panel.
		Assert.False(mail.huifuButton.activeSelf || mail.objReplyMail.activeSelf);
		Click(Row(mail.allMails, "Label_name", "Friend"));
		Sent(506, "'ID':'m2'");
		Answer(Read("m2", 10002, 21, 0, 0));
		Until(() => Text(mail.mailContent, "Label(neirong)") == "hello");
		Do(mail, "MailContentReply");
		Assert.Equal("Friend", Text(mail.mailReply, "Input_shoujianren"));
		Reply(501, "{'Type':509,'Result':0}");
		// A null "to" keeps the receiver the reply filled in, so the send is 501 by ReceiverPID
		// rather than by name.
		Write(mail, null, "Re: Hi", "thanks");
		Sent(501, "'ReceiverPID':'10002','Title':'Re: Hi','Content':'thanks'");
		Until(() => Error == Info(MsgBoxInfo.MailSendOK));
		// WriteMail opens a fresh form whose sends go out as 508 by Name; Result 2 in the 509
		// answer means no such account.
		Do(mail, "WriteMail");
		Reply(508, "{'Type':509,'Result':2}");
		Write(mail, "Bob", "Hi", "there");
		Sent(508, "'Name':'Bob'");
		Until(() => Error == Info(MsgBoxInfo.NoZhangHao));
		Click(Row(mail.allMails, "Label_name", SystemSender));
		Sent(506, "'ID':'m1'");
		Answer(Read("m1", 0, 1, 30001, 2));
		Until(() => Text(mail.wupin1, "Label(zhuliang)") == "X2");
		// For a system mail the body shown is this fixed text, not the 'hello' the reply carried.
		Assert.Equal("Your battle reward is attached.", Text(mail.mailContent, "Label(neirong)"));
		// Only the first of the three item slots has an item, so wupin2 stays hidden.
		Assert.True(mail.lingquButton.activeSelf && !mail.wupin2.activeSelf);
		// The 513 answer names m1, which takes that mail out of myMailValue.
		Reply(510, "{'Type':513,'ID':['m1']}");
		Do(mail, "GetMailItem");
		Sent(510, "'ID':'m1'");
		Until(() => player.myMailValue.Count == 1);
		Do(mail, "MailContentReturn");
		// Returning rebuilds the list over a few frames, after which only m2 is left.
		game.Run(0.1f);
		Assert.Equal(new[] { "m2" }, Names(mail.allMails));
	}

	[Fact]
	public void MailChecksEmptyFieldsAndBagSpace()
	{
		Push("{'Type':500,'Mail':[{" + Letter("m1", "", 4) + "}]}");
		Until(() => player.myMailValue.Count == 1);
		ComChainingDate com = game.Get<ComChainingDate>();
		com.gMailState = 2;   // as the friend's mail button leaves it
		com.gMailReplyId = 10002;
		com.gMailReplyName = "Friend";
		Mail mail = OpenMail();
		Assert.True(mail.objReplyMail.activeSelf);
		Assert.Equal("Friend", Text(mail.mailReply, "Input_shoujianren"));
		Func<string, string, string, string> send = (to, title, body) => { Write(mail, to, title, body); return Error; };
		// Each send fills the form, presses send and returns the error text; a blank title is
		// checked before the body.
		Assert.Equal(Info(MsgBoxInfo.TitleEmpty), send(null, "", "body"));
		Assert.Equal(Info(MsgBoxInfo.ContentEmpty), send(null, "Hi", ""));
		Write(mail, null, "Hi", "body");
		Sent(501, "'ReceiverPID':'10002'");
		// This switches to the by-name form for the receiver checks that follow.
		Do(mail, "WriteMail");
		Assert.Equal(Info(MsgBoxInfo.ReceiverEmpty), send("", "Hi", "body"));
		// Sending to one's own shown name gives this literal text rather than a MsgBoxInfo entry.
		Assert.Equal("自己不能发给自己", send("Tester", "Hi", "body"));
		Assert.Equal(Info(MsgBoxInfo.ContentEmpty), send("Bob", "Hi", ""));
		// None of the refused by-name sends reached the server.
		None(508);
		Click(Row(mail.allMails, "Label_name", SystemSender));
		Sent(506, "'ID':'m1'");
		// 60 of item 30001 is attached, with Sign 4.
		Answer(Read("m1", 0, 4, 30001, 60));
		Until(() => Text(mail.wupin1, "Label(zhuliang)") == "X60");
		Do(mail, "GetMailItem");
		Assert.Equal(Info(MsgBoxInfo.MoreItem2HourDelete), Boxes.BuyMsgBox.Content.text);
		// GetMailItem asks first through the buy box, and the answer goes out as 511 with Result 1
		// instead of a 510 take.
		Sent(511, "'Result':1");
		None(510);
	}

	/// <summary>Answers a read between frames: Update reads the content as soon as the list grows.</summary>
	void Answer(string reply)
	{
		Push(reply);
		// Waits on the entry itself, not only on the count.
		Await(() => player.myMailContent.Count == 1 && player.myMailContent[0] != null);
	}

	/// <summary>
	/// Gives the inner fields of a mail without braces, so callers can wrap it or join it into a
	/// list.
	/// </summary>
	static string Letter(string id, string sender, int sign) { return "'ID':'" + id + "','IfRead':0,'SenderName':'" + sender + "','Title':'Hi','Sign':" + sign; }

	static string Read(string id, long sender, int sign, int item, int num)
	{
		// The two unused item slots are sent as type 0, which leaves those slots hidden.
		string empty = ",{'Type':0,'ID':0,'Num':0}";
		return "{'Type':507,'ID':'" + id + "','SenderPID':" + sender + ",'Sign':" + sign + ",'Content':'hello','Item':[{'Type':2,'ID':" + item + ",'Num':" + num + "}" + empty + empty + "]}";
	}

	static void Write(Mail mail, string to, string title, string body)
	{
		// A null value leaves that input as it was, so a reply keeps its prefilled receiver.
		foreach (var f in new[] { Tuple.Create("Input_shoujianren", to), Tuple.Create("Input_zhuti", title), Tuple.Create("Input_neirong", body) })
			if (f.Item2 != null) mail.mailReply.transform.Find(f.Item1).GetComponent<UIInput>().text = f.Item2;
		Do(mail, "FaSongMail");
	}

	Mail OpenMail()
	{
		GameObject main = Open("mail", typeof(Mail), typeof(MsgSendMail));
		Mail mail = main.GetComponent<Mail>();
		// "=ReadCurrMail" has no child name, so the Press that calls it sits on the row itself.
		mail.mailPrefab = Prefab("=ReadCurrMail", "Label_name", "Label_neirong", "Sprite_touxiang", "Button_delete=DelMailBtn", "Sprite (tuodongtiao)");
		mail.itemMailFather = Grid(main);
		Fields(mail, main, "objGetMail", "objMailContent", "objReplyMail", "objTip");
		mail.mailContent = Tree(mail.objMailContent, "Content", "Label(fajianren)", "Label(zhuti)", "Label(neirong)");
		mail.mailReply = Tree(mail.objReplyMail, "Reply", "Input_zhuti", "Input_neirong", "Input_shoujianren");
		Fields(mail, mail.objMailContent, "lingquButton", "huifuButton", "wupin1", "wupin2", "wupin3");
		// Every item slot gets an icon sprite and the count label that the "X3" checks read.
		foreach (GameObject slot in new[] { mail.wupin1, mail.wupin2, mail.wupin3 })
			foreach (string c in new[] { "Sprite (wuping)", "Label(zhuliang)" }) Node(slot, c);
		Lists(mail);
		Player.Frame(0.05f);
		return mail;
	}
}

/// <summary>
/// School is the only component on the sect screen, so each request is sent from School's own code.
/// </summary>
public class SectTests : Screens
{
	[Fact]
	public void SectAppliesCreatesManagesAndLeaves()
	{
		Reply(1400, Sect(7, "Alpha"), Sect(8, "Beta"));
		School sect = OpenSect();
		Sent(1400);
		Await(() => player.all_schooldata.Count == 2);
		Until(() => sect.SchoolItems.Count == 2);
		GameObject beta = Row(sect.SchoolItems, "Label_menpaiming", "Beta");
		// CurNum and MaxNum are shown as 5/20.
		Assert.Equal("5/20", Text(beta, "Label_chengyuanshu"));
		Click(beta);
		Reply(1406, "{'Type':1407,'Result':0}");
		// The selected row's MPs ID (8) is sent with the apply.
		Do(sect, "ApplyAdd");
		Sent(1406, "'ID':8");
		Until(() => Error == Info(MsgBoxInfo.SendOKWaitSchoolInfo));
		Do(sect, "CreatSchool");
		// The name is typed into the create box's label at the path School reads; the bracket in
		// the path is full-width.
		sect.school_msg_box.transform.Find("box(menpaichuanjian）/Label_menpaimingchen").GetComponent<UILabel>().text = "Gamma";
		Reply(1402, "{'Type':1403,'Result':0}");
		// The 1408 home request is answered with ZW 0 and GX 35, which are checked as the job
		// title and contribution.
		Reply(1408, Home("Gamma", 0));
		Do(sect, "OnSureCreatSchool");
		Sent(1402, "'Name':'Gamma'");
		Until(() => Boxes.SureMsgBox.MsgBoxMainObj.activeSelf);
		Assert.Equal(Info(MsgBoxInfo.CreateSchoolOK), Boxes.SureMsgBox.Content.text);
		Click(Boxes.SureMsgBox.Btn[0].gameObject);
		// Home data is asked for only after the success box is confirmed.
		Sent(1408);
		GameObject home = sect.SchoolMainPanel.transform.Find("shouye").gameObject;
		Until(() => Text(home, "Label_menpaiming") == "Gamma");
		// Job 0 is shown as this literal title.
		Assert.Equal(new[] { "门主", "5/20", "35" }, new[] { Text(home, "Label_zhiwei"), Text(home, "Label_chengyuanshu"), Text(home, "Label_gerengongxian") });
		Assert.True(sect.SchoolMainPanel.activeSelf && !sect.AddToSchoolPanel.activeSelf);
		Reply(1411, Member(10001, "Tester", 0), Member(10002, "Friend", 3));
		Do(sect, "OnClickSchoolMgr");
		Await(() => player.school_member.Count == 2);
		Until(() => sect.MembersItems.Count == 2);
		GameObject friend = Row(sect.MembersItems, "Label_menpaiming", "Friend");
		Assert.Equal("普通成员", Text(friend, "Label_zhiwei"));
		Click(friend);
		Do(sect, "KickOutSchool");
		// The PID goes out as a number here, unlike the quoted PIDs of the friend screens.
		Sent(1413, "'PID':10002");
		Do(sect, "AddFriends");
		Sent(402, "'PID':10002");
		Do(sect, "OnClickSchoolShop");
		Do(sect, "OnClickSchoolFight");
		game.Run(0.1f);
		// Both the shop and the fight lists fill to 13 rows within 0.1 s, with no server reply set
		// for them.
		Assert.Equal(new[] { 13, 13 }, new[] { sect.GoodsItems.Count, sect.DekaronItems.Count });
		Do(sect, "ExitSchool");
		Assert.Equal(Info(MsgBoxInfo.QuitSchoolToSchoolDown), Boxes.SureMsgBox.Content.text);
		Click(Boxes.SureMsgBox.Btn[0].gameObject);
		Sent(1410);
		// Leaving sends 1410 on confirm and switches back to the join panel at once.
		Assert.True(sect.AddToSchoolPanel.activeSelf);
	}

	[Fact]
	public void SectFailuresShowOnceAndRanksGuardManaging()
	{
		// With MPs null the sect list is empty, and NoSchool is shown.
		Reply(1400, "{'Type':1401,'MPs':null}");
		School sect = OpenSect();
		GameObject error = Boxes.ErrorMsgBox.MsgBoxMainObj;
		Until(() => Error == Info(MsgBoxInfo.NoSchool));
		// The error box must hide itself and stay hidden for a further 0.2 s, so it is shown once
		// and not on every frame.
		Until(() => !error.activeSelf);
		game.Run(0.2f);
		Assert.False(error.activeSelf);
		Reply(1406, "{'Type':1407,'Result':1}");
		Do(sect, "ApplyAdd");
		// Nothing is selected, so the apply goes out with ID 0, and Result 1 in the answer shows
		// PartnerFull.
		Sent(1406, "'ID':0");
		Until(() => Error == Info(MsgBoxInfo.PartnerFull));
		Reply(1402, "{'Type':1403,'Result':1}");
		// No name was typed, and Result 1 shows CreateSchoolFail.
		Do(sect, "OnSureCreatSchool");
		Until(() => Error == Info(MsgBoxInfo.CreateSchoolFail));
		Reply(1408, Home("Alpha", 2));
		// The player has job 2, the leader is Boss at job 0, and Friend is also at job 2.
		Reply(1411, Member(10003, "Boss", 0), Member(10002, "Friend", 2));
		Do(sect, "ChangeToSchoolMain");
		Do(sect, "OnClickSchoolMgr");
		Await(() => player.school_member.Count == 2);
		Until(() => sect.MembersItems.Count == 2 && player.school_data.job_id == 2);
		// Neither a higher rank nor an equal one may be kicked, and no 1413 goes out for either.
		foreach (string name in new[] { "Boss", "Friend" })
		{
			Click(Row(sect.MembersItems, "Label_menpaiming", name));
			Do(sect, "KickOutSchool");
			Assert.Equal(Info(MsgBoxInfo.NoPowerToDo), Error);
		}
		None(1413);
	}

	/// <summary>
	/// Each call gives one 1401 message with the fields the join list shows.
	/// </summary>
	static string Sect(int id, string name) { return "{'Type':1401,'MPs':{'ID':" + id + "},'Name':'" + name + "','MZ':'Boss','CurNum':5,'MaxNum':20,'FA':3000,'LV':2}"; }

	static string Home(string name, int job) { return "{'Type':1409,'Name':'" + name + "','LV':2,'Exp':0,'MZ':'Boss','ZW':" + job + ",'CurNum':5,'MaxNum':20,'GX':35,'FA':3000}"; }

	static string Member(long pid, string name, int job) { return "{'Type':1412,'Members':{'PID':" + pid + ",'Name':'" + name + "','LV':10,'FA':1800,'ZW':" + job + ",'GX':50}}"; }

	/// <summary>
	/// Fills every panel field, builds the home labels and create box, and sets a row template and
	/// grid for each of the four lists before Start runs.
	/// </summary>
	School OpenSect()
	{
		GameObject main = Open("menpai", typeof(School));
		School sect = main.GetComponent<School>();
		Fields(sect, main, "SchoolMainPanel", "AddToSchoolPanel", "SchoolManagerPanel", "FightCalculationPanel", "SchoolShopPanel", "SchoolEventPanel", "SchoolDekaronPanel", "FightPanel", "school_msg_box");
		Tree(sect.SchoolMainPanel, "shouye", "Label_menpaiming", "Label_dengji", "Label_menzhuming", "Label_zhiwei", "Label_chengyuanshu", "Label_zhandouli", "Label_gerengongxian", "Label_gonggao");
		Tree(sect.school_msg_box, "box(menpaichuanjian）", "Label_menpaimingchen");
		Node(sect.school_msg_box, "box(zhiweiguanli）");
		sect.SchoolItem = Prefab("=SelectSchool", "Label_menpaiming", "Label_chengyuanshu", "Label_zhandouli", "Label_menzhuming", "Label_dengji", "CheckBox");
		sect.MembersItem = Prefab("=SelectMember", "Label_menpaiming", "Label_gongxian", "Label_zhandouli", "Label_zhiwei", "Label_dengji");
		sect.GoodsItem = Prefab("Label_menpaiming", "Label_dengji", "Label_chengyuanshu", "Label_gongxian");
		sect.DekaronItem = Prefab("Label_daojuming", "Label_jiazhi", "Sprite_icon");
		sect.SchoolItemFather = Grid(sect.AddToSchoolPanel);
		sect.MembersItemFather = Grid(sect.SchoolManagerPanel);
		sect.GoodsItemFather = Grid(sect.SchoolShopPanel);
		sect.DekaronItemFather = Grid(sect.SchoolDekaronPanel);
		Lists(sect);
		Player.Frame(0.05f);
		return sect;
	}
}

/// <summary>Boots and logs in for each test; builds the screen objects the scripts look up, as the editor saved them, and reads them back.</summary>
public abstract class Screens : IDisposable
{
	/// <summary>
	/// Made in the field initializer, so the game already runs when the constructor logs in.
	/// </summary>
	protected readonly Game game = new Game();
	protected readonly LocatValue player;
	protected readonly MessageBoxCtr Boxes;

	protected Screens()
	{
		// A constructor that throws leaves no object to dispose, so the server and socket are
		// closed here before rethrowing.
		try { player = game.Login(); }
		catch { game.Dispose(); throw; }
		Boxes = game.Get<CommonData>().msgBoxCtr;
	}

	/// <summary>No script threw during the test.</summary>
	public void Dispose()
	{
		// The game is torn down even when the error check fails.
		try { Assert.Empty(Player.Errors); }
		finally { game.Dispose(); }
	}

	protected string Info(MsgBoxInfo id) { return game.Get<LoadData>().MsgBoxInfoList[id].Content; }

	protected string Error { get { return Boxes.ErrorMsgBox.Content.text; } }

	/// <summary>
	/// Tests write JSON with single quotes; they become double quotes before sending, so
	/// 'Name':'Bob' goes out as "Name":"Bob".
	/// </summary>
	protected void Push(string json) { game.Server.Send(json.Replace('\'', '"')); }

	protected void Reply(int type, params string[] json) { game.Server.SetReplies(type, json.Select(j => j.Replace('\'', '"')).ToArray()); }

	/// <summary>The next message of this type the client sent, which holds part (written with single quotes).</summary>
	protected void Sent(int type, string part = "")
	{
		string m = game.Server.WaitFor(type, 2000);
		// The message's double quotes become single quotes, so part is matched in the same form
		// the test wrote it.
		Assert.Contains(part, m == null ? null : m.Replace('"', '\''));
	}

	/// <summary>
	/// Waits 300 ms, shorter than Sent's 2000, for a message that must not come.
	/// </summary>
	protected void None(int type) { Assert.Null(game.Server.WaitFor(type, 300)); }

	/// <summary>Runs frames until done; on a timeout the scripts' errors are shown first.</summary>
	protected void Until(Func<bool> done)
	{
		// Script errors are asserted first, so a timeout caused by an exception reports that
		// exception.
		try { game.RunUntil(done); }
		catch (TimeoutException) { Assert.Empty(Player.Errors); throw; }
	}

	/// <summary>Waits, running no frames, until a reply the socket thread is storing is all in.</summary>
	/// <summary>The system mails' sender, the name Mail.cs shows attachments for.</summary>
	protected string SystemSender { get { return game.Get<LoadData>().MailList[0].m_strSender; } }

	/// <summary>
	/// Spins on the test thread for up to 5 s with no frames, so Update cannot read a reply that is
	/// only half stored.
	/// </summary>
	protected static void Await(Func<bool> done) { Assert.True(System.Threading.SpinWait.SpinUntil(done, 5000)); }

	protected string Icon(int card) { return game.Get<LoadData>().CardList[card].strIcon; }

	public static void Do(Component c, string function) { c.gameObject.SendMessage(function); }

	/// <summary>
	/// Gives the inner fields of one person without braces; every person has Level 5, CardID 10003
	/// and CardLevel 4.
	/// </summary>
	public static string Person(long pid, string name, int online)
	{
		return "'PID':" + pid + ",'Name':'" + name + "','Level':5,'CardID':10003,'CardLevel':4,'IsOnline':" + online + ",'BattleValue':900,'VipLv':0";
	}

	public static string People(int type, long pid, int n)
	{
		// People(409, 40001, 3) gives PIDs 40001 to 40003 named P40001 to P40003, with the first
		// offline and the rest online.
		return "{'Type':" + type + ",'AllFriends':[" + string.Join(",", Enumerable.Range(0, n).Select(i => "{" + Person(pid + i, "P" + (pid + i), i == 0 ? 0 : 1) + "}")) + "]}";
	}

	public static string Refresh(int jingQiFriend, int jingQiSelf)
	{
		return "{'Type':411,'AllFriends':[{" + Person(10002, "Friend", 1) + ",'JingQiFriend':" + jingQiFriend + ",'JingQiSelf':" + jingQiSelf + "}]}";
	}

	public static GameObject Open(string level, params Type[] components)
	{
		Application.LoadLevel(level);
		// One frame lets the level load before the screen object is made, so the new object is not
		// left in the old level.
		Player.Frame(0.05f);
		return Game.Make("MessageMain", null, components);
	}

	public static GameObject Node(GameObject parent, string name)
	{
		// Every widget carries a label, sprite, Press and button, so whichever component a script
		// asks for, it finds one.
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

	public static GameObject Prefab(params string[] children)
	{
		GameObject holder = Game.Make("Prefabs"), row = Node(holder, "Row");
		// The holder is inactive, so the template row never shows or runs while the screen clones
		// it.
		holder.SetActive(false);
		// "name=Function" sets that child's Press.functionName; an empty name sets it on the row
		// itself.
		foreach (string[] p in children.Select(c => c.Split('=')))
			if (p.Length > 1) (p[0].Length == 0 ? row : Node(row, p[0])).GetComponent<Press>().functionName = p[1];
			else Node(row, p[0]);
		return row;
	}

	/// <summary>A widget under parent for each named inspector field.</summary>
	public static void Fields(Component c, GameObject parent, params string[] fields)
	{
		// Each name must be a public field of the script, since GetField finds nothing else.
		foreach (string f in fields) c.GetType().GetField(f).SetValue(c, Node(parent, f));
	}

	public static Transform Grid(GameObject parent) { return Game.Make("Grid", parent, typeof(UIGrid)).transform; }

	public static void Lists(Component c)
	{
		// Every public List<GameObject> starts empty, because the scripts add rows to these lists.
		foreach (var f in c.GetType().GetFields().Where(f => f.FieldType == typeof(List<GameObject>))) f.SetValue(c, new List<GameObject>());
	}

	public static string Text(GameObject go, string path = null) { return (path == null ? go.transform : go.transform.Find(path)).GetComponent<UILabel>().text; }

	public static string Sprite(GameObject go, string path) { return go.transform.Find(path).GetComponent<UISprite>().spriteName; }

	/// <summary>
	/// Destroyed rows are dropped, and so are clones still named "(Clone)"; only rows the script
	/// renamed, such as "20010" or "m1", are counted.
	/// </summary>
	public static string[] Names(List<GameObject> rows) { return rows.Where(r => r).Select(r => r.name).Where(n => !n.EndsWith("(Clone)")).ToArray(); }

	public static GameObject Row(List<GameObject> rows, string label, string text)
	{
		// Takes the first live row whose label child is active and shows the text; First throws
		// when none matches.
		return rows.First(r => r && r.transform.Find(label) != null && r.transform.Find(label).gameObject.activeSelf && Text(r, label) == text);
	}

	/// <summary>
	/// Sends OnClick to the row, or to its child at the given path.
	/// </summary>
	public static void Click(GameObject row, string child = null) { (child == null ? row : row.transform.Find(child).gameObject).SendMessage("OnClick"); }
}
