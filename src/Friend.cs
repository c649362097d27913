/*
 * Builds the paged friend list. Start takes the count of playerValue.myFriends, works out the page
 * count and calls RefreshFriend. RefreshFriend destroys the previous rows and clones the
 * playerFriend template under the UIGrid parent for up to ten friends on the current page. Update
 * rebuilds whenever the friend count changes and clamps the current page, while LeftArrow and
 * RightArrow move one page and rebuild. Row buttons forward clicks to messageMain through Press.
 * ClickControlFriend stores the chosen friend's id in MsgReceipt and opens the management scene,
 * and ClickCardFace stores the row name in ComChainingDate and opens the card view.
 */
using UnityEngine;
using System.Linq;
using System.Net.Sockets;
using System.Collections.Generic;

//好友页面逻辑处理
public class Friend : MonoBehaviour {

    //好友加协界面按钮处理
    #region 用户自定义数据
    const int ONEPAGECOUNTER = 10;  //当前页面的显示上限个数
    #endregion
    #region 逻辑变量
    //玩家初始化
    int maxPage = 1;        //最大显示的页面
    //当前表格值
    public GameObject playerFriend;       //克隆的好友模板

    private UIGrid gridFriend;          //表格排序要用到的UIGrid对象
    public Transform itemFriendFather;  //表格对应的父节点

    public GameObject UILable_myID;         //我的名字
    public List<GameObject> itemFriendList; //建立表格存储集合用来准备复制的

    /// <summary>
    /// Every row this screen has cloned, both real and filler; RefreshFriend destroys all of them
    /// before it builds the next page.
    /// </summary>
    public List<GameObject> allFriends; //表格总节点
    public GameObject lblShowFriendLimit;   //显示好友上限总数
    public GameObject lblShowPage;          //显示第几页数

    private LocatValue playerValue;
    private LoadData loadData;
    private MsgReceipt msgReceiptMgr;
    private GameObject messageMain;
    private ComChainingDate comDate;
    /// <summary>
    /// The friend count seen at the last rebuild; Update compares it with myFriends.Count to detect
    /// additions and removals.
    /// </summary>
    private int currFriendCounter;
    private int currPageCounter;
    private int clickFaceSeverId;   //点击头像所在的好友服务器的id
    #endregion

    #region 初始化时候调用的方法
    void Start()
    {
        clickFaceSeverId = -1;
        if (itemFriendFather != null)           //初始化表格组件
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }

        messageMain = GameObject.Find("MessageMain");
        GameObject temp = GameObject.Find("DontDestory");
        playerValue = temp.GetComponent<LocatValue>();
        loadData = temp.GetComponent<LoadData>();
        msgReceiptMgr = temp.GetComponent<MsgReceipt>();
        comDate = temp.GetComponent<ComChainingDate>();

        currFriendCounter = playerValue.myFriends.Count;
        currPageCounter = 1;
        if (playerValue != null)
        {
            // 10 per page, rounded up: 25 friends give 3 pages, 20 give 2, 0 give 1.
            maxPage = Mathf.Max(1, (playerValue.myFriends.Count + ONEPAGECOUNTER - 1) / ONEPAGECOUNTER);
        }
        // The list is emptied before the first build, so the first RefreshFriend call has nothing
        // to destroy and starts from an empty list.
        allFriends.Clear();
        RefreshFriend(currPageCounter);
        ShowFriendLimit();      //显示好友上限总和
        ShowPage();             //显示页面
        //显示自己的名字
        UILable_myID.GetComponent<UILabel>().text = playerValue.myName.ToString();
    }
    #endregion 

    void Update()
    {
        if (playerValue != null && currFriendCounter != playerValue.myFriends.Count)
        {
            currFriendCounter = playerValue.myFriends.Count;
            maxPage = Mathf.Max(1, (currFriendCounter + ONEPAGECOUNTER - 1) / ONEPAGECOUNTER);
            // Clamp example: with 11 friends and page 2 shown, removing one leaves 10 friends,
            // maxPage becomes 1, and the view falls back to page 1 before the rebuild.
            if (currPageCounter > maxPage)
            {
                currPageCounter = maxPage;
            }
            RefreshFriend(currPageCounter);
            ShowPage();
        }
    }
    #region 表格自己独立出来的方法
    //刷新好友信息
    void RefreshFriend(int nCurpage)
    {
        //删除节点
        for (int i = 0; i < allFriends.Count; i++)
        {
            // DestroyImmediate removes the old rows at once, so they are no longer children of
            // itemFriendFather when the grid next repositions.
            DestroyImmediate(allFriends[i]);
        }
        allFriends.Clear();

        // i walks the friend list from the page's first index and j counts rows; for example, page
        // 3 of 25 friends covers indexes 20 to 24. Skipped entries still use up a j slot, so a
        // page can show fewer than ten rows.
        for (int i = (nCurpage - 1)*ONEPAGECOUNTER, j = 0; i < playerValue.myFriends.Count && j < ONEPAGECOUNTER; i++, j++)
        {
            long friend_id = playerValue.myFriends[i].pid;

            FriendsValue searchFri = new FriendsValue();

            // Friends without a FriendsValue, or whose main card has no CardData, get no row.
            if (!playerValue.GetFriendsValueById(friend_id, ref searchFri))
            {
                continue;
            }

            CardData tCard = new CardData();

            int mainCId = searchFri.mainCardID;

            if (!loadData.GetCard(mainCId, out tCard))
            {
                continue;
            }

            int cardStarLv = loadData.CardList[mainCId].nStar;

            GameObject copyPrefab = Instantiate(playerFriend, Vector3.zero, Quaternion.identity) as GameObject;
            // The row is named after the friend's pid, and ClickCardFace later parses this name
            // back into a number.
            copyPrefab.name = friend_id.ToString();
            copyPrefab.transform.parent = itemFriendFather;
            ////////////////////////////////名字、等级、战斗力
            copyPrefab.transform.FindChild("Name").GetComponent<UILabel>().text = searchFri.friendName;
            // Online friends show level, card level, battle value, VIP level and the star frame.
            // Offline friends hide those children and show the offline portrait and frame instead.
            if (searchFri.isOnLine)
            {
                copyPrefab.transform.FindChild("Cardlv").GetComponent<UILabel>().text = searchFri.mainCardLv.ToString();
                copyPrefab.transform.FindChild("Lv").GetComponent<UILabel>().text = searchFri.friendlv.ToString();
                copyPrefab.transform.FindChild("Sword").GetComponent<UILabel>().text = searchFri.cardBattleValue.ToString();
                copyPrefab.transform.FindChild("Lbl_vipdengji").GetComponent<UILabel>().text = searchFri.VipLv.ToString(); 

                ////////////////////好友头像边框 
                copyPrefab.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().spriteName = tCard.strIcon;
                switch (cardStarLv)
                {
                    case 1:
                        copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_01"; break;
                    case 2:
                        copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_02"; break;
                    case 3:
                        copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_03"; break;
                    case 4:
                        copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_04"; break;
                    case 5:
                        copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_05"; break;
                    default: break;
                }
                // Press forwards clicks on the frame to messageMain; this target is only set for
                // online rows.
                copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messageMain;
            }
            else
            {
                copyPrefab.transform.FindChild("Cardlv").gameObject.SetActive(false);
                copyPrefab.transform.FindChild("Lv").gameObject.SetActive(false);
                copyPrefab.transform.FindChild("Sword").gameObject.SetActive(false);
                copyPrefab.transform.FindChild("Lbl_vipdengji").gameObject.SetActive(false);
                copyPrefab.transform.FindChild("Sprite (vip)").gameObject.SetActive(false);
                copyPrefab.transform.FindChild("Sprite (bishoutu)").gameObject.SetActive(false);
                copyPrefab.transform.FindChild("Sprite (LV1)").gameObject.SetActive(false);

                // 1个好友图片 + 1个好友背景
                copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
                copyPrefab.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().spriteName = "OffLinePic";
            }

            // The manage button is wired for every real row, whether the friend is online or not.
            copyPrefab.transform.FindChild("Button_guanli").GetComponent<Press>().target = messageMain;

            copyPrefab.transform.localScale = new Vector3(1, 1, 1);
            copyPrefab.gameObject.SetActive(true);
            // The grid is flagged to sort and reposition on its next update, so all new rows are
            // laid out together.
            gridFriend.repositionNow = true;
            gridFriend.sorted = true;
            allFriends.Add(copyPrefab);
        }
        // Pads the page to at least four rows with blank clones whose children are all hidden
        // except Cardlv. Two friends on a page get two filler rows, and an empty list gets four.
        if (allFriends.Count < 4)
        {
            int iTempCounter = 4 - allFriends.Count;
            for (int i = 0; i < iTempCounter; i++)
            {
                GameObject copyTemp = Instantiate(playerFriend, Vector3.zero, Quaternion.identity) as GameObject;
                for (int k = 0; k < copyTemp.transform.childCount; k++)
                {
                    copyTemp.transform.GetChild(k).gameObject.SetActive(false);
                }
                copyTemp.transform.FindChild("Cardlv").gameObject.SetActive(true);
                copyTemp.transform.parent = itemFriendFather;
                copyTemp.transform.localScale = new Vector3(1f, 1f, 1f);
                gridFriend.repositionNow = true;
                gridFriend.sorted = true;

                allFriends.Add(copyTemp);
            }
        }
    }
    void LeftArrow()
    {
        // Page changes stay within 1 to maxPage; a click at either end does nothing.
        if (currPageCounter > 1)
        {
            currPageCounter--;
            ShowPage();
            RefreshFriend(currPageCounter);
        }
    }
    void RightArrow()
    {
        if (currPageCounter < maxPage)
        {
            currPageCounter++;
            ShowPage();
            RefreshFriend(currPageCounter);
        }
    }
    #endregion
  
    #region 跳转页面的方法
    void ClickAddFriend()
    {
        Application.LoadLevel("Addfriend");
    }
    void ClickRecommendFriend()
    {
        Application.LoadLevel("Recommendfriend");
    }
    //点击其他信息按钮
    void ClickControlFriend(GameObject objGame)
    {
        // The friend is found by the text of the row's Name label, so this lookup relies on friend
        // names being distinct.
        FriendsValue searchFric = null;
        foreach (UILabel lblName in objGame.transform.parent.GetComponentsInChildren<UILabel>())
        {
            if (lblName.name == "Name")
            {
                if (playerValue.GetFriendsValueByName(lblName.text, ref searchFric))
                {
                    // ControlFriend.Start reads this id when the management scene loads.
                    msgReceiptMgr.clickControlFriID = searchFric.pid;
                }
                else 
                {
                    Debug.Log("ClickAgreeAddFriend失败");
                }
                // The scene loads even when the lookup failed; in that case clickControlFriID
                // keeps whatever value it had before.
                Application.LoadLevel("Controlfriend");
                break;
            }
        }
    }
    #endregion

    #region 显示文本的方法
    void ShowFriendLimit()
    {
        // The label shows the current count over playerValue.gFriendMax; for example, 7 friends
        // with a maximum of 50 show 7/50.
        int currFriendNum = 1;
        if (playerValue != null)
        {
            currFriendNum = playerValue.myFriends.Count;
        }
        string str1 = currFriendNum.ToString() + "/" + playerValue.gFriendMax.ToString();
        if (lblShowFriendLimit)
        {
            lblShowFriendLimit.GetComponent<UILabel>().text = str1;
        }
    }
    void ShowPage()
    {
        // For example, the second of three pages shows 2/3.
        string str1 = currPageCounter.ToString() + "/" + maxPage.ToString();
        if (lblShowPage)
        {
            lblShowPage.GetComponent<UILabel>().text = str1;
        }
    }
    #endregion
    //点击头像进行跳转到查看属性面板
    void ClickCardFace(GameObject objGame)
    {
        // These shared values are what the Hdeploy scene receives: this screen passes return state
        // 4, and the recommend list passes 6.
        comDate.gIsLookProperty = 1;
        comDate.gHdeployReturnState = 4;
        // The clicked object's parent is the row, which is named after the friend's pid. int.Parse
        // throws if that name is not a number within int range.
        comDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
        Application.LoadLevel("Hdeploy");
    }
}
