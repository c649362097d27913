/*
 * Shows the paged list of recommended players from playerValue.myRecommendFriends and lets the
 * player send friend requests. Start asks the server for fresh recommendations and then builds the
 * first page. Update rebuilds whenever the list length changes, including after rows are removed
 * locally once a request is sent. RefreshRecommendFriend clones playerFriendPrefab for up to ten
 * entries on the current page under the UIGrid parent, pads the page to four rows, and wires the
 * frame and add buttons to messageMain through Press. ClickAgreeAddFriend sends the request and
 * drops that player from the local list.
 */
using UnityEngine;
using System.Linq;
using System.Net.Sockets;
using System.Collections.Generic;


public class RecommendFriend : MonoBehaviour {

    #region 配置好的数据
    const int ONEPAGECOUNTER = 10;
    #endregion

    #region 引脚变量
    public GameObject playerFriendPrefab;         //克隆的好友模块
    private UIGrid gridFriend;              //表格排序要用到的UIGrid对象
    public Transform itemFriendFather;      //表格对应的父节点
    public List<GameObject> itemFriendList;     //建立表格存储集合用来准备复制的
    public List<GameObject> allFriends;         //表格总节点
    public GameObject lblShowPage;          // 界面显示第几页文本
    #endregion

    //初始化表格的值
    #region 逻辑变量
    LocatValue playerValue;
    LoadData loadData;
    GameObject messageMain;
    ComChainingDate comDate;
    private MsgSendFriend msgSendToServer;
    int currPageCounter;
    /// <summary>
    /// The list length at the last rebuild; Update compares the current length against it to notice
    /// changes.
    /// </summary>
    int currRecommendCounter;
    private int maxPage;               // 最大页面处理,通过自定义得到的数据处理所需得到的页面
    #endregion

    #region 开始的时候绑定
    void Start()
    {
        if (itemFriendFather != null)           //初始化表格组件
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }
        messageMain = GameObject.Find("MessageMain");
        GameObject temp = GameObject.Find("DontDestory");
        playerValue = temp.GetComponent<LocatValue>();
        loadData = temp.GetComponent<LoadData>();
        comDate = temp.GetComponent<ComChainingDate>();
        msgSendToServer = messageMain.GetComponent<MsgSendFriend>();
        currPageCounter = 1;
        currRecommendCounter = playerValue.myRecommendFriends.Count;
        if (playerValue != null)
        {
            // 10 per page, rounded up, so 0 recommendations still give 1 page.
            maxPage = Mathf.Max(1, (playerValue.myRecommendFriends.Count + ONEPAGECOUNTER - 1) / ONEPAGECOUNTER);
        }

        // The refresh request is only sent here. The page below is built from the recommendations
        // already held, and Update rebuilds if the list length changes later.
        ClickRefreshBtn();
        // Emptied before the first build, so the first rebuild has nothing to destroy.
        allFriends.Clear();
        RefreshRecommendFriend(currPageCounter);
        ShowPage();
    }
    #endregion

    void Update()
    {
        if (playerValue != null && currRecommendCounter != playerValue.myRecommendFriends.Count)
        {
            // Same clamp as the friend list: a current page beyond the new maxPage falls back to
            // the last page.
            maxPage = Mathf.Max(1, (playerValue.myRecommendFriends.Count + ONEPAGECOUNTER - 1) / ONEPAGECOUNTER);
            if (currPageCounter > maxPage)
            {
                currPageCounter = maxPage;
            }
            RefreshRecommendFriend(currPageCounter);
            currRecommendCounter = playerValue.myRecommendFriends.Count;
            ShowPage();
        }
    }

    #region 表格数据单独的方法
    //刷新推荐好友
    void RefreshRecommendFriend(int nCurpage)
    {
        //删除节点
        for (int i = 0; i < allFriends.Count; i++)
        {
            DestroyImmediate(allFriends[i]);
        }
        if (allFriends.Count > 0)
        {
            allFriends.Clear();
        }

        //刷新节点位置
        int nBasePos = (nCurpage - 1) * ONEPAGECOUNTER;
        Vector3 refreshFriendPos;
        refreshFriendPos = new Vector3();
        Vector3 buttonAddPos = new Vector3(0, 0, 0);

        // Starts at nBasePos; for example, page 2 of 15 entries covers indexes 10 to 14. j caps
        // the page at ten rows and counts skipped entries too.
        for (int i = nBasePos, j = 0; i < playerValue.myRecommendFriends.Count && j < ONEPAGECOUNTER; i++, j++)
        {
            long friend_id = playerValue.myRecommendFriends[i].pid;

            RecommendFriendsValue searchFri = new RecommendFriendsValue();

            // Entries without a RecommendFriendsValue or a known main card get no row.
            if (!playerValue.GetRecommendFriendsValueById(friend_id, ref searchFri))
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

            //节点z轴位置
            refreshFriendPos.z += -(i + 1);
            GameObject copyPrefab = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            int m;
            ApplyFriendsInf applyClientTemp = new ApplyFriendsInf();
            for (m=0;m<playerValue.myApplyFriends.Count;m++)
            {
                // Each pending apply entry is compared by name with this recommendation. On a
                // match, the new clone is passed to Destroy, which Unity carries out at the end of
                // the frame.
                if (playerValue.GetApplyFriendsValueById(playerValue.myApplyFriends[m].pid, ref applyClientTemp))
                {
                    if (searchFri.friendName == applyClientTemp.friendName)
                        Destroy(copyPrefab.gameObject);
                }
            }

            // The row is named after its index in myRecommendFriends, not the pid, and
            // ClickCardFace parses this name back.
            copyPrefab.name = i.ToString();

            //等级、名字、战斗力、图片
            copyPrefab.transform.FindChild("Cardlv").GetComponent<UILabel>().text = searchFri.mainCardLv.ToString();
            copyPrefab.transform.FindChild("Label_lv").GetComponent<UILabel>().text = searchFri.friendlv.ToString();
            copyPrefab.transform.FindChild("Label_name").GetComponent<UILabel>().text = searchFri.friendName.ToString();
            copyPrefab.transform.FindChild("Label_zhanli").GetComponent<UILabel>().text = searchFri.cardBattleValue.ToString();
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
            copyPrefab.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messageMain;
            copyPrefab.transform.FindChild("Button_tianjia").GetComponent<Press>().target = messageMain;
            buttonAddPos = copyPrefab.transform.FindChild("Button_tianjia").position;
            // Each row's add button gets its own depth: index 0 sits at z -1 and index 9 at z -10.
            buttonAddPos.z = -(i + 1);
            copyPrefab.transform.FindChild("Button_tianjia").position = buttonAddPos;
            copyPrefab.transform.parent = itemFriendFather;

            copyPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
            copyPrefab.gameObject.SetActive(true);

            gridFriend.sorted = true;
            gridFriend.repositionNow = true;
            allFriends.Add(copyPrefab);
        }
        // Same padding as the friend list: if there are fewer than four real rows, blank clones
        // showing only Cardlv fill the page.
        if (allFriends.Count < 4)
        {
            int iTempCounter = 4 - allFriends.Count;
            for (int i = 0; i < iTempCounter; i++)
            {
                GameObject copyTemp = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < copyTemp.transform.childCount; j++)
                {
                    copyTemp.transform.GetChild(j).gameObject.SetActive(false);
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
            RefreshRecommendFriend(currPageCounter);
        }
    }
    void RightArrow()
    {
        if (currPageCounter < maxPage)
        {
            currPageCounter++;
            ShowPage();
            RefreshRecommendFriend(currPageCounter);
        }
    }
    #endregion
    //点击添加发送添加请求，并自动屏蔽推送发送请求
    //同意添加当前好友
    void ClickAgreeAddFriend(GameObject objGame)
    {
        // The player is found by the text of the row's Label_name label.
        RecommendFriendsValue searchFric = null;
        //定位名字
        foreach (UILabel lblName in objGame.transform.parent.GetComponentsInChildren<UILabel>())
        {
            if (lblName.name == "Label_name")
            {
                if (playerValue.GetRecommendFriendsValueByName(lblName.text, ref searchFric))
                {
                    // The request carries the player's name, which is sent as PlyName, rather than
                    // the pid.
                    msgSendToServer.AddApplyPID = searchFric.friendName;
                    msgSendToServer.MsgSendToSever(MessageAll.Friend_RecAddFri_C2S);
                    // Removing the entry changes myRecommendFriends.Count, so the next Update
                    // rebuilds the page without this player.
                    for (int i = 0; i < playerValue.myRecommendFriends.Count; i++)
                    {
                        if (playerValue.myRecommendFriends[i].pid == searchFric.pid)
                        {
                            playerValue.myRecommendFriends.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    Debug.Log("ClickAgreeAddFriend失败");
                }
                // Returns after the first Label_name found; the log below runs only if the row has
                // no such label.
                return;
            }
        }
        Debug.Log("同意添加好友");
    }
    #region 点击改变推荐好友并跳转页面的方法
    //刷新推荐好友位置
    void ClickRefreshBtn()
    {
        // Unity's bool conversion skips the request when no MsgSendFriend was found on
        // MessageMain.
        if (msgSendToServer)
        {
            msgSendToServer.MsgSendToSever(MessageAll.Friend_RefreshRecBtn_C2S);
        }
        Debug.Log("点击刷新好友按钮");
    }
    void ClickFriend()
    {
        Application.LoadLevel("friend");
    }
    void ClickAddFriend()
    {
        Application.LoadLevel("Addfriend");
    }
    #endregion
    #region 显示文本的方法
    void ShowPage()
    {
        string str1 = currPageCounter.ToString() + "/" + maxPage.ToString();
        if (lblShowPage)
        {
            lblShowPage.GetComponent<UILabel>().text = str1;
        }
    }
    #endregion
    //点击主卡显示属性
    void ClickCardFace(GameObject objGame)
    {
        comDate.gIsLookProperty = 1;
        // Return state 6 is what this screen passes to Hdeploy; the friend list passes 4.
        comDate.gHdeployReturnState = 6;
        // Parses the row name, which here is a list index, so that index is the value
        // gCurrBagClickCardSeverId receives.
        comDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
        Application.LoadLevel("Hdeploy");
    }
}
