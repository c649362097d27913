// Scene objects for the cards-and-bag jobs (issue 7), built as the editor made them: each spec is
// "path|Component,Component>function", "!" first makes the object inactive; the components are the real ones.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

static class Scene
{
	static Type TypeOf(string n)
	{
		return Type.GetType(n + ", Assembly-CSharp") ?? Type.GetType(n + ", Stubs") ?? Type.GetType("UnityEngine." + n + ", Stubs");
	}

	/// <summary>The object at path under root, made when missing, with the components of the spec.</summary>
	public static GameObject At(GameObject root, string spec)
	{
		bool off = spec.StartsWith("!");
		string[] p = spec.TrimStart('!').Split('|');
		GameObject go = root;
		if (p[0].Length > 0)
			foreach (string name in p[0].Split('/'))
			{
				Transform t = go.transform.Find(name);
				if (t == null) { t = new GameObject(name).transform; t.parent = go.transform; }
				go = t.gameObject;
			}
		string[] c = p.Length > 1 ? p[1].Split('>') : new string[] { "" };
		foreach (string n in c[0].Split(','))
			if (n.Length > 0) go.AddComponent(TypeOf(n));
		if (c.Length > 1)
		{
			if (go.GetComponent<Press>() != null) go.GetComponent<Press>().functionName = c[1];
			if (go.GetComponent<UIButtonMessage>() != null) go.GetComponent<UIButtonMessage>().functionName = c[1];
			if (go.GetComponent<UICheckbox>() != null) go.GetComponent<UICheckbox>().functionName = c[1];
		}
		if (off) go.SetActive(false);
		return go;
	}

	/// <summary>Gives each unset inspector field of c (objects, transforms, widgets, parts) a child object of its own, as the editor did.</summary>
	public static T Fill<T>(T c) where T : Component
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

	/// <summary>A new object (inactive when name starts with "!") with the specs under it.</summary>
	public static GameObject Tree(string name, params string[] specs)
	{
		GameObject root = new GameObject(name.TrimStart('!'));
		if (name.StartsWith("!")) root.SetActive(false);
		foreach (string s in specs) At(root, s);
		return root;
	}

	public static T Get<T>(GameObject root, string path) where T : class { return root.transform.Find(path).gameObject.GetComponent<T>(); }

	public static GameObject Go(GameObject root, string path) { return root.transform.Find(path).gameObject; }

	/// <summary>Clicks the object at path as NGUI does.</summary>
	public static void Click(GameObject root, string path) { Go(root, path).SendMessage("OnClick"); }

	/// <summary>Starts a scene: loads the level and makes "MessageMain" (inactive until the caller sets its fields).</summary>
	public static GameObject Level(string level, params Type[] components)
	{
		Application.LoadLevel(level);
		Player.Frame(0.05f);
		GameObject main = Tree("!MessageMain");
		foreach (Type t in components) main.AddComponent(t);
		return main;
	}

	/// <summary>Checkboxes under parents named 1..n, as the filter rows are.</summary>
	public static UICheckbox[] Filters(GameObject root, int n, GameObject receiver, string function)
	{
		UICheckbox[] boxes = new UICheckbox[n];
		for (int i = 0; i < n; i++)
		{
			boxes[i] = At(root, (i + 1) + "/Checkbox|UICheckbox>" + function).GetComponent<UICheckbox>();
			boxes[i].eventReceiver = receiver;
		}
		return boxes;
	}

	public static string[] Stars(string parent, string name)
	{
		string[] s = new string[5];
		for (int i = 0; i < 5; i++) s[i] = parent + "/" + name + (i + 1) + "|UISprite";
		return s;
	}

	/// <summary>Text of the error/sure box now showing.</summary>
	public static string Box(Game game)
	{
		MessageBoxCtr b = game.Get<CommonData>().msgBoxCtr;
		return b.ErrorMsgBox.MsgBoxMainObj.activeSelf ? b.ErrorMsgBox.Content.text : b.SureMsgBox.MsgBoxMainObj.activeSelf ? b.SureMsgBox.Content.text : null;
	}

	public static string Text(Game game, MsgBoxInfo id) { return game.Get<LoadData>().MsgBoxInfoList[id].Content; }

	/// <summary>Presses the sure box's button.</summary>
	public static void Sure(Game game) { game.Get<CommonData>().msgBoxCtr.SureMsgBox.Btn[0].gameObject.SendMessage("OnClick"); }

	/// <summary>JSON written with ' for ".</summary>
	public static string J(string s) { return s.Replace('\'', '"'); }

	/// <summary>Asserts the client sent a message of that Type holding the fragment (written with ').</summary>
	public static void Sent(Game game, int type, string fragment) { Assert.Contains(J(fragment), game.Server.WaitFor(type, 2000) ?? "none"); }

	public static void Reply(Game game, int type, params string[] json) { game.Server.SetReplies(type, Array.ConvertAll(json, J)); }

	public static void Push(Game game, string json) { game.Server.Send(J(json)); }
}
