/*
 * Builds and sends the skill-reset request. A caller sets msgCardSeverId and msgSkillIndex, then
 * calls MsgSendToSever with Skill_Rest_C2S, which serializes them with LitJson and passes the text
 * to ConnectServer.AsyncSend on the persistent DontDestory object.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using LitJson;

public class MsgSengSkillRest : MonoBehaviour {  
	public Socket mySock;
	public int msgCardSeverId; // 装备卡牌ID
	public int msgItemSeverId; // 使用道具ID
	public int msgSkillIndex; // 技能所在位置，技能1或2或3
	private string sendMsg;
	private byte[] buffer;
	private CommonData common;
	private LoadData loadData;
	private GameObject msgManager;  
	
	void Awake(){
		// -1 marks each id as unset; if a caller does not assign them first, -1 is what gets sent.
		this.msgCardSeverId = -1;
		this.msgItemSeverId = -1;
		this.msgSkillIndex = -1;
		msgManager = GameObject.Find("DontDestory");
		if ((object)this.mySock == null) {
			this.mySock = msgManager.GetComponent<ConnectServer> ().mySock;
		}
		common = msgManager.GetComponent<CommonData>();
		loadData = msgManager.GetComponent<LoadData>();
	}
	
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps re-reading the socket from ConnectServer every frame while it is still null.
		if ((object) this.mySock == null) {
			this.mySock =  msgManager.GetComponent<ConnectServer>().mySock;	
		}
		
	}
	
	public void MsgSendToSever(MessageAll msgEnum){
		if( msgManager == null ){
			msgManager = GameObject.Find("DontDestory");
		}
		if ((object)this.mySock == null) {
			this.mySock =  msgManager.GetComponent<ConnectServer>().mySock;	
		}
		sendMsg = null;
		switch (msgEnum) {
		case MessageAll.Skill_Rest_C2S:
			JsonData jsdSendData = new JsonData();
			jsdSendData["Type"] = (int)MessageAll.Skill_Rest_C2S;// 消息类型
			jsdSendData["CardServerID"] = this.msgCardSeverId;
			jsdSendData["SkillIndex"] = this.msgSkillIndex;
			// Each message is one JSON object terminated by a carriage return.
			sendMsg = JsonMapper.ToJson(jsdSendData) + "\r";
			break;
		default:
			break;
		}
		// Any other message type leaves sendMsg null, and nothing is sent.
		if (sendMsg == null)
			return;
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);  
	}
}
