/*
 * Packs mail requests as JSON and hands the text to the ConnectServer on the DontDestory object
 * through AsyncSend. Callers set the public fields first and then call MsgSendToSever with a
 * MessageAll value, which decides which fields are packed.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;
using System.Collections.Generic;

public class MsgSendMail : MonoBehaviour {
	/// <summary>
	/// Fetched from ConnectServer in Awake, Update and MsgSendToSever for as long as it is still
	/// null.
	/// </summary>
	public Socket mySock = null;
	private string sendMsg;
	private byte[] buffer;
	CommonData common;
	LoadData loadData;
	GameObject msgManager;
	public string replyContent;
	public long replyId;
	public string replyTitle;
	public string contentMailId;
	public string sendName;
	public string getMailItem;
	/// <summary>
	/// The delete request packs these ids into a JSON array and then empties the list.
	/// </summary>
	public List<string> delMailIdList = new List<string>();
	// Use this for initialization
	void Awake () {
		msgManager = GameObject.Find("DontDestory");
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		common = msgManager.GetComponent<CommonData>();
		loadData = msgManager.GetComponent<LoadData>();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		
	}
	/// <summary>
	/// Each case reads only the fields it needs, so they must be set before the call. A value with
	/// no case leaves sendMsg null, and nothing is sent.
	/// </summary>
	public void MsgSendToSever(MessageAll msgEnum)
	{
		if(msgManager == null)
		{
			msgManager = GameObject.Find("DontDestory");
		}
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		sendMsg = null;
		switch(msgEnum)
		{
		case MessageAll.Mail_DelMail_C2S:
			JsonData jsonObj1 = new JsonData();
			jsonObj1["Type"] = (int)MessageAll.Mail_DelMail_C2S;
			JsonData ids = new JsonData();
			for(int i=0; i<delMailIdList.Count; i++)
			{
				ids.Add(delMailIdList[i]);
			}
			delMailIdList.Clear();
			jsonObj1["ID"] = ids;
			// Every case appends a carriage return after the JSON text.
			sendMsg = JsonMapper.ToJson(jsonObj1) + "\r";
			break;
		case MessageAll.Mail_Send_C2S:
			JsonData jsonObj2 = new JsonData();
			jsonObj2["Type"] = (int)MessageAll.Mail_Send_C2S;
			// The id is sent as a string, so 1234 goes out as "1234".
			jsonObj2["ReceiverPID"] = replyId.ToString();
			jsonObj2["Title"] = replyTitle;
			jsonObj2["Content"] = replyContent;
			sendMsg = JsonMapper.ToJson(jsonObj2) + "\r";
			break;
		case MessageAll.Mail_ReadMail_C2S:
			JsonData jsonObj3 = new JsonData();
			jsonObj3["Type"] = (int)MessageAll.Mail_ReadMail_C2S;
			jsonObj3["ID"] = contentMailId;
			sendMsg = JsonMapper.ToJson(jsonObj3) + "\r";
			break;
		case MessageAll.Mail_WriteMail_C2S:
			JsonData jsonObj4 = new JsonData();
			jsonObj4["Type"] = (int)MessageAll.Mail_WriteMail_C2S;
			jsonObj4["Name"] = sendName;
			jsonObj4["Title"] = replyTitle;
			jsonObj4["Content"] = replyContent;
			sendMsg = JsonMapper.ToJson(jsonObj4) + "\r";
			break;
		case MessageAll.Mail_GetMailItem_C2S:
			JsonData jsonObj5 = new JsonData();
			jsonObj5["Type"] = (int)MessageAll.Mail_GetMailItem_C2S;
			jsonObj5["ID"] = getMailItem;
			sendMsg = JsonMapper.ToJson(jsonObj5) + "\r";
			break;
		case MessageAll.Mail_GetMailItemResult_C2S:
			JsonData jsonObj6 = new JsonData();
			jsonObj6["Type"] = (int)MessageAll.Mail_GetMailItemResult_C2S;
			jsonObj6["Result"] = 1;
			sendMsg = JsonMapper.ToJson(jsonObj6) + "\r";
			break;
		}
		if(sendMsg == null)
		{
			return ;
		}
		msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
	}
}
