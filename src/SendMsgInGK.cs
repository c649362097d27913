/*
 * Sends stage-screen requests: loading a dungeon, sweeping a stage and asking for teammates.
 * Callers set the dungeon and stage IDs first. SendMsg builds the JSON for the chosen message,
 * sends it through ConnectServer and then resets both IDs.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

public class SendMsgInGK : MonoBehaviour {

	Socket mySock=null;	
	int FBID;
	CommonData common;
	LoadData loadData = null;
	int nGkID;
	
	void Awake()
	{
		FBID = 0;
		nGkID = -1;
		GameObject obj = GameObject.Find("DontDestory");
		if(obj != null)
			{
				mySock = obj.GetComponent<ConnectServer>().mySock;
			}	
		common = obj.GetComponent<CommonData>();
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
	
	public void SetGkID(int nID)
	{
		nGkID = nID;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SendMsg(MessageAll msg)
	{
		string _sendStr = string.Empty;
		
		// One JsonData is shared by all cases, and each case fills only its own keys; for example,
		// the teammate request carries just Type.
		JsonData _DataJson = new JsonData();
		switch(msg)
		{		
			///Load Fb information
			case MessageAll.FB_Load:
			{				
				
				
				_DataJson["Type"] = (int)TCPTYPE.C2S_FB_Load;
				_DataJson["FBID"] = FBID;
	 
				_sendStr = JsonMapper.ToJson(_DataJson)+"\r";
			}
			break;
			case MessageAll.Battle_ShaoDang:
			{
				_DataJson["Type"] = (int)TCPTYPE.C2S_Battle_ShaoDang;
				_DataJson["FB"] = FBID;
				_DataJson["Mission"] = nGkID;
	
				_sendStr = JsonMapper.ToJson(_DataJson)+"\r";	
			}
			break;
			
			/// Request teammates
			case MessageAll.Battle_Req_Teamer:
			{
				_DataJson["Type"] = (int)TCPTYPE.C2S_Battle_Req_Teamer;
				
				_sendStr = JsonMapper.ToJson(_DataJson)+"\r";				
			}
			break;
			default:
			break;
		}
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_sendStr);
		// Both IDs return to 0 and -1 after every send, so each request needs its IDs set again.
		FBID = 0;
		nGkID = -1;
	}
}
