/*
 * Keeps the six most recent chat messages parsed from server JSON in a queue. AddNewChat drops the
 * oldest entry once six are held, and GetChatList returns that live queue itself, not a copy.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ReciveChat : MonoBehaviour {

	Queue ChatList = new Queue();
	public void AddNewChat(JsonData NewChat)
	{
		if(null == NewChat)
		{
			return ;
		}
		
		ChatInfo aNewChat = new ChatInfo();		
		aNewChat.nType = int.Parse(NewChat["ChatType"].ToString());
		aNewChat.strName = NewChat["SenderName"].ToString();
		aNewChat.strChat = NewChat["Content"].ToString();
				
		if(ChatList.Count >= 6)
		{
			 ChatList.Dequeue();
		}
		
		ChatList.Enqueue(aNewChat);
	}
	
	public Queue GetChatList()
	{
		return ChatList;
	}
		
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
