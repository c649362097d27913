// Cards and bag (issue 7): the player logged in, and the scenes of jobs 22-29 built as the editor made
// them, from specs "path|Component,Component>function" (";" between specs, "!" first: inactive), with
// the real components. Messages in JSON are written with ' for ".
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public abstract class CardsTest : IDisposable
{
	protected readonly Game game = new Game();
	protected readonly LocatValue player;
	protected readonly ComChainingDate com;

	protected CardsTest()
	{
		player = game.Login();
		com = game.Get<ComChainingDate>();
	}

	public void Dispose()
	{
		try { Assert.Empty(Player.Errors); }
		finally { game.Dispose(); }
	}

	static Type TypeOf(string n)
	{
		return Type.GetType(n + ", Assembly-CSharp") ?? Type.GetType(n + ", Stubs") ?? Type.GetType("UnityEngine." + n + ", Stubs");
	}

	/// <summary>Makes or finds the objects of the specs under root; returns the last.</summary>
	protected static GameObject At(GameObject root, string specs)
	{
		GameObject go = root;
		foreach (string spec in specs.Split(';'))
		{
			string[] p = spec.TrimStart('!').Split('|');
			go = root;
			if (p[0].Length > 0)
				foreach (string name in p[0].Split('/'))
				{
					Transform t = go.transform.Find(name);
					if (t == null) { t = new GameObject(name).transform; t.parent = go.transform; }
					go = t.gameObject;
				}
			string[] c = p.Length > 1 ? p[1].Split('>') : new[] { "" };
			foreach (string n in c[0].Split(',')) if (n.Length > 0) go.AddComponent(TypeOf(n));
			if (c.Length > 1)
			{
				if (go.GetComponent<Press>() != null) go.GetComponent<Press>().functionName = c[1];
				if (go.GetComponent<UICheckbox>() != null) go.GetComponent<UICheckbox>().functionName = c[1];
			}
			if (spec.StartsWith("!")) go.SetActive(false);
		}
		return go;
	}

	protected static GameObject Tree(string name, string specs = "")
	{
		GameObject root = new GameObject(name.TrimStart('!'));
		if (name.StartsWith("!")) root.SetActive(false);
		if (specs.Length > 0) At(root, specs);
		return root;
	}

	/// <summary>Stars 1..5 named prefix + n under root.</summary>
	protected static void Stars(GameObject root, string prefix)
	{
		for (int i = 1; i <= 5; i++) At(root, prefix + i + "|UISprite");
	}

	/// <summary>Gives each unset inspector field of c (objects, transforms, widgets, parts) a child of its own.</summary>
	protected static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			Type t = f.FieldType;
			if (f.GetValue(c) as UnityEngine.Object != null || t.IsAbstract || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))) continue;
			GameObject go = At(c.gameObject, f.Name);
			object v = t == typeof(GameObject) ? go : t == typeof(Transform) ? (object)go.transform : go.AddComponent(t);
			f.SetValue(c, v);
			if (v is MonoBehaviour && !(v is UIWidget)) Fill((Component)v);
		}
		return c;
	}

	protected static T Get<T>(GameObject root, string path) where T : class { return root.transform.Find(path).gameObject.GetComponent<T>(); }

	protected static string Text(GameObject root, string path) { return Get<UILabel>(root, path).text; }

	protected static void Click(GameObject root, string path) { root.transform.Find(path).gameObject.SendMessage("OnClick"); }

	protected static void Do(Component c, string function, object arg = null) { c.gameObject.SendMessage(function, arg); }

	/// <summary>Loads the level and makes its "MessageMain", inactive until the caller has set its fields.</summary>
	protected static GameObject Level(string level, params Type[] components)
	{
		Application.LoadLevel(level);
		Player.Frame(0.05f);
		GameObject main = Tree("!MessageMain");
		foreach (Type t in components) main.AddComponent(t);
		return main;
	}

	protected static T Open<T>(GameObject main) where T : Component
	{
		main.SetActive(true);
		Player.Frame(0.05f);
		return main.GetComponent<T>();
	}

	/// <summary>Filter checkboxes under parents named 1..n, sending to the root (MessageMain).</summary>
	protected static UICheckbox[] Filters(GameObject root, int n, string function)
	{
		UICheckbox[] boxes = new UICheckbox[n];
		for (int i = 0; i < n; i++)
		{
			boxes[i] = At(root, (i + 1) + "/Checkbox|UICheckbox>" + function).GetComponent<UICheckbox>();
			boxes[i].eventReceiver = root.transform.root.gameObject;
		}
		return boxes;
	}

	protected void Tip(MsgBoxInfo id) { Tip(game.Get<LoadData>().MsgBoxInfoList[id].Content); }

	/// <summary>Asserts the error or sure box shows the text.</summary>
	protected void Tip(string text)
	{
		MessageBoxCtr b = game.Get<CommonData>().msgBoxCtr;
		Assert.Equal(text, (b.ErrorMsgBox.MsgBoxMainObj.activeSelf ? b.ErrorMsgBox : b.SureMsgBox).Content.text);
	}

	protected void Sure() { game.Get<CommonData>().msgBoxCtr.SureMsgBox.Btn[0].gameObject.SendMessage("OnClick"); }

	protected static string J(string s) { return s.Replace('\'', '"'); }

	protected void Sent(int type, string fragment) { Assert.Contains(J(fragment), game.Server.WaitFor(type, 2000) ?? "none"); }

	protected void NotSent(int type) { Assert.Null(game.Server.WaitFor(type, 200)); }

	protected void Reply(int type, params string[] json) { game.Server.SetReplies(type, Array.ConvertAll(json, J)); }

	protected void Push(string json) { game.Server.Send(J(json)); }

	/// <summary>Rx 202: one player attribute (ChangeAtt) changes.</summary>
	protected void Att(int type, int value)
	{
		com.GIsChangeAttributePlayer = false;
		Push("{'Type':202,'Changed':[{'Type':" + type + ",'Value':" + value + "}]}");
		Until(() => com.GIsChangeAttributePlayer);
	}

	protected void Until(Func<bool> condition) { game.RunUntil(condition); }

	/// <summary>A card as Rx 200 and 208 carry it.</summary>
	protected static string Card(int sid, int id, int lev, string equip = "0,0,0,0", string skill = "")
	{
		return "{'Type':208,'SID':" + sid + ",'Id':" + id + ",'LK':0,'Lev':" + lev + ",'Exp':0,'BV':1,'HP':1,'equip':[" + equip + "],'skill':[" + skill + "],'AS':[0,0,0]}";
	}

	/// <summary>The bag (beibao) in a bag state and return state, as the other screens open it.</summary>
	protected BagControl Bag(int state = 0, int ret = 0)
	{
		com.gCurrBagState = state;
		com.gCurrBagReturnState = ret;
		SelectType st = SelectType.GetInstance();
		st.m_arrCardSelect = new int[5];
		st.m_arrEquipSelect = new int[5];
		st.m_arrItemSelect = new int[2];
		st.InitSelectType();
		GameObject main = Level("beibao", typeof(BagControl), typeof(MsgSendBag));
		GameObject bag = At(Tree("UI Root (2D)"), "Camera/Anchor/PanelXMB/Bag");
		BagControl c = main.GetComponent<BagControl>();
		c.messageMain = main;
		string[] tabs = { "Card", "Equipment", "daoju" }, buttons = { "Card_B_Button", "Equip_Button", "Item_B_Button" };
		Transform[] grids = new Transform[3];
		GameObject[] tops = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			grids[i] = At(bag, tabs[i] + "/View|SpringPanel;" + tabs[i] + "/View/Grid|UIGrid").transform;
			tops[i] = At(bag, "TopPanel/" + buttons[i] + "/Sprite (kapai1)|UISprite;TopPanel/" + buttons[i] + "|UIButton,BoxCollider");
		}
		c.CardFather = grids[0];
		c.EquipFather = grids[1];
		c.ItemFather = grids[2];
		c.m_goCardButton = tops[0];
		c.m_goEquipButton = tops[1];
		c.m_goItemButton = tops[2];
		At(bag, "xiaobiaoqian/Sum|UILabel");
		c.m_ucSelectCard = Filters(At(main, "f1"), 5, "OnClickSelectCard");
		c.m_ucSelectEquip = Filters(At(main, "f2"), 5, "OnClickSelectEquip");
		c.m_ucSelectItem = Filters(At(main, "f3"), 2, "OnClickSelectItem");
		string row = "|Press,UIButton;Checkbox|UICheckbox;Button_suo|Press,UIButton;Button_suo/Sprite (suo)|UISprite;Sprite (tuodongtiao);";
		c.CardPre = Tree("!carditem", row + "|>BtnKaPaiHorizontal;Checkbox|>CheckKaPai;Button_suo|>KaPaiSuo;Face|UISprite;Label(name)|UILabel;Label(LV)|UILabel;Label(money)|UILabel;ditu|UISprite,Press>ClickCardFace");
		c.ItemPre = Tree("!item", row + "|>BtnDaoJuHorizontal;Checkbox|>CheckDaoJu;Button_suo|>DaoJuSuo;Sprite_ID|UISprite;Label_Name|UILabel;Label_cost|UILabel;Label_Info|UILabel;Button|Press>UseDaoJu;Count/Label_Count|UILabel;Count/Label_X|UILabel;!Button_duihuan|Press>OnDuiHuanClick");
		c.EquipPre = Tree("!equipitem", row + "|>BtnZhuangBeiHorizontal;Checkbox|>CheckZhuangBei;Button_suo|>ZhuangBeiSuo;Label_Name|UILabel;Label_cost|UILabel;Label_DF|UILabel;btn_icon/Background|UISprite;Sprite(waikuang)|UISprite");
		Stars(c.CardPre, "Xingxing/Sprite");
		Stars(c.EquipPre, "Xingxing/Sprite");
		return Open<BagControl>(Fill(c).gameObject);
	}

	/// <summary>Team selection (Hinfo): the leader panel when com says so, else the member panel.</summary>
	protected hinfoControl Hinfo()
	{
		GameObject main = Level("Hinfo", typeof(hinfoControl), typeof(HinfoMsgCtoS));
		hinfoControl h = main.GetComponent<hinfoControl>();
		string row = "|Press>SelectOneHinfo;Sprite_touxiang|UISprite;Label_name|UILabel;Label_lv|UILabel;Label_xueliang|UILabel;Label_lingdaoli|UILabel;Label_zhanli|UILabel;Sprite (biankuang)|UISprite,Press;Sprite (suotou);chuzhan/Sprite (chuzhanzhong)|UISprite;Checkbox|UICheckbox>OnActivate;Sprite (biankuang)|>ClickFace";
		h.HinfoZhuJiangPrefab = Tree("!zhujiang", row + "ZhuJiang");
		h.HinfoDuiYuanPrefab = Tree("!duiyuan", row + "DuiYuan");
		Stars(h.HinfoZhuJiangPrefab, "xingxing/Sprite_");
		Stars(h.HinfoDuiYuanPrefab, "xingxing/Sprite_");
		h.messagemain = main;
		h.m_ucSelectCard = Filters(At(main, "filter"), 5, "OnClickSelectCard");
		Fill(h);
		At(h.hinfoZhuJiangparent, "TopPanel/Label_tongshuaili|UILabel");
		At(h.hinfoDuiYuanparent, "TopPanel/Label_tongshuaili|UILabel;TopPanel/Label_chengyuan|UILabel");
		h.HinfoZhuJiangPrefabFather.gameObject.AddComponent<UIGrid>();
		h.HinfoDuiYuanPrefabFather.gameObject.AddComponent<UIGrid>();
		return Open<hinfoControl>(main);
	}

	/// <summary>Opens Hinfo and clicks the row path on the panel it shows.</summary>
	protected void Hero(string path)
	{
		hinfoControl h = Hinfo();
		Click((h.hinfoZhuJiangparent.activeSelf ? h.HinfoZhuJiangPrefabFather : h.HinfoDuiYuanPrefabFather).gameObject, path);
	}

	protected static void Gone(GameObject root, string path) { Assert.Null(root.transform.Find(path)); }

	/// <summary>Hero detail (Hdeploy) with its MsgSendHdeploy.</summary>
	protected Hdeploy Detail()
	{
		GameObject main = Level("Hdeploy", typeof(Hdeploy), typeof(MsgSendHdeploy));
		Hdeploy h = main.GetComponent<Hdeploy>();
		h.AwakeUpSKillIcon = new UISprite[3];
		for (int i = 0; i < 3; i++) h.AwakeUpSKillIcon[i] = At(main, "awake" + i + "|UISprite,UIButton,TweenColor").GetComponent<UISprite>();
		Fill(h);
		string specs = "kapai|UIButton,Press;kapai/Sprite_biankuang|UISprite;kapai/Sprite_kapai|UISprite;Button_czjn;skill/Sprite (xiaojinengkuang01);skill/Sprite (xiaojinengkuang02);skill/Sprite_skill1|UISprite,UIButton;skill/Sprite_skill2|UISprite,UIButton";
		foreach (string e in new[] { "wuqi", "zhuangbei", "zuoqi" }) specs += ";Button_" + e + "|UIButton,Press;Button_" + e + "/Sprite (" + e + ")|UISprite;Button_" + e + "/Background|UISprite";
		foreach (string l in new[] { "shengming", "fafang", "fagong", "minzhong", "wufang", "wugong", "zhandouli" }) specs += ";Label_" + l + "|UILabel";
		At(h.mainHdeploy, specs);
		Stars(h.mainHdeploy, "kapai/xingxing/Sprite_");
		foreach (GameObject g in new[] { h.tianfuStar1, h.tianfuStar2, h.tianfuStarCur }) At(g, "Sprite1 (xingxing);Sprite2 (xingxing);Sprite3 (xingxing)");
		return Open<Hdeploy>(main);
	}
}
