// Stand-in game server: a plain stand-in for the card RPG's server, not a rebuilt game server.
// It listens on 127.0.0.1 only and makes nothing up:
// - TCP, the game protocol: JSON messages, each ended by '\r', both ways (one read may hold part
//   of a message or several). Every message received is printed ("recv: ...") and kept in
//   Received; the heartbeat "/mm" gets no answer; any other message is answered with the replies
//   listed under its "Type" in the replies file, each sent followed by '\r'.
// - HTTP: any request answers the server-list file (application/json). A "port" of 0 in that
//   file stands for this server's actual TCP port, so the sample works on free ports.
// Files beside this one:
// - replies.json: {"<Type>": [ {reply}, ... ], ...}. The sample takes a player from login to the
//   main page: 1 (login) -> 3 CheckPlayer (the whole login snapshot, with every key MsgReceipt
//   reads), 8 (quick login) -> 9 (a generated account), 6 (register) -> 7 Result 0.
//   Its card, item and equipment ids are rows of data/ (cards 10001-10008, items 30001-30302,
//   equipment 20001-20006, head 102, FB 60000).
// - serverlist.json: [{"ip":"127.0.0.1","port":0,"name":"Local","svrId":1}].
// Run: GameServer.exe <replies.json> <serverlist.json> <tcpPort> <httpPort> (0 = a free port);
// it prints its ports and runs until stdin closes or it is killed (so keep stdin open when run in
// the background, e.g. `sleep infinity | mono GameServer.exe ...`).
// Tests use the class in-process: new GameServer(repliesJson, serverListJson) or FromFiles, then
// Start(0, 0), TcpPort/HttpPort, WaitFor, Send, DropClients, Stop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public class GameServer : IDisposable
{
    readonly Dictionary<int, List<string>> replies = new Dictionary<int, List<string>>();
    readonly string serverList;
    readonly List<string> received = new List<string>();
    readonly HashSet<int> taken = new HashSet<int>();
    readonly List<TcpClient> clients = new List<TcpClient>();
    TcpListener tcp, http;
    volatile bool running;
    int accepted;

    /// <summary>Raised on the client's reader thread for every message received, before it is answered.</summary>
    public event Action<string> MessageReceived;
    public int TcpPort { get; private set; }
    public int HttpPort { get; private set; }

    /// <param name="repliesJson">{"1": [ {reply}, ... ], ...}: the replies to send for each message Type.</param>
    /// <param name="serverListJson">[{"ip","port","name","svrId"}]; port 0 means this server's TCP port.</param>
    public GameServer(string repliesJson, string serverListJson)
    {
        JsonData all = JsonMapper.ToObject(repliesJson);
        foreach (DictionaryEntry e in (IDictionary)all)
        {
            JsonData list = (JsonData)e.Value;
            var texts = new List<string>();
            if (!list.IsArray) texts.Add(list.ToJson()); // a lone reply object counts as a list of one
            else for (int i = 0; i < list.Count; i++) texts.Add(list[i].ToJson());
            replies[int.Parse((string)e.Key)] = texts;
        }
        if (!JsonMapper.ToObject(serverListJson).IsArray) throw new ArgumentException("the server list must be a JSON array");
        serverList = serverListJson;
    }

    public static GameServer FromFiles(string repliesPath, string serverListPath)
    {
        return new GameServer(File.ReadAllText(repliesPath), File.ReadAllText(serverListPath));
    }

    /// <summary>Replaces the replies to messages of this Type (none given: no answer).</summary>
    public void SetReplies(int type, params string[] replyJson)
    {
        lock (replies) replies[type] = new List<string>(replyJson);
    }

    /// <summary>Binds 127.0.0.1 on both ports (0 = a free port) and starts serving.</summary>
    public void Start(int tcpPort, int httpPort)
    {
        tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        http = new TcpListener(IPAddress.Loopback, httpPort);
        tcp.Start();
        http.Start();
        TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
        running = true;
        Spawn(() => AcceptLoop(tcp, c => Spawn(() => ServeGame(c))));
        Spawn(() => AcceptLoop(http, c => ThreadPool.QueueUserWorkItem(_ => ServeHttp(c))));
    }

    public void Stop()
    {
        running = false;
        if (tcp != null) tcp.Stop();
        if (http != null) http.Stop();
        DropClients();
    }

    public void Dispose() { Stop(); }

    /// <summary>A copy of every message received so far, in order (the heartbeat "/mm" included).</summary>
    public List<string> Received { get { lock (received) return new List<string>(received); } }

    /// <summary>Game clients connected now.</summary>
    public int ClientCount { get { lock (clients) return clients.Count; } }

    /// <summary>Game connections accepted since Start (a reconnect adds one).</summary>
    public int AcceptedCount { get { return accepted; } }

    /// <summary>
    /// Waits for a received message of this Type and returns it, or null after timeoutMs. Each
    /// message is returned once: the earliest one not yet returned by a WaitFor, already received
    /// or arriving later.
    /// </summary>
    public string WaitFor(int type, int timeoutMs)
    {
        return WaitFor(m => TypeOf(m) == type, timeoutMs);
    }

    /// <summary>As WaitFor(type, timeoutMs), for the first message that match accepts.</summary>
    public string WaitFor(Func<string, bool> match, int timeoutMs)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        lock (received)
        {
            while (true)
            {
                for (int i = 0; i < received.Count; i++)
                {
                    if (!taken.Contains(i) && match(received[i])) { taken.Add(i); return received[i]; }
                }
                TimeSpan left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return null;
                Monitor.Wait(received, left);
            }
        }
    }

    /// <summary>Sends a message to every connected client ('\r' is added when missing).</summary>
    public void Send(string json)
    {
        List<TcpClient> now;
        lock (clients) now = new List<TcpClient>(clients);
        foreach (TcpClient c in now) Write(c, json);
    }

    /// <summary>Closes every game connection, as when the link goes down.</summary>
    public void DropClients()
    {
        List<TcpClient> now;
        lock (clients) { now = new List<TcpClient>(clients); clients.Clear(); }
        foreach (TcpClient c in now) c.Close();
    }

    /// <summary>The message's "Type" as a number; null for the heartbeat or anything not a JSON object with a Type.</summary>
    public static int? TypeOf(string message)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(message);
            if (!jd.IsObject || !((IDictionary)jd).Contains("Type")) return null;
            return int.Parse(jd["Type"].ToString());
        }
        catch (Exception) { return null; }
    }

    static void Spawn(ThreadStart run)
    {
        new Thread(run) { IsBackground = true }.Start();
    }

    void AcceptLoop(TcpListener listener, Action<TcpClient> serve)
    {
        while (running)
        {
            TcpClient c;
            try { c = listener.AcceptTcpClient(); }
            catch (Exception) { if (running) continue; return; }
            serve(c);
        }
    }

    void ServeGame(TcpClient c)
    {
        lock (clients) clients.Add(c);
        Interlocked.Increment(ref accepted);
        Console.WriteLine("client connected: " + c.Client.RemoteEndPoint);
        Decoder utf8 = Encoding.UTF8.GetDecoder();
        var pending = new StringBuilder();
        byte[] buf = new byte[8192];
        char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buf.Length)];
        try
        {
            NetworkStream s = c.GetStream();
            int n;
            while ((n = s.Read(buf, 0, buf.Length)) > 0)
            {
                pending.Append(chars, 0, utf8.GetChars(buf, 0, n, chars, 0));
                string text = pending.ToString();
                int end;
                while ((end = text.IndexOf('\r')) >= 0)
                {
                    string msg = text.Substring(0, end).Trim();
                    text = text.Substring(end + 1);
                    if (msg.Length > 0) OnMessage(c, msg);
                }
                pending.Clear().Append(text);
            }
        }
        catch (Exception) { }
        lock (clients) clients.Remove(c);
        c.Close();
        Console.WriteLine("client gone");
    }

    void OnMessage(TcpClient from, string msg)
    {
        Console.WriteLine("recv: " + msg);
        lock (received) { received.Add(msg); Monitor.PulseAll(received); }
        Action<string> h = MessageReceived;
        if (h != null) h(msg);
        if (msg == "/mm") return;
        int? type = TypeOf(msg);
        List<string> answer;
        lock (replies)
        {
            if (type == null || !replies.TryGetValue(type.Value, out answer)) return;
            answer = new List<string>(answer);
        }
        foreach (string r in answer) Write(from, r);
    }

    static void Write(TcpClient c, string json)
    {
        if (!json.EndsWith("\r")) json += "\r";
        byte[] bytes = Encoding.UTF8.GetBytes(json);
        try
        {
            lock (c) c.GetStream().Write(bytes, 0, bytes.Length);
            Console.WriteLine("send: " + json.TrimEnd('\r'));
        }
        catch (Exception e) { Console.WriteLine("send failed: " + e.Message); }
    }

    /// <summary>The server list, with port 0 replaced by the actual TCP port.</summary>
    public string ServerListJson()
    {
        JsonData list = JsonMapper.ToObject(serverList);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i]["port"].ToString() == "0") list[i]["port"] = TcpPort;
        }
        return list.ToJson();
    }

    void ServeHttp(TcpClient c)
    {
        try
        {
            using (c)
            {
                NetworkStream s = c.GetStream();
                s.ReadTimeout = 5000;
                var head = new StringBuilder();
                byte[] buf = new byte[4096];
                int n;
                while (head.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal) < 0 && head.Length < 65536
                       && (n = s.Read(buf, 0, buf.Length)) > 0)
                {
                    head.Append(Encoding.ASCII.GetString(buf, 0, n));
                }
                string line = head.ToString().Split('\r')[0];
                Console.WriteLine("http: " + line);
                byte[] body = Encoding.UTF8.GetBytes(ServerListJson());
                string header = "HTTP/1.0 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length
                                + "\r\nConnection: close\r\n\r\n";
                byte[] h = Encoding.ASCII.GetBytes(header);
                s.Write(h, 0, h.Length);
                if (!line.StartsWith("HEAD ")) s.Write(body, 0, body.Length);
            }
        }
        catch (Exception e) { Console.WriteLine("http failed: " + e.Message); }
    }

    public static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.Error.WriteLine("usage: GameServer.exe <replies.json> <serverlist.json> <tcpPort> <httpPort>");
            return 2;
        }
        GameServer server = FromFiles(args[0], args[1]);
        server.Start(int.Parse(args[2]), int.Parse(args[3]));
        Console.WriteLine("tcp 127.0.0.1:" + server.TcpPort);
        Console.WriteLine("http 127.0.0.1:" + server.HttpPort);
        while (Console.In.ReadLine() != null) { }
        server.Stop();
        return 0;
    }
}
