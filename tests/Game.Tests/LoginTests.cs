// Login, register, quick login, server pick, create role,
// relogin and the attribute change, each through the real scripts and the stand-in server.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The objects of denglu that AllMessage reads: the Start panels, their inputs and the server items.</summary>
public class Denglu
{
	/// <summary>
	/// These are the panels and server items the constructor builds. Target holds the AllMessage
	/// that every click is routed to.
	/// </summary>
	public readonly GameObject Target, MainStart, Server, Login, Landing;
	public readonly GameObject[] Items;

	/// <summary>
	/// Waits for the server list and clicks the logo. It then builds the Start hierarchy with only
	/// MainStart active, plus one inactive item per server address. The AllMessage object is wired
	/// while inactive and switched on last.
	/// </summary>
	public Denglu(Game game)
	{
		GameObject logoStart = GameHost.LogoScene();
		LoadData data = game.Get<LoadData>();
		// The wait must finish before the items are made, because their count comes from
		// data.AddressList.
		game.RunUntil(() => data.m_bIsGetServerInfo);
		logoStart.SendMessage("OnClick");
		Player.Frame(0.05f);
		// Innermost calls run first, so the chain is UIRoot(2D), Main Camera, Anchor, Panel, Start
		// from the top down.
		GameObject start = Game.Make("Start", Game.Make("Panel", Game.Make("Anchor", Game.Make("Main Camera", Game.Make("UIRoot(2D)")))));
		MainStart = Panel(start, "MainStart", true);
		Server = Panel(start, "Server", false);
		Login = Panel(start, "Login", false);
		Landing = Panel(start, "Landing", false);
		Game.Make("Button_ZhuCe", MainStart).SetActive(false);
		Game.Make("LandingButton", MainStart).SetActive(false);
		// Only the register panel's inputs carry the LoginInfo tag. The landing inputs stay
		// Untagged.
		foreach (string name in new[] { "Input_userName", "Input_passWord" }) Input(Landing, name, "Untagged");
		foreach (string name in new[] { "Input_userName", "Input_passWord", "Input_ensurePassWord" }) Input(Login, name, "LoginInfo");
		Items = new GameObject[data.AddressList.Count];
		for (int i = 0; i < Items.Length; i++)
		{
			Items[i] = Game.Make("Item" + i, Server);
			Game.Make("Label", Items[i], typeof(UILabel));
			Items[i].SetActive(false);
		}
		// AllMessage is added while Target is inactive and its fields set before SetActive(true).
		// Unity defers Awake and OnEnable until activation, so they see the wired fields, and the
		// frame after lets Start run.
		Target = new GameObject("MessageTaget");
		Target.SetActive(false);
		AllMessage msg = Target.AddComponent<AllMessage>();
		msg.start = MainStart;
		msg.accountInput = Landing.transform.Find("Input_userName").gameObject;
		msg.passwordInput = Landing.transform.Find("Input_passWord").gameObject;
		msg.m_goServer = Items;
		msg.m_ulServerName = Game.Make("ServerName", MainStart, typeof(UILabel)).GetComponent<UILabel>();
		Target.SetActive(true);
		Player.Frame(0.05f);
	}

	/// <summary>Logs in from the landing panel as a player does, and runs until the next scene is loaded.</summary>
	public void LogIn(Game game, string name, string password)
	{
		// Landing is clicked first and the connection awaited before the pair is typed and sent.
		// The run ends as soon as any other scene loads.
		Click("Landing", "LandingButton");
		game.RunUntil(() => game.Get<ConnectServer>().IsConnected);
		Type(Landing, "Input_userName", name);
		Type(Landing, "Input_passWord", password);
		Click("StartSkip", "Button_denglu");
		game.RunUntil(() => Application.loadedLevelName != "denglu");
	}

	static GameObject Panel(GameObject start, string name, bool active)
	{
		GameObject panel = Game.Make(name, start);
		panel.tag = "GameStart";
		panel.SetActive(active);
		return panel;
	}

	static void Input(GameObject panel, string name, string tag)
	{
		GameObject input = Game.Make(name, panel);
		input.tag = tag;
		Game.Make("Label", input, typeof(UILabel));
	}

	/// <summary>
	/// Writes into the Label child, so input is the name of the input object itself.
	/// </summary>
	public void Type(GameObject panel, string input, string text)
	{
		panel.transform.Find(input + "/Label").GetComponent<UILabel>().text = text;
	}

	/// <summary>A click of the named button, sending function to MessageTaget as its UIButtonMessage does.</summary>
	public void Click(string function, string button)
	{
		// Makes a fresh button under MainStart on each call, then sends the click through it.
		Click(function, Game.Make(button, MainStart));
	}

	public void Click(string function, GameObject button)
	{
		// Reuses an existing UIButtonMessage so the same object, such as a server item, can be
		// clicked several times.
		UIButtonMessage press = button.GetComponent<UIButtonMessage>() ?? button.AddComponent<UIButtonMessage>();
		press.target = Target;
		press.functionName = function;
		button.SendMessage("OnClick");
	}

	public string BoxText(Game game)
	{
		MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
		// Returns null while the error box is hidden, so a wait on it cannot match stale text.
		return boxes.ErrorMsgBox.MsgBoxMainObj.activeSelf ? boxes.ErrorMsgBox.Content.text : null;
	}
}

/// <summary>The objects of SelectRole that SelectRole, AllMessage and NameFilterString read.</summary>
public class RoleScene
{
	public readonly GameObject Target, Anchor, Xuanze, Chouka, Boys, Girls, Choudao;
	public readonly UILabel Name, Key;
	public readonly UISprite Card;

	/// <summary>
	/// Builds the create-role scene. Six face sprites are made: i 0 to 2 become 101 to 103 under
	/// boys with nan01 to nan03, and i 3 to 5 become 201 to 203 under girls with nv01 to nv03. For
	/// example, i = 5 gives 198 + 5 = 203 and nv03.
	/// </summary>
	public RoleScene()
	{
		Anchor = Game.Make("Anchor");
		Xuanze = Game.Make("xuanzePanel", Anchor);
		Boys = Game.Make("boys", Xuanze);
		Girls = Game.Make("girls", Xuanze);
		Name = Part<UILabel>("Input_name", Xuanze);
		Key = Part<UILabel>("Input_CDKey", Xuanze);
		// When the key field still holds this preset text, the create message carries no CDKey, as
		// the Hero01 step shows.
		Key.text = "请输入邀请码";
		Chouka = Game.Make("ChoukaPanel");
		Choudao = Game.Make("Choudao", null, typeof(Animation));
		Card = Part<UISprite>("kapai", Choudao);
		Target = new GameObject("MessageTaget");
		Target.SetActive(false);
		SelectRole role = Target.AddComponent<SelectRole>();
		UISprite[] faces = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			faces[i] = Part<UISprite>("Background", Game.Make(((i < 3 ? 101 : 198) + i).ToString(), i < 3 ? Boys : Girls));
			faces[i].spriteName = (i < 3 ? "nan0" : "nv0") + (i % 3 + 1);
		}
		role.nan01 = faces[0]; role.nan02 = faces[1]; role.nan03 = faces[2];
		role.nv01 = faces[3]; role.nv02 = faces[4]; role.nv03 = faces[5];
		role.anchor = Anchor.transform; role.xuanzePanel = Xuanze.transform; role.ChoukaPanel = Chouka.transform;
		role.boys = Boys.transform; role.girls = Girls.transform; role.Choudao = Choudao.transform;
		role.kapai = Card;
		role.kapaikuang = Part<UISprite>("kapaikuang", Choudao);
		AllMessage msg = Target.AddComponent<AllMessage>();
		msg.nameInput = Name.gameObject;
		msg.CD_KeyInput = Key.gameObject;
		NameFilterString filter = Target.AddComponent<NameFilterString>();
		// The name filter reads its word list from the copied data folder.
		filter.TextNameFilter = new TextAsset(File.ReadAllText(Path.Combine(Game.DataDir, "TextNameFilter.json")));
		filter.inputName = Name.gameObject;
		// The girls, draw and reveal objects start hidden before Target is switched on.
		Girls.SetActive(false);
		Chouka.SetActive(false);
		Choudao.SetActive(false);
		Target.SetActive(true);
		Player.Frame(0.05f);
	}

	static T Part<T>(string name, GameObject parent) where T : Component { return Game.Make(name, parent, typeof(T)).GetComponent<T>(); }

	public void Click(string function, GameObject button) { Target.SendMessage(function, button); }

	public void Next(string name, string key)
	{
		Name.text = name;
		Key.text = key;
		// The frame between typing and clicking lets the name check see the new text. In the
		// admin7 step, a frame alone raises FeiFaChar.
		Player.Frame(0.05f);
		Click("SelectSkip", Game.Make("Button_Next", Xuanze));
	}
}

public class LoginTests
{
	/// <summary>
	/// Looks up the expected box text for id in LoadData's table, so the asserts follow the data
	/// files.
	/// </summary>
	static string Box(Game game, MsgBoxInfo id) { return game.Get<LoadData>().MsgBoxInfoList[id].Content; }

	/// <summary>
	/// The login reply with HavePlayer 0 sends the client to SelectRole instead of zhuye.
	/// </summary>
	const string NoPlayer = "{\"Type\":3,\"HavePlayer\":0}";

	[Fact]
	public void LoginSendsTypedPairAndLoadsMainPageOrSelectRole()
	{
		// Two runs: the first logs in with the file's first type 1 reply and expects zhuye, the
		// second gets NoPlayer and expects SelectRole.
		foreach (string[] run in new[] { new[] { "tester", "secret", "zhuye" }, new[] { "newbie", "pass02", "SelectRole" } })
			using (Game game = new Game())
			{
				Denglu scene = new Denglu(game);
				scene.Click("Landing", "LandingButton");
				ConnectServer con = game.Get<ConnectServer>();
				game.RunUntil(() => con.IsConnected);
				Assert.True(scene.Landing.activeSelf);
				Assert.False(scene.MainStart.activeSelf);
				scene.Type(scene.Landing, "Input_userName", run[0]);
				// The first attempt has only the name typed. It sends an empty Password, gets
				// Result 1, shows NameOrMiMaWrong and stays on denglu.
				game.Server.SetReplies(1, "{\"Type\":2,\"Result\":1}");
				scene.Click("StartSkip", "Button_denglu");
				Assert.Contains("\"Password\":\"\"", game.Server.WaitFor(1, 2000));
				game.RunUntil(() => scene.BoxText(game) == Box(game, MsgBoxInfo.NameOrMiMaWrong));
				Assert.Equal("denglu", Application.loadedLevelName);

				scene.Type(scene.Landing, "Input_passWord", run[1]);
				game.Server.SetReplies(1, run[2] == "zhuye" ? LitJson.JsonMapper.ToObject(Replies)["1"][0].ToJson() : NoPlayer);
				scene.Click("StartSkip", "Button_denglu");
				Assert.Equal("{\"Type\":1,\"Name\":\"" + run[0] + "\",\"Password\":\"" + run[1] + "\"}", game.Server.WaitFor(1, 2000));
				game.RunUntil(() => Application.loadedLevelName == run[2]);
				Assert.True(PlayerPrefs.GetString("username") == run[0] && con.UserPassword == run[1]);
				LocatValue player = game.Get<LocatValue>();
				if (run[2] == "zhuye")
				{
					// These counts come from the first type 1 reply in replies.json.
					Assert.Equal(10001, player.PId);
					Assert.Equal(6, player.myCards.Count);
					Assert.Equal(3, player.myItems.Count);
					Assert.Equal(4, player.myEquips.Count);
					Assert.Single(player.myFriends);
					Assert.True(((FBInfoFormSever)player.FBList[60000]).bComplete);
				}
				else Assert.Equal(0, player.PId);
				Assert.Empty(Player.Errors);
			}
	}

	/// <summary>
	/// Fills the three register inputs and sends ButtonLoginOnClick.
	/// </summary>
	static void Register(Denglu scene, string name, string password, string ensure)
	{
		scene.Type(scene.Login, "Input_userName", name);
		scene.Type(scene.Login, "Input_passWord", password);
		scene.Type(scene.Login, "Input_ensurePassWord", ensure);
		scene.Click("ButtonLoginOnClick", "Button_zhuce");
	}

	[Fact]
	public void RegisterSendsSixSavesPairAndLogsInOnResultZero()
	{
		using (Game game = new Game())
		{
			Denglu scene = new Denglu(game);
			scene.Click("NormalLogin", "Button_ZhuCe");
			game.RunUntil(() => game.Get<ConnectServer>().IsConnected);
			Assert.True(scene.Login.activeSelf);
			// Result 2 shows NameIsHave and Result 1 shows CreateFail, with no login sent. Result
			// 0 saves the pair to PlayerPrefs and logs in with it.
			game.Server.SetReplies(6, "{\"Type\":7,\"Result\":2}");
			Register(scene, "player_01", "abc123", "abc123");
			Assert.Equal("{\"Type\":6,\"AccName\":\"player_01\",\"Password\":\"abc123\"}", game.Server.WaitFor(6, 2000));
			game.RunUntil(() => scene.BoxText(game) == Box(game, MsgBoxInfo.NameIsHave));
			game.Server.SetReplies(6, "{\"Type\":7,\"Result\":1}");
			Register(scene, "player_01", "abc123", "abc123");
			Assert.NotNull(game.Server.WaitFor(6, 2000));
			game.RunUntil(() => scene.BoxText(game) == Box(game, MsgBoxInfo.CreateFail));
			Assert.Null(game.Server.WaitFor(1, 200));

			game.Server.SetReplies(6, "{\"Type\":7,\"Result\":0}");
			Register(scene, "Player02", "xyz789", "xyz789");
			Assert.Contains("\"AccName\":\"Player02\"", game.Server.WaitFor(6, 2000));
			Assert.Equal("Player02", PlayerPrefs.GetString("username"));
			Assert.Equal("xyz789", PlayerPrefs.GetString("userPassWord"));
			game.RunUntil(() => Application.loadedLevelName == "zhuye");
			// A zero wait is enough because the login was sent before zhuye finished loading.
			Assert.Equal("{\"Type\":1,\"Name\":\"Player02\",\"Password\":\"xyz789\"}", game.Server.WaitFor(1, 0));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void RegisterRulesShowTheirBoxAndSendNothing()
	{
		using (Game game = new Game())
		{
			Denglu scene = new Denglu(game);
			scene.Click("NormalLogin", "Button_ZhuCe");
			game.RunUntil(() => game.Get<ConnectServer>().IsConnected);
			// Names must be 6 to 16 characters and passwords 6 to 12, with a hyphen or underscore
			// rejected. For example, "abcde" at 5 characters gets NameDaYu6, and 17 letters get
			// NameXiaoYu16.
			object[][] cases =
			{
				new object[] { "", "abc123", "abc123", MsgBoxInfo.ZhangHaoFrame },
				new object[] { "abc-def", "abc123", "abc123", MsgBoxInfo.ZhangHaoFrame },
				new object[] { "abcde", "abc123", "abc123", MsgBoxInfo.NameDaYu6 },
				new object[] { "abcdefghijklmnopq", "abc123", "abc123", MsgBoxInfo.NameXiaoYu16 },
				new object[] { "abcdef", "", "", MsgBoxInfo.MiMaFrame },
				new object[] { "abcdef", "abc_12", "abc_12", MsgBoxInfo.MiMaFrame },
				new object[] { "abcdef", "abc12", "abc12", MsgBoxInfo.MiMaDaYu6 },
				new object[] { "abcdef", "abcdefghijklm", "abcdefghijklm", MsgBoxInfo.MiMaXiaoYu12 },
				new object[] { "abcdef", "abc123", "", MsgBoxInfo.MiMaWrong },
				new object[] { "abcdef", "abc123", "abc124", MsgBoxInfo.TwoTimesNotSame },
			};
			foreach (object[] c in cases)
			{
				Register(scene, (string)c[0], (string)c[1], (string)c[2]);
				Assert.Equal(Box(game, (MsgBoxInfo)c[3]), scene.BoxText(game));
			}
			// None of the ten rejected cases may reach the server.
			Assert.Null(game.Server.WaitFor(6, 300));
			game.Server.SetReplies(6);
			Register(scene, "abcdef", "abc123", "abc123");
			// A 16-character name with a 12-character password sits at both upper limits and is
			// still sent.
			Register(scene, "abcdefghijklmnop", "abcdefghijkl", "abcdefghijkl");
			Assert.Contains("\"AccName\":\"abcdef\"", game.Server.WaitFor(6, 2000));
			Assert.Contains("\"AccName\":\"abcdefghijklmnop\"", game.Server.WaitFor(6, 2000));
		}
	}

	[Fact]
	public void QuickLoginAsksForAnAccountOnceAndLogsInWithIt()
	{
		// Each run holds the saved name and password, then the expected account and password. An
		// account is asked for with type 8 unless a full pair is saved; an empty saved password
		// still asks.
		string[][] runs =
		{
			new[] { null, null, "guest10001", "g10001" },
			new[] { null, null, "guest20002", "g20002" },
			new[] { "saved01", "", "guest30003", "g30003" },
			new[] { "saved02", "pass02", "saved02", "pass02" },
		};
		foreach (string[] run in runs)
			using (Game game = new Game())
			{
				Denglu scene = new Denglu(game);
				if (run[0] != null) { PlayerPrefs.SetString("username", run[0]); PlayerPrefs.SetString("userPassWord", run[1]); }
				// The first run sets no reply, so guest10001 and g10001 must come from the replies
				// file's type 8 answer.
				if (run[2] != "guest10001") game.Server.SetReplies(8, "{\"Type\":9,\"AccName\":\"" + run[2] + "\",\"Password\":\"" + run[3] + "\"}");
				scene.Click("QuickLogin", "Button_QuickLogin");
				game.RunUntil(() => Application.loadedLevelName == "zhuye");
				// The second wait returning null proves type 8 was sent at most once.
				Assert.Equal(run[2] == run[0] ? null : "{\"Type\":8}", game.Server.WaitFor(8, 0));
				Assert.Null(game.Server.WaitFor(8, 0));
				Assert.Equal("{\"Type\":1,\"Name\":\"" + run[2] + "\",\"Password\":\"" + run[3] + "\"}", game.Server.WaitFor(1, 0));
				Assert.True(PlayerPrefs.GetString("username") == run[2] && game.Get<ConnectServer>().UserPassword == run[3]);
				Assert.Empty(Player.Errors);
			}
	}

	[Fact]
	public void ServerPickSetsAddressAndPanelsSwitchAndEachConnectReachesThePickedServer()
	{
		// No boot yet and the default server stopped. West serves no list, while east serves a
		// two-entry list on ListPort, which the copied data points at, so booting afterwards reads
		// east's list.
		using (Game game = new Game(false))
		using (GameServer west = new GameServer(Replies, "[]"))
		{
			west.Start(0, 0);
			game.Server.Stop();
			using (GameServer east = new GameServer(Replies, "[{\"ip\":\"127.0.0.1\",\"port\":0,\"name\":\"East\",\"svrId\":1},"
				+ "{\"ip\":\"127.0.0.1\",\"port\":" + west.TcpPort + ",\"name\":\"West\",\"svrId\":2}]"))
			{
				east.Start(0, Game.ListPort);
				game.DontDestory = GameHost.Boot(Game.DataDir);
				Denglu scene = new Denglu(game);
				ConnectServer con = game.Get<ConnectServer>();
				UILabel serverName = scene.MainStart.transform.Find("ServerName").GetComponent<UILabel>();
				Assert.Equal("East", serverName.text);
				Assert.True(scene.MainStart.transform.Find("LandingButton").gameObject.activeSelf);
				Assert.Equal("West", scene.Items[1].transform.Find("Label").GetComponent<UILabel>().text);

				scene.Click("CancelInServer", "Button_Server");
				Assert.True(scene.Server.activeSelf);
				Assert.False(scene.MainStart.activeSelf);
				// Picking item 1 is expected to switch to West's port and name and to save
				// LoginAddress 1.
				scene.Click("CancelInLanding", scene.Items[1]);
				Assert.True(scene.MainStart.activeSelf);
				Assert.Equal(west.TcpPort, con.Port);
				Assert.Equal("West", serverName.text);
				Assert.Equal(1, PlayerPrefs.GetInt("LoginAddress"));
				scene.Click("Landing", "LandingButton");
				game.RunUntil(() => con.IsConnected && west.ClientCount == 1);

				scene.Click("CancelInServer", "Button_Server");
				// Clicking the server panel itself instead of an item leaves the port unchanged.
				scene.Click("CancelInLanding", scene.Server);
				Assert.Equal(west.TcpPort, con.Port);
				scene.Click("CancelInLanding", scene.Items[0]);
				// East's list entry has port 0, yet picking it is expected to set con.Port to
				// east.TcpPort.
				Assert.Equal(east.TcpPort, con.Port);
				Assert.Equal("East", serverName.text);
				Assert.Equal(0, PlayerPrefs.GetInt("LoginAddress"));
				scene.Click("NormalLogin", "Button_ZhuCe");
				Assert.True(scene.Login.activeSelf);
				game.RunUntil(() => east.AcceptedCount == 1);
				scene.Click("CancelInLogin", "Button_Cancel");
				Assert.True(scene.MainStart.activeSelf && !scene.Login.activeSelf);
				scene.Click("Landing", "LandingButton");
				// Register opens the first connection to east. Cancelling and landing again make
				// the second.
				game.RunUntil(() => east.AcceptedCount == 2 && con.mySock.Connected);
				scene.Type(scene.Landing, "Input_userName", "tester");
				scene.Type(scene.Landing, "Input_passWord", "secret");
				scene.Click("StartSkip", "Button_denglu");
				game.RunUntil(() => Application.loadedLevelName == "zhuye");
				// The login must reach east only.
				Assert.NotNull(east.WaitFor(1, 0));
				Assert.Null(west.WaitFor(1, 0));
				Assert.Empty(Player.Errors);
			}
		}
	}

	[Fact]
	public void CreateRoleSendsFourShowsBoxesAndFirstCardThenMainPage()
	{
		using (Game game = new Game())
		{
			game.Server.SetReplies(1, NoPlayer);
			new Denglu(game).LogIn(game, "newbie", "pass02");
			Assert.Equal("SelectRole", Application.loadedLevelName);
			RoleScene scene = new RoleScene();
			SelectRole role = scene.Target.GetComponent<SelectRole>();
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			// The button's name selects the sex: btnSelGirl gives mySex 1 and shows only the
			// girls.
			scene.Click("ChooseSex", Game.Make("btnSelGirl"));
			Assert.True(scene.Girls.activeSelf && !scene.Boys.activeSelf && role.mySex == 1);
			scene.Click("ChooseRole", scene.Girls.transform.Find("203").gameObject);
			Assert.Equal("203", role.myTouxiang);
			// The chosen face is shown at full alpha and another at 0.4.
			Assert.True(role.nv03.alpha == 1f && role.nv02.alpha == 0.4f);

			// An empty name gets PlayerNameDaYu2.
			scene.Next("", "");
			Assert.Equal(Box(game, MsgBoxInfo.PlayerNameDaYu2), boxes.ErrorMsgBox.Content.text);
			scene.Name.text = "admin7";
			Player.Frame(0.05f);
			Assert.Equal(Box(game, MsgBoxInfo.FeiFaChar), boxes.ErrorMsgBox.Content.text);
			boxes.ErrorMsgBox.Btn[0].gameObject.SendMessage("OnClick");
			// Closing the FeiFaChar box is expected to leave only "7" of "admin7", and nothing is
			// sent.
			Assert.Equal("7", scene.Name.text);
			Assert.Null(game.Server.WaitFor(4, 200));

			game.Server.SetReplies(4, "{\"Type\":5,\"Result\":1}");
			scene.Next("Hero01", "请输入邀请码");
			Assert.Equal("{\"Type\":4,\"PlayerName\":\"Hero01\",\"PlyHead\":203}", game.Server.WaitFor(4, 2000));
			game.RunUntil(() => boxes.ErrorMsgBox.Content.text == Box(game, MsgBoxInfo.PlayerNameIsHave));
			game.Server.SetReplies(4, "{\"Type\":5,\"Result\":2}");
			scene.Next("Hero02", "1234567");
			// A typed key goes out as the number CDKey. Result 2 gives YQMWrong, and Result 1
			// before it gave PlayerNameIsHave.
			Assert.Equal("{\"Type\":4,\"PlayerName\":\"Hero02\",\"PlyHead\":203,\"CDKey\":1234567}", game.Server.WaitFor(4, 2000));
			game.RunUntil(() => boxes.ErrorMsgBox.Content.text == Box(game, MsgBoxInfo.YQMWrong));

			scene.Click("ChooseSex", Game.Make("btnSelBoy"));
			scene.Click("ChooseRole", scene.Boys.transform.Find("101").gameObject);
			// A type 17 reply carrying 10002 opens the draw panel. Clicking the card shows
			// card_10002 and plays ChouKa.
			game.Server.SetReplies(4, "{\"Type\":17,\"CharactorId\":10002}");
			scene.Next("英雄三", "请输入邀请码");
			LitJson.JsonData sent = LitJson.JsonMapper.ToObject(game.Server.WaitFor(4, 2000));
			Assert.Equal("英雄三", (string)sent["PlayerName"]);
			Assert.Equal(101, (int)sent["PlyHead"]);
			game.RunUntil(() => scene.Chouka.activeSelf);
			Assert.False(scene.Xuanze.activeInHierarchy);
			Assert.Equal("true", PlayerPrefs.GetString("XinShouYinDao"));
			scene.Click("CardClicked", scene.Chouka);
			Assert.Equal("card_10002", scene.Card.spriteName);
			Assert.Equal("ChouKa", scene.Choudao.GetComponent<Animation>().lastPlayed);
			// After 2.5 s the scene is still SelectRole. The move to zhuye comes only later.
			game.Run(2.5f);
			Assert.Equal("SelectRole", Application.loadedLevelName);
			game.RunUntil(() => Application.loadedLevelName == "zhuye");
			Assert.Equal(0, PlayerPrefs.GetInt("FirstLogin"));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void ReloginResendsSavedPairOnceLinkIsBackAndLoginElsewhereReturnsToDenglu()
	{
		// Three runs: two with passwords and one with a blank password.
		foreach (string[] run in new[] { new[] { "tester", "secret" }, new[] { "other1", "pass22" }, new[] { "blank1", "" } })
			using (Game game = new Game())
			{
				new Denglu(game).LogIn(game, run[0], run[1]);
				Assert.Equal("zhuye", Application.loadedLevelName);
				Assert.NotNull(game.Server.WaitFor(1, 0));
				// Adds the curtain, UI root and MessageMain with CommonButton that the reconnect
				// path uses.
				LoadFX curtain = Game.Make("LoadFX", null, typeof(LoadFX)).GetComponent<LoadFX>();
				curtain.m_gUp = Game.Make("Up", curtain.gameObject);
				curtain.m_gDown = Game.Make("Down", curtain.gameObject);
				curtain.m_collider = curtain.gameObject.AddComponent<BoxCollider>();
				Game.Make("UI Root (2D)");
				GameObject main = Game.Make("MessageMain", null, typeof(CommonButton));
				MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
				game.Server.DropClients();
				game.RunUntil(() => boxes.ConnectNetMsgBox.MsgBoxMainObj.activeSelf);
				boxes.ConnectNetMsgBox.Btn[0].gameObject.SendMessage("OnClick");
				Assert.False(boxes.ConnectNetMsgBox.MsgBoxMainObj.activeSelf);
				// With a blank password the client reconnects, making 2 accepts, but in 12 s it
				// never leaves the scene. Otherwise MessageMain is destroyed and the saved pair is
				// sent again.
				if (run[1] == "")
				{
					game.RunUntil(() => game.Server.AcceptedCount == 2);
					game.Run(12f);
					Assert.True(main != null);
				}
				else
				{
					game.RunUntil(() => main == null);
					Assert.Equal("zhuye", Application.loadedLevelName);
					Assert.Equal("{\"Type\":1,\"Name\":\"" + run[0] + "\",\"Password\":\"" + run[1] + "\"}", game.Server.WaitFor(1, 0));
				}
				// In either branch, no further login may follow.
				Assert.Null(game.Server.WaitFor(1, 0));

				// Type 12 shows OtherLogin, and its button returns to denglu after one frame.
				game.Server.Send("{\"Type\":12}");
				game.RunUntil(() => boxes.ErrorMsgBox.MsgBoxMainObj.activeSelf);
				Assert.Equal(Box(game, MsgBoxInfo.OtherLogin), boxes.ErrorMsgBox.Content.text);
				boxes.ErrorMsgBox.Btn[0].gameObject.SendMessage("OnClick");
				Player.Frame(0.05f);
				Assert.Equal("denglu", Application.loadedLevelName);
				Assert.Empty(Player.Errors);
			}
	}

	/// <summary>
	/// Sends attribute changes twice, with base v = 11 and v = 23, then an empty change list.
	/// </summary>
	[Fact]
	public void AttributeChangeSetsEachNamedAttribute()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			ComChainingDate state = game.Get<ComChainingDate>();
			CommonData common = game.Get<CommonData>();
			foreach (int v in new[] { 11, 23 })
			{
				state.GIsChangeAttributePlayer = false;
				string changed = "{\"Type\":99,\"Value\":1}";
				// Type 99 leads the list, and types 1 to 19 follow without 4. Each value is v + t,
				// except type 18, which is 1 for v = 11 and 0 for v = 23.
				for (int t = 1; t <= 19; t++)
					if (t != 4) changed += ",{\"Type\":" + t + ",\"Value\":" + (t == 18 ? (v == 11 ? 1 : 0) : v + t) + "}";
				game.Server.Send("{\"Type\":202,\"Changed\":[" + changed + "]}");
				Assert.True(System.Threading.SpinWait.SpinUntil(() => state.GIsChangeAttributePlayer, 2000));
				// Each attribute minus v must equal its type number. For example, with v = 11 the
				// level receives 12, and 12 - 11 = 1.
				Assert.Equal(new[] { 1, 2, 3, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 19 }, Array.ConvertAll(new[] { player.level, player.nowExp,
					player.fullExp, player.jewel, player.nowStrength, player.fullStrength, player.cardBagMax, player.ItemBagMax, player.Power, player.nowlead,
					player.lead, player.gFriendMax, player.equipBagMax, player.gVipLv, player.gJQEnrowNum, player.gJQEnrolNum, player.gAvoidTime }, x => x - v));
				Assert.Equal(v == 11, common.GetAvoidFight());
			}
			// No type 4 entry is ever sent, and gold stays at 50000.
			Assert.Equal(50000, player.gold);
			state.GIsChangeAttributePlayer = false;
			// An empty list still sets the flag, and the level keeps the last value 23 + 1 = 24.
			game.Server.Send("{\"Type\":202,\"Changed\":[]}");
			Assert.True(System.Threading.SpinWait.SpinUntil(() => state.GIsChangeAttributePlayer, 2000));
			Assert.Equal(24, player.level);
		}
	}

	/// <summary>
	/// Read once, then used for per-test servers and the type 1 reply lookup.
	/// </summary>
	static readonly string Replies = File.ReadAllText(Path.Combine(Game.Root, "stubs/GameServer/replies.json"));
}
