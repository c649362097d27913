/*
 * Checks whether the hero, item or equipment bags are full and walks the player through buying
 * more room with a chain of message boxes. A full bag opens a box that carries this object and the
 * name of an Ask method. The Ask method quotes a price and carries the name of a Buy method. The
 * Buy method checks the jewel balance, sends a shop purchase for a fixed goods ID and sets
 * message_IsCom. Update then polls MsgReceipt each frame until a reply arrives, shows the outcome
 * and switches polling off.
 */
using System;
using UnityEngine;

public class CheckPackage : MonoBehaviour 
{
	public LocatValue locakValue;
	public CommonData commonDate;
	private LoadData loadData;
	
	private ComChainingDate ComDate;
	
	private int cardBagMax;
	private int itemBagMax;
	private int equipBagMax;
	private int curCard;
	private int curItem;
	private int curEquip;
	
	RonglianControl rongLianControl;
	private GameObject messageOBJ;
	
	private bool toShengXing = false;
	private bool toLianHua = false;
	
	SendMsgToServer send_msg;
	MsgReceipt myReceipt;
	MessageBoxCtr msgctr;
	
	bool message_IsCom = false;
	
	bool refreshCard = false;
	bool refreshItem = false;
	bool refreshEquip = false;

	/// <summary>
	/// Every component is taken from this same GameObject, so LocatValue, CommonData,
	/// ComChainingDate, MsgReceipt and LoadData must sit beside this one. msgctr is read once here,
	/// and the later null checks on it skip the result boxes if it was not set yet.
	/// </summary>
	void Awake() {
		locakValue = gameObject.GetComponent<LocatValue>();
		commonDate = gameObject.GetComponent<CommonData>();
		ComDate = gameObject.GetComponent<ComChainingDate>();
		myReceipt = gameObject.GetComponent<MsgReceipt>();
		msgctr = commonDate.msgBoxCtr;
		loadData = gameObject.GetComponent <LoadData>();
	}

	void Update () {
		if(message_IsCom){
			MessageCom ();
		}		
	}

	/// <summary>
	/// Tests the card, item and equip bags in that order and stops at the first full one, so at
	/// most one prompt appears per call. A bag counts as full when its count reaches its limit, but
	/// only while the card or item limit is under 200 and the equip limit is under 100. Returns
	/// true when a prompt was shown and closes the XinShouYinDao wizard in that case.
	/// </summary>
	public bool CheckedPackage()
	{
		cardBagMax = locakValue.cardBagMax;
		itemBagMax = locakValue.ItemBagMax;
		equipBagMax = locakValue.equipBagMax;
		curCard = locakValue.myCards.Count;
		curItem = locakValue.myItems.Count;
		curEquip = locakValue.myEquips.Count;
		
		bool result = false;
		if(curCard>=cardBagMax && cardBagMax <200)
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content, this.gameObject, "BuyCardAsk");
			gameObject.GetComponent<XinShouYinDao>().CloseWizard();
			result = true;
			return result;
		}
		if(curItem>=itemBagMax && itemBagMax<200)
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreItem2HourDelete].Content, this.gameObject, "BuyItemAsk");
			gameObject.GetComponent<XinShouYinDao>().CloseWizard();
			result = true;
			return result;
		}
		if(curEquip>=equipBagMax && equipBagMax<100)
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreEquip2HourDelete].Content, this.gameObject, "BuyEquipAsk");
			gameObject.GetComponent<XinShouYinDao>().CloseWizard();
			result = true;
			return result;
		}
		return result;

	}
	
	public void ShowJingqiErrMessageBox ()
	{
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreJingLi].Content, this.gameObject, "BuyJinqiAsk");	
	}
	
	public void ShowYuanBaoErrMessageBox ()
	{
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreJingLi].Content, this.gameObject, "BuyYuanBaoAsk");	
	}

	/// <summary>
	/// Checks the one bag named by type ("hero", "item" or "equip"), with no size ceiling, and
	/// leaves the wizard alone. Any other string returns false without a prompt.
	/// </summary>
	public bool CheckedPackage(string type)
	{
		cardBagMax = locakValue.cardBagMax;
		itemBagMax = locakValue.ItemBagMax;
		equipBagMax = locakValue.equipBagMax;
		
		curCard = locakValue.myCards.Count;
		curItem = locakValue.myItems.Count;
		curEquip = locakValue.myEquips.Count;
		
		bool result = false;
		switch(type)
		{
			case "hero":
				if(curCard>=cardBagMax)
				{
					commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content, this.gameObject, "BuyCardAsk");
					result = true;
				}
				break;
			case "item":
				if(curItem>=itemBagMax)
				{
					commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreItem2HourDelete].Content, this.gameObject, "BuyItemAsk");
					result = true;
				}
				break;
			case "equip":
				if(curEquip>=equipBagMax)
				{
					commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreEquip2HourDelete].Content, this.gameObject, "BuyEquipAsk");
					result = true;
				}
				break;
		}
		return result;
		
	}
	
	
	void BuyYuanBaoAsk ()
	{
	}

	/// <summary>
	/// GetIngot makes the quoted price depend on how often goods 71100 was bought before. The
	/// TipJingqi text receives that price as its first format argument.
	/// </summary>
	void BuyJinqiAsk ()
	{
		int ingot = GetIngot(71100);
		string tip = string.Format(loadData.MsgBoxInfoList[MsgBoxInfo.TipJingqi].Content, ingot);

		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, tip, this.gameObject, "BuyJingqi");
	}
	
	/// <summary>
	/// Prices the next step from the capacity, using index cardBagMax/20 - 1, so a 40-slot bag
	/// reads Ingot[1] of goods 71103. The capacity must be at least 20 for the index to be valid.
	/// BuyCardBag's balance check uses GetIngot instead.
	/// </summary>
	void BuyCardAsk ()
	{
		cardBagMax = locakValue.cardBagMax;
		ShopData tmp = new ShopData();
		loadData.GetGoods (71103, out tmp);
		int ingot = tmp.Ingot[(cardBagMax/20)-1];
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, "是否要花费"+ingot+"元宝吗？", this.gameObject, "BuyCardBag");
	}
	
	/// <summary>
	/// Same capacity-based rule as BuyCardAsk, applied to ItemBagMax and goods 71104.
	/// </summary>
	void BuyItemAsk ()
	{
		itemBagMax = locakValue.ItemBagMax;
		ShopData tmp = new ShopData ();
		loadData.GetGoods (71104, out tmp);
		int ingot = tmp.Ingot[(itemBagMax/20)-1];
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, "是否要花费"+ingot+"元宝吗？", this.gameObject, "BuyItemBag");
	}
	
	/// <summary>
	/// Same capacity-based rule as BuyCardAsk, applied to equipBagMax and goods 71105.
	/// </summary>
	void BuyEquipAsk()
	{
		equipBagMax = locakValue.equipBagMax;
		curCard = locakValue.myCards.Count;
		ShopData tmp = new ShopData ();
		loadData.GetGoods (71105, out tmp);
		int ingot = tmp.Ingot[(equipBagMax/20)-1];
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, "是否要花费"+ingot+"元宝吗？", this.gameObject, "BuyEquipBag");
	}

	/// <summary>
	/// Closes the confirmation box first, then stops with an error box when jewel is below the
	/// current price. Otherwise it reuses or adds a SendMsgToServer on this object, enables it and
	/// sends Shop_Buy_C2S for goods 71100.
	/// </summary>
	void BuyJingqi ()
	{
		commonDate.msgBoxCtr.ExitClick();
		int ingot = GetIngot(71100);
		if (locakValue.jewel < ingot) {
			if(msgctr!=null){
				msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
			return;
		}
		// GetComponent is called again after AddComponent so that send_msg refers to the sender
		// that was just added.
		send_msg = this.GetComponent<SendMsgToServer>();
		if(!send_msg){
			this.gameObject.AddComponent<SendMsgToServer>();
			send_msg = this.GetComponent<SendMsgToServer>();
		}
		send_msg.enabled = true;
		send_msg.GoodsToBuyID = 71100;
		send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		// Starts polling the receipt in Update once a purchase is sent. It stays on until a server
		// reply arrives.
		message_IsCom = true;
		
	}

	/// <summary>
	/// Same steps as BuyJingqi, for goods 71103. The price comes from GetIngot, so it follows the
	/// purchase count rather than the bag size. BuyItemBag and BuyEquipBag repeat this for 71104
	/// and 71105.
	/// </summary>
	void BuyCardBag()
	{
		commonDate.msgBoxCtr.ExitClick();
		int ingot = GetIngot(71103);
		if (locakValue.jewel < ingot) {
			if(msgctr!=null){
				msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
			return;
		}
		
		send_msg = this.GetComponent<SendMsgToServer>();
		if(!send_msg){
			this.gameObject.AddComponent<SendMsgToServer>();
			send_msg = this.GetComponent<SendMsgToServer>();
		}
		send_msg.enabled = true;
		send_msg.GoodsToBuyID = 71103;
		send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		message_IsCom = true;
	}
	
	void BuyItemBag()
	{
		commonDate.msgBoxCtr.ExitClick();
		int ingot = GetIngot(71104);
		if (locakValue.jewel < ingot) {
			if(msgctr!=null){
				msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
			return;
		}
		send_msg = this.GetComponent<SendMsgToServer>();
		if(!send_msg){
			this.gameObject.AddComponent<SendMsgToServer>();
			send_msg = this.GetComponent<SendMsgToServer>();
		}
		send_msg.enabled = true;
		send_msg.GoodsToBuyID = 71104;
		send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		message_IsCom = true;
	}
	
	void BuyEquipBag()
	{
		commonDate.msgBoxCtr.ExitClick();
		int ingot = GetIngot(71105);
		if (locakValue.jewel < ingot) {
			if(msgctr!=null){
				msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
			return;
		}
		send_msg = this.GetComponent<SendMsgToServer>();
		if(!send_msg){
			this.gameObject.AddComponent<SendMsgToServer>();
			send_msg = this.GetComponent<SendMsgToServer>();
		}
		send_msg.enabled = true;
		send_msg.GoodsToBuyID = 71105;
		send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		message_IsCom = true;
	}

	/// <summary>
	/// Does nothing until MsgReceipt.isComing is set, then shows one of three result boxes. Any
	/// other res_state shows nothing but still ends the wait. send_msg is always assigned in this
	/// class before message_IsCom becomes true, and this method relies on that.
	/// </summary>
	void MessageCom()
	{
		if(myReceipt.isComing)
		{
			switch(myReceipt.res_state)
			{
				case ResultState.Buy_Succes://扩充成功
					if(msgctr!=null)
					{
						msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.ExpansionOK].Content, null, string.Empty);
					}		
				break;
				case ResultState.Buy_Fail://扩充失败
					if(msgctr!=null)
					{
						msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.ExpansionFail].Content, null, string.Empty);
					}
				break;
				case ResultState.Buy_Fail_For_Bag://背包空间已满
					if(msgctr!=null)
					{
						msgctr.ShowMessageBox (MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList [MsgBoxInfo.BagNoGrid].Content, null, string.Empty);
					}
					break;
			}
			
			// All three resets happen together, so the same receipt is not handled again on the
			// next frame and the sender stays off until the next purchase.
			myReceipt.isComing = false;
			message_IsCom = false;
			send_msg.enabled = false;
		}
	}

	/// <summary>
	/// Looks up a price tier by purchase count. When LocatValue.GoodsIDs holds the ID,
	/// Goods_data[ID] gives the count, so goods bought twice are priced at Ingot[2]; goods never
	/// bought use Ingot[0]. Both paths index GoodsList directly, so the ID must exist there.
	/// </summary>
	int GetIngot(int ID)
	{
		if(locakValue.GoodsIDs.Contains(ID))
		{
			int times = locakValue.Goods_data[ID];
			return loadData.GoodsList [ID].Ingot[times];
		}
		else 
		{
			return loadData.GoodsList [ID].Ingot[0]; 
		}
	}

	/// <summary>
	/// Picks the scene to close towards from ComChainingDate.gCurrBagReturnState. Values 2 and 3
	/// both go to Ronglian, but first set WhereToLianHua or WhereToShengXing to 2. Value 4 goes to
	/// SkillReset, 5 to Juexing, 6 to Hupgrade2, and 1 or any other value to zhuye.
	/// </summary>
	void ResetPage()
	{
		switch(ComDate.gCurrBagReturnState)
		{
			case 1:
				LoadFX.Instance.StartClose("zhuye");
			break;
			case 3:
				ComDate.WhereToShengXing = 2;
				LoadFX.Instance.StartClose("Ronglian");
				toShengXing = true;
			break;
			case 2:
				ComDate.WhereToLianHua = 2;
				toLianHua =true;
				LoadFX.Instance.StartClose("Ronglian");
			break;
			case 4:
				toLianHua =true;
				LoadFX.Instance.StartClose("SkillReset");
			break;
			case 5:
				LoadFX.Instance.StartClose("Juexing");
			break;
			case 6:
				LoadFX.Instance.StartClose("Hupgrade2");
			break;
			default:
				LoadFX.Instance.StartClose("zhuye");
			break;
		}	
	}

}
