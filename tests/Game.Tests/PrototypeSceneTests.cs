// The prototype all-in-one screen (UIControl and MessageXmb on "MessageMain") and the
// pass-through scenes (LoginToMain, MainToBattle, moviectr).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PrototypeSceneTests
{
	/// <summary>
	/// Makes a named object holding a T component under parent through Game.Make and returns that
	/// component.
	/// </summary>
	static T Widget<T>(string name, GameObject parent = null) where T : Component
	{
		return Game.Make(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>A bag entry prefab as the editor made it: an inactive object with the children UIControl fills.</summary>
	static GameObject Prefab(string name, string sprite, params string[] labels)
	{
		GameObject root = Game.Make(name);
		Widget<UISprite>(sprite, root);
		// One label for each name passed; the card, item and equip prefabs each pass the label
		// names their entries use.
		foreach (string label in labels) Widget<UILabel>(label, root);
		Widget<UICheckbox>("Checkbox", root);
		Game.Make("Sprite (suotou)", root);
		GameObject stars = Game.Make("Xingxing", root);
		// Five children, Sprite1 to Sprite5, under Xingxing; the test checks which of them are
		// active on the filled entries.
		for (int i = 1; i <= 5; i++) Game.Make("Sprite" + i, stars);
		// Left inactive like the editor's prefab; the test reads the entries UIControl builds from
		// it, not the prefab itself.
		root.SetActive(false);
		return root;
	}

	/// <summary>
	/// Builds a button that sends function to target on OnClick; tests press it with SendMessage
	/// rather than through input.
	/// </summary>
	static GameObject Button(string name, GameObject target, string function)
	{
		UIButtonMessage b = Widget<UIButtonMessage>(name);
		b.target = target;
		b.functionName = function;
		return b.gameObject;
	}

	/// <summary>The objects the prototype screen looks up: "MessageMain" with UIControl and MessageXmb, its panels, labels, grids and prefabs.</summary>
	internal static GameObject Screen(out UILabel count, out UILabel pages)
	{
		GameObject main = new GameObject("MessageMain");
		// MessageMain stays inactive while its fields are wired, so UIControl and MessageXmb start
		// only once every reference is set; SetActive(true) at the end starts them and fills the
		// screen.
		main.SetActive(false);
		UIControl ui = main.AddComponent<UIControl>();
		MessageXmb xmb = main.AddComponent<MessageXmb>();
		ui.playerName = Game.Make("name", null, typeof(UILabel));
		ui.playerMoney = Game.Make("money", null, typeof(UILabel));
		ui.playerLevel = Game.Make("level", null, typeof(UILabel));
		ui.playerJewel = Game.Make("jewel", null, typeof(UILabel));
		ui.playerLead = Game.Make("lead", null, typeof(UILabel));
		ui.playerExp = Game.Make("exp", null, typeof(UIFilledSprite));
		ui.playerStrength = Game.Make("str", null, typeof(UIFilledSprite));
		ui.playerCard = Prefab("card", "Face", "Label(name)", "Label(LV)", "Label(money)");
		ui.ItemPre = Prefab("item", "Sprite_ID", "Label_Name", "Label_Money", "Label_Info");
		ui.EquipPre = Prefab("equip", "Sprite_ID", "Label_Name", "Label_cost", "Label_DF");
		ui.heroList = new List<GameObject>();
		ui.allCards = new List<GameObject>();
		ui.allItems = new List<GameObject>();
		ui.allEquip = new List<GameObject>();
		// Nine panels assigned in order: index 0 is the bag, which parents the three bag tabs and
		// both labels.
		GameObject[] panels = new GameObject[9];
		for (int i = 0; i < panels.Length; i++) panels[i] = Game.Make("panel" + i);
		xmb.bag = panels[0]; xmb.jiemiantu1 = panels[1]; xmb.noMain = panels[2]; xmb.homepage = panels[3]; xmb.fb = panels[4];
		xmb.friend = panels[5]; xmb.hero = panels[6]; xmb.Shop = panels[7]; xmb.System = panels[8];
		xmb.CardBag = Game.Make("CardBag", xmb.bag);
		xmb.propBag = Game.Make("propBag", xmb.bag);
		xmb.equipmentBag = Game.Make("equipmentBag", xmb.bag);
		// The count and page labels are handed back through the out parameters so the test can
		// read them after each tab switch.
		count = Widget<UILabel>("sumBag", xmb.bag);
		pages = Widget<UILabel>("SpaceBag", xmb.bag);
		xmb.sumBag = count.gameObject;
		xmb.SpaceBag = pages.gameObject;
		ui.cardFather = Widget<UIGrid>("cards", xmb.CardBag).transform;
		ui.ItemFather = Widget<UIGrid>("items", xmb.propBag).transform;
		ui.EquipFather = Widget<UIGrid>("equips", xmb.equipmentBag).transform;
		main.SetActive(true);
		return main;
	}

	[Fact]
	public void PrototypeScreenFillsBagsPagesAndSendsTheGmKey()
	{
		using (Game game = new Game())
		{
			game.Login();
			UILabel count, pages;
			GameObject main = Screen(out count, out pages);
			UIControl ui = main.GetComponent<UIControl>();
			MessageXmb xmb = main.GetComponent<MessageXmb>();

			// Awake fills the labels and the first page of each bag from LocatValue.
			Assert.Equal("Tester", ui.playerName.GetComponent<UILabel>().text);
			Assert.Equal("30/60", ui.playerLead.GetComponent<UILabel>().text);
			// 6 cards, 3 items and 4 equips come from the logged-in player's data; each is below
			// one 20-entry page.
			Assert.Equal(new[] { 6, 3, 4 }, new[] { ui.allCards.Count, ui.allItems.Count, ui.allEquip.Count });
			Transform card = ui.allCards[5].transform;
			Assert.Equal("10008", card.FindChild("Face").GetComponent<UISprite>().spriteName);
			Assert.Equal("Water Sage", card.FindChild("Label(name)").GetComponent<UILabel>().text);
			Assert.True(card.FindChild("Xingxing/Sprite5").gameObject.activeSelf);
			Assert.False(ui.allCards[0].transform.FindChild("Xingxing/Sprite2").gameObject.activeSelf);
			Assert.True(ui.allEquip[3].transform.FindChild("Sprite (suotou)").gameObject.activeSelf);
			Assert.False(ui.allEquip[0].transform.FindChild("Sprite (suotou)").gameObject.activeSelf);
			game.Run(0.1f);

			// The home page's bag button opens the card tab; each tab shows its count and pages of 20 over the bag size.
			Button("bag_Button", main, "HomepageQiehuan").SendMessage("OnClick");
			Assert.False(xmb.homepage.activeSelf);
			// 6 of 50 slots, and 50 / 20 rounded up gives 3 pages.
			Assert.Equal("6/50 1/3", count.text + " " + pages.text);
			Button("Item_B_Button", main, "BagQiehuan").SendMessage("OnClick");
			Assert.Equal("3/50 1/3", count.text + " " + pages.text);
			GameObject equip = Button("Equip_Button", main, "BagQiehuan");
			equip.SendMessage("OnClick");
			Assert.Equal("4/50 1/3", count.text + " " + pages.text);

			// A bag of 40 has two pages; paging stops at either end.
			game.Server.Send("{\"Type\":202,\"Changed\":[{\"Type\":" + (int)ChangeAtt.Att_EquipMax + ",\"Value\":40}]}");
			game.RunUntil(() => game.Get<LocatValue>().equipBagMax == 40);
			equip.SendMessage("OnClick");
			// 40 / 20 = 2 pages; the tab is clicked again so it redraws with the new maximum.
			Assert.Equal("4/40 1/2", count.text + " " + pages.text);
			GameObject up = Button("up", main, "OnPageUp"), down = Button("down", main, "OnPageDown");
			// Pressing up on page 1 stays at 1/2; two downs reach 2/2 and stop there.
			up.SendMessage("OnClick");
			Assert.Equal("1/2", pages.text);
			down.SendMessage("OnClick");
			down.SendMessage("OnClick");
			Assert.Equal("2/2", pages.text);
			// With only 4 equips, page 2 (entries 20 to 39) draws nothing; paging back up redraws
			// all 4.
			Assert.Empty(ui.allEquip);
			up.SendMessage("OnClick");
			Assert.Equal(4, ui.allEquip.Count);

			// An entry's checkbox reports to MessageMain, which shows the lock beside it.
			ui.allEquip[0].transform.FindChild("Checkbox").gameObject.SendMessage("OnClick");
			Assert.True(ui.allEquip[0].transform.FindChild("Sprite (suotou)").gameObject.activeSelf);

			// P sends the GM message; the card the server adds (Rx 200) redraws the first card page.
			game.Server.SetReplies(19, "{\"Type\":200,\"AllCards\":[{\"SID\":7,\"Id\":10006,\"LK\":0,\"Lev\":1,\"Exp\":0,\"BV\":250,\"HP\":600,\"equip\":[0,0,0,0],\"skill\":[],\"AS\":[0,0,0]}]}");
			Player.PressKey(KeyCode.P);
			// A short run lets the key press be handled before the test waits on the server.
			game.Run(0.05f);
			string gm = game.Server.WaitFor(19, 3000);
			Assert.Contains("\"GMType\":\"AddCard\",\"Value\":10006", gm);
			game.RunUntil(() => ui.allCards.Count == 7);
			// The new entry is named "6", its position in allCards.
			Assert.Equal("6", ui.allCards[6].name);

			// The dungeon button sends a team of six as six formation entries.
			xmb.fbName = "Baigudong";
			// Six cards in list order give formation slots 0 to 5 in the sent message.
			xmb.playerValue.AddRange(ui.allCards.GetRange(0, 6));
			Button("mission1", main, "FB").SendMessage("OnClick");
			Assert.Contains("\"ZhenXing\":[0,1,2,3,4,5]", game.Server.WaitFor(6, 3000));
			Assert.Empty(Player.Errors);
		}
	}

	[Fact]
	public void PassThroughScenesLoadTheirNextLevel()
	{
		using (Game game = new Game())
		{
			// Console output goes to a LogCapture so the movie call's log line can be checked; the
			// finally block restores it even if an assertion fails.
			TextWriter stdout = Console.Out;
			LogCapture log = new LogCapture();
			Console.SetOut(log);
			try
			{
				// Paired by index with next. Each scene script is expected to load its level and
				// leave its own object destroyed.
				Type[] scenes = { typeof(LoginToMain), typeof(MainToBattle), typeof(moviectr) };
				string[] next = { "zhuye", "JSON", "zhuye" };
				for (int i = 0; i < scenes.Length; i++)
				{
					// Loading an empty level first means loadedLevelName can change only through
					// the script under test.
					Application.LoadLevel("empty");
					game.Run(0.05f);
					GameObject scene = Game.Make(scenes[i].Name, null, scenes[i]);
					game.Run(0.05f);
					Assert.Equal(next[i], Application.loadedLevelName);
					// Unity's overloaded == treats a destroyed object as null, so this shows the
					// scene object went away with the level change.
					Assert.True(scene == null);
				}
			}
			finally { Console.SetOut(stdout); }
			// moviectr is the script expected to play the movie; the captured log line is how the
			// test sees the call.
			Assert.Contains("PlayFullScreenMovie xiyoudou.mp4", log.ToString());
			// The persistent root survives all three level loads.
			Assert.True(game.DontDestory != null);
			Assert.Empty(Player.Errors);
		}
	}
}
