/*
 * Builds and sends the battle-start request. It packs the current dungeon, stage, helper friend,
 * fight type and the nine-slot formation from BattleControl into JSON and passes it to
 * ConnectServer on the persistent object.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

public class SendMsgInBattle : MonoBehaviour {

	Socket mySock=null;	
	CommonData common;
	BattleControl battle;
	int nFriendIndex = -1;
	LoadData loadData = null;
	
	void Awake()
	{
		GameObject obj = GameObject.Find("DontDestory");
		if(obj != null)
			{
				mySock = obj.GetComponent<ConnectServer>().mySock;
				common = obj.GetComponent<CommonData>();	
				loadData = obj.GetComponent<LoadData>();
			}	
		
		battle = gameObject.GetComponent<BattleControl>();
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetFriendIndex(int nIndex)
	{
		nFriendIndex = nIndex;
	}
	
	public void SendMsg(MessageAll msg)
	{
		string _sendStr = string.Empty;
		
		switch(msg)
		{			
		case MessageAll.Battle_C2S:
			{
				JsonData _DataJson = new JsonData();
									
				_DataJson["Type"] = (int)TCPTYPE.C2S_Battle_Request;
                _DataJson["FB"] = common.GetCurFBID();
				_DataJson["Mission"] = common.GetCurGKID();
				_DataJson["PID"] =common.GetFriendIDForFight();
				_DataJson["FightType"] = common.GetFightType();		
						
				/// Formation
				_DataJson["ZXId"] = battle.ZhenXingID;	
				
				memberData[] formation = battle.GetFormation();
				// With no formation, the method returns before anything is sent.
				if(null == formation)
				{
					return ;
				}
				
				JsonData member = new JsonData();
				// The server gets exactly nine entries: a member's nID for each filled slot and -1
				// for each empty one. The formation array must therefore have at least nine slots.
				for (int i = 0; i < 9; i++)
				{
					if(null == formation[i])
					{
						member.Add(-1);
						continue ;
					}
					
					member.Add(formation[i].nID);
				}
				
				_DataJson["ZhenXing"] = member;
				
									
				// The message is JSON text followed by a carriage return, and the same string is
				// logged.
				_sendStr = JsonMapper.ToJson(_DataJson)+"\r";
				
				Debug.Log("Battle_C2S   "+_sendStr);
			}
			break;			
		default:
			break;
		}
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(_sendStr);
	}
}
