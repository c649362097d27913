// Test helper: boots the game as host/ does, against the stand-in game server on loopback, and
// runs frames until a condition holds.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public static readonly string Root = FindRoot();
	/// <summary>A free port for the server list, so test runs do not meet on the port the README's start uses.</summary>
	public static readonly int ListPort = FreePort();
	/// <summary>data/, with the Pay table's listUrl pointed at ListPort.</summary>
	public static readonly string DataDir = CopyData();

	public readonly GameServer Server;
	public GameObject DontDestory;

	public Game(bool boot = true)
	{
		Player.Reset();
		Server = GameServer.FromFiles(Path.Combine(Root, "stubs/GameServer/replies.json"), Path.Combine(Root, "stubs/GameServer/serverlist.json"));
		Server.Start(0, ListPort);
		if (boot) DontDestory = GameHost.Boot(DataDir);
	}

	public T Get<T>() where T : class { return DontDestory.GetComponent<T>(); }

	/// <summary>Runs frames of 0.05 s until the condition holds; fails after timeoutSeconds of real time.</summary>
	public void RunUntil(Func<bool> condition, double timeoutSeconds = 10)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > timeoutSeconds) throw new TimeoutException("condition not reached");
			Player.Frame(0.05f);
			Thread.Sleep(5);
		}
	}

	/// <summary>Runs the given number of seconds of game time in frames of 0.05 s.</summary>
	public void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.05f) { Player.Frame(0.05f); Thread.Sleep(1); }
	}

	/// <summary>Connects ConnectServer to the stand-in server, as the server pick does.</summary>
	public ConnectServer Connect()
	{
		ConnectServer con = Get<ConnectServer>();
		con.IP = "127.0.0.1";
		con.Port = Server.TcpPort;
		con.ChangeServerInfo();
		RunUntil(() => con.IsConnected);
		return con;
	}

	/// <summary>Connects and logs in with Tx 1 as the login screen sends it; the stand-in's Rx 3 fills LocatValue.</summary>
	public LocatValue Login(string name = "tester", string password = "secret")
	{
		ConnectServer con = Connect();
		LitJson.JsonData login = new LitJson.JsonData();
		login["Type"] = (int)MessageAll.Login_C2S;
		login["Name"] = name;
		login["Password"] = password;
		con.AsyncSend(login);
		LocatValue player = Get<LocatValue>();
		RunUntil(() => player.PId != 0);
		return player;
	}

	/// <summary>Makes an active scene object with the given components, under parent when one is given.</summary>
	public static GameObject Make(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public void Dispose()
	{
		ConnectServer con = DontDestory ? DontDestory.GetComponent<ConnectServer>() : null;
		if (con != null && con.mySock != null) con.mySock.Close();
		Server.Stop();
		Thread.Sleep(50);
		Player.Reset();
	}

	static int FreePort()
	{
		System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static string CopyData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-data-" + ListPort);
		Directory.CreateDirectory(dir);
		foreach (string file in Directory.GetFiles(Path.Combine(Root, "data")))
			File.WriteAllText(Path.Combine(dir, Path.GetFileName(file)), File.ReadAllText(file).Replace("127.0.0.1:18080", "127.0.0.1:" + ListPort));
		return dir;
	}

	static string FindRoot()
	{
		for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			if (File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj"))) return dir.FullName;
		throw new DirectoryNotFoundException("project root");
	}
}
