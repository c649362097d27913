// Dungeons and battle: each scene built with the objects its scripts look up, driven as
// NGUI clicks would. JSON is written with ' for ".
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class DungeonBattleTests
{
	/// <summary>
	/// Walks path one segment at a time, reusing a child of that name or making one, and adds comps
	/// to the last object only. "Guanka/1/0" and then "Guanka/1/1" share Guanka and 1.
	/// </summary>
	static GameObject Kid(GameObject parent, string path, params Type[] comps)
	{
		GameObject go = parent;
		foreach (string n in path.Split('/'))
		{
			Transform t = go.transform.Find(n);
			go = t != null ? t.gameObject : Game.Make(n, go);
		}
		foreach (Type c in comps) go.AddComponent(c);
		return go;
	}

	/// <summary>
	/// The component is added by Kid and then looked up on the same object.
	/// </summary>
	static T W<T>(GameObject parent, string path) where T : Component { return Kid(parent, path, typeof(T)).GetComponent<T>(); }

	static GameObject Make(string name, params Type[] comps) { return Game.Make(name, null, comps); }

	static GameObject Off(string name, params Type[] comps)
	{
		GameObject go = Make(name, comps);
		go.SetActive(false);
		return go;
	}

	// The scene object with T (and more), inspector fields set before Awake: by set, else an object each (with its label or sprite).
	static T Build<T>(string name, Action<T> set, params Type[] more) where T : Component
	{
		// Only public fields are filled, and only the ones still null after set runs. A GameObject
		// field gets a new object named after the field. A widget-typed field gets an object
		// carrying that widget type.
		GameObject go = Off(name);
		List<Component> all = new List<Component> { go.AddComponent<T>() };
		foreach (Type c in more) all.Add(go.AddComponent(c));
		set((T)all[0]);
		foreach (Component c in all)
			foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
				if (f.GetValue(c) == null && f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name));
				else if (f.GetValue(c) == null && typeof(UIWidget).IsAssignableFrom(f.FieldType)) f.SetValue(c, Make(f.Name, f.FieldType).GetComponent<UIWidget>());
		go.SetActive(true);
		return (T)all[0];
	}

	// A prefab row: sprites and labels by name, and a Press button sending fn.
	static GameObject Row(string sprites, string labels, string button = null, string fn = null)
	{
		// Left inactive so that it serves as a prefab. Labels may be an empty string, which adds
		// none, but sprites must name at least one.
		GameObject row = Off("row");
		foreach (string n in sprites.Split(',')) W<UISprite>(row, n);
		foreach (string n in labels.Split(',')) if (n != "") W<UILabel>(row, n);
		if (button != null) W<Press>(row, button).functionName = fn;
		return row;
	}

	/// <summary>
	/// LoadLevel only marks the level as pending, and the frame run here applies it.
	/// </summary>
	static void Enter(Game g, string level) { Application.LoadLevel(level); g.Run(0.05f); }

	static string Level { get { return Application.loadedLevelName; } }

	/// <summary>
	/// Lets the JSON in these tests be written without escapes, so no string in it may hold a real
	/// apostrophe.
	/// </summary>
	static string Q(string json) { return json.Replace('\'', '"'); }

	// Logged in with the sample Rx 3 (changed by edit), runs body, which must leave no script error.
	static void Play(Action<Game> body, Action<JsonData> edit = null)
	{
		using (Game g = new Game())
		{
			// The first canned reply to message 1, edited before it is queued.
			JsonData rx3 = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Game.Root, "stubs/GameServer/replies.json")))["1"][0];
			if (edit != null) edit(rx3);
			g.Server.SetReplies(1, rx3.ToJson());
			g.Login();
			body(g);
			Assert.Empty(Player.Errors);
		}
	}

	static void Push(Game g, string json, Func<bool> done) { g.Server.Send(Q(json)); g.RunUntil(done); }

	// Rx 202: one attribute (ChangeAtt number) changed.
	static void Change(Game g, int type, int value)
	{
		// The flag is cleared first so that the wait sees this reply and not an earlier one.
		// Change(g, 12, 7) sends {"Type":202,"Changed":[{"Type":12,"Value":7}]}.
		ComChainingDate cd = g.Get<ComChainingDate>();
		cd.GIsChangeAttributePlayer = false;
		Push(g, "{'Type':202,'Changed':[{'Type':" + type + ",'Value':" + value + "}]}", () => cd.GIsChangeAttributePlayer);
	}

	/// <summary>
	/// Waits until the first team slot equals the first number given, so "1,2,3,-1,-1" waits for 1.
	/// </summary>
	static void Team(Game g, string team) { Push(g, "{'Type':214,'TeamInf':[" + team + "]}", () => g.Get<LocatValue>().zhengxings[0] == int.Parse(team.Split(',')[0])); }

	/// <summary>
	/// Stage leaves a trailing comma after each entry, which is trimmed here. An empty string gives
	/// an empty GuanQia list.
	/// </summary>
	static string Rx700(int fb, string stages) { return "{'Type':700,'FBID':" + fb + ",'Finished':0,'LeftTime':0,'GuanQia':[" + stages.TrimEnd(',') + "]}"; }

	static string Stage(int id, int tries) { return "{'GQID':" + id + ",'THTimes':" + tries + ",'TSTimes':" + tries + "},"; }

	// The current dungeon set and its stages cleared as Rx 700 reports them.
	static CommonData InDungeon(Game g, int fb, string stages)
	{
		CommonData cd = g.Get<CommonData>();
		cd.SetCurFBID(fb);
		// Dungeons above 70000 are activities and wait on IsHuodongBack, so 70010 takes that
		// branch and 60000 waits on IsUpdateGK.
		Push(g, Rx700(fb, stages), () => fb > 70000 ? cd.IsHuodongBack() : cd.IsUpdateGK());
		return cd;
	}

	/// <summary>
	/// Waits up to two seconds for a client message of that type and turns its quotes back to ',
	/// matching Q.
	/// </summary>
	static string Sent(Game g, int type) { return g.Server.WaitFor(type, 2000).Replace('"', '\''); }

	static MessageBoxCtr Boxes(Game g) { return g.Get<CommonData>().msgBoxCtr; }

	/// <summary>
	/// Null while the error box is hidden, which is what the Push waits test against.
	/// </summary>
	static string Error(Game g) { MessageBoxCtr b = Boxes(g); return b.ErrorMsgBox.MsgBoxMainObj.activeSelf ? b.ErrorMsgBox.Content.text : null; }

	/// <summary>
	/// The text configured for id must be in the buy box when buy is set, and otherwise in the
	/// shown error box.
	/// </summary>
	static void Says(Game g, MsgBoxInfo id, bool buy = false) { Assert.Equal(g.Get<LoadData>().MsgBoxInfoList[id].Content, buy ? Boxes(g).BuyMsgBox.Content.text : Error(g)); }

	static Transform At(object o, string path)
	{
		// The o argument must be a GameObject or a Component, and an empty path means the object
		// itself.
		Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
		return path == "" ? t : t.Find(path);
	}

	/// <summary>
	/// Sends OnClick, as NGUI does on a tap.
	/// </summary>
	static void Click(object o, string path = "") { At(o, path).gameObject.SendMessage("OnClick"); }

	static string Label(object o, string path = "") { return At(o, path).GetComponent<UILabel>().text; }

	static string Sprite(object o, string path = "") { return At(o, path).GetComponent<UISprite>().spriteName; }

	static FBControl FBScene()
	{
		return Build<FBControl>("MessageMain", f =>
		{
			f.FuBenPre = Row("Sprite (tianting),Sprite (longwang),Sprite (tuodongtiao),Sprite (2),Sprite (0),Sprite (ji)", "");
			f.FuBenPre.AddComponent<UIButtonMessage>().functionName = "SelectFB";
			// Both markers start hidden so that the tests can see the script turn them on.
			Kid(f.FuBenPre, "Sprite (yiwangcheng)").SetActive(false);
			Kid(f.FuBenPre, "Sprite (xin)").SetActive(false);
			f.FBFather = Make("FBGrid", typeof(UIGrid)).transform;
			W<UISprite>(f.wzButton = Make("wz"), "Sprite (waizhuan1)");
			W<UISlicedSprite>(f.fbButton = Make("zz"), "Sprite (zhengzhuan1)");
			// Three difficulty buttons, each with a plain and an "01" sprite, named in the order
			// of n.
			GameObject[] b = { f.easyButton = Make("easy"), f.diffuseButton = Make("hard"), f.hellDiffuseButton = Make("hell") };
			string[] n = { "putong", "kunnan", "diyu" };
			for (int i = 0; i < 3; i++) { W<UISprite>(b[i], "Sprite (" + n[i] + ")"); W<UISprite>(b[i], "Sprite (" + n[i] + "01)"); }
		}, typeof(SendMsgInFB));
	}

	// Gate with the stage map prefab of 60000 (stage buttons "Guanka/1/0".."8") and the "not yet open" tip prefab.
	static GateControl GateScene()
	{
		GameObject map = new GameObject("map");
		for (int i = 0; i < 9; i++)
		{
			// Nine stage buttons under Guanka/1, each sending SetGkClick, with a map sprite and a
			// cleared mark.
			W<UIButtonMessage>(map, "Guanka/1/" + i).functionName = "SetGkClick";
			W<UISprite>(map, "Guanka/1/" + i + "/OB/Sprite(ditu)");
			Kid(map, "Guanka/1/" + i + "/OB/Sprite (tongguanbiaozhi)");
		}
		Resources.Add("Prefabs/Copy/60000", map);
		GameObject tip = Row("Sprite_kaifang", "");
		Resources.Add("changjing/dengjitishi/dengjitishi", tip);
		// Renamed after it is registered, so that its clones are found as "dengjitishi(Clone)".
		tip.name = "dengjitishi";
		// labeltalk is the "text" label inside the inactive TalkBox.
		return Build<GateControl>("MessageMain", c => c.labeltalk = W<UILabel>(c.TalkBox = Off("talk"), "text"), typeof(SendMsgInGK));
	}

	static GameObject CardPrefab()
	{
		GameObject c = Row("Sprite_laiyuan,Sprite_pinzhi,Sprite_touxiang", "");
		c.AddComponent<Press>();
		c.AddComponent<CardScale>().fuchenpre = Off("dust");
		Kid(c, "gaojikapai");
		// The five star sprites start hidden.
		for (int j = 1; j <= 5; j++) Kid(c, "PanelXing/xingxing/Sprite_" + j).SetActive(false);
		W<UIFilledSprite>(c, "HP/HP_value");
		return c;
	}

	static GameObject Cells(int n)
	{
		GameObject cells = Make("cells");
		// Cells are named "0" to "n-1", and the tests look them up by those names.
		for (int i = 0; i < n; i++) Game.Make(i.ToString(), cells);
		return cells;
	}

	static BattleControl BattleScene()
	{
		// The fields are assigned while the root is inactive, and it is switched on only at the
		// end.
		GameObject root = Off("UI Root");
		Game.Make("Sort", root, typeof(Sort));
		BattleControl b = Game.Make("MessageMain", root, typeof(BattleControl), typeof(SendMsgInBattle), typeof(ReciveFightMsg)).GetComponent<BattleControl>();
		b.BattleParent = Cells(15);
		b.BtnEffect = new[] { Make("e1"), Make("e2"), Make("e3") };
		b.ZhenXingDes = Make("des", typeof(UILabel));
		b.FightCardPre = CardPrefab();
		b.LoadEffect = Make("Loading");
		root.SetActive(true);
		return b;
	}

	static FightControl FightScene()
	{
		return Build<FightControl>("MessageMain", f =>
		{
			f.BattleParent = Cells(18);
			// goSpeedSprite is the "speed" object, and its Background sprite shows the speed.
			f.goSpeedSprite = Kid(Make("speed"), "Background", typeof(UISprite)).transform.parent;
			f.FightCardPre = CardPrefab();
			FightIng fi = f.GetComponent<FightIng>();
			W<UILabel>(fi.FightInfo = Off("info"), "Label_zhandoushuzhi");
			fi.RoundCtrl = Make("round", typeof(UILabel));
			fi.FightWin = Off("win");
			fi.FightFail = Off("fail");
			fi.audio = Make("audio", typeof(AudioSource)).GetComponent<AudioSource>();
		}, typeof(FightIng));
	}

	static FightReward RewardScene()
	{
		return Build<FightReward>("MessageMain", r =>
		{
			W<UISprite>(r.gameObject, "Panel/dituming");
			foreach (string n in new[] { "dengji", "jinbi", "jingyan" }) W<UILabel>(r.gameObject, "Panel/Label_" + n);
			W<UIFilledSprite>(r.gameObject, "Panel/FilledSprite (Gstiao)");
			for (int i = 0; i < 8; i++)
			{
				r.IconFrame[i] = Off("frame" + i, typeof(UISprite));
				r.IconTex[i] = Off("tex" + i, typeof(UISprite));
			}
		}, typeof(SendMsgInFB));
	}

	// battlebefore for stage 0 of 60000 (type 1) or a plunder of card 10002 (type 2), as the map or Rx 1103 leave it.
	static BattleControl ToBattle(Game g, int fightType)
	{
		CommonData cd = g.Get<CommonData>();
		cd.SetCurFBID(60000);
		cd.SetCurGKID(0);
		int[] monsters;
		g.Get<LoadData>().GetGuanKaMonster(60000, 0, out monsters);
		// In a fight of type 1 the nine slots take the stage's monsters. In a fight of type 2 only
		// slot 4 is filled, with card 10002.
		for (int i = 0; i < 9; i++) cd.SetFormation(i, fightType == 2 ? (i == 4 ? 10002 : 0) : monsters[i]);
		cd.SetFightType(fightType);
		Enter(g, "battlebefore");
		BattleControl b = BattleScene();
		// One more frame after the scene is built, before the test inspects it.
		g.Run(0.05f);
		return b;
	}

	// Tx 100 from battlebefore, the given Rx 101, then the Fight scene.
	static FightControl ToFight(Game g, int fightType, string rx101)
	{
		BattleControl b = ToBattle(g, fightType);
		b.SendMessage("FightClick", b.gameObject);
		Assert.NotNull(g.Server.WaitFor(100, 2000));
		Push(g, rx101, () => Level == "Fight");
		return FightScene();
	}

	// Round 1: slot 0 hits the enemy in slot 10 for 60 (40% left) and gives it status 1; round 2: slot 1 kills it
	// (and slot 7, empty, is skipped).
	static string Rx101(int win, string passive)
	{
		// Per is the target's HP percent left. A hit of 60 leaves 40, which the battle test reads
		// as a fill of 0.4. Win and the passive JSON are inserted as given.
		return "{'Type':101,'isOk':0,'Win':" + win + ",'Passive':[" + passive + "],'Drops':[],'Respones':["
			+ "{'Buffer':[],'Actions':[{'AId':0,'SId':1,'HP':0,'tar':[{'DId':10,'Miss':0,'Per':40,'HP':-60,'Die':0,'DB':[],'AB':[1]}]}]},"
			+ "{'Buffer':[],'Actions':[{'AId':1,'SId':1,'HP':0,'tar':[{'DId':10,'Miss':0,'Per':0,'HP':-40,'Die':1,'DB':[],'AB':[]}]},{'AId':7,'SId':1,'HP':0,'tar':[]}]}]}";
	}

	// Dungeon select
	[Fact]
	public void Dungeons_ListAndOpenInGate()
	{
		Play(g =>
		{
			FBControl fb = FBScene();
			g.Run(0.1f);
			Transform grid = fb.FBFather;
			// Two dungeons are listed: the first is marked done and the second is marked new.
			Assert.Equal(2, grid.childCount);
			Assert.True(At(grid, "0/Sprite (yiwangcheng)").gameObject.activeSelf);
			Assert.True(At(grid, "1/Sprite (xin)").gameObject.activeSelf);
			fb.SendMessage("TOWaizhuan", null);
			g.Run(0.1f);
			Assert.True(fb.wzButton.GetComponentInChildren<UISprite>().enabled);
			// The waizhuan tab clears the grid.
			Assert.Equal(0, grid.childCount);
			fb.SendMessage("TOFuben", null);
			g.Run(0.1f);
			// The Rx 700 reply is queued before the click so that it answers the 701 the click
			// sends.
			g.Server.SetReplies(701, Q(Rx700(60001, "")));
			Click(grid, "1");
			Assert.Contains("'FBID':60001", Sent(g, 701));
			g.RunUntil(() => Level == "Gate");
		});
	}

	[Fact]
	public void Dungeons_RefuseLockedEmptyTeamOverLeadership()
	{
		Play(g =>
		{
			Transform grid = FBScene().FBFather;
			g.Run(0.1f);
			// The edit sets FIN of the first dungeon to 0, so the second dungeon shows grey and is
			// refused.
			Assert.Equal(Color.grey, At(grid, "1/Sprite (tianting)").GetComponent<UISprite>().color);
			Click(grid, "1");
			Says(g, MsgBoxInfo.FinishCurLevel);
			// With attribute 12 at 7 the click is refused with NoLeader, and with 8 and a real
			// team it goes through.
			Change(g, 12, 7);
			Click(grid, "0");
			Says(g, MsgBoxInfo.NoLeader);
			Team(g, "-1,-1,-1,-1,-1");
			Click(grid, "0");
			Says(g, MsgBoxInfo.SetZhenXing);
			// None of the refusals sent a 701.
			Assert.Null(g.Server.WaitFor(701, 300));
			Change(g, 12, 8);
			Team(g, "1,2,3,-1,-1");
			Click(grid, "0");
			Assert.Contains("'FBID':60000", Sent(g, 701));
		}, rx3 => rx3["FB"][0]["FIN"] = 0);
	}

	// Stage map
	[Fact]
	public void StageMap_DialogueProgressBoxThenBattle()
	{
		Play(g =>
		{
			// Stages 0 and 1 are reported cleared, with 4 and 0 tries left.
			g.Get<CommonData>().SetActFBGkId(60000, 1);
			CommonData cd = InDungeon(g, 60000, Stage(0, 4) + Stage(1, 0));
			Enter(g, "Gate");
			GateControl gate = GateScene();
			g.Run(0.1f);
			Assert.Equal("Out of my way!", gate.labeltalk.text);
			gate.SendMessage("SetSpeakShow", null);
			Assert.Equal("We will win this.", gate.labeltalk.text);
			Assert.False(gate.TalkBox.activeSelf);
			// Two stages of the nine on the map are reported cleared, and 2/9 is about 22.2%.
			Assert.Equal("22%", gate.jindu.text);
			Transform stages = At(gate.FBParent, "60000/Guanka/1");
			Assert.True(At(stages, "1/OB/Sprite (tongguanbiaozhi)").gameObject.activeSelf);
			MessageBoxCtr.MsgBoxC_LevelInfo box = Boxes(g).LevelInfoMsgBox;
			Click(stages, "0");
			Assert.Equal("4", box.m_ulLeftTimes.text);
			Click(box.MopUpBtn);
			// Sweep is not open yet, so the tip prefab is cloned and then gone 0.6 s later.
			GameObject tip = GameObject.Find("dengjitishi(Clone)");
			Assert.Equal("zanweikaifang", Sprite(tip, "Sprite_kaifang"));
			g.Run(0.6f);
			Assert.True(tip == null);
			Click(stages, "2");
			Assert.Equal("10", box.m_ulLeftTimes.text);
			Assert.Equal("4", box.JQ.text);
			Click(box.FightBtn);
			g.Run(0.05f);
			Assert.Equal("battlebefore", Level);
			// Slot 0 holds the stage's monster 40001.
			Assert.Equal(40001, cd.GetFormationbyIndex(0));
		});
	}

	[Fact]
	public void StageMap_ChecksLevelTriesStaminaBag_Sweep()
	{
		Play(g =>
		{
			InDungeon(g, 60000, Stage(0, 4) + Stage(1, 0) + Stage(2, 1));
			Enter(g, "Gate");
			GateControl gate = GateScene();
			Transform stages = At(gate.FBParent, "60000/Guanka/1");
			g.Run(0.1f);
			Component fight = Boxes(g).LevelInfoMsgBox.FightBtn;
			// Stage 4 is not reached yet. Each refusal below is set up by one Change: level,
			// tries, then attribute 8.
			Click(stages, "4");
			Says(g, MsgBoxInfo.FinishCurLevel);
			Change(g, 1, 1);
			Click(stages, "3");
			Assert.Equal("等级不足", Error(g));
			Click(stages, "1");
			Click(fight);
			Assert.Equal("没有剩余挑战次数", Error(g));
			Change(g, 6, 3);
			Click(stages, "2");
			Click(fight);
			Says(g, MsgBoxInfo.MoreJingLi, true);
			Change(g, 8, 6);
			Click(stages, "0");
			Click(fight);
			Says(g, MsgBoxInfo.MoreHero2HourDelete, true);
			Change(g, 8, 50);
			Click(stages, "3");
			gate.SendMessage("SetShaoDangClick", null);
			Says(g, MsgBoxInfo.NoFinishLevel);
			Click(stages, "0");
			// The sweep reply is queued before the click, and it drops item 30003 and 80 gold.
			g.Server.SetReplies(103, Q("{'Type':104,'isOk':0,'Drop':[{'Type':3,'Value1':30003},{'Type':1,'Value1':80}]}"));
			gate.SendMessage("SetShaoDangClick", null);
			Assert.Contains("'FB':60000,'Mission':0", Sent(g, 103));
			g.RunUntil(() => Level == "FightBalance");
			FightReward r = RewardScene();
			Assert.Equal("180", Label(r, "Panel/Label_jinbi"));
			Assert.Equal("item_30001", Sprite(r.IconTex[0]));
			Assert.Equal("item_30003", Sprite(r.IconTex[1]));
		});
	}

	// Activities
	[Fact]
	public void Activity_LevelsOpenStageBox()
	{
		Play(g =>
		{
			CommonData cd = InDungeon(g, 70010, Stage(0, 3));
			Enter(g, "huodong3");
			HuoDong hd = Build<HuoDong>("MessageMain", h => { }, typeof(GateControl));
			g.Run(0.05f);
			MessageBoxCtr.MsgBoxC_LevelInfo box = Boxes(g).LevelInfoMsgBox;
			// Each difficulty shows its own stage, with its own tries and text.
			hd.SendMessage("ToPuTong", null);
			Assert.Equal("3", box.m_ulLeftTimes.text);
			hd.SendMessage("ToKunNan", null);
			Assert.Equal("8", box.JQ.text);
			Assert.Equal("10", box.m_ulLeftTimes.text);
			// At 9, attribute 6 is not enough for diyu, so the buy box opens.
			Change(g, 6, 9);
			hd.SendMessage("ToDiYu", null);
			Says(g, MsgBoxInfo.MoreJingLi, true);
			hd.SendMessage("ToKunNan", null);
			Click(box.FightBtn);
			g.Run(0.05f);
			Assert.Equal("battlebefore", Level);
			Assert.Equal(40002, cd.GetFormationbyIndex(0));
		});
	}

	// Formation and battle request
	[Fact]
	public void Formation_PlaceSwitchRequest()
	{
		Play(g =>
		{
			BattleControl b = ToBattle(g, 1);
			Transform cells = b.BattleParent.transform;
			// Cell 1 holds one card and cell 6 is switched off.
			Assert.Equal(1, cells.Find("1").childCount);
			Assert.False(cells.Find("6").gameObject.activeSelf);
			b.SendMessage("FightClick", b.gameObject);
			Assert.Contains("'Mission':0,'PID':-1,'FightType':1,'ZXId':1,'ZhenXing':[1,2,3,-1,-1,-1,-1,-1,-1]", Sent(g, 100));
			b.SendMessage("SelectZhenXing", new GameObject("Button2"));
			Assert.Equal(g.Get<LoadData>().ZhenXingList[2].Des, Label(b.ZhenXingDes));
			b.SendMessage("FightClick", b.gameObject);
			// Formation 2 moves the second and third cards, giving [1,-1,2,3,...].
			Assert.Contains("'ZXId':2,'ZhenXing':[1,-1,2,3,-1,-1,-1,-1,-1]", Sent(g, 100));
			// The isOk of 3 shows the error text and stays in the scene.
			Push(g, "{'Type':101,'isOk':3}", () => Error(g) != null);
			Assert.Equal("战斗次数已满\n无法进入", Error(g));
			Push(g, Rx101(1, ""), () => Level == "Fight");
			FightData fd;
			g.Get<CommonData>().GetFightData(out fd);
			// Both rounds from Rx101 are kept.
			Assert.Equal(2, fd.RoundList.Count);
		});
	}

	// Battle playback
	[Fact]
	public void Battle_PlaysToTheEnd()
	{
		Play(g =>
		{
			FightControl f = ToFight(g, 1, Rx101(1, ""));
			FightIng fi = f.GetComponent<FightIng>();
			f.SendMessage("FightSpeedUp", f.goSpeedSprite.gameObject);
			// One click sets the speed to X2.
			Assert.Equal("X2", Sprite(f.goSpeedSprite, "Background"));
			GameObject enemy;
			f.GetMemberById(10, out enemy);
			g.RunUntil(() => GameObject.Find("hitinfo") != null, 20);
			Assert.Equal("-60", Label(GameObject.Find("hitinfo"), "Label_zhandoushuzhi"));
			// The hit shows -60 and leaves the enemy's HP fill at 0.4, with status 1 on it.
			Assert.Equal(0.4f, At(enemy, "HP/HP_value").GetComponent<UIFilledSprite>().fillAmount, 3);
			Assert.True(enemy.GetComponent<CardScale>().IsHaveBuf(1));
			g.RunUntil(() => enemy == null, 20);
			// The enemy dies in round 2, and the label counts against 30.
			Assert.Equal("2 / 30", Label(fi.RoundCtrl));
			g.RunUntil(() => fi.FightWin.activeSelf, 20);
			g.RunUntil(() => Level == "FightBalance", 20);
		});
	}

	[Fact]
	public void Battle_PassiveOnOwner_PlunderLoss()
	{
		Play(g =>
		{
			// Gives the passive effect a prefab to clone onto its owner.
			Resources.Add("xiyoudou_tx/zhandoutexiao/fx_aura", new GameObject("fx_aura"));
			FightControl f = ToFight(g, 2, Rx101(0, "{'OID':10,'SID':[401,402]}"));
			GameObject enemy;
			f.GetMemberById(10, out enemy);
			Assert.Equal("card_10002", Sprite(enemy, "Sprite_touxiang"));
			// The aura appears under the card in slot 10, and the lost plunder then goes back to
			// qiangduo.
			g.RunUntil(() => At(enemy, "fx_aura") != null, 20);
			g.RunUntil(() => f.GetComponent<FightIng>().FightFail.activeSelf, 20);
			g.RunUntil(() => Level == "qiangduo", 20);
			Assert.True(g.Get<CommonData>().IsjieSsuan());
			Assert.Equal(0, g.Get<CommonData>().SetRobResult());
		});
	}

	// Battle result
	[Fact]
	public void Result_RewardsAndBack()
	{
		// Two runs: a won battle in dungeon 60000 and a lost one in activity 70010.
		foreach (int fb in new[] { 60000, 70010 })
			Play(g =>
			{
				CommonData cd = g.Get<CommonData>();
				bool win = fb == 60000;
				cd.SetCurFBID(fb);
				cd.SetCurGKID(0);
				cd.SetFightType(1);
				cd.SetFightData(new FightData { nWin = win ? 1 : 0 });
				List<DropData> drops = new List<DropData> { new DropData { Type = 1, nID = 50 }, new DropData { Type = 3, nID = 99999 }, new DropData { Type = 4, nID = 20001 } };
				// Gold dropped after the eighth icon still counts.
				for (int i = 0; i < 6; i++) drops.Add(new DropData { Type = 3, nID = 30001 });
				// Nine drops against eight icons, with gold at 50 and 25.
				drops.Add(new DropData { Type = 1, nID = 25 });
				cd.SetFightDrop(drops);
				Enter(g, "FightBalance");
				FightReward r = RewardScene();
				Assert.Equal("10", Label(r, "Panel/Label_dengji"));
				Assert.Equal(win ? "175" : "0", Label(r, "Panel/Label_jinbi"));
				Assert.Equal(win ? "10" : "0", Label(r, "Panel/Label_jingyan"));
				// A loss shows no gold or experience and the nothing-gained icon.
				Assert.Equal(win ? "item_30001" : "yiwusuohuo", Sprite(r.IconTex[0]));
				if (win) Assert.Equal(g.Get<LoadData>().EquipList[20001].strImg, Sprite(r.IconTex[1]));
				g.Server.SetReplies(701, Q(Rx700(fb, "")));
				r.SendMessage("GoGKScene", null);
				Assert.Contains("'FBID':" + fb, Sent(g, 701));
				// A win goes back to Gate and a loss goes to huodong, and the fight type is reset
				// to -1 either way.
				g.RunUntil(() => Level == (win ? "Gate" : "huodong"));
				Assert.Equal(-1, cd.GetFightType());
			});
	}

	// World boss
	static ShijiebossControl BossScene()
	{
		return Build<ShijiebossControl>("MessageMain", s =>
		{
			s.playerjiangli = Row("Sprite_jiangli2", "Label_paiming,Label_shu");
			s.gridjiangli = W<UIGrid>(s.jiangli = Make("rewards"), "grid");
			s.jiangliFather = s.gridjiangli.transform;
			s.playerduihuan = Row("Sprite_icon", "Label_shuliang", "Button_duihuan", "OnJiangLiLingQuClick");
			s.duihuanFather = Kid(s.duihuan = Make("exchange"), "grid", typeof(UIGrid)).transform;
			s.alljiangli = new List<GameObject>();
			s.allduihuan = new List<GameObject>();
		});
	}

	static string Rx801(int revive) { return "{'Type':801,'WorldBossID':70001,'IsStart':1,'CurHP':5000,'MaxHP':20000,'LeftTime':3725,'ReviveTime':" + revive + ",'GongJi':3,'Rank':2}"; }

	[Fact]
	public void WorldBoss_StateReviveExchangeFight()
	{
		Play(g =>
		{
			Enter(g, "shijieboss");
			ShijiebossControl boss = BossScene();
			// Entering the boss scene sends Tx 800.
			Assert.Contains("'WorldBossID':70001", Sent(g, 800));
			Push(g, "{'Type':801,'WorldBossID':70001,'IsStart':0}", () => g.Get<LocatValue>().BossLocalValue.WorldBossID == 70001);
			boss.SendMessage("OnFightBottonClick", null);
			// Before the boss starts, the fight is refused.
			Says(g, MsgBoxInfo.NotGetTime);
			Push(g, Rx801(30), () => boss.BloodLab.text == "5000/20000");
			// A current HP of 5000 out of 20000 gives a fill of 0.25.
			Assert.Equal(0.25f, boss.BloodSprite.fillAmount, 3);
			Assert.Equal("2", boss.CurrentRank.text);
			// A LeftTime of 3725 s is 1:02:05, and the last digit is left open.
			Assert.StartsWith("1:02:0", boss.LeaveTime.text);
			// A ReviveTime of 30 shows the revive panel, and 0 later hides it.
			Assert.True(boss.FuHuo.activeSelf);
			boss.SendMessage("OnLiJiFuHuoClick", null);
			// Confirming the revive sends 804, and Result 1 shows NoYuanBao.
			Click(Boxes(g).SureMsgBox.Btn[0]);
			Assert.Contains("'WorldBossID':70001", Sent(g, 804));
			Push(g, "{'Type':805,'Result':1}", () => Error(g) != null);
			Says(g, MsgBoxInfo.NoYuanBao);
			boss.SendMessage("OnJiangLiMingXiClick", null);
			Assert.Equal("2-10", Label(boss.jiangliFather, "1/Label_paiming"));
			boss.SendMessage("OnDuiHuanClick", null);
			// The exchange row is named 10008, and its button sends 806 with ID 1.
			Click(boss.duihuanFather, "10008/Button_duihuan");
			Assert.Contains("'ID':1", Sent(g, 806));
			Push(g, "{'Type':807,'Result':0}", () => Error(g) == "兑换成功.");
			Push(g, Rx801(0), () => !boss.FuHuo.activeSelf);
			boss.SendMessage("OnFightBottonClick", null);
			g.Run(0.05f);
			Assert.Equal("battlebefore", Level);
			// Slot 4 holds the boss card 40010.
			Assert.Equal(40010, g.Get<CommonData>().GetFormationbyIndex(4));
		}, rx3 => rx3["Item"].Add(JsonMapper.ToObject(Q("{'SID':300,'ID':30301,'Locked':0,'num':10}"))));
	}

	// Plunder
	static Robbery RobberyScene()
	{
		return Build<Robbery>("RobberyMsg", r =>
		{
			r.RobberyItem = Row("Sprite (10001),Sprite_gailv1,Sprite_gailv2,Sprite (biankuang)", "Name,Cardlv,Sword", "Button_qiangduo", "OnClickRobbery");
			r.RobberyItemFather = Kid(r.RobberyPanel = Make("list"), "grid", typeof(UIGrid)).transform;
			r.Rob_Num = Make("times", typeof(UILabel));
			r.Result_Exp = Make("exp", typeof(UILabel));
			r.Result_Money = Make("money", typeof(UILabel));
			r.Result_item = new[] { Make("e0", typeof(UISprite)), Make("e1", typeof(UISprite)) };
			r.FightResult = Make("banner", typeof(UISprite));
			r.RobberyItems = new List<GameObject>();
		}, typeof(RobberySendMsg));
	}

	[Fact]
	public void Plunder_ListRobResult()
	{
		Play(g =>
		{
			CommonData cd = g.Get<CommonData>();
			Enter(g, "qiangduo");
			Robbery rob = RobberyScene();
			g.Run(0.05f);
			// Entering qiangduo sends Tx 1100.
			Assert.NotNull(g.Server.WaitFor(1100, 2000));
			Push(g, "{'Type':1101,'Times':5,'Result':[{'PID':20001,'Name':'Foe','Lv':9,'CardID':10002,'Times':0,'Value':900},"
				+ "{'PID':20002,'Name':'Weak','Lv':5,'CardID':10007,'Times':1,'Value':300}]}", () => rob.RobberyItems.Count == 4);
			Transform rows = rob.RobberyItemFather;
			// Each target row shows its own gailv sprite, and the second row gets the ICON_05
			// frame.
			Assert.Equal("gailv_3", Sprite(rows, "0/Sprite_gailv1"));
			Assert.Equal("gailv_2", Sprite(rows, "1/Sprite_gailv1"));
			Assert.Equal("ICON_05", Sprite(rows, "1/Sprite (biankuang)"));
			Click(rows, "1/Button_qiangduo");
			Assert.Contains("'PID':20002", Sent(g, 1102));
			// Reason 1 refuses the plunder as offline.
			Push(g, "{'Type':1105,'Reason':1}", () => Error(g) != null);
			Says(g, MsgBoxInfo.PlayerNoOnlineCanntQiangDuo);
			// With attribute 18 at 1 the click is refused locally, and at 0 it sends 1102.
			Change(g, 18, 1);
			Click(rows, "0/Button_qiangduo");
			Says(g, MsgBoxInfo.MianZhanStatusCanntQiangDuo);
			Change(g, 18, 0);
			Click(rows, "0/Button_qiangduo");
			Assert.Contains("'PID':20001", Sent(g, 1102));
			// Rx 1103 sets the enemy formation and starts a battle of type 2.
			Push(g, "{'Type':1103,'ZhenXing':[0,10002,0,0,10004,0,0,0,0]}", () => Level == "Battle");
			Assert.Equal(2, cd.GetFightType());
			// a won plunder battle ends in qiangduo with the settlement flag, as battle playback leaves it; then Rx 1104
			cd.GetRobResult(1);
			cd.SetIsCanQDJieSuan(true);
			// Waits until the settlement's experience is stored.
			Push(g, "{'Type':1104,'Exp':30,'Money':200,'Equips':[20001,20002]}", () => cd.SetRobExp() == 30);
			Enter(g, "qiangduo");
			rob = RobberyScene();
			g.Run(0.05f);
			// Re-entering qiangduo with the settlement flag shows the result panel.
			Assert.True(rob.RobberyResultPanel.activeSelf);
			Assert.Equal("qdzhandoushengli", Sprite(rob.FightResult));
			Assert.Equal("200", Label(rob.Result_Money));
			LoadData data = g.Get<LoadData>();
			Assert.Equal(data.EquipList[20001].strImg, Sprite(rob.Result_item[0]));
			Assert.Equal(data.EquipList[20002].strImg, Sprite(rob.Result_item[1]));
			// a lost plunder that follows shows no equipment, not the last win's
			cd.GetRobResult(0);
			cd.SetIsCanQDJieSuan(true);
			Push(g, "{'Type':1104,'Exp':5,'Money':0,'Equips':[]}", () => cd.SetRobExp() == 5);
			Enter(g, "qiangduo");
			rob = RobberyScene();
			g.Run(0.05f);
			Assert.True(rob.RobberyResultPanel.activeSelf);
			// The equipment icon is hidden after an empty Equips list.
			Assert.False(rob.Result_item[0].activeSelf);
		});
	}
}
