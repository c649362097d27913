/*
 * Runs the mail screen. It mirrors the mail list and the opened mail's content, both held on a
 * shared LocatValue, into NGUI widgets, and its handlers send requests through MsgSendMail. Update
 * polls the two list counts and rebuilds the inbox or the content view when they change. It also
 * shows a message box once whenever ComChainingDate.gSentMailResult leaves -1. SetMailActive
 * switches among the inbox, content and compose panels, and the compose panel works either as a
 * reply to currReplyId or as a free-written mail to a typed name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mail : MonoBehaviour {
	public GameObject mailPrefab;
	public Transform itemMailFather;
	public GameObject mailContent;
	public GameObject mailReply;
	public GameObject objGetMail;
	public GameObject objMailContent;
	public GameObject objReplyMail;  
	public GameObject msgObj;
	public GameObject lingquButton;
	public GameObject huifuButton;
	public GameObject wupin1;
	public GameObject wupin2;
	public GameObject wupin3;
	public GameObject xinxiangButton;
	public GameObject faxinButton;
	public GameObject objTip;
	public UIAtlas m_uaCard;
	public UIAtlas m_uaTools;
	public UIAtlas m_uaEquip;
	/// <summary>
	/// Rows built by RefrushMail; every one is destroyed and the list cleared before the inbox is
	/// rebuilt.
	/// </summary>
	public List<GameObject> allMails;
	UIGrid gridMail;
	LocatValue playerValue;
	LoadData loadData;
	ComChainingDate comDate;
	CommonData comDateMsgBox;
	MsgReceipt msgReceiptMgr;
	MsgSendMail msgSendMail;
	GameObject messageMain;
	/// <summary>
	/// 1 makes FaSongMail reply to msgSendMail.replyId via Mail_Send_C2S; 0 sends a free-written
	/// mail to a typed name via Mail_WriteMail_C2S. MailContentReply sets 1 and WriteMail sets 0.
	/// </summary>
	int writeReplyMail;
	/// <summary>
	/// Reward slots of the opened mail; index 0..2 matches wupin1..wupin3. RefrushMailContent fills
	/// them and GetMailItem sums them per type.
	/// </summary>
	int[] eType = new int[3] ;
	int[] eNum = new int[3];
	int[] eID = new int[3];
	/// <summary>
	/// Last seen counts that Update compares with the live lists; the content counter starts at -1
	/// so that any count, even 0, differs on the first check.
	/// </summary>
	int currMailCounter;
	int currMailContentCounter;
	/// <summary>
	/// Id, taken from the row object's name, of the mail waiting for its content; it is set back to
	/// null once that content has been drawn, which stops Update from redrawing it.
	/// </summary>
	public string clickReadMailId;
	string currReplyName;
	/// <summary>
	/// -1 means there is no reply target, and MailContentReply then refuses to open a reply.
	/// </summary>
	long currReplyId = -1;
	string inputSentContent;
	UIInput inputSent;

	/// <summary>
	/// Needs scene objects named MessageMain and DontDestory to exist. The starting panel and the
	/// reply target come from ComChainingDate, so another screen can open this one in a chosen
	/// state. currMailCounter is read before RefrushMail, so the first Update does not rebuild the
	/// same list a second time.
	/// </summary>
	void Start () {
		writeReplyMail = 1;
		if (itemMailFather != null) {
			gridMail = itemMailFather.GetComponent<UIGrid>();//grid
		}
		messageMain = GameObject.Find ("MessageMain");
		msgSendMail = messageMain.GetComponent<MsgSendMail>();
		GameObject DontDestoryObj = GameObject.Find ("DontDestory");
		playerValue = DontDestoryObj.GetComponent<LocatValue> ();
		loadData = DontDestoryObj.GetComponent<LoadData> ();
		msgReceiptMgr = DontDestoryObj.GetComponent<MsgReceipt> ();
		comDate = DontDestoryObj.GetComponent<ComChainingDate> ();
		comDateMsgBox = DontDestoryObj.GetComponent<CommonData> ();
		clickReadMailId = null;
		currMailContentCounter = -1;
		currReplyId = comDate.gMailReplyId;
		currReplyName = comDate.gMailReplyName;
		currMailCounter = playerValue.myMailValue.Count;
		SetMailActive (comDate.gMailState);
		RefrushMail ();
	}
	void Update () {
		// Rebuilds only while the inbox is visible, and the counter is not updated otherwise, so a
		// change that happens while the inbox is hidden is picked up once it is shown again.
		if (currMailCounter != playerValue.myMailValue.Count && objGetMail.activeSelf) {
			currMailCounter = playerValue.myMailValue.Count;
			RefrushMail();
		}
		// Fires once for each opened mail, because RefrushMailContent empties myMailContent and
		// nulls clickReadMailId after drawing.
		if (currMailContentCounter != playerValue.myMailContent.Count && clickReadMailId != null && objMailContent.activeSelf) {
			currMailContentCounter = playerValue.myMailContent.Count;
			RefrushMailContent(clickReadMailId);
		}
		// A one-shot result code: 0 to 3 each pick a message, any other value other than -1 shows
		// nothing, and the reset to -1 keeps the box from reappearing.
		if (comDate.gSentMailResult != -1) {
			switch(comDate.gSentMailResult){
			case 0:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MailSendOK].Content, null, null);
				break;
			case 1:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MailSendFail].Content, null, null);
				break;
			case 2:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoZhangHao].Content, null, null);
				break;
			case 3:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "对方邮箱已满", null, null);
				break;
			}
			comDate.gSentMailResult = -1;
		}
	}
	/// <summary>
	/// The rows are named after the mail id, which ReadCurrMail and DelMailBtn read back to know
	/// which mail to act on.
	/// </summary>
	void RefrushMail()
	{
		for(int i=0; i<allMails.Count; i++)
		{
			DestroyImmediate(allMails[i]);
		}
		allMails.Clear();
		for(int i=0; i<playerValue.myMailValue.Count; i++)
		{
			GameObject obj = Instantiate(mailPrefab,Vector3.zero,Quaternion.identity) as GameObject;
			obj.name = playerValue.myMailValue[i].id;
			MailData mail = GetMail(playerValue.myMailValue[i].sign);
			// Sign 21 entries carry their own sender name and title; every other sign takes them
			// from the MailData whose m_nID equals the sign.
			if(playerValue.myMailValue[i].sign != 21)
			{
				obj.transform.FindChild("Label_name").GetComponent<UILabel>().text = mail.m_strSender;
				obj.transform.FindChild("Label_neirong").GetComponent<UILabel>().text = mail.m_strTopic;
			}
			else
			{
				obj.transform.FindChild("Label_name").GetComponent<UILabel>().text = playerValue.myMailValue[i].senderName;
				obj.transform.FindChild("Label_neirong").GetComponent<UILabel>().text = playerValue.myMailValue[i].title;
			}
			// The portrait is set only when the sender is a known friend whose main card resolves;
			// otherwise the prefab's sprite stays.
			FriendsValue tempFriend = new FriendsValue();
			if (playerValue.GetFriendsValueByName(playerValue.myMailValue[i].senderName, ref tempFriend)) {
				CardData cardInfotemp = new CardData(); 
				if(loadData.GetCard(tempFriend.mainCardID,out cardInfotemp)){
					obj.transform.FindChild("Sprite_touxiang").GetComponent<UISprite>().spriteName = cardInfotemp.strIcon;
				}
			}
			obj.transform.FindChild("Button_delete").GetComponent<Press>().target = messageMain;
			obj.transform.GetComponent<Press>().target = messageMain;
			obj.transform.GetComponent<UIButton> ().tweenTarget = obj.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			obj.transform.parent = itemMailFather;//添加到grid
			obj.transform.localScale = new Vector3 (1.0f,1.0f,1.0f);
			obj.gameObject.SetActive(true);
			// Asks the grid to lay out its children again on its next update.
			gridMail.repositionNow = true;
			gridMail.sorted = true;
			allMails.Add(obj);
		}
	}
	/// <summary>
	/// Linear search by m_nID rather than by dictionary key; it returns null when nothing matches.
	/// </summary>
	MailData GetMail(int id)
	{
		foreach(KeyValuePair<int,MailData> i in loadData.MailList)
		{
			if(i.Value.m_nID == id)
			{
				return i.Value;
			}
		}
		return null;
	}
	/// <summary>
	/// Uses the first element of myMailContent as the body and rewards of the mail with id idValue.
	/// It does nothing while that list is empty, so it can be called before the content has arrived
	/// and again from Update once it has.
	/// </summary>
	public void RefrushMailContent(string idValue)
	{
		if(playerValue.myMailContent.Count > 0)
		{
			for(int i=0;i<playerValue.myMailValue.Count;i++)
			{
				if(playerValue.myMailValue[i].id == idValue)
				{
					MailData mail = GetMail(playerValue.myMailValue[i].sign);
					if(playerValue.myMailValue[i].sign != 21)
					{
						mailContent.transform.FindChild("Label(fajianren)").GetComponent<UILabel>().text = mail.m_strSender;
						currReplyName = mail.m_strSender;
						currReplyId = -1;
						mailContent.transform.FindChild("Label(zhuti)").GetComponent<UILabel>().text = mail.m_strTopic;							
						mailContent.transform.FindChild("Label(neirong)").GetComponent<UILabel>().text = mail.m_strContent;																																										
					}
					else
					{
						mailContent.transform.FindChild("Label(fajianren)").GetComponent<UILabel>().text = playerValue.myMailValue[i].senderName;
						currReplyName = playerValue.myMailValue[i].senderName;
						mailContent.transform.FindChild("Label(zhuti)").GetComponent<UILabel>().text = playerValue.myMailValue[i].title;							
						mailContent.transform.FindChild("Label(neirong)").GetComponent<UILabel>().text = playerValue.myMailContent[0].mailContent;							
						// Only player mail sets a reply id; system mail clears it above.
						currReplyId = playerValue.myMailContent[0].senderPID;
					}
					break;
				}
			}
			// Records the content id so that a later Mail_GetMailItem_C2S request names this mail.
			msgSendMail.getMailItem = playerValue.myMailContent[0].id;
			// Rewards are shown only when the sender equals one fixed system name; any other
			// sender gets the reply button and no reward slots.
			if(currReplyName=="西游斗创世系统")
			{
				for(int i=0;i<3;i++)
				{
					eType[i] = 0;
					eID[i] = 0;
					eNum[0] = 0;
				}
				GameObject obj1 = wupin1.transform.FindChild("Sprite (wuping)").gameObject;//0是1，1是2，2是3
				GameObject obj2 = wupin2.transform.FindChild("Sprite (wuping)").gameObject;//0是1，1是2，2是3
				GameObject obj3 = wupin3.transform.FindChild("Sprite (wuping)").gameObject;//0是1，1是2，2是3
				GameObject obj4 = wupin1.transform.FindChild("Label(zhuliang)").gameObject;//0是1，1是2，2是3
				GameObject obj5 = wupin2.transform.FindChild("Label(zhuliang)").gameObject;//0是1，1是2，2是3
				GameObject obj6 = wupin3.transform.FindChild("Label(zhuliang)").gameObject;//0是1，1是2，2是3
				UISprite img1 = obj1.GetComponent<UISprite>();
				UISprite img2 = obj2.GetComponent<UISprite>();
				UISprite img3 = obj3.GetComponent<UISprite>();
				UILabel lable1 = obj4.GetComponent<UILabel>();
				UILabel lable2 = obj5.GetComponent<UILabel>();
				UILabel lable3 = obj6.GetComponent<UILabel>();
				// Slots with id 0 are empty. The claim button shows when any slot is filled.
				lingquButton.SetActive (false);
				huifuButton.SetActive (false);
				// For example, slot ids 5, 0 and 9 show wupin1 and wupin3 and hide wupin2.
				for(int i=0;i<3;i++)
				{
					eType[i] = playerValue.myMailContent[0].mailItem[i].type;
					eNum[i] = playerValue.myMailContent[0].mailItem[i].num;
					eID[i] = playerValue.myMailContent[0].mailItem[i].id;
					if(eID[i] != 0)
					{
						lingquButton.SetActive (true);
						UIAtlas atlasPic = new UIAtlas();
						string picname = string.Empty;
						// The type picks the atlas and the table the icon name comes from: 1
						// cards, 2 items, 3 equipment.
						switch(eType[i])
						{
						case 1:
							CardData cardInfotemp = new CardData();
							loadData.GetCard(eID[i],out cardInfotemp);
							atlasPic = m_uaCard;
							picname = cardInfotemp.strIcon;
							break;
						case 2:
							ItemData itemInfotemp = new ItemData();
							loadData.GetItem(eID[i],out itemInfotemp);
							atlasPic = m_uaTools;
							picname = itemInfotemp.strIcon;
							break;
						case 3:
							EquipData equipInfotemp = new EquipData();
							loadData.GetEquip(eID[i],out equipInfotemp);
							atlasPic = m_uaEquip;
							picname = equipInfotemp.strImg;
							break;
						}
						switch(i)
						{
						case 0:
							img1.atlas = atlasPic;
							img1.spriteName = picname;
							// An eNum of 3 shows as X3.
							lable1.text = "X" + eNum[i].ToString();
							wupin1.SetActive(true);
							break;
						case 1:
							img2.atlas = atlasPic;
							img2.spriteName = picname;
							lable2.text ="X" +  eNum[i].ToString();
							wupin2.SetActive(true);
							break;
						case 2:
							img3.atlas = atlasPic;
							img3.spriteName = picname;
							lable3.text = "X" + eNum[i].ToString();
							wupin3.SetActive(true);
							break;
						}
					}
					else
					{
						switch(i)
						{
						case 0:
							wupin1.SetActive(false);
							break;
						case 1:
							wupin2.SetActive(false);
							break;
						case 2:
							wupin3.SetActive(false);
							break;
						}
					}
				}
			}
			else
			{
				wupin1.SetActive(false);
				wupin2.SetActive(false);
				wupin3.SetActive(false);
				lingquButton.SetActive (false);
				huifuButton.SetActive (true);
			}
			// Consumes the content, so a later count change means new content has arrived.
			playerValue.myMailContent.Clear();
			clickReadMailId = null;
		}
	}
	/// <summary>
	/// Reply mode checks the title and content. Free-write mode also needs a recipient name other
	/// than the player's own. A failed check shows a message box and returns with the inputs kept.
	/// On success the inputs are emptied, the recipient field is disabled and the inbox is shown.
	/// </summary>
	void FaSongMail()
	{
		if(writeReplyMail != 0){
			inputSent = mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>(); 
			inputSentContent = mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text;
			if(inputSent.text == string.Empty)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.TitleEmpty].Content, null, null);
				return;
			}
			if(inputSentContent == string.Empty)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ContentEmpty].Content, null, null);
				return;
			}
			msgSendMail.replyTitle = inputSent.text;
			msgSendMail.replyContent = inputSentContent;
			// The receiver id was already handed to msgSendMail by MailContentReply.
			currReplyId = -1;
			msgSendMail.MsgSendToSever(MessageAll.Mail_Send_C2S);
		}
		else{
			inputSent = mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>(); 
			inputSentContent = mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text;
			msgSendMail.sendName = mailReply.transform.FindChild("Input_shoujianren").GetComponent<UIInput>().text;

			if(msgSendMail.sendName == null || msgSendMail.sendName.Length == 0)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ReceiverEmpty].Content, null, null);
				return;
			}
			if(msgSendMail.sendName == playerValue.myName)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "自己不能发给自己", null, null);
				return;
			}
			if(inputSent.text == null || inputSent.text.Length == 0)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.TitleEmpty].Content, null, null);
				return;
			}
			if(inputSentContent == null || inputSentContent.Length == 0)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ContentEmpty].Content, null, null);
				return;
			}
			msgSendMail.replyTitle = inputSent.text;
			msgSendMail.replyContent = inputSentContent;
			msgSendMail.MsgSendToSever(MessageAll.Mail_WriteMail_C2S);
		}
		inputSent.text = null;
		inputSentContent = null;
		msgSendMail.sendName = null;
		mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>().text = string.Empty ;
		mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text = string.Empty ;
		mailReply.transform.FindChild("Input_shoujianren").GetComponent<UIInput>().text = string.Empty ;
		mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UIInput>().enabled = false;
		SetMailActive (0);
	}
	void QuXiaoSend()
	{
		SetMailActive (0);
	}
	/// <summary>
	/// SetMailActive(2) calls this method again, so the panel is switched only when it is not yet
	/// active. On the nested call the panel is active and no further switch happens. Both calls
	/// then set the recipient label and msgSendMail.replyId.
	/// </summary>
	void MailContentReply()
	{
		if(currReplyId != -1)
		{
			if(!objReplyMail.activeSelf)
			{
				SetMailActive (2);
			}
			mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UILabel>().text = currReplyName;
			msgSendMail.replyId = currReplyId;
			writeReplyMail = 1;
		}
		else{
			Debug.Log("Reply Error");
		}
	}
	void MailContentReturn()
	{
		SetMailActive (0);
	}
	/// <summary>
	/// The passed object's name is the mail id. The content counter is synced before any content
	/// lands, so Update redraws only when this mail's content arrives.
	/// </summary>
	void ReadCurrMail(GameObject objGame)
	{
		clickReadMailId = objGame.name;
		msgSendMail.contentMailId = objGame.name;
		if(msgSendMail){
			msgSendMail.MsgSendToSever(MessageAll.Mail_ReadMail_C2S);
		}
		currMailContentCounter = playerValue.myMailContent.Count;
		RefrushMail ();
		RefrushMailContent (clickReadMailId);
		SetMailActive (1);
		comDate.gIsGetNewMail = false;
	}
	/// <summary>
	/// The row's name, taken from the delete button's parent, is the mail id; emptying the list
	/// first makes each request carry only this one id.
	/// </summary>
	void DelMailBtn(GameObject objGame)
	{
		if(msgSendMail.delMailIdList.Count>0)
		{
			msgSendMail.delMailIdList.Clear();
		}
		msgSendMail.delMailIdList.Add(objGame.transform.parent.name);
		if(msgSendMail){
			msgSendMail.MsgSendToSever(MessageAll.Mail_DelMail_C2S);//发送删除邮件协议
		}
	}
	/// <summary>
	/// Hides every panel, then shows one: 0 the inbox with its tip and the inbox tab highlighted, 1
	/// the content, 2 compose (which also runs MailContentReply), and any other value the bare
	/// inbox.
	/// </summary>
	void SetMailActive(int eValue)
	{
		objGetMail.SetActive(false);
		objMailContent.SetActive(false);
		objReplyMail.SetActive(false);
		objTip.SetActive(false);
		if(eValue == 0)
		{
			objGetMail.SetActive(true);
			objTip.SetActive(true);
			if(xinxiangButton != null && faxinButton != null)
			{
				xinxiangButton.transform.FindChild("Sprite (waizhuan1)").GetComponent<UISprite>().enabled = true;
				faxinButton.transform.FindChild("Sprite (zhengzhuan)").GetComponent<UISprite>().enabled = false;
			}
		}
		else if(eValue == 1)
		{
			objMailContent.SetActive(true);
		}
		else if(eValue == 2)
		{
			objReplyMail.SetActive(true);
			MailContentReply();
		}
		else
		{
			objGetMail.SetActive(true);
		}
	}
	/// <summary>
	/// SetMailActive(2) runs MailContentReply, which may fill the recipient from the last opened
	/// mail and set writeReplyMail to 1. The lines after it undo that, so they must stay after the
	/// call.
	/// </summary>
	void WriteMail()
	{
		SetMailActive (2);
		mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UIInput>().enabled = true;
		mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UIInput>().text =  string.Empty ;
		writeReplyMail = 0;
	}
	/// <summary>
	/// Compares the reward counts per type with free bag space. For example, with cardBagMax 50, 48
	/// cards held and two card slots of 2 each, 4 &gt; 2, so the card purchase prompt shows and
	/// Mail_GetMailItemResult_C2S is sent in place of the claim.
	/// </summary>
	void GetMailItem()
	{
    	GameObject objCommon = GameObject.Find ("DontDestory");
		LocatValue TempValue = objCommon.GetComponent<LocatValue> ();
		//BagMax
		int cardBagMax = TempValue.cardBagMax;
		int ItemBagMax = TempValue.ItemBagMax;
		int equipBagMax = TempValue.equipBagMax;
		//当前数量
		int myCardsCount = TempValue.myCards.Count;
		int myItemsCount = TempValue.myItems.Count;
		int myEquipsCount = TempValue.myEquips.Count;
		int countCard = 0;
		int countItem = 0;
		int countEquip = 0;
		for(int i = 0; i < 3; i++)
		{
			switch(eType[i])
			{
			case 1:
					countCard += eNum[i];
					break;
			case 2:
					countItem += eNum[i];
					break;
			case 3:
					countEquip += eNum[i];
					break;
			}
		}
		if(countCard > (cardBagMax - myCardsCount))
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content, objCommon, "BuyCardAsk");
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItemResult_C2S);
		}
		else if(countItem > (ItemBagMax - myItemsCount))
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreItem2HourDelete].Content, objCommon, "BuyItemAsk");
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItemResult_C2S);
		}
		else if(countEquip > (equipBagMax - myEquipsCount))
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreEquip2HourDelete].Content, objCommon, "BuyEquipAsk");
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItemResult_C2S);
		}
		else
		{
			// The claim is sent and the slots reset only when all three types fit; the slot
			// widgets are hidden in every branch.
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItem_C2S);
			MailItemClear();
     		lingquButton.SetActive (false);
		}
		wupin1.SetActive(false);
		wupin2.SetActive(false);
		wupin3.SetActive(false);
	}
	/// <summary>
	/// Points each slot sprite at a placeholder in the card atlas, blanks the count labels and
	/// zeroes the stored slot types and ids.
	/// </summary>
	void MailItemClear()
	{
		GameObject obj1 = wupin1.transform.FindChild("Sprite (wuping)").gameObject;//0是1，1是2，2是3
		GameObject obj2 = wupin2.transform.FindChild("Sprite (wuping)").gameObject;//0是1，1是2，2是3
		GameObject obj3 = wupin3.transform.FindChild("Sprite (wuping)").gameObject;//0是1，1是2，2是3
		GameObject obj4 = wupin1.transform.FindChild("Label(zhuliang)").gameObject;//0是1，1是2，2是3
		GameObject obj5 = wupin2.transform.FindChild("Label(zhuliang)").gameObject;//0是1，1是2，2是3
		GameObject obj6 = wupin3.transform.FindChild("Label(zhuliang)").gameObject;//0是1，1是2，2是3
		UISprite img1 = obj1.GetComponent<UISprite>();
		UISprite img2 = obj2.GetComponent<UISprite>();
		UISprite img3 = obj3.GetComponent<UISprite>();
		UILabel lable1 = obj4.GetComponent<UILabel>();
		UILabel lable2 = obj5.GetComponent<UILabel>();
		UILabel lable3 = obj6.GetComponent<UILabel>();
		for(int i=0;i<3;i++)
		{
			eType[i] = 0;
			eID[i] = 0;
			eNum[0] = 0;
		}
		lable1.text = string.Empty;
		lable2.text = string.Empty;
		lable3.text = string.Empty;
		img1.atlas = m_uaCard;
		img1.spriteName = "kapai_wenhao";
		img2.atlas = m_uaCard;
		img2.spriteName = "kapai_wenhao";
		img3.atlas = m_uaCard;
		img3.spriteName = "kapai_wenhao";
	}
}
