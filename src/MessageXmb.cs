/*
 * Drives a Unity screen of panels through NGUI button callbacks. Each handler receives the clicked
 * GameObject and switches on its name to show one panel and hide the others. Awake pulls the
 * shared LocatValue, MsgReceipt and socket from the persistent DontDestory object. Start grabs the
 * sibling UIControl, which builds the card, item and equipment pages that this class pages through
 * with nCurPage and nTotalPage. FB turns the chosen team into a JSON battle request, sends it on
 * the socket and loads the Battle scene, while Update redraws the header labels whenever another
 * class sets bUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using LitJson;
using System;
public class MessageXmb : MonoBehaviour {

    public GameObject Server ;   // 服务器list
    public GameObject MainStart ;   // 背包界面
    public GameObject Landing ;    // 登陆界面

    public GameObject Login;          // 升级奖励
    public GameObject bag;            //背包
    public GameObject basePitcture;   //升级大图
    public GameObject fb;             //副本
    public GameObject Shop;           //商店
    public GameObject friend;         //好友
    public GameObject School;
    public GameObject System;         //系统
    public GameObject hero;           //英雄 
    public GameObject homepage;       //主界面
    public GameObject jiemiantu1;     //界面图
    public GameObject noMain;         //背景黑图
    public GameObject ingot;          //钻石
    public GameObject lv;             //等级
    public GameObject money;          //银币
    public GameObject announcement;   //公告
    public GameObject essence;        //精华条
    public GameObject playname;       //玩家名
    public GameObject muBan;          //ustart  
    public GameObject cultvation;     //修为条
    public GameObject commandersum;   //统帅
    public GameObject sword;          //帅令
    public GameObject VipSum;
    public GameObject addFriend;      // 添加好友
    public GameObject myFriend;       // 我的好友
    public GameObject recommendFriend;
    public GameObject hDeploy;        // 英雄配置请参照缘分表 非固定 按材料而定
    public GameObject hInfo;
    public GameObject sDeploy;
    public GameObject[] teamArray ;
    List<GameObject> heroList;

    LocatValue allValue;
    public List<GameObject> xingxiongs = new List<GameObject>();
    /// <summary>
    /// FB reads each object's Face sprite name and its object name as integers, so both must be
    /// numeric; FB pads a team of fewer than six to six slots.
    /// </summary>
    public List<GameObject> playerValue = new List<GameObject>() ;

	/// <summary>
	/// FB fills card_ID and bag_ID in the same order as playerValue and never clears them, so
	/// repeated calls keep appending.
	/// </summary>
	public List<int> card_ID = new  List<int>();
    public List<int> bag_ID = new List<int>();

    /// <summary>
    /// Holds the UTF-8 bytes of sendMsg for the raw socket send in FB.
    /// </summary>
    byte[] butter; 
    string sendMsg;
    MessageAll myState;
    System.Net.Sockets.Socket mySock;

    public string fbName;
    public string fbMission;
    public GameObject baigudong;
    public GameObject bigCounterpart;
    public MsgReceipt myMsgReceipt;

    private GameObject dontDestory;

    /// <summary>
    /// Set through bUpdate. Update calls SetPlayerData once and then clears it, so any number of
    /// sets within one frame cost a single redraw.
    /// </summary>
    private bool bUpdatePlayerInfo = false;

	public bool bUpdate
	{
		get{return bUpdatePlayerInfo;}
		set{bUpdatePlayerInfo = value;}
	}

    /// <summary>
    /// nCurPage is 1-based. nTotalPage comes from RefreshPageShow, using the active bag's capacity,
    /// and bounds both the nPage setter and OnPageDown.
    /// </summary>
    private int nCurPage = 1;
    private int nTotalPage = 1;
    public GameObject sumBag;
    public GameObject SpaceBag;
    public GameObject CardBag;
    public GameObject propBag;
    public GameObject equipmentBag;
    public Transform inputText;
    UIControl uiCtr;

    /// <summary>
    /// Runs before Start, so the socket and LocatValue are cached before any click handler fires;
    /// if no DontDestory object exists, GetComponent on the null result throws here.
    /// </summary>
    void Awake()
    {
        dontDestory = GameObject.Find("DontDestory");
        myMsgReceipt = dontDestory.GetComponent<MsgReceipt>();
        allValue = dontDestory.GetComponent<LocatValue>();
        mySock = dontDestory.GetComponent<ConnectServer>().mySock;
        Debug.Log(mySock);
        
    }

    // Use this for initialization
    void Start()
    {
        // uiCtr is only assigned here, so CardXinxi, ItemXinxi, EquipXinxi and OnPageUp depend on
        // Start having run.
        myMsgReceipt = dontDestory.GetComponent<MsgReceipt>();
        heroList = GetComponent<UIControl>().heroList; 
        uiCtr = GetComponent<UIControl>();
    }

	/// <summary>
	/// Copies LocatValue into whichever header widgets are assigned, skipping null ones. Fill
	/// amounts are fractions: 30 of 120 experience gives 0.25.
	/// </summary>
	void SetPlayerData()
	{
		if(lv != null)
		{
			lv.GetComponent<UILabel>().text = allValue.level.ToString();
		}

		if(money != null)
		{
			money.GetComponent<UILabel>().text = allValue.gold.ToString();
		}
		if(ingot != null)
		{
			ingot.GetComponent<UILabel>().text = allValue.jewel.ToString();
		}
		if(playname != null)
		{
			playname.GetComponent<UILabel>().text = allValue.name;
		}
		if(cultvation != null)
		{
			float fSliderNum = allValue.nowExp;
            float fFull = allValue.fullExp;
            cultvation.GetComponent<UIFilledSprite>().fillAmount = fSliderNum / fFull; 
		}
        if (essence != null)
        {
            float nNowStr = allValue.nowStrength;
            float nFullStr = allValue.fullStrength;
            // A full strength of zero or less becomes 1, so the fill equals nowStrength instead of
            // dividing by zero; 0 of 0 gives 0.
            nFullStr = nFullStr <= 0.0f ? 1 : nFullStr;
            
            essence.GetComponent<UIFilledSprite>().fillAmount = nNowStr / nFullStr;
            
        }
	}

	void Update () {

		// Awake may have cached null if ConnectServer had no socket yet, so this retries every
		// frame until one appears.
		if(mySock == null)
		{
			mySock = GameObject.Find("DontDestory").GetComponent<ConnectServer>().mySock;
		}

        // Pressing P sends a Type 19 message with GMType AddCard and Value 10006 through
        // ConnectServer.AsyncSend. Like the FB request, it ends in a carriage return.
        if (Input.GetKeyDown(KeyCode.P))
        {
            int a = 10006;
            string str = "AddCard";
            sendMsg = "{\"Type\":19,\"GMType\":\"" + str + "\",\"Value\":" + a + "}\r";
            GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
        }

		if(bUpdatePlayerInfo)
		{
			SetPlayerData();
			bUpdatePlayerInfo =false;
		}

	}

	/// <param name="taget">副本背包界面</param>
	void  FB(GameObject taget){

		// The clicked object's name becomes the mission. Only an fbName of Baigudong does
		// anything; any other value sends nothing and loads no scene.
		fbMission = taget.name;
		string str = string.Empty;

		switch(fbName)
		{
		case "Baigudong":
            fbName = "Baigudong";
			for (int i=0;i < playerValue.Count ;i++)
			{
				    Debug.Log("vvvvvvv");
                    // int.Parse throws FormatException on a non-numeric name. Card objects built
                    // by UIControl.ReFreshCardBag carry their myCards index as name and their card
                    // id as Face sprite.
                    card_ID.Add(int.Parse(playerValue[i].transform.FindChild("Face").GetComponent<UISprite>().spriteName.ToString())); 

                    bag_ID.Add(int.Parse(playerValue[i].name.ToString()));


                    Debug.Log("vvvvvvv");
                    str += playerValue[i].name.ToString();
					// With exactly 6 members commas go only between names; with fewer, each name
					// gets a trailing comma so the "-1" padding can follow.
					if(playerValue.Count != 6 || i != playerValue.Count - 1)
					{
						str += ",";
					}
			}
			
			// Empty slots are filled with -1 so a short team still lists six entries: members
			// named 3, 7, 1 and 2 give 3,7,1,2,-1,-1.
			if(playerValue.Count < 6)
			{
				for (int i=0;i<6-(playerValue.Count);i++)
				{
					str += "-1";
					if(i != (6-(playerValue.Count)-1))
					{
						str += ",";
					}
				}
            
            }

            // The JSON is built by hand: Type 6, the FB and Mission strings, BoShu fixed at 1 and
            // the ZhenXing array, closed by a carriage return.
            sendMsg = "{\"Type\":6,\"FB\":\"Baigudong\",\"Mission\":\"" + fbMission + "\",\"BoShu\":" + 1 + ",\"ZhenXing\":[" + str + "]}\r";

            butter = Encoding.UTF8.GetBytes(sendMsg);
            // Dungeon and mission names are stored under FB_name and GK_name before the blocking
            // Send, and the asynchronous Battle scene load starts right after it.
            PlayerPrefs.SetString("FB_name",fbName);
            PlayerPrefs.SetString("GK_name",fbMission);
            mySock.Send(butter);
            Application.LoadLevelAsync("Battle");
			break;
		}

	}

	#region 配布选择
	//---Server选择场景管理
	void  severlist(GameObject target){
        // Only a button named Server reacts; it opens the bag panel on its card tab.
        switch (target.name)
        {
            case "Server":
                MainStartxinxi();
                break;
        }
	}
	#endregion

	#region 切换场景管理类
	/// <summary>
	/// Dispatches the navigation buttons by name. School_Button reaches SchoolXinxi, which does
	/// nothing, and unknown names are ignored.
	/// </summary>
	void  ZuyeQiehua(GameObject target){
        switch (target.name)
        {
            case "HomePage_Button":
                ZuyeXinxi();
                break;
            case "FB_Button":
                FubenXinxi();
                break;
            case "Shop_Button":
                ShopXinxi();
                break;
            case "Friend_Button":
                FriendXinxi();
                break;
            case "School_Button":
                SchoolXinxi();
                break;
            case "System_Button":
                SystemXinxi();
                break;
        }
	}
	/// <summary>
	/// homepage
	/// </summary>
	/// <param name="target">Target.</param>
	void  HomepageQiehuan(GameObject target){
        switch (target.name)
        {
            case "bag_Button":
                MainStartxinxi();
                break;
            case "hero_Button":
                HeroXinxi();
                break;
        }
	}

	/// <summary>
	/// A button named Button matches a case but does nothing.
	/// </summary>
	void  BagQiehuan(GameObject target){
        switch (target.name)
        {
            case "Card_B_Button":
                CardXinxi();
                break;
            case "Item_B_Button":
                ItemXinxi();
                break;
            case "Equip_Button":
                EquipXinxi();
                break;
            case "Button":
                break;
        }
	}

	/// <summary>
	/// Unlike the other panel switches, this swaps MainStart in for the Server list instead of
	/// toggling the in-game panels.
	/// </summary>
	void BagXinxi(){
		MainStart.gameObject.SetActive(true);
		Server.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the bag and hides the other main panels, then opens the card tab, which resets to page
	/// 1.
	/// </summary>
	void MainStartxinxi(){
		bag.gameObject.SetActive(true);
		jiemiantu1.gameObject.SetActive(true);
		noMain.gameObject.SetActive(true);
		homepage.gameObject.SetActive(false);
		fb.gameObject.SetActive(false);
		friend.gameObject.SetActive(false);
		hero.gameObject.SetActive(false);
		Shop.gameObject.SetActive(false);
		System.gameObject.SetActive(false);
        CardXinxi();
	}

	void  HeroXinxi(){
        jiemiantu1.gameObject.SetActive(true);
		noMain.gameObject.SetActive(true);
		hero.gameObject.SetActive(true);
		homepage.gameObject.SetActive(false);
		fb.gameObject.SetActive(false);
		friend.gameObject.SetActive(false);
		bag.gameObject.SetActive(false);
		Shop.gameObject.SetActive(false);
		System.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each tab switch turns on one of the three bag grids and resets to page 1. It then recomputes
	/// the count and page labels before UIControl redraws the first 20 entries.
	/// </summary>
	void  CardXinxi(){
        CardBag.gameObject.SetActive(true);
        propBag.gameObject.SetActive(false);
        equipmentBag.gameObject.SetActive(false);
        nCurPage = 1;
        SetbagNumShow(allValue.myCards.Count, allValue.cardBagMax);
        uiCtr.ReFreshCardBag(nCurPage);
	}

	void  ItemXinxi(){
        CardBag.gameObject.SetActive(false);
        propBag.gameObject.SetActive(true);
        equipmentBag.gameObject.SetActive(false);
        nCurPage = 1;
        SetbagNumShow(allValue.myItems.Count, allValue.ItemBagMax);
        uiCtr.ReFreshItemBag(nCurPage);
	}

    void SetbagNumShow(int nCount,int nMax)
    {
        RefreshItemCount(nCount,nMax);
        RefreshPageShow(nMax);
    }

    /// <summary>
    /// The shown capacity is raised to the count when the bag is over capacity: 25 items with room
    /// for 20 shows 25/25. SetbagNumShow still passes the unraised capacity to RefreshPageShow.
    /// </summary>
    void RefreshItemCount(int nCount, int nMax)
    {
        nMax = (nCount > nMax ? nCount : nMax);
        sumBag.GetComponent<UILabel>().text = nCount + "/" + nMax;
    }

    void RefreshPageShow(int nMax)
    {
        // Pages of 20 over the capacity, rounded up: capacity 40 gives 2 pages, 41 gives 3.
        nTotalPage = (nMax + 19) / 20;

        SpaceBag.GetComponent<UILabel>().text = nCurPage + "/" + nTotalPage;
    }
    /// <summary>
    /// Values outside 1 to nTotalPage are ignored without notice, and setting a page here does not
    /// redraw any bag.
    /// </summary>
    public int nPage
    {
        get
        {
            return nCurPage;
        }
        set
        {
            if (value > 0 && value <= nTotalPage)
            {
                nCurPage = value;
            }
        }
    }
    void EquipXinxi()
    {
        CardBag.gameObject.SetActive(false);
        propBag.gameObject.SetActive(false);
        equipmentBag.gameObject.SetActive(true);

        nCurPage = 1;
        SetbagNumShow(allValue.myEquips.Count, allValue.equipBagMax);
        uiCtr.RefreshEuqipBag(nCurPage);
        
    }
    // 首页
	void  ZuyeXinxi(){
		// The home page is the only one of these panel switches that hides noMain.
		jiemiantu1.gameObject.SetActive(true);
		fb.gameObject.SetActive(false);
        noMain.gameObject.SetActive(false);
		homepage.gameObject.SetActive(true);
		bag.gameObject.SetActive(false);
        fb.gameObject.SetActive(false);
		friend.gameObject.SetActive(false);
		hero.gameObject.SetActive(false);
		Shop.gameObject.SetActive(false);
		System.gameObject.SetActive(false);
	}

	void  FubenXinxi(){
		jiemiantu1.gameObject.SetActive(true);
		fb.gameObject.SetActive(true);
		homepage.gameObject.SetActive(false);
		noMain.gameObject.SetActive(true);
		bag.gameObject.SetActive(false);
		friend.gameObject.SetActive(false);
		hero.gameObject.SetActive(false);
		Shop.gameObject.SetActive(false);
		System.gameObject.SetActive(false);
	}

	void  ShopXinxi(){
		jiemiantu1.gameObject.SetActive(true);
		Shop.gameObject.SetActive(true);
		noMain.gameObject.SetActive(true);
		fb.gameObject.SetActive(false);
		homepage.gameObject.SetActive(false);
		bag.gameObject.SetActive(false);
        fb.gameObject.SetActive(false);
		friend.gameObject.SetActive(false);
		hero.gameObject.SetActive(false);
		System.gameObject.SetActive(false);
	}
    
	void  FriendXinxi(){
		jiemiantu1.gameObject.SetActive(true);
		friend.gameObject.SetActive(true);
		noMain.gameObject.SetActive(true);
		// Opening friends shows the myFriend subpanel and hides addFriend.
		myFriend.gameObject.SetActive(true);
		addFriend.gameObject.SetActive(false);
		fb.gameObject.SetActive(false);
		homepage.gameObject.SetActive(false);
		bag.gameObject.SetActive(false);
        fb.gameObject.SetActive(false);
		hero.gameObject.SetActive(false);
		Shop.gameObject.SetActive(false);
		System.gameObject.SetActive(false);
	}

	void  SchoolXinxi(){
	}

	void  SystemXinxi(){
		jiemiantu1.gameObject.SetActive(true);
		noMain.gameObject.SetActive(true);
		System.gameObject.SetActive(true);
		fb.gameObject.SetActive(false);
		homepage.gameObject.SetActive(false);
		bag.gameObject.SetActive(false);
        fb.gameObject.SetActive(false);
		friend.gameObject.SetActive(false);
		hero.gameObject.SetActive(false);
		Shop.gameObject.SetActive(false);
	}

    /// <summary>
    /// Stops at the last page. Otherwise it advances and redraws whichever bag grid is active,
    /// checking cards first, then equipment, then items, and recomputes the page label from that
    /// bag's capacity.
    /// </summary>
    void OnPageDown()
    {
        if (nCurPage >= nTotalPage)
        {
            return;
        }
        nCurPage ++;
        UIControl uiCtr = GetComponent<UIControl>();
        if (CardBag.activeSelf)
        {
            uiCtr.ReFreshCardBag(nCurPage);
            RefreshPageShow(allValue.cardBagMax);
        }
        else if (equipmentBag.activeSelf)
        {
            uiCtr.RefreshEuqipBag(nCurPage);
            RefreshPageShow(allValue.equipBagMax);
        }
        else if (propBag.activeSelf)
        {
            uiCtr.ReFreshItemBag(nCurPage);
            RefreshPageShow(allValue.ItemBagMax);
        }
    }
    void OnPageUp()
    {
        // Page 1 is the floor; past that it mirrors OnPageDown, using the cached uiCtr.
        if (nCurPage < 2)
        {
            return;
        }
        nCurPage -- ;

        if (CardBag.activeSelf)
        {
            uiCtr.ReFreshCardBag(nCurPage);
            RefreshPageShow(allValue.cardBagMax);
        }
        else if (equipmentBag.activeSelf)
        {
            uiCtr.RefreshEuqipBag(nCurPage);
            RefreshPageShow(allValue.equipBagMax);
        }
        else if (propBag.activeSelf)
        {
            uiCtr.ReFreshItemBag(nCurPage);
            RefreshPageShow(allValue.ItemBagMax);
        }
    }

    /// <summary>
    /// NGUI checkbox callback. UICheckbox.current is the checkbox that fired, and its parent's
    /// Sprite (suotou) child is shown while checked. UIControl shows that same child when an item
    /// or piece of equipment has locket 1.
    /// </summary>
    void OnActivate(bool bChecked)
    {
        Transform go = UICheckbox.current.transform.parent;
        Transform sk = go.FindChild("Sprite (suotou)");
        sk.gameObject.SetActive(bChecked);
    }
	#endregion

}
