/*
 * Keeps one TCP link to a game server alive across scene loads and turns its byte stream into
 * messages ended by a carriage return. AsyncConnect opens the socket. ConnectCallback starts the
 * heartbeat timer and the first read. receiveCallback decodes each read, appends it to the pending
 * text and lets MsgResolve raise ReceiveMsgEvent once per finished message. Every AsyncSend
 * overload ends in the byte version, which sends only while connected. Socket and timer threads
 * report trouble only by setting isConnected false and netLost true; Update polls those flags on
 * the main thread, shows the disconnect box and retries when ten seconds have passed.
 */
using UnityEngine;
using System;

using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Text;
using System.IO;
using LitJson;
/// <summary>
///  异步回调函数来实现多客户端连接C#服务器，
/// </summary>
public class ConnectServer : MonoBehaviour, IDisposable
{
	private Thread clientThread;
	private byte[] result = new byte[4096];
	/// <summary>
	/// Target of every read; the next read is posted only after the current one is handled, so one
	/// buffer serves all reads.
	/// </summary>
	private byte[] buffer = new byte[1024 * 10];
	private Decoder decoder = Encoding.UTF8.GetDecoder();
	/// <summary>
	/// Carriage return, the same character MsgResolve splits on as (char)13.
	/// </summary>
	private string stopCode = "\r"; //结束符
	public Socket mySock;
	public string IP = "192.168.1.64"; // 连接服务器 ip
	public int Port = 53000; // 端口号
	private bool isConnected = false;
	/// <summary>
	/// Set where a link error meets a socket or timer thread; Update then shows the disconnect box
	/// on the main thread.
	/// </summary>
	private bool netLost = false;

	public MsgReceipt myReceipt;

	/// <summary>
	/// Received text not yet closed by a carriage return; only receiveCallback and MsgResolve
	/// change it.
	/// </summary>
	private string myString = string.Empty;
	public delegate void ReciveMsgHandler(string myString);
	public event ReciveMsgHandler ReceiveMsgEvent;

	/// <summary>
	/// Sent by the timer every heartbeatInterval milliseconds (3000, so every three seconds),
	/// ending in the stop code like any other message.
	/// </summary>
	private string heartbeatPackage = "/mm\r";
	private double heartbeatInterval = 3000; //发送心跳机制间隔时间
	private bool IsGotoZhuYe = false;//是否从登录开始
	private System.Timers.Timer timer;//心跳机制计时器
	private bool HaveLogin = false;
	private StringBuilder sb = new StringBuilder();
	private struct SeverInfo
	{
		public int SeverID;
		public string strName;
		public string strIP;
		public int Port;
		public int Capacity;
		public int Status;
		public string Language;
		public int PayType;
		public int PlayerNums;
		public int OnlineNums;
		public string cfg;
	}
	private string username;
	public string UserName
	{
		set { username = value; }
		get { return username; }
	}
	private string userpassword;

	public string UserPassword
	{
		set { userpassword = value; }
		get { return userpassword; }
	}

	/// <summary>
	/// Set by Update when the ten-second check finds the link still up after the first connect;
	/// nothing in this class clears it.
	/// </summary>
	public bool needToReLogin = false;
	/// <summary>
	/// DontDestroyOnLoad keeps this object and its socket through scene changes, and
	/// lastConnectTime starts the ten-second retry clock.
	/// </summary>
	private void Awake()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
        DontDestroyOnLoad(gameObject);
		comData = GameObject.Find("DontDestory").GetComponent<CommonData>();
			try
			{
				username = PlayerPrefs.GetString("username", null);
				userpassword = PlayerPrefs.GetString("userPassWord", null);
			}
			catch { }
			notepalyerInfo = GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>();
		lastConnectTime = Time.time;
	}

	/// <summary>
	/// Restarts the connection on a new background thread, for use after IP or Port change; the
	/// thread ends quickly because AsyncConnect only begins the connect.
	/// </summary>
	public void ChangeServerInfo()
	{
		if (clientThread != null)
		{
			clientThread.Abort();
		}
		clientThread = new Thread(new ThreadStart(AsyncConnect));
		clientThread.IsBackground = true;
		clientThread.Start();
	}
	/// <summary>
	/// Takes IP and Port from LoadData.AddressList at the saved "LoginAddress" index, or entry 0 if
	/// none is saved; an index past the end, such as 5 with three entries, is reset to 0 and saved.
	/// Both paths return true.
	/// </summary>
	public bool GetLoginAddress()
	{
		LoadData loadData = GameObject.Find("DontDestory").GetComponent<LoadData>();
		
		if (!PlayerPrefs.HasKey("LoginAddress"))
		{
			IP = loadData.AddressList[0].getIp();
			Port = loadData.AddressList[0].getPort();
			return true;
		}
		else
		{
			if (PlayerPrefs.GetInt("LoginAddress") >= loadData.AddressList.Count)
			{
				PlayerPrefs.SetInt("LoginAddress",0);
			}
			IP = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getIp();
			Port = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getPort();
			return true;
		}
	}
	private float lastConnectTime;//最后一次连接sock时间
	CommonData comData;
	NotesPlayerInfo notepalyerInfo;
	void Update()
	{
		if (Application.loadedLevelName.Equals("LOGO2"))
		{
			return;
		}
		// Clearing the flag first means one netLost set from another thread leads to one
		// NetNotGood call here.
		if (netLost)
		{
			netLost = false;
			NetNotGood();
		}
		// The first connect starts on its own in any scene other than "denglu".
		if (clientThread == null)
		{
			if (!Application.loadedLevelName.Equals("denglu"))
			{
				clientThread = new Thread(new ThreadStart(AsyncConnect));
				clientThread.IsBackground = true;
				clientThread.Start();
			}
		}

		// firstSocketConnect turns false after a successful connect or after the first ten-second
		// tick, so the box is not shown during the first attempt.
		if (isConnected == false && comData.ShowBox && !Application.loadedLevelName.Equals("denglu")&&!firstSocketConnect)
		{
			comData.IsLoginSuccess = false;
			NetNotGood();
		}
		// Every ten seconds a live link raises needToReLogin, and a dead one clears the login
		// flags and calls AsyncConnect directly, which only begins the connect.
		if (Time.time - lastConnectTime > 10)
		{
			if (isConnected == true && !firstSocketConnect)
			{
				needToReLogin = true;
			}
			
			firstSocketConnect = false;
			if (!firstSocketConnect && !isConnected)
			{
				notepalyerInfo.IsLoginOnComplete = false;
				comData.IsLoginSuccess = false;
				AsyncConnect();
			}
			lastConnectTime = Time.time;
		}

	}
	private bool firstSocketConnect = true;//第一次socke连接标
	//变成外部可读
	public bool IsConnected
	{
        get { return this.isConnected; }
	}

	/// <summary>
	/// Example: "a\rb\rc" splits into "a", "b" and "c"; "a" and "b" are raised and "c" stays
	/// pending. "a\r" raises "a" and leaves "". The events run on the socket callback thread.
	/// </summary>
	private void MsgResolve(ref string comeString)
	{
		if (comeString.Contains(stopCode))
		{
			//分解
			string[] spp = comeString.Split((char)13);
			int who = spp.Length;
			for (int i = 0; i < who - 1; i++)
			{
				//完整的的包才交于系统处理  
				if (ReceiveMsgEvent != null)
				{
					ReceiveMsgEvent(spp[i]);
				}
			}
			comeString = spp[who - 1];
		}
		else
		{
			return;
		}
	}
	/// <summary>
	/// 发送心跳包
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void sendHeartbeat(object sender, EventArgs e)
	{
		byte[] returnjson = Encoding.UTF8.GetBytes(heartbeatPackage);
		if (isConnected)
		{
			AsyncSend(returnjson);
			Debug.Log(heartbeatPackage);
		}
		else
		{
			Debug.Log("network disconnected");
		}
	}
	public void Dispose()
	{
		return;
	}

	private MsgSendBag msgSendToServer;
	/// <summary>
	/// 子线程连接服务器.
	/// </summary>
	private void AsyncConnect()
	{
		try
		{
			IPAddress ip = IPAddress.Parse(IP); //将IP地址字符串转换为IPAddress实例
			IPEndPoint ipe = new IPEndPoint(ip, Port); //用指定的端口和ip初始化IPEndPoint类
			Debug.Log("...." + ip + Port);
			mySock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); //创建Socket实例
			mySock.BeginConnect(ipe, ConnectCallback, mySock); //与服务器连接
		}
		catch (Exception exc)
		{
			isConnected = false;
			netLost = true;
			Debug.Log("AsyncConnect ：" + exc.Message);
		}
	}
	/// <summary>
	/// 与服务器完成连接.
	/// </summary>
	/// <param name="iar"></param>
	private void ConnectCallback(IAsyncResult iar)
	{
		Socket temp = (Socket)iar.AsyncState;
		try
		{
			temp.EndConnect(iar);
			//创建计时器
			if (timer == null)
			{
				timer = new System.Timers.Timer();
				timer.Interval = heartbeatInterval;
				timer.Elapsed += new ElapsedEventHandler(sendHeartbeat);
				timer.Enabled = true;
				timer.Start();
			}
			mySock = temp;
			if (temp.Connected)
			{
				temp.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(receiveCallback), temp); //网络连接当前套接字进行异步读操作，  
				isConnected = true;
				firstSocketConnect = false;
			}
		}
		catch (Exception exc)
		{
			isConnected = false;
			netLost = true;
			Debug.Log("ConnectCallback " + exc.ToString());
		}
		finally 
		{
		}
		
	}

	/// <summary>
	/// 接收回调函数.
	/// </summary>
	/// <param name="res"></param>
	public void receiveCallback(IAsyncResult res)
	{
		Socket client = (Socket)res.AsyncState;
		try
		{
			int recv = client.EndReceive(res);
			if (recv > 0)
			{
				// One decoder for the link carries a multi-byte UTF-8 character cut by a read over
				// to the next read.
				char[] chars = new char[decoder.GetCharCount(buffer, 0, recv)];
				string str = new string(chars, 0, decoder.GetChars(buffer, 0, recv, chars, 0));
				myString = myString + str;//追加到之前的
				MsgResolve(ref myString);
			}
			// A zero-byte read means the server closed the link: it is handled as a receive error.
			if (recv == 0)
			{
				throw new SocketException((int)SocketError.ConnectionReset);
			}
			// The next read is posted only after this one is decoded and split, so reads never
			// overlap in buffer.
			if (client != null && client.Connected)
			{
				client.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(receiveCallback), client); //异步接收服务端发来的消息  
			}
		}
		catch (Exception exc)
		{
			Debug.Log("receiveCallback Error:" + exc.Message + exc.Data);
			isConnected = false;
			netLost = true;
		}

	}


    public void AsyncSend(LitJson.JsonData data)
    {
        // The stop code is always appended, closing the JSON as one message.
        string input = LitJson.JsonMapper.ToJson(data) + "\r";
        byte[] returnjson = Encoding.UTF8.GetBytes(input);
        AsyncSend(returnjson);
    }

    /**加载输出的JSON数据源并发送*/
    public void AsyncSend(string data)
    {
        // Null or empty text sends nothing, and the stop code is added only when missing, so "x\r"
        // is not doubled.
        if (!string.IsNullOrEmpty(data))
        {
            if (!data.EndsWith("\r"))
            {
                data += "\r";
            }
            byte[] returnjson = Encoding.UTF8.GetBytes(data);
            AsyncSend(returnjson);
        }

    }


    public void AsyncSend(byte[] data)
    {
        // Without a live link the data is dropped and netLost makes Update show the disconnect
        // box.
        if (mySock != null && isConnected) //线程已开启且socket已连接上服务端
        {
            mySock.BeginSend(data, 0, data.Length, SocketFlags.None, sendCallback, mySock);
        }
        else
        {
            netLost = true;
        }
    }

    /// <summary>
    /// 发送回调函数.
    /// </summary>
    /// <param name="ar"></param>
    private void sendCallback(IAsyncResult ar)
    {
        try
        {
            Socket temp = (Socket)ar.AsyncState;
        }
        catch (System.Net.Sockets.SocketException es)
        {
            Debug.Log("SocketException:" + es.Message);
        }
        catch (Exception exc)
        {
            Debug.Log("sendCallback Error:" + exc.Message);
        }

    }


    GameObject messageMain;
    public bool MsgBoxVisible = false;
    /// <summary>
    /// comData.MsgBoxVisible keeps the box from opening twice. The box targets messageMain with
    /// "ReLoadDengLu", and the UICamera under Buttons_Camera is turned off so those buttons stop
    /// taking input.
    /// </summary>
    private void NetNotGood()
    {
        if (!comData.IsLoginSuccess && !comData.MsgBoxVisible && !isConnected)
        {
            if (messageMain == null)
                messageMain = GameObject.Find("MessageMain");
            if (messageMain && msgSendToServer)
                msgSendToServer = messageMain.GetComponent<MsgSendBag>();
            comData.MsgBoxVisible = true;
            CommonData commonData = GameObject.Find("DontDestory").GetComponent<CommonData>();
            LoadData loadData = GameObject.Find("DontDestory").GetComponent<LoadData>();
            commonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "您已掉线，请重新登录!", messageMain, "ReLoadDengLu");
            GameObject.Find("DontDestory").transform.FindChild("UI_Button/Buttons_Camera").GetComponent<UICamera>().enabled = false;
        }
    }
}
