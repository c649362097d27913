// The objects the main page and shell scripts look up, built as each level loads, and the persistent
// ones of the boot scene they use (music, curtain, tutorial prefabs, stage box buttons).
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the objects that the main page and shell scripts look up, and keeps the ones tests read
/// back. The constructor adds persistent music, tutorial prefabs and the curtain once; Build then
/// adds a level's objects each time Player calls it for a level.
/// </summary>
public class Shell
{
	/// <summary>
	/// Set by Build and its helpers for the level loaded last; fields that belong to other levels
	/// keep their older objects or stay null.
	/// </summary>
	public GameObject Main, Anchor, Top, Chat, Notice, TipPrefab, MainMusic, BattleMusic, ChangeBtn;
	public UISprite VipBadge, Fore, Back;
	public UILabel InputAccount, InputPassword;
	public UIFilledSprite ExpBar;
	public UICheckbox MusicBox, EffectBox, LeadBox;

	public Shell(Game game)
	{
		// Music, its two sources and the prefabs hang under the persistent root, so they outlive
		// level loads.
		GameObject root = game.DontDestory;
		MainMusic = Path(root, "MainMusic");
		MainMusic.AddComponent<AudioSource>();
		BattleMusic = Path(root, "BattleMusic");
		BattleMusic.AddComponent<AudioSource>();
		GameObject music = Path(root, "Music");
		// Music is inactive while ListMusic is filled, so its start-up code sees both sources once
		// it is activated.
		music.SetActive(false);
		music.AddComponent<Music>().ListMusic.AddRange(new[] { MainMusic, BattleMusic });
		music.SetActive(true);

		GameObject prefabs = Path(root, "Prefabs");
		// Prefabs stays inactive because its children are templates; the main page test finds a
		// "(Clone)" of the tip rather than the tip itself.
		prefabs.SetActive(false);
		XinShouYinDao wizard = game.Get<XinShouYinDao>();
		wizard.arrows = Path(prefabs, "arrows");
		wizard.dialog = Path(prefabs, "dialog");
		Label(wizard.dialog, "Lbl_neirong");
		Button(wizard.dialog, "Button_skip", null, null);
		TipPrefab = Path(prefabs, "dengjitishi");
		Path(TipPrefab, "Sprite_kaifang").AddComponent<UISprite>();
		// Registered under this path so a Resources lookup of the tip returns this prefab.
		Resources.Add("changjing/dengjitishi/dengjitishi", TipPrefab);

		GameObject curtain = new GameObject("LoadFX");
		curtain.SetActive(false);
		LoadFX fx = curtain.AddComponent<LoadFX>();
		(fx.m_gUp = Path(curtain, "Up")).transform.localPosition = new Vector3(0, 750, 0);
		(fx.m_gDown = Path(curtain, "Down")).transform.localPosition = new Vector3(0, -750, 0);
		(fx.m_collider = curtain.AddComponent<BoxCollider>()).enabled = false;
		curtain.SetActive(true);
		// Build is handed to Player as the level-content hook; Load depends on it to have each
		// level's objects in place.
		Player.LevelContent = Build;
	}

	/// <summary>Loads a level and runs the frames that apply and start it.</summary>
	public void Load(string level)
	{
		Application.LoadLevel(level);
		Player.Frame(0.05f);
		Player.Frame(0.05f);
	}

	void Build(string level)
	{
		// These three levels get no UI root, MessageMain or other shell objects.
		if (level == "LOGO2" || level == "denglu" || level == "Fight") return;
		Anchor = Path(null, "UI Root (2D)/Camera/Anchor");
		// The camera goes on Anchor's parent, the object named Camera.
		Anchor.transform.parent.gameObject.AddComponent<Camera>();
		Main = new GameObject("MessageMain");
		// As in the prefab screen, MessageMain is inactive while its components are added and
		// wired, so they start only after every field is set.
		Main.SetActive(false);
		Main.AddComponent<CommonButton>();
		// Holds the objects Zhuye builds inactive; they are activated after MessageMain, so their
		// scripts start after MessageMain's.
		GameObject[] later = new GameObject[0];
		if (level == "zhuye") later = Zhuye();
		if (level == "Hinfo") Path(Anchor, "PanelXMB/UItexture/Panel/Hinfo/GridePanel/Grid/0/Sprite (tuodongtiao)");
		if (level == "FightBalance")
		{
			PlayerInfo info = Main.AddComponent<PlayerInfo>();
			info.playerMoney = Label(Anchor, "Money");
			info.getGold = Label(Anchor, "GetGold");
			info.getExp = Label(Anchor, "GetExp");
			info.level = Label(Anchor, "Level");
			// Kept as ExpBar so tests can read its fillAmount directly.
			info.expBar = (ExpBar = Path(Anchor, "ExpBar").AddComponent<UIFilledSprite>()).gameObject;
		}
		if (level == "Vip")
		{
			Vip vip = Main.AddComponent<Vip>();
			vip.foreVip = (Fore = Path(Anchor, "fore").AddComponent<UISprite>()).gameObject;
			vip.backVip = (Back = Path(Anchor, "back").AddComponent<UISprite>()).gameObject;
			vip.foreVipContent = Label(Anchor, "foreText");
			vip.backVipContent = Label(Anchor, "backText");
		}
		if (level == "xitongshezhi") Settings();
		Main.SetActive(true);
		foreach (GameObject go in later) go.SetActive(true);
	}

	GameObject[] Zhuye()
	{
		// Five team slots named 1 to 5, each tagged Buttons with a Face sprite and an LV label,
		// send RefHinfo1 to RefHinfo5 to MessageMain.
		Top = Path(Anchor, "PanelXMB/Homepage/TopPanel");
		for (int i = 1; i <= 5; i++)
		{
			GameObject slot = Button(Top, i.ToString(), Main, "RefHinfo" + i);
			slot.tag = "Buttons";
			Path(slot, "Face").AddComponent<UISprite>();
			Label(slot, "LV");
		}
		Path(Top, "Cultivation").AddComponent<UIFilledSprite>();
		Label(Top, "Commandersum");
		Label(Top, "Sword");
		VipBadge = Path(Top, "Vip").AddComponent<UISprite>();

		Chat = Path(Anchor, "Chat");
		Chat.SetActive(false);
		GameObject ditu = Path(Chat, "liaotian/ditu");
		Label(ditu, "TextList").AddComponent<UITextList>();
		// The label is made first, then UIInput is added to its parent, Input.
		Label(Path(ditu, "Input"), "Label").transform.parent.gameObject.AddComponent<UIInput>();
		foreach (string b in new[] { "Button_menpai", "Button_quanbu", "Button_shijie" })
			Path(Button(Path(Chat, "liaotian"), b, Chat, "SetChannelClick"), "Background").AddComponent<UISprite>();
		Button(ditu, "Button_huiche", Chat, "SetEnterClick");
		Button(ditu, "Button_fanhui", Chat, "SetBackClick");
		Chat.AddComponent<ChatCtr>();
		Button(Anchor, "Button_chat", Main, "SetChatVisable");
		Button(Anchor, "Button_fight", Main, "SetzhuyeButtonChange");
		Button(Anchor, "Button_xinyuan", Main, "SetzhuyeButtonChange");
		Path(Anchor, "NoticePanel").AddComponent<UIPanel>();
		Notice = Path(Anchor, "NoticePanel/Announcement");
		Notice.SetActive(false);
		Notice.AddComponent<UILabel>();
		NoticeCtr scroll = Notice.AddComponent<NoticeCtr>();
		// With this speed and two loops, the chat test expects the notice to move left within 1.2
		// seconds and to clear within its wait.
		scroll.fSpeed = 2000;
		scroll.MaxLoopTime = 2;

		Main.AddComponent<SendMsgInZY>().chatobj = Chat;
		Loadzhuye page = Main.AddComponent<Loadzhuye>();
		page.headimg = Path(Anchor, "Head").AddComponent<UISprite>();
		page.playerLabel = Label(Anchor, "PlayerName").GetComponent<UILabel>();
		Main.AddComponent<InitZhuYe>().vipLevel = VipBadge.gameObject;
		PlayerInfo info = Main.AddComponent<PlayerInfo>();
		info.playerName = Label(Anchor, "Name");
		info.playerMoney = Label(Anchor, "Money");
		info.playerLevel = Label(Anchor, "Level");
		info.playerJewel = Label(Anchor, "Jewel");
		// Returned so that Build activates them after MessageMain.
		return new[] { Chat, Notice };
	}

	void Settings()
	{
		SystemSetting set = Main.AddComponent<SystemSetting>();
		set.SystemPanel = Path(Anchor, "System");
		set.AccountNumPanel = Path(Anchor, "Account");
		set.MessageBox = Path(Anchor, "Change");
		set.GongLue = Path(Anchor, "GongLue");
		// Each checkbox reports to MessageMain with its own function name; the fields keep them so
		// tests can click them.
		set.MusicBox = MusicBox = Box(set.SystemPanel, "Music", "OnActivate");
		set.EffectBox = EffectBox = Box(set.SystemPanel, "Effect", "CloseEffect");
		set.LeadBox = LeadBox = Box(set.SystemPanel, "Lead", "OnLead");
		set.ChangeBtn = ChangeBtn = Button(set.AccountNumPanel, "Button_change", Main, "ChangeAccountNum");
		set.CD_key = Path(set.AccountNumPanel, "CDkey");
		Label(set.CD_key, "Label");
		set.InputAccount = Path(set.MessageBox, "InputAccount");
		InputAccount = Label(set.InputAccount, "Label").GetComponent<UILabel>();
		set.InputPassWord = Path(set.MessageBox, "InputPassWord");
		InputPassword = Label(set.InputPassWord, "Label").GetComponent<UILabel>();
	}

	UICheckbox Box(GameObject parent, string name, string function)
	{
		UICheckbox box = Path(parent, name).AddComponent<UICheckbox>();
		box.eventReceiver = Main;
		box.functionName = function;
		return box;
	}

	/// <summary>Clicks the button at path under root (root itself for "").</summary>
	public static void Click(Transform root, string path)
	{
		(path == "" ? root : root.FindChild(path)).gameObject.SendMessage("OnClick");
	}

	/// <summary>The texts of the labels at paths under root, joined by spaces.</summary>
	public static string Text(Transform root, params string[] paths)
	{
		// FindChild returns null for a missing path, so a wrong path throws here rather than
		// giving an empty text.
		return string.Join(" ", Array.ConvertAll(paths, p => root.FindChild(p).GetComponent<UILabel>().text));
	}

	/// <summary>JSON written with single quotes.</summary>
	public static string Q(string json) { return json.Replace('\'', '"'); }

	/// <summary>Rx 202 with the given (attribute type, value) pairs.</summary>
	public static string Changed(params int[] pairs)
	{
		// Reads pairs two numbers at a time, and an odd count drops the last number. For example,
		// Changed(15, 3) gives {"Type":202,"Changed":[{"Type":15,"Value":3}]}.
		string[] list = new string[pairs.Length / 2];
		for (int i = 0; i < list.Length; i++) list[i] = "{\"Type\":" + pairs[2 * i] + ",\"Value\":" + pairs[2 * i + 1] + "}";
		return "{\"Type\":202,\"Changed\":[" + string.Join(",", list) + "]}";
	}

	/// <summary>The object at path under parent (or from the roots), made where missing.</summary>
	public static GameObject Path(GameObject parent, string path)
	{
		// Each part is matched on its own. With no parent the first part is searched with
		// GameObject.Find; later parts are searched only among the current object's direct
		// children; a missing part is made under the current object.
		foreach (string part in path.Split('/'))
		{
			// GameObject.Find returns only active objects, so an inactive object with this name is
			// not found and a new one is made.
			GameObject found = parent == null ? GameObject.Find(part) : null;
			if (parent != null && parent.transform.FindChild(part) != null) found = parent.transform.FindChild(part).gameObject;
			parent = found != null ? found : Game.Make(part, parent);
		}
		return parent;
	}

	public static GameObject Label(GameObject parent, string name)
	{
		return Path(parent, name).AddComponent<UILabel>().gameObject;
	}

	/// <summary>A button sending function to target on a click.</summary>
	public static GameObject Button(GameObject parent, string name, GameObject target, string function)
	{
		GameObject button = Path(parent, name);
		// The collider lets the object take clicks; the tutorial test reads its enabled flag to
		// see which slots are locked.
		button.AddComponent<BoxCollider>();
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return button;
	}
}
