/*
 * Sends the request to load a dungeon's information. SetLoadFBID stores the ID; SendMsg puts it
 * into an FB_Load JSON message, sends it through ConnectServer and resets the ID.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

public class SendMsgInFB : MonoBehaviour {
	
	Socket mySock=null;	
	int FBID;
	MessageBoxCtr msgctr;
	CommonData commomdata;
	LoadData loadData = null;
	void Awake()
	{
		FBID = 0;
		GameObject obj = GameObject.Find("DontDestory");
		if(obj != null)
		{
			mySock = obj.GetComponent<ConnectServer>().mySock;
		}	
		commomdata = obj.GetComponent<CommonData>();
		// The message-box controller is taken from CommonData.msgBox, which must already be
		// assigned when Awake runs.
		msgctr =commomdata.msgBox.GetComponent<MessageBoxCtr>();	
		loadData = obj.GetComponent<LoadData>();
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetLoadFBID(int nID)
	{
		FBID = nID;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SendMsg(MessageAll msg)
	{
		string _sendStr = string.Empty;
		
		switch(msg)
		{
			///Load Fb information
			case MessageAll.FB_Load:
			{				
				JsonData _DataJson = new JsonData();
				
				_DataJson["Type"] = (int)TCPTYPE.C2S_FB_Load;
				_DataJson["FBID"] = FBID;
	 
				_sendStr = JsonMapper.ToJson(_DataJson)+"\r";
				
				Debug.Log("FB_Load_C2S    "+_sendStr);
			}
			break;
			default:
			break;
		}
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_sendStr);
		// Resetting to 0 means a SendMsg without a fresh SetLoadFBID sends FBID 0.
		FBID = 0;
	}
}
