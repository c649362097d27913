/*
 * Builds bag and equipment requests as JSON and sends them to the server. Other code first sets
 * the lock, server-ID and sell-list state, either through the properties here or the BagControl
 * lists and ComChainingDate fields. It then calls MsgSendToSever with a MessageAll value, and the
 * matching case serialises that state with LitJson, appends a carriage return and hands the text
 * to ConnectServer.AsyncSend. Awake caches components from "MessageMain" and "DontDestory", so
 * both objects must exist when this component wakes.
 */
using UnityEngine;
using LitJson;
using System.Net.Sockets;
using System;

/// <summary>
/// 背包发送消息协议
/// </summary>
public class MsgSendBag : MonoBehaviour {
	/// <summary>
	/// Copied from ConnectServer when null, in Awake, every Update and at the start of each send;
	/// sending itself goes through ConnectServer, not this field.
	/// </summary>
	public Socket mySock;
	private string sendMsg;
	private  byte[] buffer = null;

    //空： -1
    //出售： 1
    //道具是否加锁
    private int daoJuIsLock = -1;
    //装备是否加锁
    private int zhuangBeiIsLock = -1;
    //卡牌是否加锁（无此功能）
    private int kaPaiIsLock = -1;

    //加锁道具的SeverID
    private int daoJuLockSeverId = -1;
    //加锁装备的SeverID
    private int zhuangBeiLockSeverId = -1;
    //加锁卡牌的SeverID
    private int kaPaiLockSeverId = -1;

    //使用道具的SeverID
    private int useDaoJuSeverId = -1;

	/// <summary>
	/// Persistent object carrying ConnectServer, ComChainingDate, LoadData and CommonData;
	/// MsgSendToSever looks it up again if it is null.
	/// </summary>
	GameObject msgManager;
    BagControl bagControl;
	GameObject messageMain ;
	ComChainingDate comDate;
   CommonData common;
   LoadData loadData;


   public int DaoJuIsLock
   {
       get { return daoJuIsLock; }
       set { daoJuIsLock = value; }
   }

   public int ZhuangBeiIsLock
   {
       get { return zhuangBeiIsLock; }
       set { zhuangBeiIsLock = value; }
   }

   public int KaPaiIsLock
   {
       get { return kaPaiIsLock; }
       set { kaPaiIsLock = value; }
   }

   public int DaoJuLockSeverId
   {
       get { return daoJuLockSeverId; }
       set { daoJuLockSeverId = value; }
   }

   public int ZhuangBeiLockSeverId
   {
       get { return zhuangBeiLockSeverId; }
       set { zhuangBeiLockSeverId = value; }
   }

   public int KaPaiLockSeverId
   {
       get { return kaPaiLockSeverId; }
       set { kaPaiLockSeverId = value; }
   }

   public int UseDaoJuSeverId
   {
       get { return useDaoJuSeverId; }
       set { useDaoJuSeverId = value; }
   }

   /// <summary>
   /// The lookups here throw if either named object is absent when this component wakes.
   /// </summary>
   void Awake()
	{ 
		//messageMain用来获取背包控制
		messageMain = GameObject.Find ("MessageMain");
		msgManager = GameObject.Find ("DontDestory");
        bagControl = messageMain.GetComponent<BagControl>();
		comDate = msgManager.GetComponent<ComChainingDate> ();
		loadData = msgManager.GetComponent<LoadData> ();
        //socket连接管理
		if (mySock == null)
			mySock = msgManager.GetComponent<ConnectServer> ().mySock;

		common = msgManager.GetComponent<CommonData> ();
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
	}
	
	/* 
	 * 消息作用：客户端向服务器发送消息
	 */
    /// <summary>
    /// 根据MessageAll里不同的值，选择发送协议的类型
    /// </summary>
    /// <param name="msgEnum"></param>
    public void MsgSendToSever(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        // Cleared so that an enum value without a case leaves it null and nothing is sent.
        sendMsg = null;
        switch (msgEnum)
        {
            //出售卡牌，服务器编号
            case MessageAll.Bag_SellCard_C2S:
                JsonData sellKetaiJd = new JsonData();
                //协议号
                sellKetaiJd["Type"] = (int)MessageAll.Bag_SellCard_C2S;
                JsonData sellKaPaiListJD = new JsonData();
                ((IJsonWrapper)sellKaPaiListJD).SetJsonType(JsonType.Array);
                // Each sell case copies its BagControl list item by item into a JSON array. The
                // array type is set first so the field is an array even when the list is empty.
                for (int i = 0; i < bagControl.sellKaPaiList.Count; i++)
                {
                    sellKaPaiListJD.Add(bagControl.sellKaPaiList[i]);
                }
                sellKetaiJd["CardServerID"] = sellKaPaiListJD;
                //转成JSON格式
                sendMsg = JsonMapper.ToJson(sellKetaiJd) + "\r";
                break;
            //出售道具，服务器编号
            case MessageAll.Bag_SellItem_C2S:
                JsonData sellDaojuJd = new JsonData();
                sellDaojuJd["Type"] = (int)MessageAll.Bag_SellItem_C2S;
                JsonData sellDaoJUListJD = new JsonData();
                ((IJsonWrapper)sellDaoJUListJD).SetJsonType(JsonType.Array);
                for (int i = 0; i < bagControl.sellDaoJuList.Count; i++)
                {
                    sellDaoJUListJD.Add(bagControl.sellDaoJuList[i]);
                }
                sellDaojuJd["ItemServerID"] = sellDaoJUListJD;
                sendMsg = JsonMapper.ToJson(sellDaojuJd) + "\r";
                break;
            //出售装备，服务器编号
            case MessageAll.Bag_SellEquip_C2S:
                JsonData sellEquipJd = new JsonData();
                sellEquipJd["Type"] = (int)MessageAll.Bag_SellEquip_C2S;
                JsonData sellEquipJDList = new JsonData();
                ((IJsonWrapper)sellEquipJDList).SetJsonType(JsonType.Array);
                for (int i = 0; i < bagControl.sellZhuangBeiList.Count; i++)
                {
                    sellEquipJDList.Add(bagControl.sellZhuangBeiList[i]);
                }
                // Unlike the card and item cases, the equipment list goes under the key AllEquips.
                sellEquipJd["AllEquips"] = sellEquipJDList;
                sendMsg = JsonMapper.ToJson(sellEquipJd) + "\r";
                break;
            //卡牌加锁，服务器编号，判断是否加锁的标志
            case MessageAll.Bag_KaPaiSetLock_C2S:
                JsonData KaPaiIsLock = new JsonData();
                KaPaiIsLock["Type"] = (int)MessageAll.Bag_KaPaiSetLock_C2S;
                // The three lock cases send whatever server ID and lock flag were last assigned
                // through the properties; both start at -1, so a call made before they are set
                // sends -1 values.
                KaPaiIsLock["ServerID"] = kaPaiLockSeverId;
                KaPaiIsLock["Lock"] = this.kaPaiIsLock;
                sendMsg = JsonMapper.ToJson(KaPaiIsLock) + "\r";
                break;
            //道具加锁，服务器编号，判断是否加锁的标志
            case MessageAll.Bag_DaoJuSetLock_C2S:
                JsonData DaoJuIsLock = new JsonData();
                DaoJuIsLock["Type"] = (int)MessageAll.Bag_DaoJuSetLock_C2S;
                DaoJuIsLock["ServerID"] = daoJuLockSeverId;
                DaoJuIsLock["Lock"] = this.daoJuIsLock;
                sendMsg = JsonMapper.ToJson(DaoJuIsLock) + "\r";
                break;
            //装备加锁，服务器编号，判断是否加锁的标志
            case MessageAll.Bag_ZhuangBeiSetLock_C2S:
                JsonData ZhuangBeiIsLock = new JsonData();
                ZhuangBeiIsLock["Type"] = (int)MessageAll.Bag_ZhuangBeiSetLock_C2S;
                ZhuangBeiIsLock["ServerID"] = zhuangBeiLockSeverId;
                ZhuangBeiIsLock["Lock"] = this.zhuangBeiIsLock;
                sendMsg = JsonMapper.ToJson(ZhuangBeiIsLock) + "\r";
                break;
            //使用道具
            case MessageAll.Bag_UseDaoJu_C2S:
                JsonData UseDaoJu = new JsonData();
                UseDaoJu["Type"] = (int)MessageAll.Bag_UseDaoJu_C2S;
                // UseDaoJuSeverId must be set before this case is requested, otherwise -1 is sent.
                UseDaoJu["ServerID"] = useDaoJuSeverId;
                sendMsg = JsonMapper.ToJson(UseDaoJu) + "\r";
                break;
            //装备佩戴协议，无返回值
            case MessageAll.Card_AddEquip_C2S:
                JsonData addEquip = new JsonData();
                addEquip["Type"] = (int)MessageAll.Card_AddEquip_C2S;
                //ID是没有取得，也没有加锁的卡牌的编号
                addEquip["CardID"] = comDate.gCurrBagClickCardSeverId;
                //ID是没有取得，也没有加锁的装备的编号
                addEquip["EquipID"] = comDate.gCurrBagClickZhuangBeiId;
                sendMsg = JsonMapper.ToJson(addEquip) + "\r";
                break;
            default:
                break;
        }
        if (sendMsg == null)
        {
            return;
        }
        // The message is handed to ConnectServer.AsyncSend on the persistent object rather than
        // written to mySock here.
        msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
