/*
 * A chat panel component. Awake finds the child widgets, the sender component and the shared data
 * object, then hides the panel. Each frame, Update checks a flag on the shared data and, when it
 * is set, pulls queued chat entries into a local history capped at six. Each pulled entry is also
 * appended to the text list when it matches the current channel filter. Channel buttons change the
 * filter and rebuild the list from that history, and the send button forwards the input text with
 * a channel type. A filter value of 0 shows all three entry types, and 1, 2 and 3 select one type
 * each.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ChatCtr : MonoBehaviour {

	private CommonData common;
	private int nChatType;
	private SendMsgInZY sendMsg;
	private UITextList textlist;
	private UIInput uiinput;
	private Transform MenPai;
	private Transform QuanBu;
	private Transform ShiJie;
	private static Dictionary<string,int> bx;
	/// <summary>
	/// Holds at most six recent entries, oldest dropped first in RefreshChat; RefreshChatByType
	/// rebuilds the visible list from this when the filter changes.
	/// </summary>
	private Queue localchat = new Queue();

	public string SchoolColor = "[00ff00]";
	public string WorldColor = "[00ff00]";
	public string AllColor = "[00ff00]";
	public string SystemColor = "[00ff00]";

	private string world = "【世界】";
	private string school = "【门派】";
	private string notic = "【系统】";

	void Awake()
	{
		GameObject commonobj = GameObject.Find("DontDestory");
		GameObject sendobj =  GameObject.Find("MessageMain");
		
		Transform trans = this.gameObject.transform.FindChild("liaotian/ditu/TextList");
		Transform input = this.gameObject.transform.FindChild("liaotian/ditu/Input");
		MenPai = this.gameObject.transform.FindChild("liaotian/Button_menpai/Background");
		QuanBu = this.gameObject.transform.FindChild("liaotian/Button_quanbu/Background");
		ShiJie = this.gameObject.transform.FindChild("liaotian/Button_shijie/Background");

		uiinput = input.GetComponent<UIInput>();
		textlist = trans.GetComponent<UITextList>();
		sendMsg = sendobj.GetComponent<SendMsgInZY>();

		if (commonobj != null)
		{
			common = commonobj.GetComponent<CommonData>();
		}
		// The panel starts hidden with filter 0, so the all-channels button sprite is set to
		// "gaoliang" below to match.
		gameObject.SetActive(false);
		MenPai.GetComponent<UISprite>().spriteName = "anniudi";
		QuanBu.GetComponent<UISprite>().spriteName = "gaoliang";
		ShiJie.GetComponent<UISprite>().spriteName = "anniudi";
	}

	void Start () 
	{


	}
	
	// Update is called once per frame
	void Update () 
	{	
		// 更新聊天信息
		if (common != null && common.IsNeedUpdateChat())
		{
			RefreshChat();
			// Clearing the flag after the pull means the next pull waits until the shared data
			// sets it again.
			common.SetIsUpdataChat(false);
		}
	}

	/// <summary>
	/// 传入聊天类型
	/// </summary>
	/// <param name="nType">N type.</param>
	void SetChatType(int nType)
	{
		nChatType = nType;
	}

	void AddNewLine(ChatInfo info)
	{
		// An entry passes when its type equals the filter or the filter is 0. A passing type
		// outside 1 to 3 leaves addline empty, so an empty string is added.
		if (info.nType == nChatType || nChatType == 0)
		{
			string addline = string.Empty;
			switch (info.nType)
			{
			case 1:
				addline = info.strName + "：" + info.strChat + "\n";
				if (nChatType == 0)
				{
					// The channel label is only added in the all view. For example, a type 1 entry
					// named "A" saying "hi" under filter 0 becomes WorldColor + "【世界】A：hi\n".
					addline = world + addline;
				}
				addline = WorldColor + addline;
				break;
			case 2:
				addline = info.strName + "：" + info.strChat + "\n";
				if (nChatType == 0)
				{
					addline = school + addline;
				}
				addline = SchoolColor + addline;
				break;
			case 3:
				// System entries have no sender name, so the line starts at the separator.
				addline = "：" + info.strChat + "\n";
				if (nChatType == 0)
				{
					addline = notic + addline;
				}
				addline = SystemColor + addline;
				break;
			}
			textlist.Add(addline);
		}
	}

	void RefreshChatByType()
	{
		textlist.Clear();
		foreach(ChatInfo info in localchat)
		{
			AddNewLine(info);
		}
	}

	/// <summary>
	/// 从common 内缓冲区获取聊天信,刷新聊天面板上的聊天
	/// </summary>
	void RefreshChat()
	{
		Queue tempqueue = new Queue();
		lock(tempqueue)
		{
			tempqueue = common.GetChatList();
			while(tempqueue.Count > 0)
			{
				ChatInfo info = (ChatInfo)(tempqueue.Dequeue());
				// Trimming before the enqueue keeps the history at six or fewer. With six stored,
				// one is dropped and then the new entry is added.
				while (localchat.Count >= 6)
				{
					localchat.Dequeue();
				}
				localchat.Enqueue(info);
				AddNewLine(info);
			}
		}
	}

	/// <summary>
	/// 聊天类型点击
	/// </summary>
	/// <param name="obj">Object.</param>
	void SetChannelClick(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		switch(obj.name)
		{
		case "Button_menpai":
			MenPai.GetComponent<UISprite>().spriteName = "gaoliang";
			QuanBu.GetComponent<UISprite>().spriteName = "anniudi";
			ShiJie.GetComponent<UISprite>().spriteName = "anniudi";
			nChatType = 2;
			break;
		case "Button_quanbu":
			MenPai.GetComponent<UISprite>().spriteName = "anniudi";
			QuanBu.GetComponent<UISprite>().spriteName = "gaoliang";
			ShiJie.GetComponent<UISprite>().spriteName = "anniudi";
			nChatType = 0;
			break;
		case "Button_shijie":
			MenPai.GetComponent<UISprite>().spriteName = "anniudi";
			QuanBu.GetComponent<UISprite>().spriteName = "anniudi";
			ShiJie.GetComponent<UISprite>().spriteName = "gaoliang";
			nChatType = 1;
			break;
		}
		// Rebuilding from localchat means the new view shows only the retained entries that match
		// the new filter.
		RefreshChatByType();
	}

	/// <summary>
	/// 返回按钮低昂击
	/// </summary>
	/// <param name="obj">Object.</param>
	void SetBackClick(GameObject obj)
	{
		if (obj.name == "Button_fanhui")
		{
			//更新人物状态
			this.gameObject.SetActive(false);
			GameObject send = GameObject.Find("MessageMain");
			send.GetComponent<SendMsgInZY>().SendMsg(false);

		}
	}

	/// <summary>
	/// 发送事件处理
	/// </summary>
	/// <param name="obj">Object.</param>
	void SetEnterClick(GameObject obj)
	{
		if (obj.name == "Button_huiche" && uiinput != null)
		{
			string chat = NGUITools.StripSymbols(uiinput.text);
			if (string.IsNullOrEmpty(chat))
			{
				// Input that is empty after stripping symbols is not sent, and focus goes back to
				// the field.
				uiinput.selected = true;
				return;
			}
			if (sendMsg != null)
			{
				// In the all view, an outgoing message is sent as type 1, the same type the world
				// lines use.
				sendMsg.SendChatMsg(chat, nChatType == 0 ? 1 : nChatType );
				uiinput.text = string.Empty;
			}
		}
	}
}
