// The start: the engine's part of booting the game, as the boot scene would. It creates the
// persistent objects the scripts look up ("DontDestory" with its components and the button bar,
// and "Messagebox" with its boxes), activates them so their Awakes run, enters LOGO2 with
// LoadingLogin, and runs the frame loop; once the server list is in, it presses LoadingLogin's
// start as the LOGO2 button would. No game logic lives here.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class GameHost
{
	/// <summary>Enters LOGO2 and builds and activates Messagebox and DontDestory there, with LoadData's tables read from dataDir.</summary>
	public static GameObject Boot(string dataDir)
	{
		Application.LoadLevel("LOGO2");
		Player.Frame(0f);
		GameObject messagebox = new GameObject("Messagebox");
		messagebox.SetActive(false);
		MessageBoxCtr boxes = messagebox.AddComponent<MessageBoxCtr>();
		foreach (FieldInfo f in typeof(MessageBoxCtr).GetFields())
			if (typeof(MessageBoxCtr.MsgBoxF).IsAssignableFrom(f.FieldType))
				f.SetValue(boxes, BuildBox(messagebox, f.Name, f.FieldType));

		GameObject root = new GameObject("DontDestory");
		root.SetActive(false);
		LoadData data = root.AddComponent<LoadData>();
		foreach (FieldInfo f in typeof(LoadData).GetFields())
			if (f.FieldType == typeof(TextAsset))
				f.SetValue(data, new TextAsset(File.ReadAllText(Path.Combine(dataDir, f.Name + ".json"))));
		root.AddComponent<ConnectServer>();
		root.AddComponent<MsgReceipt>();
		root.AddComponent<CommonData>().msgBox = messagebox;
		root.AddComponent<LocatValue>();
		root.AddComponent<ComChainingDate>();
		root.AddComponent<NotesPlayerInfo>();
		root.AddComponent<CheckPackage>();
		root.AddComponent<XinShouYinDao>();
		root.AddComponent<ButtonControl>().botton = ButtonBar();

		messagebox.SetActive(true);
		root.SetActive(true);
		return root;
	}

	/// <summary>Scene names the scripts look up: the stage box "Messagebox/guankashuoming" and its buttons.</summary>
	static readonly Dictionary<string, string> sceneNames = new Dictionary<string, string>
	{
		{ "LevelInfoMsgBox", "guankashuoming" }, { "FightBtn", "Button_zhandou" }, { "MopUpBtn", "Button_saodang" },
	};

	static string SceneName(string field) { return sceneNames.ContainsKey(field) ? sceneNames[field] : field; }

	/// <summary>One box of MessageBoxCtr: its root, and a child for each label, sprite and button it names.</summary>
	static object BuildBox(GameObject parent, string name, Type type)
	{
		GameObject main = new GameObject(SceneName(name));
		main.transform.parent = parent.transform;
		object box = Activator.CreateInstance(type);
		type.GetField("Name").SetValue(box, name);
		type.GetField("MsgBoxMainObj").SetValue(box, main);
		foreach (FieldInfo f in type.GetFields())
		{
			Type part = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (!typeof(MonoBehaviour).IsAssignableFrom(part)) continue;
			int count = f.FieldType.IsArray ? 3 : 1;
			Array parts = Array.CreateInstance(part, count);
			for (int i = 0; i < count; i++)
			{
				GameObject child = new GameObject(SceneName(f.Name) + (f.FieldType.IsArray ? i.ToString() : ""));
				child.transform.parent = main.transform;
				if (part == typeof(UIButtonMessage)) child.AddComponent<BoxCollider>();
				parts.SetValue(child.AddComponent(part), i);
			}
			f.SetValue(box, f.FieldType.IsArray ? (object)parts : parts.GetValue(0));
		}
		if (name == "LevelInfoMsgBox") new GameObject("Button_guanbi").AddComponent<BoxCollider>().transform.parent = main.transform;
		return box;
	}

	/// <summary>
	/// The bottom button bar that ButtonControl copies under DontDestory as "UI_Button": its buttons
	/// send SetButtonChange (CommonButton) to the scene's MessageMain and hold the Background_1 that the
	/// tutorial points its arrows at, and Jiemiantu shows the stamina.
	/// </summary>
	static GameObject ButtonBar()
	{
		GameObject bar = new GameObject("UI_Button_Prefab");
		bar.SetActive(false);
		GameObject camera = new GameObject("Buttons_Camera");
		camera.transform.parent = bar.transform;
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		GameObject anchor = new GameObject("Anchor");
		anchor.transform.parent = camera.transform;
		GameObject buttons = new GameObject("Buttons");
		buttons.transform.parent = anchor.transform;
		foreach (string name in new[] { "Button_HomePage", "Button_FB" })
		{
			GameObject button = new GameObject(name);
			button.transform.parent = buttons.transform;
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIButtonMessage>().functionName = "SetButtonChange";
			new GameObject("Background_1").transform.parent = button.transform;
		}
		GameObject stamina = new GameObject("Jiemiantu");
		stamina.transform.parent = buttons.transform;
		GameObject essence = new GameObject("Essence");
		essence.transform.parent = stamina.transform;
		essence.AddComponent<UIFilledSprite>();
		GameObject label = new GameObject("Label_jingyan");
		label.transform.parent = stamina.transform;
		label.AddComponent<UILabel>();
		return bar;
	}

	/// <summary>LOGO2's own objects: LoadingLogin, its waiting tip and its start button.</summary>
	public static GameObject LogoScene()
	{
		GameObject logo = new GameObject("LoadingLogin");
		logo.SetActive(false);
		GameObject tip = new GameObject("Tip");
		tip.transform.parent = logo.transform;
		logo.AddComponent<LoadingLogin>().m_ugoTip = tip;
		GameObject start = new GameObject("Button_Start");
		start.transform.parent = logo.transform;
		start.AddComponent<BoxCollider>();
		UIButtonMessage press = start.AddComponent<UIButtonMessage>();
		press.target = logo;
		press.functionName = "LoadLogin";
		logo.SetActive(true);
		return start;
	}

	static string FindData()
	{
		for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			if (File.Exists(Path.Combine(dir.FullName, "data/txt_Card.json"))) return Path.Combine(dir.FullName, "data");
		return "data";
	}

	public static int Main(string[] args)
	{
		GameObject root = Boot(args.Length > 0 ? args[0] : FindData());
		LoadData data = root.GetComponent<LoadData>();
		Debug.Log("tables loaded: " + data.CardList.Count + " cards, " + data.ItemList.Count + " items, " + data.EquipList.Count
			+ " equipment, " + data.MsgBoxInfoList.Count + " box texts; server list from " + data.channel_data[0].listUrl);
		GameObject start = LogoScene();
		bool stdinOpen = true;
		new Thread(() => { while (Console.In.ReadLine() != null) { } stdinOpen = false; }) { IsBackground = true }.Start();
		bool pressed = false;
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (stdinOpen)
		{
			double now = clock.Elapsed.TotalSeconds;
			Player.Frame((float)(now - last));
			last = now;
			if (!pressed && data.m_bIsGetServerInfo)
			{
				pressed = true;
				Debug.Log("server list: " + data.AddressList[0].getIp() + ":" + data.AddressList[0].getPort());
				start.SendMessage("OnClick");
			}
			Thread.Sleep(33);
		}
		return 0;
	}
}
