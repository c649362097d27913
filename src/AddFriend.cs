/*
 * Shows the incoming friend requests stored in the shared LocatValue component as a paged list.
 * The same class also handles searching for a player by name and answering requests. Start finds
 * the shared components on the "DontDestory" and "MessageMain" objects, works out the page count
 * and builds page one. Update rebuilds the page whenever the request count changes, and shows the
 * result of a search that LocatValue.strSearchName carries back. Outgoing requests go through
 * MsgSendFriend, which reads the id field that is set just before each MsgSendToSever call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class AddFriend : MonoBehaviour {
    /// <summary>
    /// Rows per page. It is used both for the page count and for the start index of each page's
    /// slice of myApplyFriends.
    /// </summary>
    private const int ONEPAGECOUNTER = 10;

    public GameObject playerFriendPrefab;
    public Transform itemFriendFather;
    public List<GameObject> itemFriendList;
    /// <summary>
    /// Every row object that RefreshAddFriend made for the current page, blank padding rows
    /// included. Each rebuild destroys them and clears the list.
    /// </summary>
    public List<GameObject> allFriends;

    private UIGrid gridFriend;
    public string searchFriendName;
    public GameObject lblShowPage;

    private LocatValue playerValue;
    private LoadData loadData;
    private UIInput searchInput;
    private GameObject messageMain;
    private MsgSendFriend msgSendToServer;
    private CommonData comDateMsgBox;
    private ComChainingDate comDate;

    /// <summary>
    /// One-based page number, kept between 1 and maxPage by the arrow handlers and by Update's
    /// clamp.
    /// </summary>
    private int currPageCounter;
    /// <summary>
    /// Request count seen at the last rebuild. Update compares it with the live count to detect a
    /// change.
    /// </summary>
    private int currApplyCounter;
    private int maxPage;
    /// <summary>
    /// Name typed in the search box. It is kept so AddSearchFriend can send it after the player
    /// confirms the found result.
    /// </summary>
    private string pidTemp;
    public UIAtlas icon;
    public UIAtlas addfriend;


    // Use this for initialization
    void Start() {
        searchFriendName = null;

        if (itemFriendFather != null)
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }

        if (gridFriend == null)
        {
            Debug.Log("No Find itemFriendFather <UIGrid>");
        }

        // Fixed scene path. If no object exists there, Find returns null and this line throws.
        searchInput = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input").transform.GetComponent<UIInput>();

        messageMain = GameObject.Find("MessageMain");
        GameObject dontDestroy = GameObject.Find("DontDestory");
        playerValue = dontDestroy.GetComponent<LocatValue>();
        loadData = dontDestroy.GetComponent<LoadData>();
        msgSendToServer = messageMain.GetComponent<MsgSendFriend>();
        comDateMsgBox = dontDestroy.GetComponent<CommonData>();
        comDate = dontDestroy.GetComponent<ComChainingDate>();

        if (playerValue != null)
        {
            // 10 per page, rounded up: 25 requests give 3 pages, 20 give 2, and 0 gives 1.
            maxPage = Mathf.Max(1, (playerValue.myApplyFriends.Count + ONEPAGECOUNTER - 1) / ONEPAGECOUNTER);
        }
        currPageCounter = 1;
        // Recording the count now keeps Update from rebuilding the same page again on the first
        // frame.
        currApplyCounter = playerValue.myApplyFriends.Count;

        // 申请好友
        allFriends.Clear();
        RefreshAddFriend(currPageCounter);
        ShowPage();
    }

    // Update is called once per frame
    void Update() {
        if (playerValue != null)
        {
            // The count changes when AgreeRequest or RefuseRequest removes an entry, or when new
            // requests arrive. For example, 11 requests on page 2 drop to 10 after one is
            // answered: maxPage becomes 1 and the page clamps back to 1.
            if (currApplyCounter != playerValue.myApplyFriends.Count)
            {
                currApplyCounter = playerValue.myApplyFriends.Count;
                maxPage = Mathf.Max(1, (currApplyCounter + ONEPAGECOUNTER - 1) / ONEPAGECOUNTER);
                if (currPageCounter > maxPage)
                {
                    currPageCounter = maxPage;
                }
                RefreshAddFriend(currPageCounter);
                ShowPage();
            }
			
			// strSearchName holds a pending search result: empty means nothing pending, and "None"
			// means no player matched. Clearing it right after showing the box makes each result
			// appear once. The confirm box calls AddSearchFriend on this object.
			if (playerValue.strSearchName != string.Empty  && playerValue.strSearchName != "None")
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, string.Format(loadData.MsgBoxInfoList[MsgBoxInfo.GetPlayerAddFriend_1].Content, playerValue.strSearchName), this.gameObject, "AddSearchFriend"); 
                playerValue.strSearchName = string.Empty;
            }
            else if (playerValue.strSearchName != string.Empty && playerValue.strSearchName == "None")
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoPlayerWrongID].Content, null, null);
                playerValue.strSearchName = string.Empty;
            }
        }
    }

    /// <summary>
    /// Message-box callback for confirming a found player. It sends the typed name as the add
    /// request's AddApplyPID and then hides the box.
    /// </summary>
    void AddSearchFriend()
    {
        if (msgSendToServer)
        {
            msgSendToServer.AddApplyPID = pidTemp;
            msgSendToServer.MsgSendToSever(MessageAll.Friend_RecAddFri_C2S);
            comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
        }
    }

    void ClickSearchFriend()
    {
        Debug.Log("ClickSearchFriend");
    }

    /// <summary>
    /// Rebuilds the rows for one page. With 25 requests, page 2 starts at index 10 and takes
    /// indices 10 to 19, and page 3 takes 20 to 24. A page with fewer than four rows is padded with
    /// blank rows at the end.
    /// </summary>
    void RefreshAddFriend(int nCurpage) {
        for (int i = 0; i < allFriends.Count; i++)
        {
            // Removes the old rows at once, before the new ones are put under the same parent
            // grid.
            DestroyImmediate(allFriends[i]);
        }
        allFriends.Clear();

        

        int nStartIndex = (nCurpage - 1) * ONEPAGECOUNTER;
        Vector3 tempV = Vector3.zero;
        // i counts slots while nStartIndex walks the list. Both advance even on continue, so a
        // skipped entry still uses one of the ten slots.
        for (int i = 0; nStartIndex < playerValue.myApplyFriends.Count && i < ONEPAGECOUNTER; nStartIndex++, i++)
        {
            long nPid = playerValue.myApplyFriends[nStartIndex].pid;           
            ApplyFriendsInf applyFriemdsValue = new ApplyFriendsInf();
            // An entry with no detail record, or whose main card is not in the card table, gets no
            // row, so a page can show fewer than ten rows.
            if (!playerValue.GetApplyFriendsValueById(nPid, ref applyFriemdsValue))
            {
                continue;
            }

            CardData mainCardData = new CardData();

            int nMainCardId = applyFriemdsValue.mainCardID;
            if (!loadData.GetCard(nMainCardId, out mainCardData))
            {
                continue;
            }

            GameObject playerFriend = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // A data row is named by its list index. ClickCardFace reads this name back with
            // int.Parse from the clicked object's parent.
            playerFriend.name = nStartIndex.ToString();
            playerFriend.transform.parent = itemFriendFather;

            Transform objName = playerFriend.transform.FindChild("Name");
            UILabel objRealmLv = playerFriend.transform.FindChild("Cardlv").GetComponent<UILabel>();
            UILabel objLv = playerFriend.transform.FindChild("Lv").GetComponent<UILabel>();
            UILabel objSword = playerFriend.transform.FindChild("Sword").GetComponent<UILabel>();
            UILabel vipLevel = playerFriend.transform.FindChild("Label_vipdengji").GetComponent<UILabel>();

            objName.GetComponent<UILabel>().text = applyFriemdsValue.friendName.ToString();

			//如果好友在线
			if (applyFriemdsValue.isOnline==1)
			{
                print("Online**************");
                // Online players get level, power, VIP level and main-card icon filled in, and
                // both agree and refuse buttons.
                objRealmLv.text = applyFriemdsValue.mainCardLv.ToString();
                objLv.text = applyFriemdsValue.friendlv.ToString();
                objSword.text = applyFriemdsValue.cardBattleValue.ToString();
	
				vipLevel.text = applyFriemdsValue.VipLv.ToString();
				playerFriend.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().atlas = icon;			
				playerFriend.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().spriteName = mainCardData.strIcon;
				
				// The card's star count picks frame sprite ICON_01 to ICON_05. Any other value
				// leaves the prefab's default frame.
				int iCardStar = loadData.CardList[nMainCardId].nStar;
				switch (iCardStar)
				{
					case 1:
						playerFriend.transform.FindChild("Sprite (kuang)").GetComponent<UISprite>().spriteName = "ICON_01";
						break;
					case 2:
						playerFriend.transform.FindChild("Sprite (kuang)").GetComponent<UISprite>().spriteName = "ICON_02";
						break;
					case 3:
						playerFriend.transform.FindChild("Sprite (kuang)").GetComponent<UISprite>().spriteName = "ICON_03";
						break;
					case 4:
						playerFriend.transform.FindChild("Sprite (kuang)").GetComponent<UISprite>().spriteName = "ICON_04";
						break;
					case 5:
						playerFriend.transform.FindChild("Sprite (kuang)").GetComponent<UISprite>().spriteName = "ICON_05";
						break;
					default:
						break;
				}

                // Clicks on these parts go to the MessageMain object, not to this component.
                playerFriend.transform.FindChild("Button_jujue").GetComponent<UIButton>().GetComponent<Press>().target = messageMain;
                playerFriend.transform.FindChild("Button_tongyi").GetComponent<Press>().target = messageMain;
                playerFriend.transform.FindChild("Sprite (kuang)").GetComponent<Press>().target = messageMain;
			}
			else
			{
                // Offline rows hide the level, power and VIP parts and show "OffLinePic" from the
                // addfriend atlas. The agree button is hidden, so only refusing is offered.
                playerFriend.transform.FindChild("Cardlv").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Lv").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Sprite (LV1)").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Label_ji").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Sword").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Sprite (bishoutu)").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Label_vipdengji").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Sprite (vip)").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().atlas = addfriend;
                playerFriend.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().spriteName = "OffLinePic";
                playerFriend.transform.FindChild("Button_tongyi").gameObject.SetActive(false);
                playerFriend.transform.FindChild("Button_jujue").GetComponent<Press>().target = messageMain;
			}
            
            // Setting transform.parent keeps the world transform, so local scale and z are reset
            // to fit the row under the grid.
            playerFriend.transform.localScale = new Vector3(1,1,1);
            tempV = playerFriend.transform.localPosition;
            tempV.z = 0;
            playerFriend.transform.localPosition = tempV;
            playerFriend.gameObject.SetActive(true);
            // Asks the grid to lay out and sort its children again. Setting this once per row is
            // enough for the whole page.
            gridFriend.repositionNow = true;
            gridFriend.sorted = true;
            allFriends.Add(playerFriend);
        }

        // Pads the list to four rows: one request gives three blank rows, and four or more give
        // none. Blank rows go into allFriends too, so the next rebuild destroys them.
        if (allFriends.Count < 4)
        {
            int nRemain = 4 - allFriends.Count;
            for (int i = 0; i < nRemain; i++)
            {
                GameObject playerFriend = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                
                for (int j = 0; j < playerFriend.transform.childCount; ++j)
                {
                    // Hides every child of the blank row, then turns "Cardlv" back on.
                    playerFriend.transform.GetChild(j).gameObject.SetActive(false);
                }
                playerFriend.transform.FindChild("Cardlv").gameObject.SetActive(true);

                playerFriend.transform.parent = itemFriendFather;
                playerFriend.transform.localScale = new Vector3(1, 1, 1);
                

                gridFriend.repositionNow = true;
                gridFriend.sorted = true;
                allFriends.Add(playerFriend);
            }
        }        
    }

    /// <summary>
    /// ShowPage runs before RefreshAddFriend, so the page label updates first. maxPage follows the
    /// request count.
    /// </summary>
    void LeftArrow()
    {        
        // Does nothing on the first page. RightArrow likewise does nothing on the last page.
        if (currPageCounter > 1)
        {
            currPageCounter--;
            ShowPage();
            RefreshAddFriend(currPageCounter);
        }
    }

    void RightArrow()
    {
        if (currPageCounter < maxPage)
        {
            currPageCounter++;
            ShowPage();
            RefreshAddFriend(currPageCounter);
        }
    }

    /// <summary>
    /// Checks in order: empty input, the player's own name, and an exact, case-sensitive match
    /// against an existing friend's name. Each failed check shows an error and stops. Only input
    /// that passes is sent as a search, and its result comes back through strSearchName in Update.
    /// </summary>
    void SearchBtn()
    {
        searchFriendName = searchInput.text;
        if ((searchInput.text == null) || (searchFriendName.Length == 0))
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PutFriendID].Content, null, null);
            return;
        }

        pidTemp = searchFriendName;

        if (pidTemp == playerValue.myName)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.AddFriendWithoutMySelf].Content, null, null);
            return;
        }

        for (int i = 0; i < playerValue.myFriends.Count; ++i)
        {
            if (playerValue.myFriends[i].friendName == pidTemp)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.AlreadyYourFriend].Content, null, null);
                return;
            }
        }

        if (msgSendToServer)
        {
            msgSendToServer.SearchPID = pidTemp;
            msgSendToServer.MsgSendToSever(MessageAll.Friend_SearchId_C2S);
        }
    }


    /// <summary>
    /// objGame is the clicked button, and its parent is the row. The text of the first label named
    /// "Name" in that row finds the request, whose pid is sent as the agreement. Removing the entry
    /// locally changes the count, so Update rebuilds the page on the next frame.
    /// </summary>
    void AgreeRequest(GameObject objGame)
    {
        ApplyFriendsInf objParent = null;
        UILabel[] labelList =  objGame.transform.parent.GetComponentsInChildren<UILabel>();
        foreach (UILabel lable in labelList)
        {
            if (lable.name == "Name")
            {
                if (playerValue.GetApplyFriendsValueByName(lable.text, ref objParent))
                {
                    msgSendToServer.AgreePID = objParent.pid;
                    msgSendToServer.MsgSendToSever(MessageAll.Friend_AddAgreeFri_C2S);

                    // Removes only the first entry with that pid.
                    for (int i = 0; i < playerValue.myApplyFriends.Count; ++i)
                    {
                        if (playerValue.myApplyFriends[i].pid == objParent.pid)
                        {
                            playerValue.myApplyFriends.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    Debug.Log("AgreeRequest失败");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Same flow as AgreeRequest, but it sets RefusePID and sends the refuse message.
    /// </summary>
    void RefuseRequest(GameObject objGame)
    {
        ApplyFriendsInf objParent = null;
        UILabel[] labelList = objGame.transform.parent.GetComponentsInChildren<UILabel>();
        foreach (UILabel lable in labelList)
        {
            if (lable.name == "Name")
            {
                if (playerValue.GetApplyFriendsValueByName(lable.text, ref objParent))
                {
                    msgSendToServer.RefusePID = objParent.pid;
                    msgSendToServer.MsgSendToSever(MessageAll.Friend_AddRefuseFri_C2S);

                    for (int i = 0; i < playerValue.myApplyFriends.Count; ++i)
                    {
                        if (playerValue.myApplyFriends[i].pid == objParent.pid)
                        {
                            playerValue.myApplyFriends.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    Debug.Log("RefuseRequest失败");
                }
                break;
            }
        }
    }

    void ClickFriend()
    {
        Application.LoadLevel("friend");
    }

    void ClickRecommendFriend()
    {
        Application.LoadLevel("Recommendfriend");
    }

    void ShowPage()
    {
        // For example, page 2 of 3 shows "2/3".
        string strCurrCounterAndMaxPage = currPageCounter.ToString() + "/" + maxPage.ToString();
        if (lblShowPage)
        {
            lblShowPage.GetComponent<UILabel>().text = strCurrCounterAndMaxPage;
        }
    }

    /// <summary>
    /// Returns true only for a non-empty string whose every byte is an ASCII digit, 48 to 57. "123"
    /// passes, while "12a" and "" fail. ASCIIEncoding turns non-ASCII characters into '?', so those
    /// fail too.
    /// </summary>
    bool IsNumeric(String strValue)
    {
        if ((strValue == null) || (strValue.Length == 0))
        {
            return false;
        }

        ASCIIEncoding ascii = new ASCIIEncoding();
        byte[] bytestr = ascii.GetBytes(strValue);
        foreach (byte c in bytestr)
        {
            if (c < 48 || c > 57)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Sets three shared values on ComChainingDate, taking the card id from the row's numeric name,
    /// then loads the "Hdeploy" scene. int.Parse throws if the parent's name is not a number.
    /// </summary>
    void ClickCardFace(GameObject objGame)
    {
        comDate.gIsLookProperty = 1;
        comDate.gHdeployReturnState = 1;
        comDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
        Application.LoadLevel("Hdeploy");
    }
}
