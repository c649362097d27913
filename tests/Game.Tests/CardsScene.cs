// Cards and bag: the player logged in; scenes built from specs "path|Component,...>function"
// (";" between, "!": inactive; "Label..."/"Sprite..."/"Background" get a widget); JSON with ' for ".
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Base for the card and bag tests. Each test object gets its own Game with a logged-in player, and
/// the test fails at Dispose if Player.Errors is not empty.
/// </summary>
public abstract class CardsTest : IDisposable
{
	protected readonly Game game = new Game();
	protected readonly LocatValue player;
	protected readonly ComChainingDate com;

	/// <summary>
	/// Login runs before any test body, so derived tests start from the player it returns;
	/// ComChainingDate is taken afterwards from the same game.
	/// </summary>
	protected CardsTest()
	{
		player = game.Login();
		com = game.Get<ComChainingDate>();
	}

	/// <summary>
	/// The finally block disposes the game even when the error assertion throws, so a failing test
	/// still releases it before the next test builds its own.
	/// </summary>
	public void Dispose()
	{
		try { Assert.Empty(Player.Errors); }
		finally { game.Dispose(); }
	}

	/// <summary>
	/// Resolves a bare component name from the game assembly first, then from the stubs as written,
	/// then as a UnityEngine type in the stubs; a name found in none of them gives null.
	/// </summary>
	static Type TypeOf(string n)
	{
		return Type.GetType(n + ", Assembly-CSharp") ?? Type.GetType(n + ", Stubs") ?? Type.GetType("UnityEngine." + n + ", Stubs");
	}

	/// <summary>
	/// Applies ';'-separated specs, each walked from root rather than from the previous spec,
	/// creates any missing path segment, and returns the object of the last spec. An existing child
	/// is found again by name, so 'Checkbox|UICheckbox;Checkbox|&gt;CheckKaPai' adds the checkbox
	/// once and the second spec only sets its function name.
	/// </summary>
	protected static GameObject At(GameObject root, string specs)
	{
		GameObject go = root;
		foreach (string spec in specs.Split(';'))
		{
			string[] p = spec.TrimStart('!').Split('|');
			go = root;
			// An empty path, as in '|UIButton,BoxCollider', puts the components on root itself.
			if (p[0].Length > 0)
				foreach (string name in p[0].Split('/'))
				{
					Transform t = go.transform.Find(name);
					if (t == null) { t = new GameObject(name).transform; t.parent = go.transform; }
					go = t.gameObject;
				}
			// Without a '|' there is nothing to add; after it, the part before '>' lists
			// components and the part after '>' is the function name.
			string[] c = p.Length > 1 ? p[1].Split('>') : new[] { "" };
			foreach (string n in c[0].Split(',')) if (n.Length > 0) go.AddComponent(TypeOf(n));
			// The automatic widgets come after the listed components, so 'Face|UISprite' keeps a
			// single UISprite, while a bare 'Label(name)' or 'Sprite_touxiang' gets a UILabel or
			// UISprite from its name.
			if (go.GetComponent<UIWidget>() == null && go.name.StartsWith("Label")) go.AddComponent<UILabel>();
			if (go.GetComponent<UIWidget>() == null && (go.name.StartsWith("Sprite") || go.name == "Background")) go.AddComponent<UISprite>();
			if (c.Length > 1)
			{
				// The function name goes to whichever of Press and UICheckbox the object already
				// has, and is dropped if it has neither.
				if (go.GetComponent<Press>() != null) go.GetComponent<Press>().functionName = c[1];
				if (go.GetComponent<UICheckbox>() != null) go.GetComponent<UICheckbox>().functionName = c[1];
			}
			// The '!' was stripped before the path was read, and the object is deactivated only
			// after its components were added.
			if (spec.StartsWith("!")) go.SetActive(false);
		}
		return go;
	}

	/// <summary>
	/// A leading '!' makes the root inactive before any children are built, as the templates such
	/// as '!carditem' need.
	/// </summary>
	protected static GameObject Tree(string name, string specs = "")
	{
		GameObject root = new GameObject(name.TrimStart('!'));
		if (name.StartsWith("!")) root.SetActive(false);
		if (specs.Length > 0) At(root, specs);
		return root;
	}

	/// <summary>
	/// Builds five numbered children; for example, 'Xingxing/Sprite' gives Xingxing/Sprite1 through
	/// Xingxing/Sprite5.
	/// </summary>
	protected static void Stars(GameObject root, string prefix)
	{
		for (int i = 1; i <= 5; i++) At(root, prefix + i);
	}

	/// <summary>
	/// Gives each unset public field a child named after the field: a GameObject field gets the
	/// child, a Transform field gets its transform, and any other non-abstract component type gets
	/// a new component there. A null component array gets three elements on children name0 to
	/// name2, each filled in turn. Fields already holding an object are kept, so callers set placed
	/// ones first. Non-widget MonoBehaviours it creates are filled recursively.
	/// </summary>
	protected static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			Type t = f.FieldType;
			if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()) && f.GetValue(c) == null)
			{
				Array a = Array.CreateInstance(t.GetElementType(), 3);
				for (int i = 0; i < 3; i++) a.SetValue(Fill(At(c.gameObject, f.Name + i).AddComponent(t.GetElementType())), i);
				f.SetValue(c, a);
			}
			// Array fields and other non-component fields stop here, since their type is neither
			// GameObject nor a Component.
			if (f.GetValue(c) as UnityEngine.Object != null || t.IsAbstract || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))) continue;
			GameObject go = At(c.gameObject, f.Name);
			object v = t == typeof(GameObject) ? go : t == typeof(Transform) ? (object)go.transform : go.AddComponent(t);
			f.SetValue(c, v);
			if (v is MonoBehaviour && !(v is UIWidget)) Fill((Component)v);
		}
		return c;
	}

	protected static T Get<T>(GameObject root, string path) where T : class => root.transform.Find(path).gameObject.GetComponent<T>();
	protected static string Text(GameObject root, string path) => Get<UILabel>(root, path).text;
	protected static void Click(GameObject root, string path) => root.transform.Find(path).gameObject.SendMessage("OnClick");
	protected static void Do(Component c, string function, object arg = null) => c.gameObject.SendMessage(function, arg);

	/// <summary>
	/// LoadLevel only marks the level as pending, so one frame is run to switch to it. MessageMain
	/// is built after that frame, so the level switch cannot remove it, and it stays inactive with
	/// its components until Open.
	/// </summary>
	protected static GameObject Level(string level, params Type[] components)
	{
		Application.LoadLevel(level);
		Player.Frame(0.05f);
		GameObject main = Tree("!MessageMain");
		foreach (Type t in components) main.AddComponent(t);
		return main;
	}

	/// <summary>
	/// Activation plus one 0.05 s frame lets the panel's components run for a frame before the test
	/// reads them.
	/// </summary>
	protected static T Open<T>(GameObject main) where T : Component
	{
		main.SetActive(true);
		Player.Frame(0.05f);
		return main.GetComponent<T>();
	}

	/// <summary>
	/// Makes n checkboxes at 1/Checkbox to n/Checkbox under root, each calling function, and points
	/// them at the top object of root's hierarchy. For At(main, 'f1') that top object is the
	/// MessageMain object carrying the controller.
	/// </summary>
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

	protected void Tip(MsgBoxInfo id) => Tip(game.Get<LoadData>().MsgBoxInfoList[id].Content);

	/// <summary>
	/// Reads the error box when its main object is active and otherwise the confirm box, so either
	/// kind of message is checked with one call.
	/// </summary>
	protected void Tip(string text)
	{
		MessageBoxCtr b = game.Get<CommonData>().msgBoxCtr;
		Assert.Equal(text, (b.ErrorMsgBox.MsgBoxMainObj.activeSelf ? b.ErrorMsgBox : b.SureMsgBox).Content.text);
	}

	protected void Sure() => game.Get<CommonData>().msgBoxCtr.SureMsgBox.Btn[0].gameObject.SendMessage("OnClick");
	/// <summary>
	/// Lets JSON be written with single quotes; for example, {'Type':202} becomes {"Type":202}.
	/// </summary>
	protected static string J(string s) => s.Replace('\'', '"');
	/// <summary>
	/// Waits for a message of that type with a limit of 2000 and checks that it contains the
	/// fragment; when no message comes, the text none stands in, so the check fails as a mismatch.
	/// </summary>
	protected void Sent(int type, string fragment) => Assert.Contains(J(fragment), game.Server.WaitFor(type, 2000) ?? "none");
	protected void NotSent(int type) => Assert.Null(game.Server.WaitFor(type, 200));
	protected void Reply(int type, params string[] json) => game.Server.SetReplies(type, Array.ConvertAll(json, J));
	protected void Push(string json) => game.Server.Send(J(json));

	/// <summary>
	/// The flag is cleared before the 202 push, so Until waits for the change this push causes
	/// rather than stopping on an earlier one. For example, Att(1, 50) sends
	/// {'Type':202,'Changed':[{'Type':1,'Value':50}]}.
	/// </summary>
	protected void Att(int type, int value)
	{
		com.GIsChangeAttributePlayer = false;
		Push("{'Type':202,'Changed':[{'Type':" + type + ",'Value':" + value + "}]}");
		Until(() => com.GIsChangeAttributePlayer);
	}

	protected void Until(Func<bool> condition) => game.RunUntil(condition);

	/// <summary>Rx 204 adding items: server id, item id pairs.</summary>
	protected void Items(params int[] sidId)
	{
		string json = "";
		// Item 30301 is sent with ItemNum 10 and every other item with 1. Each entry starts with a
		// comma that Substring(1) drops below, so at least one pair is needed.
		for (int i = 0; i < sidId.Length; i += 2) json += ",{'ServerID':" + sidId[i] + ",'Id':" + sidId[i + 1] + ",'Locked':0,'ItemNum':" + (sidId[i + 1] == 30301 ? 10 : 1) + "}";
		// The target count is taken before the push, so each pair must add a new entry; for
		// example, 4 items plus Items(7, 101, 8, 102) waits for 6.
		int count = player.myItems.Count + sidId.Length / 2;
		Push("{'Type':204,'AllItems':[" + json.Substring(1) + "]}");
		Until(() => player.myItems.Count == count);
	}

	/// <summary>
	/// Card(5, 101, 3) gives a type 208 message with 'SID':5,'Id':101,'Lev':3, equip 0,0,0,0, an
	/// empty skill list and fixed other stats.
	/// </summary>
	protected static string Card(int sid, int id, int lev, string equip = "0,0,0,0", string skill = "") =>
		"{'Type':208,'SID':" + sid + ",'Id':" + id + ",'LK':0,'Lev':" + lev + ",'Exp':0,'BV':1,'HP':1,'equip':[" + equip + "],'skill':[" + skill + "],'AS':[0,0,0]}";

	/// <summary>
	/// Sets the bag and return states and resets the card, equipment and item filter arrays to 5, 5
	/// and 2 entries before the beibao level loads. It then builds the bag scene, sets the fields
	/// that need a particular place, and lets Fill create the rest before opening it.
	/// </summary>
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
		At(bag, "Card;Equipment;daoju;xiaobiaoqian/Sum|UILabel");
		main.AddComponent<SpringPanel>();
		c.CardFather = At(main, "cards|UIGrid").transform;
		c.EquipFather = At(main, "equips|UIGrid").transform;
		c.ItemFather = At(main, "items|UIGrid").transform;
		// At returns the sprite, so its parent, the button object, is the one stored.
		c.m_goCardButton = At(bag, "TopPanel/Card_B_Button/Sprite (kapai1)").transform.parent.gameObject;
		c.m_goEquipButton = At(bag, "TopPanel/Equip_Button/Sprite (kapai1)").transform.parent.gameObject;
		c.m_goItemButton = At(bag, "TopPanel/Item_B_Button/Sprite (kapai1)").transform.parent.gameObject;
		// Each child of TopPanel, which here means the three buttons made above, gets UIButton and
		// BoxCollider through an empty path.
		foreach (Transform t in At(bag, "TopPanel").transform) At(t.gameObject, "|UIButton,BoxCollider");
		c.m_ucSelectCard = Filters(At(main, "f1"), 5, "OnClickSelectCard");
		c.m_ucSelectEquip = Filters(At(main, "f2"), 5, "OnClickSelectEquip");
		c.m_ucSelectItem = Filters(At(main, "f3"), 2, "OnClickSelectItem");
		// These are the row parts shared by all three prefabs. Each prefab appends '|>Name', an
		// empty-path spec that sets the function name on the row root's Press, such as
		// BtnKaPaiHorizontal for the card row.
		string row = "|Press,UIButton;Checkbox|UICheckbox;Button_suo|Press,UIButton;Button_suo/Sprite (suo);Sprite (tuodongtiao);";
		c.CardPre = Tree("!carditem", row + "|>BtnKaPaiHorizontal;Checkbox|>CheckKaPai;Button_suo|>KaPaiSuo;Face|UISprite;Label(name);Label(LV);Label(money);ditu|UISprite,Press>ClickCardFace");
		c.ItemPre = Tree("!item", row + "|>BtnDaoJuHorizontal;Checkbox|>CheckDaoJu;Button_suo|>DaoJuSuo;Sprite_ID;Label_Name;Label_cost;Label_Info;Button|Press>UseDaoJu;Count/Label_Count;Count/Label_X;!Button_duihuan|Press>OnDuiHuanClick");
		c.EquipPre = Tree("!equipitem", row + "|>BtnZhuangBeiHorizontal;Checkbox|>CheckZhuangBei;Button_suo|>ZhuangBeiSuo;Label_Name;Label_cost;Label_DF;btn_icon/Background;Sprite(waikuang)");
		Stars(c.CardPre, "Xingxing/Sprite");
		Stars(c.EquipPre, "Xingxing/Sprite");
		// Fill comes last so the fields set above are kept.
		return Open<BagControl>(Fill(c).gameObject);
	}

	protected hinfoControl Hinfo()
	{
		GameObject main = Level("Hinfo", typeof(hinfoControl), typeof(HinfoMsgCtoS));
		hinfoControl h = main.GetComponent<hinfoControl>();
		// The row ends in 'Sprite (biankuang)|>ClickFace' with no ';', so appending ZhuJiang or
		// DuiYuan makes the function names ClickFaceZhuJiang and ClickFaceDuiYuan.
		string row = "|Press>SelectOneHinfo;Sprite_touxiang;Label_name;Label_lv;Label_xueliang;Label_lingdaoli;Label_zhanli;Sprite (biankuang)|Press;Sprite (suotou);chuzhan/Sprite (chuzhanzhong);Checkbox|UICheckbox>OnActivate;Sprite (biankuang)|>ClickFace";
		h.HinfoZhuJiangPrefab = Tree("!zhujiang", row + "ZhuJiang");
		h.HinfoDuiYuanPrefab = Tree("!duiyuan", row + "DuiYuan");
		Stars(h.HinfoZhuJiangPrefab, "xingxing/Sprite_");
		Stars(h.HinfoDuiYuanPrefab, "xingxing/Sprite_");
		h.messagemain = main;
		h.m_ucSelectCard = Filters(At(main, "filter"), 5, "OnClickSelectCard");
		Fill(h);
		// These objects are not set before Fill, so these lines run after it.
		At(h.hinfoZhuJiangparent, "TopPanel/Label_tongshuaili");
		At(h.hinfoDuiYuanparent, "TopPanel/Label_tongshuaili;TopPanel/Label_chengyuan");
		h.HinfoZhuJiangPrefabFather.gameObject.AddComponent<UIGrid>();
		h.HinfoDuiYuanPrefabFather.gameObject.AddComponent<UIGrid>();
		return Open<hinfoControl>(main);
	}

	protected void Hero(string path)
	{
		hinfoControl h = Hinfo();
		// Clicks the row at path under the list whose parent object is active.
		Click((h.hinfoZhuJiangparent.activeSelf ? h.HinfoZhuJiangPrefabFather : h.HinfoDuiYuanPrefabFather).gameObject, path);
	}

	protected static void Gone(GameObject root, string path) => Assert.Null(root.transform.Find(path));

	protected Hdeploy Detail()
	{
		GameObject main = Level("Hdeploy", typeof(Hdeploy), typeof(MsgSendHdeploy));
		Hdeploy h = main.GetComponent<Hdeploy>();
		// Fill(h) returns h, so the skill icons it made get UIButton and TweenColor on themselves
		// through an empty path.
		foreach (UISprite u in Fill(h).AwakeUpSKillIcon) At(u.gameObject, "|UIButton,TweenColor");
		string specs = "kapai|UIButton,Press;kapai/Sprite_biankuang;kapai/Sprite_kapai;Button_czjn;skill/Sprite (xiaojinengkuang01);skill/Sprite (xiaojinengkuang02);skill/Sprite_skill1|UIButton;skill/Sprite_skill2|UIButton";
		// For wuqi this appends Button_wuqi|UIButton,Press;Button_wuqi/Sprite
		// (wuqi);Button_wuqi/Background, and the last of these gets a UISprite from its name.
		foreach (string e in new[] { "wuqi", "zhuangbei", "zuoqi" }) specs += ";Button_" + e + "|UIButton,Press;Button_" + e + "/Sprite (" + e + ");Button_" + e + "/Background";
		foreach (string l in new[] { "shengming", "fafang", "fagong", "minzhong", "wufang", "wugong", "zhandouli" }) specs += ";Label_" + l;
		At(h.mainHdeploy, specs);
		Stars(h.mainHdeploy, "kapai/xingxing/Sprite_");
		// Each of the three star objects gets three star sprites as children.
		foreach (GameObject g in new[] { h.tianfuStar1, h.tianfuStar2, h.tianfuStarCur }) At(g, "Sprite1 (xingxing);Sprite2 (xingxing);Sprite3 (xingxing)");
		return Open<Hdeploy>(main);
	}
}
