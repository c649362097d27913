/*
 * Sends chat and main-screen requests: turning chat delivery on or off, posting a chat line, and
 * asking for dream and gift-bag information. Each method builds a JsonData with a Type code plus
 * its own fields and hands it straight to ConnectServer.AsyncSend on the persistent object.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

public class SendMsgInZY : MonoBehaviour {

	Socket mySock=null;	
	public GameObject chatobj = null;
	CommonData common;
	LoadData loadData = null;
	
	void Awake()
	{
		GameObject obj = GameObject.Find("DontDestory");
		if(obj != null)
			{
				ConnectServer connectserver = obj.GetComponent<ConnectServer>();
				loadData = obj.GetComponent<LoadData>();
				if(connectserver != null)
				{
					mySock = connectserver.mySock;
				}	
			}	
		
		common = obj.GetComponent<CommonData>();
	}
	
	public void SendMsg(bool bRecive)
	{
		JsonData _DataJson = new JsonData();
		
		_DataJson["Type"] = bRecive ? (int)TCPTYPE.C2S_Chat_Recv : (int)TCPTYPE.C2S_Chat_Stop;
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_DataJson);
	}
	
	public void SendChatMsg(string strChat, int nType)
	{
		JsonData _DataJson = new JsonData();
		
		_DataJson["Type"] = (int)TCPTYPE.C2S_Chat;
		// nType is sent as "ChatType", the same key that ReciveChat reads back from incoming chat.
		_DataJson["ChatType"] = nType;
		_DataJson["Content"] = strChat;
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_DataJson);
	}
	
	public void SendDreamEnterMsg()
	{
		JsonData _DataJson = new JsonData();
		
		_DataJson["Type"] = (int)TCPTYPE.C2S_DreamInfo;
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_DataJson);
	}
	
	public void SendGiftBagMsg()
	{
		JsonData _DataJson = new JsonData();
		
		_DataJson["Type"] = (int)TCPTYPE.C2S_GiftBag;
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_DataJson);
	}
	
	void SetChatVisable(GameObject obj)
	{
		// Only the object named "Button_chat" triggers anything: the chat panel is shown and
		// SendMsg(true) asks for chat delivery.
		if (obj.name == "Button_chat")
		{
			chatobj.SetActive(true);
			chatobj.SetActive(true);
			SendMsg(true);
		}
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
