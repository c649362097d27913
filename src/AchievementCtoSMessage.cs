/*
 * Sends the achievement-reward request to the server as JSON. A caller first stores the task ID
 * with SetAchievementActID, then calls SendMsg, which writes that ID into the message, sends it
 * through ConnectServer on the persistent "DontDestory" object and resets the ID to 0.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;
public class AchievementCtoSMessage : MonoBehaviour {

	public Socket mySock=null;	
	byte[] butter;

	int actId;
	CommonData common;
	LoadData loadData = null;
	void Awake()
	{
		actId = 0;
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
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetAchievementActID(int nID)
	{
		actId = nID;
	}
	
	public void SendMsg(MessageAll msg)
	{
		string _sendStr = string.Empty;
		
		switch(msg)
		{
			case MessageAll.Achievement_Reward_C2S:
			{				
				JsonData _DataJson = new JsonData();
				
				_DataJson["Type"] = (int)TCPTYPE.C2S_Achievement_Reward;
				_DataJson["TaskID"] = actId;
	 
				_sendStr = JsonMapper.ToJson(_DataJson)+"\r";
			}
			break;
			default:
			break;
		}
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_sendStr);
		// Because the ID is cleared after each send, a second SendMsg without a new
		// SetAchievementActID sends TaskID 0.
		actId = 0;
	}
}
