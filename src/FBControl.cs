/*
 * Builds the selectable FB list for the story and difficulty chosen on screen, and starts loading
 * the one the player picks. Awake collects shared components from the "DontDestory" object and
 * selects the main story, and the story and difficulty setters then compute the type code nFBtype
 * and raise bRefreshFb. Update sees that flag and runs FixRefresh, which waits one frame and then
 * calls RefreshFB to rebuild the items. RefreshFB names each item by its index and fills CurFB and
 * playFBList, and SelectFB reads both when an item is chosen. SelectFB checks that the item is
 * playable and that the formation and leadership allow it, then stores the id and sends FB_Load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FBControl : MonoBehaviour {
	public GameObject fbButton;
	public GameObject wzButton;
	public GameObject FuBenPre;
	public Transform FBFather;
	public GameObject LoadEffect;
	public UISprite FbTile;
	public UISprite HDpic;
	public GameObject easyButton;
	public GameObject diffuseButton;
	public GameObject hellDiffuseButton;

	/// <summary>
	/// Holds an eStory value as an int; the setters multiply it to build nFBtype.
	/// </summary>
	private int SelectStory = (int)eStory.Story;
	/// <summary>
	/// Always 1, 2 or 3 once set; SetCopy uses it to re-run the matching setter after a story
	/// change.
	/// </summary>
	private int SelectDifficulty = 1;
	/// <summary>
	/// Item GameObjects currently in the grid; destroyed and cleared before every rebuild or story
	/// switch.
	/// </summary>
	private List<GameObject> FBList = new List<GameObject>();
	private LocatValue playerValue;

	private LoadData MyData;
	private UIGrid FBGrid;
	private CommonData CData;
	/// <summary>
	/// Item index (which is also the item's name) mapped to its FB id; SelectFB looks the clicked
	/// item up here.
	/// </summary>
	private Dictionary<int,int> CurFB = new Dictionary<int, int>();
	private MessageBoxCtr BoxCtr;
	private SendMsgInFB sendmsg;
	/// <summary>
	/// Indexes of items whose status is done, complete or init; any index not listed is refused by
	/// SelectFB.
	/// </summary>
	private List<int> playFBList = new List<int>();
	/// <summary>
	/// Only FBData whose nType equals this value is listed.
	/// </summary>
	private int nFBtype;
	/// <summary>
	/// Set by the difficulty setters and cleared by FixRefresh, so the rebuild happens in a later
	/// frame rather than inside the setter.
	/// </summary>
	private bool bRefreshFb = false;

	void Awake()
	{
		// Awake needs an object with this exact name carrying LocatValue, LoadData and CommonData;
		// without it the GetComponent calls throw.
		GameObject DataObj = GameObject.Find("DontDestory");
		playerValue = DataObj.GetComponent<LocatValue>();
		MyData = DataObj.GetComponent<LoadData>();
		if(FBFather)
		{
			FBGrid = FBFather.GetComponent<UIGrid>();
		}
		if(LoadEffect)
		{
			LoadEffect.SetActive(false);
		}
		sendmsg=gameObject.GetComponent<SendMsgInFB>();
		CData = DataObj.GetComponent<CommonData>();
		// CData.msgBox must be assigned, or this line throws.
		BoxCtr = CData.msgBox.GetComponent<MessageBoxCtr>();
		nFBtype = 1;
		if(wzButton != null && fbButton != null)
		{
			wzButton.transform.FindChild("Sprite (waizhuan1)").GetComponent<UISprite>().enabled = false;
			fbButton.transform.FindChild("Sprite (zhengzhuan1)").GetComponent<UISlicedSprite>().enabled = true;
		}
		// Through SetCopy and SetEasy this only sets nFBtype and raises bRefreshFb; the first list
		// is built later from Update.
		SetStory((int)eStory.Story);

	}
	void RefreshFB()
	{
		CurFB.Clear();
		// Old items must go before new ones are added, otherwise both sets would sit in the grid
		// under clashing names.
		foreach(GameObject temp in FBList)
		{
			Destroy(temp.gameObject);
		}
		FBList.Clear();
		// Counts only created items, so names and CurFB keys run 0..n-1 with no gaps even when
		// entries are skipped.
		int nIndex = 0;

		Dictionary<int,FBData> TempDic = null;
		MyData.GetFBList(out TempDic);
		playFBList.Clear();
		foreach(KeyValuePair<int,FBData> temp in TempDic)
		{
			int nFBid = temp.Key;
			FBData data = (FBData)temp.Value;
			if(data == null)
			{
				continue;
			}
			if(data.nType !=nFBtype)
			{

				continue;
			}
			GameObject item = GameObject.Instantiate(FuBenPre,Vector3.zero,Quaternion.identity) as GameObject;

			item.name = nIndex.ToString();




			item.transform.FindChild("Sprite (tianting)").GetComponent<UISprite>().spriteName=data.strIcon2Name;
			item.transform.FindChild("Sprite (longwang)").GetComponent<UISprite>().spriteName=data.strIcon1Name;
			// The status decides both how the item looks and whether its index enters playFBList.
			int nFbstatus = GetFBStatusByID(nFBid,data);
			SetLevel(item,nFbstatus,data.nFBID);
			switch(nFbstatus)
			{
			case (int)eFBstatus.eDone:
			{
				Transform tempTry = item.transform.FindChild("Sprite (yiwangcheng)");
				if(tempTry)
				{
					// In this branch the condition is false, so the marker is hidden; in the
					// eComplete branch the same test shows it.
					tempTry.gameObject.SetActive(nFbstatus == (int)eFBstatus.eComplete?true:false);
				}
				playFBList.Add(nIndex);
				break;
			}
			case (int)eFBstatus.eComplete:
			{
				Transform tempTry = item.transform.FindChild("Sprite (yiwangcheng)");
				if(tempTry)
				{
					tempTry.gameObject.SetActive(nFbstatus == (int)eFBstatus.eComplete?true:false);
				}
				playFBList.Add(nIndex);
				break;
			}
			case (int)eFBstatus.eInit:
			{
				playFBList.Add(nIndex);
				Transform tempTry = item.transform.FindChild("Sprite (xin)");
				if(tempTry)
				{
					tempTry.gameObject.SetActive(true);
				}
				break;
			}
			// Any other status, including eLocked: the item is greyed and left out of playFBList.
			default:
			{
				Color tempColor = Color.grey;
				Transform tempTry = item.transform.FindChild("Sprite (tuodongtiao)");
				if(tempTry != null)
				{
					tempTry.GetComponent<UISprite>().color=tempColor;
				}
				tempTry = item.transform.FindChild("Sprite (tianting)");
				if(tempTry != null)
				{
					tempTry.GetComponent<UISprite>().color=tempColor;
				}
				tempTry = item.transform.FindChild("Sprite (longwang)");
				if(tempTry != null)
				{
					tempTry.GetComponent<UISprite>().color=tempColor;
				}
				break;
			}
			}
			// Changing parent keeps world scale in Unity, so localScale is reset to one
			// afterwards.
			item.transform.parent = FBFather;
			item.transform.localScale = Vector3.one;
			// Click messages from the item go to this object.
			item.GetComponent<UIButtonMessage>().target = gameObject;
			item.gameObject.SetActive(true);
			// Asks the UIGrid to lay its children out again on its next update.
			FBGrid.repositionNow = true;
			FBList.Add(item);
			CurFB.Add(nIndex,nFBid);
			nIndex++;
		}

	}
	/// <summary>
	/// Shows the level limit of the first GuanKa of the FB as two digit sprites: nLV 7 hides the
	/// tens sprite and shows "7"; nLV 23 shows "2" and "3".
	/// </summary>
	void SetLevel(GameObject _item,int _nFbstatus,int _FBID)
	{
		GuanKa mData = new GuanKa();
		MyData.GetGuanKa(_FBID,0,out mData);
		Debug.Log(mData.Restrict.nLV);
		if(mData.Restrict.nLV<10)
		{
			_item.transform.FindChild("Sprite (2)").gameObject.SetActive(false);
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().spriteName = (mData.Restrict.nLV%10).ToString();
		}
		else
		{
			_item.transform.FindChild("Sprite (2)").gameObject.SetActive(true);
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().spriteName = (mData.Restrict.nLV/10).ToString();
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().spriteName = (mData.Restrict.nLV%10).ToString();
		}

		// Playable statuses show the digits in white and every other status in grey, matching
		// RefreshFB.
		switch(_nFbstatus)
		{
		case (int)eFBstatus.eDone:
		case (int)eFBstatus.eComplete:
		case (int)eFBstatus.eInit:
		{
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().color = Color.white;
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().color = Color.white;
			_item.transform.FindChild("Sprite (ji)").GetComponent<UISprite>().color = Color.white;
			break;
		}
		default:
		{
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().color = Color.grey;
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().color = Color.grey;
			_item.transform.FindChild("Sprite (ji)").GetComponent<UISprite>().color = Color.grey;
			break;
		}
		}







	}

	/// <summary>
	/// A server record for the id decides directly: null gives locked, bComplete gives complete,
	/// otherwise done. With no record the status comes from the prerequisites in ResFBID. None at
	/// all gives init. Any prerequisite that is missing or not complete gives locked, and null
	/// records are skipped. With ResFBID {3,4}, 3 complete and 4 absent, the result is locked. If
	/// both are complete it is init, but if both records are null it is locked.
	/// </summary>
	int GetFBStatusByID(int nFBId,FBData data)
	{
		if(playerValue.FBList.ContainsKey(nFBId))
		{
			FBInfoFormSever a = (FBInfoFormSever)playerValue.FBList[nFBId];
			if(a == null)
			{
				return (int)eFBstatus.eLocked;
			}
			if(a.bComplete)
			{
				return (int)eFBstatus.eComplete;
			}
			return (int)eFBstatus.eDone;
		}
		else
		{
			if(data.ResFBID.Count == 0)
			{
				return (int)eFBstatus.eInit;
			}

			bool bIsProcess = false;
			for(int i=0;i<data.ResFBID.Count;i++)
			{
				int a = data.ResFBID[i];
				if(playerValue.FBList.ContainsKey(a))
				{
					FBInfoFormSever temp = (FBInfoFormSever)playerValue.FBList[a];
					if(temp == null)
					{
						continue;
					}
					if(temp.bComplete)
					{
						bIsProcess = true;
					}
					else
					{
						return (int)eFBstatus.eLocked;
					}
				}
				else
				{
					return (int)eFBstatus.eLocked;
				}
			}
			if(bIsProcess)
			{
				return (int)eFBstatus.eInit;
			}
			return (int)eFBstatus.eLocked;


		}

	}

	/// <summary>
	/// Builds one item for nID when its data exists and its type matches, and advances Index only
	/// in that case. bDone hides the "new" marker and lets bComplete show the completed marker. The
	/// three main sprites are faded to alpha 0.5 over 0.1 seconds.
	/// </summary>
	void SetShowData(int nID,bool bComplete,ref int Index,bool bDone)
	{

		FBData data = new FBData();
		if(!MyData.GetFB(nID,out data))
		{
			return ;
		}
		if(data == null)
			return;
		if(data.nType !=nFBtype)
			return;

		GameObject item = GameObject.Instantiate(FuBenPre,Vector3.zero,Quaternion.identity) as GameObject;

		item.name = Index.ToString();
		
		item.transform.FindChild("Sprite (tianting)").GetComponent<UISprite>().spriteName=data.strIcon2Name;
		item.transform.FindChild("Sprite (longwang)").GetComponent<UISprite>().spriteName=data.strIcon1Name;

		Transform tempTry = item.transform.FindChild("Sprite (xin)");
		if(tempTry)
		{
			tempTry.gameObject.SetActive(!bDone);
		}
		tempTry = item.transform.FindChild("Sprite (yiwangcheng)");
		if(tempTry)
		{
			if(bDone)
			{
				tempTry.gameObject.SetActive(bComplete);
			}
			else
			{
				tempTry.gameObject.SetActive(false);
			}
		}
			

		item.transform.parent = FBFather;
		item.transform.localScale = new Vector3(1,1,1);
		item.GetComponent<UIButtonMessage>().target = gameObject;
		item.gameObject.SetActive(true);
		FBGrid.repositionNow = true;
		FBList.Add(item);
		CurFB.Add(Index,nID);

		Transform tongtouxi = item.transform.FindChild("Sprite (tuodongtiao)") ;
		Transform RoleIconOff = item.transform.FindChild("Sprite (tianting)") ;
		Transform RoleIconOn = item.transform.FindChild("Sprite (longwang)") ;

		TweenAlpha.Begin(RoleIconOff.gameObject,0.1f,0.5f);
		
		TweenAlpha.Begin(RoleIconOn.gameObject,0.1f,0.5f);

		TweenAlpha.Begin(tongtouxi.gameObject,0.1f,0.5f);



	
		Index++;
	
	}

	void Update()
	{
		// Forces a garbage collection every 50th frame.
		if(Time.frameCount%50 == 0)
		{
			System.GC.Collect();
		}
		// When CommonData flags a change, the flag is cleared first and the "Gate" scene is
		// loaded.
		if(CData.IsUpdateGK())
		{
			CData.SetIsUpdateGK(false);
			Application.LoadLevel("Gate");
		}
		///刷新副本列表
		if(bRefreshFb)
		{

			StartCoroutine(FixRefresh());
		}
	}

	/// <summary>
	/// Yields once so the rebuild runs in a later frame; bRefreshFb is cleared only when it
	/// resumes.
	/// </summary>
	IEnumerator FixRefresh()
	{
		yield return 1;
		bRefreshFb = false;
		RefreshFB();
		yield break;

	}

	/// <summary>
	/// Adds up the leadership cost of the card in each of the five formation slots. A slot matches
	/// the card whose index equals the slot value, and -1 marks an empty slot. Each cost is
	/// truncated before it is added, so costs of 3.7 and 2.5 add up to 5 and a lead of 5 passes.
	/// </summary>
	bool IsCanLeader()
	{
		int uesLeader = 0 ;
		for(int i =0 ;i<5;i++)
		{
			int cardindex = playerValue.zhengxings[i];
			if(cardindex == -1)
				continue;
			for(int j = 0 ; j <playerValue.myCards.Count ; j ++)
			{
				int nSeverIndex = playerValue.myCards[j].index;
				if(nSeverIndex == cardindex)
				{
					float leader = playerValue.GetCardLeaderBySeverID(nSeverIndex,playerValue.myCards[j].level);
					uesLeader +=(int)leader;
					break;
				}
			}
		}
		
		return playerValue.lead  >= uesLeader;
	}
	//是否儿身上有阵型
	bool IsHaveZhengxing()
	{
		// Assumes zhengxings has at least five entries; any value above -1 counts as a filled
		// slot.
		for(int i =0;i<5;i++)
		{
			if(playerValue.zhengxings[i] > -1) 
			{
				return true;
			}
		}
		return false;
	}
	void SelectFB(GameObject Obj)
	{
		// The item's name is the index RefreshFB gave it, so renaming the item breaks the lookup.
		int nIndex = int.Parse(Obj.name);

		
		// Checks run in order: playable, formation set, enough leadership, then index range; the
		// first one that fails shows its message and stops.
		if(!playFBList.Contains(nIndex))
		{
			BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.FinishCurLevel].Content,null,null);
			return ;
		}

		if(!IsHaveZhengxing())
		{
			if(BoxCtr != null)
			{
				BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content,null,null);
			}
			return ;
		}

		if(!IsCanLeader())
		{
			if(BoxCtr != null)
			{
				BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.NoLeader].Content,null,null);
			}
			return ;
		}
		if(nIndex < 0 || nIndex >= CurFB.Count)
			return;
		int nFBID = -1;
		// The key is present because CurFB keys are consecutive from 0 and the range was checked
		// above.
		CurFB.TryGetValue(nIndex,out nFBID);

		if(CData != null)
		{
			CData.SetCurFBID(nFBID);
		}
		// Shows the loading effect, then passes the chosen id to SendMsgInFB before the FB_Load
		// message is sent.
		LoadEffect.SetActive(true);
		sendmsg.SetLoadFBID(nFBID);
		sendmsg.SendMsg(MessageAll.FB_Load);	
	}

	/// <summary>
	/// Swaps which story button shows its highlight sprite and sets the picture, then reapplies the
	/// current difficulty so nFBtype follows the new story. An unknown value only reapplies the
	/// difficulty.
	/// </summary>
	void SetStory(int nType)
	{
		switch(nType)
		{
		case (int)eStory.Story:
		{
			if(wzButton != null && fbButton != null)
			{
				wzButton.transform.FindChild("Sprite (waizhuan1)").GetComponent<UISprite>().enabled = false;
				fbButton.transform.FindChild("Sprite (zhengzhuan1)").GetComponent<UISlicedSprite>().enabled = true;
			}
			if(HDpic != null)
			{
				HDpic.spriteName = "huodong4";
			}
			break;
		}
		case (int)eStory.OutBook:
		{
			if(wzButton != null && fbButton != null)
			{
				wzButton.transform.FindChild("Sprite (waizhuan1)").GetComponent<UISprite>().enabled = true;
				fbButton.transform.FindChild("Sprite (zhengzhuan1)").GetComponent<UISlicedSprite>().enabled = false;
			}
			if(HDpic != null)
			{
				HDpic.spriteName = "huodong4";
			}
			break;
		}
		default:
		{
			break;
		}
		}
		SetCopy();
	}

	/// <summary>
	/// Does nothing if OutBook is already selected; otherwise it clears the items at once and
	/// leaves the rebuild to the refresh flag.
	/// </summary>
	void TOWaizhuan()
	{
		if(SelectStory == (int)eStory.OutBook)
			return;
		CurFB.Clear();
		foreach(GameObject temp in FBList)
		{
			Destroy(temp.gameObject);
		}
		FBList.Clear();
		SelectStory =(int)eStory.OutBook;
		SetStory(SelectStory);
	}
	void TOFuben()
	{
		
		if(SelectStory == (int)eStory.Story)
			return;
		CurFB.Clear();
		foreach(GameObject temp in FBList)
		{
			Destroy(temp.gameObject);
		}
		FBList.Clear();
		SelectStory =(int)eStory.Story;
		SetStory(SelectStory);
	}
	/// <summary>
	/// Values other than 1 to 3 change nothing.
	/// </summary>
	void SetCopy()
	{
		switch(SelectDifficulty)
		{
		case 1:
		{
			SetEasy();
			break;
		}
		case 2:
		{
			SetHard();
			break;
		}
		case 3:
		{
			SetVeryHard();
			break;
		}
		}
	}
	/// <summary>
	/// nFBtype is SelectStory squared, plus 0, 1 or 2 for the three difficulties; a story value of
	/// 2 gives 4, 5 and 6. A story value of 0 returns before any state changes.
	/// </summary>
	void SetEasy()
	{
		if(SelectStory ==0)
			return;
		SelectDifficulty = 1;
		nFBtype =SelectStory*SelectStory;
		SetDifficulty(SelectDifficulty);
		bRefreshFb = true;

	}
	void SetHard()
	{
		if(SelectStory ==0)
			return;
		SelectDifficulty = 2;
		nFBtype =SelectStory*SelectStory+1;
		SetDifficulty(SelectDifficulty);
		bRefreshFb = true;

	}
	void SetVeryHard()
	{
		if(SelectStory ==0)
			return;
		SelectDifficulty = 3;
		nFBtype =SelectStory*SelectStory+2;
		SetDifficulty(SelectDifficulty);
		bRefreshFb = true;

	}

	/// <summary>
	/// Lights the "01" sprite of the chosen button and shows the plain sprite on the other two; 4,
	/// 5 and 6 act like 1, 2 and 3, and any other value changes nothing.
	/// </summary>
	void SetDifficulty(int dif)
	{
		Debug.Log(" FBControl "+nFBtype+" SelectStory "+SelectStory+"   SelectDifficulty "+SelectDifficulty);
		if(dif == 1 || dif == 4)
		{
            Debug.Log("dif==1||dif==4");
            easyButton.transform.FindChild("Sprite (putong01)").GetComponent<UISprite>().enabled = true;
            easyButton.transform.FindChild("Sprite (putong)").GetComponent<UISprite>().enabled = false;
            diffuseButton.transform.FindChild("Sprite (kunnan01)").GetComponent<UISprite>().enabled = false;
            diffuseButton.transform.FindChild("Sprite (kunnan)").GetComponent<UISprite>().enabled = true;
            hellDiffuseButton.transform.FindChild("Sprite (diyu01)").GetComponent<UISprite>().enabled = false;
            hellDiffuseButton.transform.FindChild("Sprite (diyu)").GetComponent<UISprite>().enabled = true;
            

		}
		if(dif == 2 || dif == 5)
		{
            Debug.Log("dif==2||dif==5");
            easyButton.transform.FindChild("Sprite (putong01)").GetComponent<UISprite>().enabled = false;
            easyButton.transform.FindChild("Sprite (putong)").GetComponent<UISprite>().enabled = true;
            diffuseButton.transform.FindChild("Sprite (kunnan01)").GetComponent<UISprite>().enabled = true;
            diffuseButton.transform.FindChild("Sprite (kunnan)").GetComponent<UISprite>().enabled = false;
            hellDiffuseButton.transform.FindChild("Sprite (diyu01)").GetComponent<UISprite>().enabled = false;
            hellDiffuseButton.transform.FindChild("Sprite (diyu)").GetComponent<UISprite>().enabled = true;
		}
		if(dif == 3 || dif == 6)
		{
            Debug.Log("dif==3||dif==6");
            easyButton.transform.FindChild("Sprite (putong01)").GetComponent<UISprite>().enabled = false;
            easyButton.transform.FindChild("Sprite (putong)").GetComponent<UISprite>().enabled = true;
            diffuseButton.transform.FindChild("Sprite (kunnan01)").GetComponent<UISprite>().enabled = false;
            diffuseButton.transform.FindChild("Sprite (kunnan)").GetComponent<UISprite>().enabled = true;
            hellDiffuseButton.transform.FindChild("Sprite (diyu01)").GetComponent<UISprite>().enabled = true;
            hellDiffuseButton.transform.FindChild("Sprite (diyu)").GetComponent<UISprite>().enabled = false;
		}

	}

}
