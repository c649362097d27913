/*
 * Builds and drives the bag screen, listing the player's cards, equipment and items from
 * LocatValue as grid entries and handling their sell, lock, use, exchange and pick actions. Awake
 * collects the shared components from the "DontDestory" object and opens the panel for
 * comDate.gCurrBagState, and Start rebuilds once the filter checkboxes are bound to SelectType.
 * After that, Update polls list counts and comDate flags and rebuilds the grid that changed. Each
 * entry is named with its server index, so every handler recovers the entry through int.Parse of a
 * name. When gCurrBagState is non-zero the bag acts as a picker: the ShowSelect methods list only
 * candidates for the caller's slot, and a click writes the choice into comDate and usually loads
 * another scene.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class BagControl : MonoBehaviour
{
	/// <summary>
	/// Cloned once for each listed card and once for each blank padding cell in the card grid.
	/// </summary>
	public GameObject CardPre;

	public GameObject ItemPre;

	public GameObject EquipPre;

	/// <summary>
	/// Parent of the card entries; it carries the UIGrid, and its own parent carries the
	/// SpringPanel that is scrolled back to the top after a rebuild or a sale.
	/// </summary>
	public Transform CardFather;

	public Transform ItemFather;

	public Transform EquipFather;

	/// <summary>
	/// Set as the Press target and checkbox event receiver of every entry and as the callback
	/// object of the sale confirm dialogs; it also supplies the MsgSendBag used for server
	/// requests.
	/// </summary>
	public GameObject messageMain;

	/// <summary>
	/// Assigned to each lock sprite before its sprite name is set to "suo" (locked) or "kaisuo"
	/// (unlocked).
	/// </summary>
	public UIAtlas uiAtlasPrefab;

	public GameObject btnSale;

	/// <summary>
	/// Shown only in return state 6, where it confirms the card selection through OnClickQueding.
	/// </summary>
	public GameObject m_goQueding;

	public GameObject m_goCardButton;

	public GameObject m_goItemButton;

	public GameObject m_goEquipButton;

	/// <summary>
	/// Both arrows are handed to comDate.CheckPage at the end of every rebuild.
	/// </summary>
	public GameObject m_goArr_Left;

	public GameObject m_goArr_Right;

	public GameObject m_goEquiupInfo;

	/// <summary>
	/// The "Sum" label under "xiaobiaoqian", which shows the count of listed entries against the
	/// bag maximum.
	/// </summary>
	private Transform ItemSum;

	private GameObject gameMain;

	private GameObject BagTopPanel;

	private GameObject Bagparent;

	private GameObject MessageBox;

	private LocatValue playerValue;

	private LoadData MyData;

	private MsgSendBag msgSendToServer;

	private ComChainingDate comDate;

	private CommonData comDateMsgBox;

	private MessageBoxCtr msgCtr;

	private RobberySendMsg rob_send_msg;

	/// <summary>
	/// Entries built in normal mode, blank padding cells included; each rebuild destroys them all
	/// before creating new ones.
	/// </summary>
	private List<GameObject> allItems = new List<GameObject>();

	private List<GameObject> allEquips = new List<GameObject>();

	private List<GameObject> allCards = new List<GameObject>();

	/// <summary>
	/// Entries built by the picker methods, kept apart from the normal-mode lists.
	/// </summary>
	private List<GameObject> allShowCards = new List<GameObject>();

	private List<GameObject> allShowItems = new List<GameObject>();

	private List<GameObject> allShowEquips = new List<GameObject>();

	private List<int> CardIDList = new List<int>();

	/// <summary>
	/// Server indexes of ticked entries, kept for the sale request; Update drops any index whose
	/// object has left the player's bag.
	/// </summary>
	public List<int> sellKaPaiList = new List<int>();

	public List<int> sellDaoJuList = new List<int>();

	public List<int> sellZhuangBeiList = new List<int>();

	private UIGrid CardGrid;

	private UIGrid ItemGrid;

	private UIGrid EquipGrid;

	private int nTotalPage;

	/// <summary>
	/// The last seen sizes of the player's lists; Update compares them against the live counts to
	/// notice a change.
	/// </summary>
	private int currKaPaiCounter;

	private int currDaoJuCounter;

	private int currZhuangBeiCounter;

	/// <summary>
	/// Number of real entries, padding excluded, in the last built grid of each kind; this is the
	/// count shown in the Sum label.
	/// </summary>
	private int showKaPaiCounter;

	private int showDaoJuCounter;

	private int showZhuangBeiCounter;

	/// <summary>
	/// Filter checkboxes; OnClickSelectCard maps a checkbox whose parent is named n to slot n-1 of
	/// SelectType's card filter array.
	/// </summary>
	public UICheckbox[] m_ucSelectCard;

	public UICheckbox[] m_ucSelectEquip;

	public UICheckbox[] m_ucSelectItem;

	private static Dictionary<string, int> cc;

	/// <summary>
	/// Every lookup here runs before Start and Update, which rely on gameMain, playerValue, comDate
	/// and Bagparent being set.
	/// </summary>
	private void Awake()
	{
		if (CardFather)
		{
			CardGrid = CardFather.GetComponent<UIGrid>();
		}
		if (ItemFather)
		{
			ItemGrid = ItemFather.GetComponent<UIGrid>();
		}
		if (EquipFather)
		{
			EquipGrid = EquipFather.GetComponent<UIGrid>();
		}
		// Found by name, so a scene without this object fails on the next line.
		gameMain = GameObject.Find("DontDestory");
		playerValue = gameMain.GetComponent<LocatValue>();
		MyData = gameMain.GetComponent<LoadData>();
		comDate = gameMain.GetComponent<ComChainingDate>();
		// Paging starts at page 1 with nothing counted, before SetBagActive builds the first grid.
		comDate.m_nCurPage = 1;
		comDate.m_nCurPageCount = 0;
		comDateMsgBox = gameMain.GetComponent<CommonData>();
		MessageBox = comDateMsgBox.msgBox;
		msgCtr = MessageBox.GetComponent<MessageBoxCtr>();
		rob_send_msg = new RobberySendMsg();
		Bagparent = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag");
		Transform tagPanel = Bagparent.transform.FindChild("xiaobiaoqian");
		BagTopPanel = Bagparent.transform.FindChild("TopPanel").gameObject;
		ItemSum = tagPanel.FindChild("Sum");
		if (messageMain)
		{
			msgSendToServer = messageMain.GetComponent<MsgSendBag>();
		}
		// A gCurrBagState of 0 falls into SetBagActive's card case, so the normal bag always opens
		// on cards.
		SetBagActive(comDate.gCurrBagState);
		// Set after the first build and from the full lists, so Update sees no change on its first
		// frame and does not rebuild again at once.
		currDaoJuCounter = playerValue.myItems.Count;
		currKaPaiCounter = playerValue.myCards.Count;
		currZhuangBeiCounter = playerValue.myEquips.Count;
		showKaPaiCounter = playerValue.myCards.Count;
		showDaoJuCounter = playerValue.myItems.Count;
		showZhuangBeiCounter = playerValue.myEquips.Count;
	}

	/// <summary>
	/// The grid built in Awake came before the filters were bound, so it is rebuilt here with them
	/// in force.
	/// </summary>
	private void Start()
	{
		gameMain.GetComponent<CheckPackage>().CheckedPackage("hero");
		SelectType.GetInstance().InitSelectCard(m_ucSelectCard);
		SelectType.GetInstance().InitSelectEquip(m_ucSelectEquip);
		SelectType.GetInstance().InitSelectItem(m_ucSelectItem);
		ReFreshBag();
	}

	/// <summary>
	/// Each frame, applies comDate's one-shot flags and rebuilds any grid whose source list changed
	/// size.
	/// </summary>
	private void Update()
	{
		CheckDelItem();
		OnCheckBagMaxCount();
		if (currDaoJuCounter != playerValue.myItems.Count)
		{
			currDaoJuCounter = playerValue.myItems.Count;
			ReFreshItemBag();
			if (sellDaoJuList.Count > 0)
			{
				item bagItem = null;
				for (int i = 0; i < sellDaoJuList.Count; i++)
				{
					// Removing at i and stepping i back keeps the loop on the element that slid
					// into i; with [7, 9, 12] and 9 gone, 9 is removed at 1, i returns to 0, then
					// 12 is checked at 1.
					if (!playerValue.GetDaoJuBySeverID(sellDaoJuList[i], ref bagItem))
					{
						sellDaoJuList.RemoveAt(i);
						i--;
					}
				}
			}
		}
		if (currKaPaiCounter != playerValue.myCards.Count)
		{
			currKaPaiCounter = playerValue.myCards.Count;
			ReFreshCardBag();
			if (sellKaPaiList.Count > 0)
			{
				CardValue cardValue = null;
				for (int j = 0; j < sellKaPaiList.Count; j++)
				{
					if (!playerValue.GetCardBySeverID(sellKaPaiList[j], ref cardValue))
					{
						sellKaPaiList.RemoveAt(j);
						j--;
					}
				}
			}
		}
		// The equipment block exits through early returns, so any step added after it runs only
		// when the equipment count changed.
		if (currZhuangBeiCounter == playerValue.myEquips.Count)
		{
			return;
		}
		currZhuangBeiCounter = playerValue.myEquips.Count;
		RefreshEuqipBag();
		if (sellZhuangBeiList.Count <= 0)
		{
			return;
		}
		equip bagEquip = null;
		for (int k = 0; k < sellZhuangBeiList.Count; k++)
		{
			if (!playerValue.GetZhuangBeiBySeverID(sellZhuangBeiList[k], ref bagEquip))
			{
				sellZhuangBeiList.RemoveAt(k);
				k--;
			}
		}
	}

	/// <summary>
	/// The flag is cleared before the rebuild so that one deletion causes exactly one rebuild.
	/// </summary>
	private void CheckDelItem()
	{
		if (comDate.m_bDelItem)
		{
			comDate.m_bDelItem = false;
			ReFreshBag();
		}
	}

	/// <summary>
	/// Refreshes only the label of the visible tab, using the counters from the last build rather
	/// than the live list sizes.
	/// </summary>
	private void OnCheckBagMaxCount()
	{
		if (!comDate.m_bUpdatePlayerBagCount)
		{
			return;
		}
		comDate.m_bUpdatePlayerBagCount = false;
		// GetActiveBag returns 1 for cards, 2 for equipment, 3 for items and -1 when no panel is
		// active, in which case nothing is refreshed.
		switch (GetActiveBag())
		{
		case 1:
			SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
			break;
		case 2:
			SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
			break;
		case 3:
			SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
			break;
		}
	}

	/// <summary>
	/// In normal mode it rebuilds the visible grid; in picker mode it hides the sale button,
	/// disables all three tabs so the view cannot change, and runs the picker for the visible kind.
	/// </summary>
	private void ReFreshBag()
	{
		if (comDate.gCurrBagState == 0)
		{
			switch (GetActiveBag())
			{
			case 1:
				ReFreshCardBag();
				break;
			case 2:
				RefreshEuqipBag();
				break;
			case 3:
				ReFreshItemBag();
				break;
			}
			return;
		}
		if (btnSale)
		{
			btnSale.SetActive(false);
		}
		BagTopPanel.transform.FindChild("Card_B_Button").GetComponent<UIButton>().isEnabled = false;
		BagTopPanel.transform.FindChild("Equip_Button").GetComponent<UIButton>().isEnabled = false;
		BagTopPanel.transform.FindChild("Item_B_Button").GetComponent<UIButton>().isEnabled = false;
		switch (GetActiveBag())
		{
		case 1:
			ShowSelectCard();
			break;
		case 2:
			ShowSelectEquip();
			break;
		case 3:
			ShowSelectProps();
			break;
		}
	}

	/// <summary>
	/// Rebuilds the card grid from playerValue.myCards; cards are listed both in normal mode and in
	/// every picker mode, with each return state removing a different set of cards.
	/// </summary>
	public void ReFreshCardBag()
	{
		// Reset before the candidate loop in which comDate.CheckRange is consulted for each card
		// that survives the other filters.
		comDate.m_nCurPageCount = 0;
		btnSale.SetActive(true);
		m_goQueding.SetActive(false);
		for (int i = 0; i < allCards.Count; i++)
		{
			// DestroyImmediate takes the old entries out of the hierarchy at once, so the grid
			// repositioned later in this same frame does not still count them, as it would with a
			// deferred Destroy.
			UnityEngine.Object.DestroyImmediate(allCards[i]);
		}
		allCards.Clear();
		CardIDList.Clear();
		for (int j = 0; j < playerValue.myCards.Count; j++)
		{
			int index = playerValue.myCards[j].index;
			int id = playerValue.myCards[j].id;
			bool inFormation = false;
			// A card whose index appears in playerValue.zhengxings keeps its checkbox hidden in
			// normal mode below.
			for (int k = 0; k < playerValue.zhengxings.Length; k++)
			{
				if (playerValue.zhengxings[k] == index)
				{
					inFormation = true;
					break;
				}
			}
			// Return state 5: this button setup sits inside the loop, so it runs only when the
			// player has at least one card; only cards whose id equals GetCanEatCardID survive,
			// and the clicked card and zhengxings members are left out.
			if (comDate.gCurrBagReturnState == 5)
			{
				btnSale.SetActive(false);
				m_goCardButton.SetActive(true);
				m_goCardButton.collider.enabled = false;
				m_goItemButton.collider.enabled = false;
				m_goEquipButton.collider.enabled = false;
				m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
				m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
				int gCurrBagClickCardSeverId = comDate.gCurrBagClickCardSeverId;
				List<int> formationIndexes = new List<int>();
				formationIndexes.AddRange(playerValue.zhengxings);
				if (gCurrBagClickCardSeverId == index || formationIndexes.Contains(index))
				{
					continue;
				}
				if (playerValue.myCards[j].id != GetCanEatCardID())
				{
					continue;
				}
			}
			// Return state 3: cards already placed in a ShengXingItemSID slot are not offered
			// again.
			if (comDate.gCurrBagReturnState == 3)
			{
				bool inShengXingSlot = false;
				for (int l = 0; l < comDate.ShengXingItemSID.Length; l++)
				{
					if (comDate.ShengXingItemSID[l] == index)
					{
						inShengXingSlot = true;
						break;
					}
				}
				if (inShengXingSlot)
				{
					continue;
				}
			}
			// Return state 6: locked cards, zhengxings members and the card from
			// GetSelectHinfoServerID are left out, and the confirm button is shown.
			if (comDate.gCurrBagReturnState == 6)
			{
				btnSale.SetActive(false);
				m_goQueding.SetActive(true);
				m_goCardButton.SetActive(true);
				m_goCardButton.GetComponent<UIButton>().enabled = false;
				m_goItemButton.collider.enabled = false;
				m_goEquipButton.collider.enabled = false;
				m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
				m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
				m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
				if (playerValue.myCards[j].locket == 1 || inFormation || index == comDate.GetSelectHinfoServerID())
				{
					continue;
				}
			}
			CardValue cardValue = new CardValue();
			if (!playerValue.GetCardBySeverID(index, ref cardValue))
			{
				continue;
			}
			CardData cardData = new CardData();
			// m_arrCardSelect is indexed by 5 - nStar, so a 5-star card reads slot 0 and a 1-star
			// card reads slot 4; a 1 in that slot hides the card. Checkbox "1" therefore governs
			// 5-star cards.
			if (!MyData.GetCard(cardValue.id, out cardData) || SelectType.GetInstance().m_arrCardSelect[5 - cardData.nStar] == 1 || !comDate.CheckRange())
			{
				continue;
			}
			GameObject cardEntry = UnityEngine.Object.Instantiate(CardPre, new Vector3(0f, 0f, 50f), Quaternion.identity) as GameObject;
			// The server index as the name is how every click handler finds the card again.
			cardEntry.name = index.ToString();
			cardEntry.transform.FindChild("Face").GetComponent<UISprite>().spriteName = cardData.strIcon;
			cardEntry.transform.FindChild("Label(name)").GetComponent<UILabel>().text = cardData.strName;
			cardEntry.transform.FindChild("Label(LV)").GetComponent<UILabel>().text = cardValue.level.ToString();
			cardEntry.transform.FindChild("Label(money)").GetComponent<UILabel>().text = cardData.nPrice.ToString();
			cardEntry.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
			// No selling in picker mode or for zhengxings members, so the checkbox is hidden;
			// state 6 turns it back on because there it ticks cards for the eat list.
			if (comDate.gCurrBagState != 0 || inFormation)
			{
				cardEntry.transform.FindChild("Checkbox").gameObject.SetActive(false);
			}
			if (comDate.gCurrBagReturnState == 6)
			{
				cardEntry.transform.FindChild("Checkbox").gameObject.SetActive(true);
			}
			// Cards already in the eat list come back ticked after a rebuild.
			for (int m = 0; m < comDate.m_nArrSelectEatCardUID.Count; m++)
			{
				if (index == comDate.m_nArrSelectEatCardUID[m])
				{
					cardEntry.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = true;
					break;
				}
			}
			// The hero picked earlier is shown ticked with its checkbox disabled so that it cannot
			// be unticked here.
			if (comDate.HeroCardSelected != null && comDate.gCurrBagReturnState != 6 && comDate.IsSelectHeroScene && index == comDate.HeroCardSelected.index)
			{
				GameObject checkbox = cardEntry.transform.FindChild("Checkbox").gameObject;
				checkbox.SetActive(true);
				checkbox.GetComponent<UICheckbox>().isChecked = true;
				checkbox.GetComponent<UICheckbox>().enabled = false;
			}
			if (cardEntry.transform.FindChild("Button_suo").GetComponent<Press>())
			{
				cardEntry.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			}
			if (playerValue.myCards[j].locket == 1)
			{
				cardEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				cardEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				cardEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				cardEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			// Frame sprite follows the star count from MyData.CardList; a value outside 1 to 5
			// keeps the prefab's own frame.
			int nStar = MyData.CardList[id].nStar;
			switch (nStar)
			{
			case 1:
				cardEntry.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_01";
				break;
			case 2:
				cardEntry.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_02";
				break;
			case 3:
				cardEntry.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_03";
				break;
			case 4:
				cardEntry.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_04";
				break;
			case 5:
				cardEntry.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_05";
				break;
			}
			cardEntry.transform.GetComponent<Press>().target = messageMain;
			cardEntry.transform.GetComponent<UIButton>().tweenTarget = cardEntry.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			cardEntry.transform.FindChild("ditu").GetComponent<Press>().target = messageMain;
			SetCardStar(ref cardEntry, cardData.nStar);
			cardEntry.transform.parent = CardFather;
			cardEntry.transform.localScale = new Vector3(1f, 1f, 1f);
			cardEntry.SetActive(true);
			CardGrid.repositionNow = true;
			CardGrid.sorted = true;
			allCards.Add(cardEntry);
		}
		// Counted before padding, so blank cells never appear in the Sum label.
		showKaPaiCounter = allCards.Count;
		SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
		// The grid is padded to 4 cells; with 1 card, 3 blank cells are added. Blank cells keep
		// the clone name and show only Label(LV).
		if (allCards.Count < 4)
		{
			int blankCount = 4 - allCards.Count;
			for (int n = 0; n < blankCount; n++)
			{
				GameObject blankCell = UnityEngine.Object.Instantiate(CardPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int childIndex = 0; childIndex < blankCell.transform.childCount; childIndex++)
				{
					blankCell.transform.GetChild(childIndex).gameObject.SetActive(false);
				}
				blankCell.transform.FindChild("Label(LV)").gameObject.SetActive(true);
				blankCell.transform.parent = CardFather;
				blankCell.transform.localScale = new Vector3(1f, 1f, 1f);
				CardGrid.repositionNow = true;
				CardGrid.sorted = true;
				allCards.Add(blankCell);
			}
		}
		// Sends the scroll view back to its origin so a rebuilt grid starts at the top.
		CardFather.transform.parent.GetComponent<SpringPanel>().target = new Vector3(0f, 0f, 0f);
		CardFather.transform.parent.GetComponent<SpringPanel>().enabled = true;
		CardFather.GetComponent<UIGrid>().repositionNow = true;
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
	}

	/// <summary>
	/// Returns the id a card must have to be eaten for the selected skill upgrade, or 0 when the
	/// clicked card is not in the bag.
	/// </summary>
	private int GetCanEatCardID()
	{
		CardValue cardValue = new CardValue();
		if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref cardValue))
		{
			SkillData skillData = new SkillData();
			CardData cardData = new CardData();
			MyData.GetCard(cardValue.id, out cardData);
			// With no skill selected the level stays 0 and the first nWakeUpIDs entry is used; a
			// selected skill of nLV 2 reads nWakeUpIDs[2].
			int gSelectedLevelUpSkillID = comDate.gSelectedLevelUpSkillID;
			int skillLevel = 0;
			if (gSelectedLevelUpSkillID != 0)
			{
				MyData.GetSkillByID(gSelectedLevelUpSkillID, out skillData);
				skillLevel = skillData.nLV;
			}
			return cardData.nWakeUpIDs[skillLevel];
		}
		return 0;
	}

	/// <summary>
	/// Marks the card tab as the only live one and rebuilds; the return-state filters themselves
	/// live in ReFreshCardBag.
	/// </summary>
	private void ShowSelectCard()
	{
		m_goCardButton.GetComponent<UIButton>().enabled = false;
		m_goItemButton.collider.enabled = false;
		m_goEquipButton.collider.enabled = false;
		m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
		m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		ReFreshCardBag();
	}

	/// <summary>
	/// Shows the first nStar of the five sprites named Sprite1 to Sprite5 and hides the rest; nStar
	/// 3 turns on Sprite1 to Sprite3 and turns off Sprite4 and Sprite5. Equipment passes its
	/// quality here.
	/// </summary>
	private void SetCardStar(ref GameObject obj, int nStar)
	{
		Transform stars = obj.transform.FindChild("Xingxing");
		int i;
		for (i = 0; i < nStar; i++)
		{
			string spriteName = "Sprite" + (i + 1);
			stars.FindChild(spriteName).gameObject.SetActive(true);
		}
		for (; i < 5; i++)
		{
			string spriteName = "Sprite" + (i + 1);
			stars.FindChild(spriteName).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the normal item grid from playerValue.myItems.
	/// </summary>
	public void ReFreshItemBag()
	{
		comDate.m_nCurPageCount = 0;
		// In picker mode only the counter is zeroed; the existing entries are neither destroyed
		// nor rebuilt.
		if (comDate.gCurrBagState != 0)
		{
			showDaoJuCounter = 0;
			return;
		}
		for (int i = 0; i < allItems.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(allItems[i]);
		}
		allItems.Clear();
		for (int j = 0; j < playerValue.myItems.Count; j++)
		{
			int id = playerValue.myItems[j].id;
			int index = playerValue.myItems[j].index;
			// Items already placed in a ShengXingItemSID slot are not listed again.
			if (comDate.gCurrBagReturnState == 3)
			{
				bool inShengXingSlot = false;
				for (int k = 0; k < comDate.ShengXingItemSID.Length; k++)
				{
					if (comDate.ShengXingItemSID[k] == index)
					{
						inShengXingSlot = true;
						break;
					}
				}
				if (inShengXingSlot)
				{
					continue;
				}
			}
			ItemData itemData = new ItemData();
			if (!MyData.GetItem(id, out itemData))
			{
				continue;
			}
			// Item filter slot 0 set to 1 keeps only types 11 and 12, and slot 1 set to 1 drops
			// them, so both together list nothing.
			if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && itemData.nType != 11 && itemData.nType != 12)
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (itemData.nType == 11 || itemData.nType == 12))
			{
				continue;
			}
			if (!comDate.CheckRange())
			{
				continue;
			}
			GameObject itemEntry = UnityEngine.Object.Instantiate(ItemPre, new Vector3(0f, 0f, 50f), Quaternion.identity) as GameObject;
			itemEntry.name = playerValue.myItems[j].index.ToString();
			itemEntry.transform.FindChild("Sprite_ID").GetComponent<UISprite>().spriteName = itemData.strIcon;
			itemEntry.transform.FindChild("Label_Name").GetComponent<UILabel>().text = itemData.strName;
			itemEntry.transform.FindChild("Label_cost").GetComponent<UILabel>().text = itemData.nCost.ToString();
			itemEntry.transform.FindChild("Label_Info").GetComponent<UILabel>().text = itemData.strIntro;
			itemEntry.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
			// When the catalogue nNum exceeds 1, the entry shows the player's own count in place
			// of the Button.
			if (itemData.nNum > 1)
			{
				itemEntry.transform.FindChild("Button").gameObject.SetActive(false);
				itemEntry.transform.FindChild("Count/Label_Count").GetComponent<UILabel>().text = playerValue.myItems[j].num.ToString();
				itemEntry.transform.FindChild("Count/Label_Count").gameObject.SetActive(true);
				itemEntry.transform.FindChild("Count/Label_X").gameObject.SetActive(true);
				if (itemData.nType == 11 || itemData.nType == 12)
				{
					ChuMoDuiHuanData exchange = new ChuMoDuiHuanData();
					// TryGetValue leaves exchange as the default when the id has no exchange entry;
					// the quantity read next assumes an entry exists for every item of these
					// types.
					MyData.ChuMoDuiHuanList.TryGetValue(itemData.nID, out exchange);
					// Once the held count reaches the exchange quantity, the count is replaced by
					// the exchange button, whose Press targets this object rather than
					// messageMain.
					if (playerValue.myItems[j].num >= exchange.Quantity)
					{
						itemEntry.transform.FindChild("Count/Label_Count").gameObject.SetActive(false);
						itemEntry.transform.FindChild("Count/Label_X").gameObject.SetActive(false);
						itemEntry.transform.FindChild("Button_duihuan").gameObject.SetActive(true);
						itemEntry.transform.FindChild("Button_duihuan").GetComponent<Press>().target = base.gameObject;
					}
				}
			}
			else
			{
				itemEntry.transform.FindChild("Button").gameObject.SetActive(true);
				itemEntry.transform.FindChild("Count/Label_Count").gameObject.SetActive(false);
				itemEntry.transform.FindChild("Count/Label_X").gameObject.SetActive(false);
			}
			itemEntry.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myItems[j].locket == 1)
			{
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			itemEntry.transform.GetComponent<Press>().target = messageMain;
			itemEntry.transform.GetComponent<UIButton>().tweenTarget = itemEntry.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			// Runs after the count branch, so an item that cannot be used loses its Button even
			// where the else branch above had shown it.
			if (itemData.bUse)
			{
				itemEntry.transform.FindChild("Button").GetComponent<Press>().target = messageMain;
			}
			else
			{
				itemEntry.transform.FindChild("Button").gameObject.SetActive(false);
			}
			itemEntry.transform.parent = ItemFather;
			itemEntry.transform.localScale = new Vector3(1f, 1f, 1f);
			itemEntry.SetActive(true);
			ItemGrid.repositionNow = true;
			ItemGrid.sorted = true;
			allItems.Add(itemEntry);
		}
		showDaoJuCounter = allItems.Count;
		SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
		if (allItems.Count < 4)
		{
			int blankCount = 4 - allItems.Count;
			for (int l = 0; l < blankCount; l++)
			{
				GameObject blankCell = UnityEngine.Object.Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int childIndex = 0; childIndex < blankCell.transform.childCount; childIndex++)
				{
					blankCell.transform.GetChild(childIndex).gameObject.SetActive(false);
				}
				// Blank item cells keep only Label_cost visible.
				blankCell.transform.FindChild("Label_cost").gameObject.SetActive(true);
				blankCell.transform.parent = ItemFather;
				blankCell.transform.localScale = new Vector3(1f, 1f, 1f);
				ItemGrid.repositionNow = true;
				ItemGrid.sorted = true;
				allItems.Add(blankCell);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		ItemFather.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Lists the items a caller can place in a slot; it forces item filter slot 1 on, so types 11
	/// and 12 are never offered, and disables that checkbox.
	/// </summary>
	private void ShowSelectProps()
	{
		comDate.m_nCurPageCount = 0;
		SelectType.GetInstance().m_arrItemSelect[1] = 1;
		m_ucSelectItem[1].enabled = false;
		m_goCardButton.collider.enabled = false;
		m_goItemButton.GetComponent<UIButton>().enabled = false;
		m_goEquipButton.collider.enabled = false;
		m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
		m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		for (int i = 0; i < allShowItems.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(allShowItems[i]);
		}
		allShowItems.Clear();
		// scanned moves in step with bagPos, so at most the first 100 bag entries are examined; items
		// beyond that are never offered.
		for (int bagPos = 0, scanned = 0; bagPos < playerValue.myItems.Count && scanned < 100; bagPos++, scanned++)
		{
			// Reset on each pass; only return state 2 sets it, and -1 turns off the level window
			// below.
			int level = -1;
			int id = playerValue.myItems[bagPos].id;
			int index = playerValue.myItems[bagPos].index;
			ItemData itemData = new ItemData();
			if (!MyData.GetItem(id, out itemData))
			{
				continue;
			}
			// Return state 3 keeps types 3 and 4, requires type 3 to match gFilterPropsLv, and
			// skips items already placed in a ShengXingItemSID slot.
			if (comDate.gCurrBagReturnState == 3)
			{
				if (itemData.nType != 3 && itemData.nType != 4)
				{
					continue;
				}
				if (itemData.nType == 3 && itemData.lv != comDate.gFilterPropsLv)
				{
					continue;
				}
				bool inShengXingSlot = false;
				for (int i = 0; i < comDate.ShengXingItemSID.Length; i++)
				{
					if (comDate.ShengXingItemSID[i] == index)
					{
						inShengXingSlot = true;
						break;
					}
				}
				if (inShengXingSlot)
				{
					continue;
				}
			}
			// Return state 2 skips items already in RonglianSID and takes a level cap from the
			// first filled slot, -1 marking an empty one, whose item is still in the bag.
			if (comDate.gCurrBagReturnState == 2)
			{
				bool inRonglianSlot = false;
				for (int j = 0; j < comDate.RonglianSID.Length; j++)
				{
					if (comDate.RonglianSID[j] == index)
					{
						inRonglianSlot = true;
						break;
					}
				}
				for (int k = 0; k < comDate.RonglianSID.Length; k++)
				{
					if (comDate.RonglianSID[k] == -1)
					{
						continue;
					}
					for (int l = 0; l < playerValue.myItems.Count; l++)
					{
						int otherId = playerValue.myItems[l].id;
						int otherIndex = playerValue.myItems[l].index;
						if (comDate.RonglianSID[k] == otherIndex)
						{
							ItemData slotItemData = new ItemData();
							if (!MyData.GetItem(otherId, out slotItemData))
							{
								// Leaves only the inner search, so a slot item missing from the
								// catalogue sets no cap and the next slot is tried.
								continue;
							}
							// lv above 15 gives 20, above 10 gives 15, above 5 gives 10, and
							// anything else gives 5; a slot item of lv 12 gives a cap of 15.
							if (slotItemData.lv > 15)
							{
								level = 20;
							}
							else if (slotItemData.lv > 10)
							{
								level = 15;
							}
							else if (slotItemData.lv > 5)
							{
								level = 10;
							}
							else
							{
								level = 5;
							}
							break;
						}
					}
					if (level != -1)
					{
						break;
					}
				}
				if (inRonglianSlot)
				{
					continue;
				}
			}
			// The window is the cap and the four levels under it: a cap of 15 keeps lv 11 to 15,
			// and a cap of 5 keeps lv 1 to 5.
			if (level != -1 && (itemData.lv > level || itemData.lv < level - 4))
			{
				continue;
			}
			// Only the one or two types the caller asked for in comDate are offered.
			if (itemData.nType != comDate.gBagPropsType && itemData.nType != comDate.gBagPropsType2)
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && itemData.nType != 11 && itemData.nType != 12)
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (itemData.nType == 11 || itemData.nType == 12))
			{
				continue;
			}
			if (!comDate.CheckRange())
			{
				continue;
			}
			GameObject itemEntry = UnityEngine.Object.Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
			itemEntry.name = playerValue.myItems[bagPos].index.ToString();
			itemEntry.transform.FindChild("Sprite_ID").GetComponent<UISprite>().spriteName = itemData.strIcon;
			itemEntry.transform.FindChild("Label_Name").GetComponent<UILabel>().text = itemData.strName;
			itemEntry.transform.FindChild("Label_cost").GetComponent<UILabel>().text = itemData.nCost.ToString();
			itemEntry.transform.FindChild("Label_Info").GetComponent<UILabel>().text = itemData.strIntro;
			// Picked items are not sold, so the checkbox is hidden.
			itemEntry.transform.FindChild("Checkbox").gameObject.SetActive(false);
			itemEntry.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myItems[bagPos].locket == 1)
			{
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				itemEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			itemEntry.transform.GetComponent<Press>().target = messageMain;
			itemEntry.transform.GetComponent<UIButton>().tweenTarget = itemEntry.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			if (itemData.bUse)
			{
				itemEntry.transform.FindChild("Button").GetComponent<Press>().target = messageMain;
			}
			else
			{
				itemEntry.transform.FindChild("Button").gameObject.SetActive(false);
			}
			itemEntry.transform.parent = ItemFather;
			itemEntry.transform.localScale = new Vector3(1f, 1f, 1f);
			itemEntry.SetActive(true);
			ItemGrid.repositionNow = true;
			ItemGrid.sorted = true;
			allShowItems.Add(itemEntry);
		}
		showDaoJuCounter = allShowItems.Count;
		SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
		if (allShowItems.Count < 4)
		{
			int blankCount = 4 - allShowItems.Count;
			for (int m = 0; m < blankCount; m++)
			{
				GameObject blankCell = UnityEngine.Object.Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int childIndex = 0; childIndex < blankCell.transform.childCount; childIndex++)
				{
					blankCell.transform.GetChild(childIndex).gameObject.SetActive(false);
				}
				blankCell.transform.FindChild("Label_cost").gameObject.SetActive(true);
				blankCell.transform.parent = ItemFather;
				blankCell.transform.localScale = new Vector3(1f, 1f, 1f);
				ItemGrid.repositionNow = true;
				ItemGrid.sorted = true;
				allShowItems.Add(blankCell);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		ItemFather.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Rebuilds the normal equipment grid from playerValue.myEquips; in picker mode it only zeroes
	/// the counter and leaves the existing entries in place.
	/// </summary>
	public void RefreshEuqipBag()
	{
		comDate.m_nCurPageCount = 0;
		if (comDate.gCurrBagState != 0)
		{
			showZhuangBeiCounter = 0;
			return;
		}
		for (int i = 0; i < allEquips.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(allEquips[i]);
		}
		allEquips.Clear();
		for (int j = 0; j < playerValue.myEquips.Count; j++)
		{
			int id = playerValue.myEquips[j].id;
			EquipData equipData = new EquipData();
			if (!MyData.GetEquip(id, out equipData))
			{
				continue;
			}
			// Same mapping as cards: quality 5 reads m_arrEquipSelect slot 0 and quality 1 reads
			// slot 4.
			if (SelectType.GetInstance().m_arrEquipSelect[5 - equipData.nQuality] == 1 || !comDate.CheckRange())
			{
				continue;
			}
			GameObject equipEntry = UnityEngine.Object.Instantiate(EquipPre, new Vector3(0f, 0f, 50f), Quaternion.identity) as GameObject;
			equipEntry.name = playerValue.myEquips[j].index.ToString();
			equipEntry.transform.FindChild("Label_Name").GetComponent<UILabel>().text = equipData.strName;
			equipEntry.transform.FindChild("Label_cost").GetComponent<UILabel>().text = equipData.nPrice.ToString();
			equipEntry.transform.FindChild("Label_DF").GetComponent<UILabel>().text = equipData.describe;
			equipEntry.transform.FindChild("btn_icon/Background").GetComponent<UISprite>().spriteName = equipData.strImg;
			equipEntry.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
			equipEntry.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myEquips[j].locket == 1)
			{
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			// Frame sprite follows quality from MyData.EquipList; a value outside 1 to 5 keeps the
			// prefab frame.
			int nQuality = MyData.EquipList[id].nQuality;
			switch (nQuality)
			{
			case 1:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_01";
				break;
			case 2:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_02";
				break;
			case 3:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_03";
				break;
			case 4:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_04";
				break;
			case 5:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_05";
				break;
			}
			equipEntry.transform.GetComponent<Press>().target = messageMain;
			equipEntry.transform.GetComponent<UIButton>().tweenTarget = equipEntry.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			SetCardStar(ref equipEntry, equipData.nQuality);
			equipEntry.transform.parent = EquipFather;
			equipEntry.transform.localScale = new Vector3(1f, 1f, 1f);
			equipEntry.SetActive(true);
			EquipGrid.repositionNow = true;
			EquipGrid.sorted = true;
			allEquips.Add(equipEntry);
		}
		showZhuangBeiCounter = allEquips.Count;
		SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
		if (allEquips.Count < 4)
		{
			int blankCount = 4 - allEquips.Count;
			for (int k = 0; k < blankCount; k++)
			{
				GameObject blankCell = UnityEngine.Object.Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int childIndex = 0; childIndex < blankCell.transform.childCount; childIndex++)
				{
					blankCell.transform.GetChild(childIndex).gameObject.SetActive(false);
				}
				// Blank equipment cells keep only Label_DF visible.
				blankCell.transform.FindChild("Label_DF").gameObject.SetActive(true);
				blankCell.transform.parent = EquipFather;
				blankCell.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipGrid.repositionNow = true;
				EquipGrid.sorted = true;
				allEquips.Add(blankCell);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		EquipFather.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Lists the equipment a card can wear: the type must match gBagEquipType and nLvNeed must not
	/// exceed gFilterEquipLv. The equipment tab highlight is left as SetBagActive set it.
	/// </summary>
	private void ShowSelectEquip()
	{
		comDate.m_nCurPageCount = 0;
		m_goCardButton.collider.enabled = false;
		m_goItemButton.collider.enabled = false;
		m_goEquipButton.GetComponent<UIButton>().enabled = false;
		m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		for (int i = 0; i < allShowEquips.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(allShowEquips[i]);
		}
		allShowEquips.Clear();
		for (int bagPos = 0, scanned = 0; bagPos < playerValue.myEquips.Count && scanned < 100; bagPos++, scanned++)
		{
			int id = playerValue.myEquips[bagPos].id;
			EquipData equipData = new EquipData();
			if (!MyData.GetEquip(id, out equipData))
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrEquipSelect[5 - equipData.nQuality] == 1)
			{
				continue;
			}
			if (equipData.nType != comDate.gBagEquipType || equipData.nLvNeed > comDate.gFilterEquipLv)
			{
				continue;
			}
			// gBagCardPro 1 to 11 drops m_natktype 2 and 12 to 22 drops m_natktype 1; with
			// gBagCardPro 5 a type-2 piece is skipped, and 0 or values above 22 skip nothing.
			if (comDate.gBagCardPro > 0 && comDate.gBagCardPro <= 11 && equipData.m_natktype == 2)
			{
				continue;
			}
			if (comDate.gBagCardPro > 11 && comDate.gBagCardPro <= 22 && equipData.m_natktype == 1)
			{
				continue;
			}
			if (!comDate.CheckRange())
			{
				continue;
			}
			GameObject equipEntry = UnityEngine.Object.Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
			equipEntry.name = playerValue.myEquips[bagPos].index.ToString();
			equipEntry.transform.FindChild("Label_Name").GetComponent<UILabel>().text = equipData.strName;
			equipEntry.transform.FindChild("Label_cost").GetComponent<UILabel>().text = equipData.nPrice.ToString();
			equipEntry.transform.FindChild("Label_DF").GetComponent<UILabel>().text = equipData.describe;
			equipEntry.transform.FindChild("btn_icon/Background").GetComponent<UISprite>().spriteName = equipData.strImg;
			equipEntry.transform.FindChild("Checkbox").gameObject.SetActive(false);
			equipEntry.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myEquips[bagPos].locket == 1)
			{
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				equipEntry.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			int nQuality = MyData.EquipList[id].nQuality;
			switch (nQuality)
			{
			case 1:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_01";
				break;
			case 2:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_02";
				break;
			case 3:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_03";
				break;
			case 4:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_04";
				break;
			case 5:
				equipEntry.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_05";
				break;
			}
			equipEntry.transform.GetComponent<Press>().target = messageMain;
			equipEntry.transform.GetComponent<UIButton>().tweenTarget = equipEntry.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			SetCardStar(ref equipEntry, equipData.nQuality);
			equipEntry.transform.parent = EquipFather;
			equipEntry.transform.localScale = new Vector3(1f, 1f, 1f);
			equipEntry.SetActive(true);
			EquipGrid.repositionNow = true;
			EquipGrid.sorted = true;
			allShowEquips.Add(equipEntry);
		}
		showZhuangBeiCounter = allShowEquips.Count;
		SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
		if (allShowEquips.Count < 4)
		{
			int blankCount = 4 - allShowEquips.Count;
			for (int j = 0; j < blankCount; j++)
			{
				GameObject blankCell = UnityEngine.Object.Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int childIndex = 0; childIndex < blankCell.transform.childCount; childIndex++)
				{
					blankCell.transform.GetChild(childIndex).gameObject.SetActive(false);
				}
				blankCell.transform.FindChild("Label_DF").gameObject.SetActive(true);
				blankCell.transform.parent = EquipFather;
				blankCell.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipGrid.repositionNow = true;
				EquipGrid.sorted = true;
				allShowEquips.Add(blankCell);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		EquipFather.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Refreshes the count label with nCount against nMax and then calls RefreshPageShow with nMax.
	/// </summary>
	private void SetbagNumShow(int nCount, int nMax)
	{
		RefreshItemCount(nCount, nMax);
		RefreshPageShow(nMax);
	}

	/// <summary>
	/// Once six or more cards are in the eat list, hides the checkbox of every listed card outside
	/// it, so no further card can be ticked.
	/// </summary>
	private void CheckEatCardCount()
	{
		if (comDate.m_nArrSelectEatCardUID.Count < 6)
		{
			return;
		}
		foreach (GameObject cardEntry in allCards)
		{
			// Padding cells keep the prefab clone name, hold no card and are skipped here.
			int cardIndex;
			if (!int.TryParse(cardEntry.name, out cardIndex))
			{
				continue;
			}
			for (int i = 0; i < comDate.m_nArrSelectEatCardUID.Count; i++)
			{
				// Entry names are server indexes, so every entry that reaches this loop has a
				// numeric name.
				if (comDate.m_nArrSelectEatCardUID[i] == cardIndex)
				{
					break;
				}
				// Reached only when the whole eat list was scanned with no match; with six
				// selected, the hide happens at i = 5.
				if (i == comDate.m_nArrSelectEatCardUID.Count - 1)
				{
					cardEntry.transform.FindChild("Checkbox").gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Checkbox handler for card entries; UICheckbox.current is the box that fired, and its
	/// parent's name is the card's server index.
	/// </summary>
	private void CheckKaPai(bool isCheck)
	{
		CheckEatCardCount();
		CardValue cardValue = null;
		Transform parent = UICheckbox.current.transform.parent;
		if (playerValue.GetCardBySeverID(int.Parse(parent.name), ref cardValue))
		{
			int index = cardValue.index;
			if (isCheck)
			{
				// In return state 6 ticking adds to the eat list, skipping duplicates, and the cap
				// check runs again after the add; in other states the index goes to the sell list
				// with no duplicate check.
				if (comDate.gCurrBagReturnState == 6)
				{
					foreach (int eatCardIndex in comDate.m_nArrSelectEatCardUID)
					{
						if (eatCardIndex == index)
						{
							return;
						}
					}
					comDate.m_nArrSelectEatCardUID.Add(index);
					CheckEatCardCount();
				}
				else
				{
					sellKaPaiList.Add(index);
				}
			}
			else if (comDate.gCurrBagReturnState == 6)
			{
				foreach (int eatCardIndex in comDate.m_nArrSelectEatCardUID)
				{
					if (eatCardIndex == index)
					{
						// The return straight after Remove ends the foreach, which would otherwise
						// throw on its next step because the list changed.
						comDate.m_nArrSelectEatCardUID.Remove(eatCardIndex);
						foreach (GameObject cardEntry in allCards)
						{
							// After an untick, checkboxes that the six-card cap hid are shown
							// again on all real entries; padding cells are told apart by the
							// prefab clone name.
							if (!cardEntry.name.Equals("carditem(Clone)") && !cardEntry.transform.FindChild("Checkbox").gameObject.activeSelf)
							{
								cardEntry.transform.FindChild("Checkbox").gameObject.SetActive(true);
							}
						}
						return;
					}
				}
			}
			else
			{
				foreach (int sellIndex in sellKaPaiList)
				{
					if (sellIndex == index)
					{
						sellKaPaiList.Remove(sellIndex);
						// Breaking right after Remove keeps the foreach from stepping over a
						// changed list; only the first matching index is removed.
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// On tick adds the item's server index to sellDaoJuList; on untick removes the first matching
	/// copy.
	/// </summary>
	private void CheckDaoJu(bool isCheck)
	{
		item bagItem = null;
		Transform parent = UICheckbox.current.transform.parent;
		if (playerValue.GetDaoJuBySeverID(int.Parse(parent.name), ref bagItem))
		{
			int index = bagItem.index;
			if (isCheck)
			{
				sellDaoJuList.Add(index);
				return;
			}
			foreach (int daoJuIndex in sellDaoJuList)
			{
				if (daoJuIndex == index)
				{
					sellDaoJuList.Remove(daoJuIndex);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same as CheckDaoJu for equipment and sellZhuangBeiList.
	/// </summary>
	private void CheckZhuangBei(bool isCheck)
	{
		equip bagEquip = null;
		Transform parent = UICheckbox.current.transform.parent;
		if (playerValue.GetZhuangBeiBySeverID(int.Parse(parent.name), ref bagEquip))
		{
			int index = bagEquip.index;
			if (isCheck)
			{
				sellZhuangBeiList.Add(index);
				return;
			}
			foreach (int zhuangBeiIndex in sellZhuangBeiList)
			{
				if (zhuangBeiIndex == index)
				{
					sellZhuangBeiList.Remove(zhuangBeiIndex);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Toggles a card's lock from its lock button, whose parent entry is named with the card's
	/// server index. The new state is written into MsgSendBag, the sprite and the local card
	/// records before the request is sent.
	/// </summary>
	private void KaPaiSuo(GameObject objGame)
	{
		CardValue cardValue = null;
		if (!playerValue.GetCardBySeverID(int.Parse(objGame.transform.parent.name), ref cardValue))
		{
			return;
		}
		msgSendToServer.KaPaiLockSeverId = cardValue.index;
		// Locked (1) becomes 0 and the sprite turns to "kaisuo"; unlocked becomes 1 and the sprite
		// turns to "suo".
		if (cardValue.locket == 1)
		{
			msgSendToServer.KaPaiIsLock = 0;
			UIButton[] buttons = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons)
			{
				if (button.name == "Button_suo")
				{
					button.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					button.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
				}
			}
		}
		else
		{
			msgSendToServer.KaPaiIsLock = 1;
			UIButton[] buttons = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons)
			{
				if (button.name == "Button_suo")
				{
					button.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					button.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
				}
			}
		}
		// Updated locally without waiting for the server, so filters such as the state 6 lock
		// check see the new state at once.
		for (int j = 0; j < playerValue.myCards.Count; j++)
		{
			if (playerValue.myCards[j].index == cardValue.index)
			{
				playerValue.myCards[j].locket = msgSendToServer.KaPaiIsLock;
			}
		}
		if (msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_KaPaiSetLock_C2S);
		}
	}

	/// <summary>
	/// Same toggle as KaPaiSuo for equipment, through the ZhuangBei fields of MsgSendBag.
	/// </summary>
	private void ZhuangBeiSuo(GameObject objGame)
	{
		equip bagEquip = null;
		if (!playerValue.GetZhuangBeiBySeverID(int.Parse(objGame.transform.parent.name), ref bagEquip))
		{
			return;
		}
		msgSendToServer.ZhuangBeiLockSeverId = bagEquip.index;
		if (bagEquip.locket == 1)
		{
			msgSendToServer.ZhuangBeiIsLock = 0;
			UIButton[] buttons = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons)
			{
				if (button.name == "Button_suo")
				{
					button.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					button.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
				}
			}
		}
		else
		{
			msgSendToServer.ZhuangBeiIsLock = 1;
			UIButton[] buttons = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons)
			{
				if (button.name == "Button_suo")
				{
					button.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					button.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
				}
			}
		}
		for (int j = 0; j < playerValue.myEquips.Count; j++)
		{
			if (playerValue.myEquips[j].index == bagEquip.index)
			{
				playerValue.myEquips[j].locket = msgSendToServer.ZhuangBeiIsLock;
			}
		}
		if (msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_ZhuangBeiSetLock_C2S);
		}
	}

	/// <summary>
	/// Same toggle as KaPaiSuo for items, through the DaoJu fields of MsgSendBag.
	/// </summary>
	private void DaoJuSuo(GameObject objGame)
	{
		item bagItem = null;
		if (!playerValue.GetDaoJuBySeverID(int.Parse(objGame.transform.parent.name), ref bagItem))
		{
			return;
		}
		msgSendToServer.DaoJuLockSeverId = bagItem.index;
		if (bagItem.locket == 1)
		{
			msgSendToServer.DaoJuIsLock = 0;
			UIButton[] buttons = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons)
			{
				if (button.name == "Button_suo")
				{
					button.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					button.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
				}
			}
		}
		else
		{
			msgSendToServer.DaoJuIsLock = 1;
			UIButton[] buttons = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton button in buttons)
			{
				if (button.name == "Button_suo")
				{
					button.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					button.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
				}
			}
		}
		for (int j = 0; j < playerValue.myItems.Count; j++)
		{
			if (playerValue.myItems[j].index == bagItem.index)
			{
				playerValue.myItems[j].locket = msgSendToServer.DaoJuIsLock;
			}
		}
		if (msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_DaoJuSetLock_C2S);
		}
	}

	/// <summary>
	/// Sends a use request for the item behind the pressed Button; locked items are refused with a
	/// message.
	/// </summary>
	private void UseDaoJu(GameObject objGame)
	{
		item bagItem = null;
		if (!playerValue.GetDaoJuBySeverID(int.Parse(objGame.transform.parent.name), ref bagItem))
		{
			return;
		}
		if (bagItem.locket == 1)
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.PleaseUnlock].Content);
			return;
		}
		int id = bagItem.id;
		// For these eight ids the item bag must have room, so count >= ItemBagMax shows an error
		// and stops the use.
		if (id == 49512 || id == 49513 || id == 49514 || id == 49515 || id == 49516 || id == 49517 || id == 49518 || id == 49519)
		{
			int itemBagMax = playerValue.ItemBagMax;
			int count = playerValue.myItems.Count;
			if (count >= itemBagMax)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请先清理包裹再使用道具");
				return;
			}
		}
		msgSendToServer.UseDaoJuSeverId = bagItem.index;
		if (msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_UseDaoJu_C2S);
		}
	}

	/// <summary>
	/// Sends the card sale only when something is ticked, then always closes the dialog and scrolls
	/// the grid back to the top.
	/// </summary>
	private void ConfirmSellCard()
	{
		if (msgSendToServer && sellKaPaiList.Count > 0)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_SellCard_C2S);
		}
		comDateMsgBox.msgBoxCtr.ExitClick();
		SpringPanel springPanel = CardFather.parent.GetComponent<SpringPanel>();
		springPanel.target.y = 0f;
		springPanel.enabled = true;
	}

	private void ConfirmSellItem()
	{
		if (msgSendToServer && sellDaoJuList.Count > 0)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_SellItem_C2S);
		}
		comDateMsgBox.msgBoxCtr.ExitClick();
		SpringPanel springPanel = ItemFather.parent.GetComponent<SpringPanel>();
		springPanel.target.y = 0f;
		springPanel.enabled = true;
	}

	private void ConfirmSellEquip()
	{
		if (msgSendToServer && sellZhuangBeiList.Count > 0)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_SellEquip_C2S);
		}
		comDateMsgBox.msgBoxCtr.ExitClick();
		SpringPanel springPanel = EquipFather.parent.GetComponent<SpringPanel>();
		springPanel.target.y = 0f;
		springPanel.enabled = true;
	}

	/// <summary>
	/// Sale button handler; checks the ticked entries of the visible tab and opens a confirm dialog
	/// whose answer calls the matching ConfirmSell method on messageMain.
	/// </summary>
	private void ChuShou()
	{
		switch (GetActiveBag())
		{
		case 1:
			if (sellKaPaiList.Count > 0)
			{
				for (int j = 0; j < sellKaPaiList.Count; j++)
				{
					CardValue cardValue = null;
					// One locked card blocks the whole sale; a ticked index that is no longer in
					// the bag is skipped by this check.
					if (playerValue.GetCardBySeverID(sellKaPaiList[j], ref cardValue) && cardValue.locket == 1)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content);
						return;
					}
					// Only the first five zhengxings positions are compared, and a card in any of
					// them blocks the sale.
					for (int k = 0; k < 5; k++)
					{
						if (sellKaPaiList[j] == playerValue.zhengxings[k])
						{
							comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.HeroFightingCanntSale].Content);
							return;
						}
					}
				}
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "你确定要出售已选择的物品吗?", messageMain, "ConfirmSellCard");
			}
			else
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectSaledItem].Content);
			}
			break;
		case 2:
			if (sellZhuangBeiList.Count > 0)
			{
				for (int l = 0; l < sellZhuangBeiList.Count; l++)
				{
					equip bagEquip = null;
					if (playerValue.GetZhuangBeiBySeverID(sellZhuangBeiList[l], ref bagEquip) && bagEquip.locket == 1)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content);
						return;
					}
				}
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "你确定要出售已选择的物品吗?", messageMain, "ConfirmSellEquip");
			}
			else
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectSaledItem].Content);
			}
			break;
		case 3:
			if (sellDaoJuList.Count > 0)
			{
				for (int i = 0; i < sellDaoJuList.Count; i++)
				{
					item bagItem = null;
					if (playerValue.GetDaoJuBySeverID(sellDaoJuList[i], ref bagItem) && bagItem.locket == 1)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content);
						return;
					}
				}
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "你确定要出售已选择的物品吗?", messageMain, "ConfirmSellItem");
			}
			else
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectSaledItem].Content);
			}
			break;
		}
	}

	/// <summary>
	/// Click on a card entry; it sets IsSelectHeroScene and records the card as HeroCardSelected
	/// before the mode checks, so in normal mode the click only records the choice.
	/// </summary>
	private void BtnKaPaiHorizontal(GameObject objGame)
	{
		CardValue cardValue = null;
		CardData cardData = new CardData();
		comDate.IsSelectHeroScene = true;
		if (playerValue.GetCardBySeverID(int.Parse(objGame.name), ref cardValue))
		{
			MyData.GetCard(cardValue.id, out cardData);
			// A locked card stops here, before HeroCardSelected is overwritten.
			if (cardValue.locket == 1)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content);
				return;
			}
		}
		// A name with no card in the bag leaves cardValue null, so HeroCardSelected becomes null.
		comDate.HeroCardSelected = cardValue;
		if (comDate.gCurrBagReturnState == 0)
		{
			return;
		}
		if (comDate.gCurrBagState == 1)
		{
			// State 5 keeps the click ids already set, which ReFreshCardBag's state 5 filter and
			// GetCanEatCardID read.
			if (comDate.gCurrBagReturnState != 5)
			{
				CardValue clickedCard = new CardValue();
				comDate.gCurrBagClickCardSeverId = int.Parse(objGame.name);
				comDate.nCrBCardSeverId = int.Parse(objGame.name);
				if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref clickedCard))
				{
					comDate.gCurrBagClickCardId = clickedCard.id;
				}
			}
			switch (comDate.gCurrBagReturnState)
			{
			case 1:
				comDate.gCurHdeployState = 2;
				// If the card was not found, nPro comes from a new CardData.
				comDate.gBagCardPro = cardData.nPro;
				Application.LoadLevel("Hdeploy");
				break;
			case 2:
				comDate.WhereToLianHua = 2;
				// The slot is written only when RonglianUIClickIndex is inside the array; the
				// scene loads either way.
				if (comDate.RonglianUIClickIndex < comDate.RonglianSID.Length)
				{
					comDate.RonglianSID[comDate.RonglianUIClickIndex] = int.Parse(objGame.name);
				}
				Application.LoadLevel("Ronglian");
				break;
			case 3:
				comDate.WhereToShengXing = 2;
				if (comDate.RonglianUIClickIndex < comDate.ShengXingItemSID.Length)
				{
					comDate.ShengXingItemSID[comDate.RonglianUIClickIndex] = int.Parse(objGame.name);
				}
				Application.LoadLevel("Ronglian");
				break;
			case 5:
				comDate.gCurEatSkillOfCardServerId = int.Parse(objGame.name);
				Application.LoadLevel("Juexing");
				break;
			}
		}
		else
		{
			// The card is recorded even when the open picker wants another kind, and an error
			// tells the player what to pick instead.
			comDate.gCurrBagClickCardSeverId = int.Parse(objGame.name);
			comDate.nCrBCardSeverId = int.Parse(objGame.name);
			if (comDate.gCurrBagState == 2)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectEquip].Content);
			}
			else if (comDate.gCurrBagState == 3)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectItem].Content);
			}
		}
	}

	/// <summary>
	/// Click on an equipment entry; in the equipment picker it stores the server index and, in
	/// return state 1, sends Card_AddEquip_C2S without loading a scene.
	/// </summary>
	private void BtnZhuangBeiHorizontal(GameObject objGame)
	{
		equip bagEquip = null;
		if (playerValue.GetZhuangBeiBySeverID(int.Parse(objGame.name), ref bagEquip) && bagEquip.locket == 1)
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content);
		}
		else
		{
			if (comDate.gCurrBagReturnState == 0)
			{
				return;
			}
			int equipIndex = int.Parse(objGame.name);
			if (comDate.gCurrBagState == 2)
			{
				comDate.gCurrBagClickZhuangBeiId = equipIndex;
				if (comDate.gCurrBagReturnState == 1)
				{
					if (msgSendToServer)
					{
						msgSendToServer.MsgSendToSever(MessageAll.Card_AddEquip_C2S);
					}
					comDate.gCurHdeployState = 2;
				}
			}
			else if (comDate.gCurrBagState == 1)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectCard].Content);
			}
			else if (comDate.gCurrBagState == 3)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectItem].Content);
			}
		}
	}

	/// <summary>
	/// Click on an item entry; in the item picker it stores the server index and loads the scene
	/// for the return state, and return states outside 1 to 4 load nothing.
	/// </summary>
	private void BtnDaoJuHorizontal(GameObject objGame)
	{
		item bagItem = null;
		if (playerValue.GetDaoJuBySeverID(int.Parse(objGame.name), ref bagItem) && bagItem.locket == 1)
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content);
		}
		else
		{
			if (comDate.gCurrBagReturnState == 0)
			{
				return;
			}
			if (comDate.gCurrBagState == 3)
			{
				comDate.gCurrBagClickDaoJuId = int.Parse(objGame.name);
				switch (comDate.gCurrBagReturnState)
				{
				case 1:
					comDate.gCurHdeployState = 2;
					Application.LoadLevel("Hdeploy");
					break;
				case 2:
					comDate.WhereToLianHua = 2;
					if (comDate.RonglianUIClickIndex < comDate.RonglianSID.Length)
					{
						comDate.RonglianSID[comDate.RonglianUIClickIndex] = int.Parse(objGame.name);
					}
					Application.LoadLevel("Ronglian");
					break;
				case 3:
					comDate.WhereToShengXing = 2;
					if (comDate.RonglianUIClickIndex < comDate.ShengXingItemSID.Length)
					{
						comDate.ShengXingItemSID[comDate.RonglianUIClickIndex] = int.Parse(objGame.name);
					}
					Application.LoadLevel("Ronglian");
					break;
				case 4:
					comDate.gCurrBagClickDaoJuId = int.Parse(objGame.name);
					Application.LoadLevel("SkillReset");
					break;
				}
			}
			else if (comDate.gCurrBagState == 2)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectEquip].Content);
			}
			else if (comDate.gCurrBagState == 1)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectCard].Content);
			}
		}
	}

	private void RefreshItemCount(int nCount, int nMax)
	{
		// The maximum is raised to the count when the count exceeds it, so 52 entries against 50
		// read "52/52".
		nMax = ((nCount > nMax) ? nCount : nMax);
		string countText = string.Empty + nCount.ToString() + "/" + nMax.ToString();
		ItemSum.GetComponent<UILabel>().text = countText;
		ItemSum.gameObject.SetActive(true);
	}

	private void RefreshPageShow(int nMax)
	{
	}

	/// <summary>
	/// Rebuilds for the new page; the arrows are updated by CheckPage at the end of the rebuild.
	/// </summary>
	private void OnPageDown()
	{
		comDate.m_nCurPage--;
		ReFreshBag();
	}

	private void OnPageUp()
	{
		comDate.m_nCurPage++;
		ReFreshBag();
	}

	/// <summary>
	/// The first active panel wins, checked in the order Card, Equipment, daoju.
	/// </summary>
	private int GetActiveBag()
	{
		Transform panel = Bagparent.transform.FindChild("Card");
		if (panel && panel.gameObject.activeSelf)
		{
			return 1;
		}
		panel = Bagparent.transform.FindChild("Equipment");
		if (panel && panel.gameObject.activeSelf)
		{
			return 2;
		}
		panel = Bagparent.transform.FindChild("daoju");
		if (panel && panel.gameObject.activeSelf)
		{
			return 3;
		}
		return -1;
	}

	/// <summary>
	/// Tab button handler; a name other than the three tab buttons leaves the index at -1, so
	/// SetBagActive does nothing and CheckedPackage gets null.
	/// </summary>
	public void BagQiehuan(GameObject target)
	{
		int index = -1;
		string packageName = null;
		switch (target.name)
		{
		case "Card_B_Button":
			packageName = "hero";
			index = 1;
			break;
		case "Item_B_Button":
			packageName = "item";
			index = 3;
			break;
		case "Equip_Button":
			packageName = "equip";
			index = 2;
			break;
		}
		SetBagActive(index);
		comDate.m_nCurPage = 1;
		gameMain.GetComponent<CheckPackage>().CheckedPackage(packageName);
	}

	/// <summary>
	/// Shows one panel and highlights its tab, then fills it; any negative index is ignored.
	/// </summary>
	private void SetBagActive(int index)
	{
		if (index < 0)
		{
			return;
		}
		comDate.m_nCurPage = 1;
		Transform cardPanel = Bagparent.transform.FindChild("Card");
		Transform equipPanel = Bagparent.transform.FindChild("Equipment");
		Transform itemPanel = Bagparent.transform.FindChild("daoju");
		Transform cardButton = BagTopPanel.transform.FindChild("Card_B_Button");
		Transform itemButton = BagTopPanel.transform.FindChild("Item_B_Button");
		Transform equipButton = BagTopPanel.transform.FindChild("Equip_Button");
		switch (index)
		{
		// Index 0 is the normal-mode state passed in from Awake and opens cards like 1; cards
		// always use ReFreshCardBag, which applies picker filters itself.
		case 0:
		case 1:
			cardPanel.gameObject.SetActive(true);
			equipPanel.gameObject.SetActive(false);
			itemPanel.gameObject.SetActive(false);
			cardButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
			itemButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			equipButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			ReFreshCardBag();
			SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
			break;
		case 2:
			cardPanel.gameObject.SetActive(false);
			equipPanel.gameObject.SetActive(true);
			itemPanel.gameObject.SetActive(false);
			equipButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
			itemButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			cardButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			// Equipment and items choose the picker or the normal build from gCurrBagReturnState.
			if (comDate.gCurrBagReturnState != 0)
			{
				ShowSelectEquip();
			}
			else
			{
				RefreshEuqipBag();
			}
			SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
			break;
		case 3:
			cardPanel.gameObject.SetActive(false);
			equipPanel.gameObject.SetActive(false);
			itemPanel.gameObject.SetActive(true);
			itemButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
			equipButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			cardButton.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			if (comDate.gCurrBagReturnState != 0)
			{
				ShowSelectProps();
			}
			else
			{
				ReFreshItemBag();
			}
			SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
			break;
		}
	}

	/// <summary>
	/// Opens the card detail scene Hdeploy for the card whose face was pressed; the face's parent
	/// carries the server index.
	/// </summary>
	private void ClickCardFace(GameObject objGame)
	{
		comDate.gIsLookProperty = 0;
		comDate.gHdeployReturnState = 2;
		comDate.gCurHdeployState = 2;
		comDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
		comDate.nCrBCardSeverId = comDate.gCurrBagClickCardSeverId;
		CardValue cardValue = new CardValue();
		if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref cardValue))
		{
			comDate.gCurrBagClickCardId = cardValue.id;
		}
		Application.LoadLevel("Hdeploy");
	}

	private void OnDestory()
	{
		Debug.Log("OnDestory");
	}

	private void OnDisable()
	{
		Debug.Log("OnDisable");
	}

	/// <summary>
	/// When GetAvoidFight is false, only an error message is shown; when it is true, a confirm
	/// dialog with stringEndTime calls OnSure on messageMain.
	/// </summary>
	private void UseAvoidFightCard()
	{
		if (!comDateMsgBox.GetAvoidFight())
		{
			if (msgCtr != null)
			{
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.MianZhan].Content, null, string.Empty);
			}
		}
		else if (comDateMsgBox.GetAvoidFight() && msgCtr != null)
		{
			msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, string.Format(MyData.MsgBoxInfoList[MsgBoxInfo.QuitMianZhan_1].Content, comDateMsgBox.stringEndTime), messageMain, "OnSure");
		}
	}

	private void OnSure()
	{
		// Sends Exit_Avoid through RobberySendMsg and hides the message box without waiting for a
		// reply.
		rob_send_msg.SendToServer(MessageAll.Exit_Avoid);
		MessageBox.SetActive(false);
	}

	/// <summary>
	/// The ticked cards remain in comDate.m_nArrSelectEatCardUID for the scene being loaded.
	/// </summary>
	private void OnClickQueding()
	{
		Application.LoadLevel("Hupgrade2");
	}

	/// <summary>
	/// The checkbox's parent name is 1-based; unticked stores 1 (hide) and ticked stores 0, and the
	/// value is saved to PlayerPrefs before the rebuild.
	/// </summary>
	private void OnClickSelectCard(bool isCheck)
	{
		Transform parent = UICheckbox.current.transform.parent;
		// The loop only checks that name minus 1 is a valid slot; names outside 1 to Length change
		// nothing.
		for (int i = 0; i < m_ucSelectCard.Length; i++)
		{
			if (int.Parse(parent.name) - 1 == i)
			{
				SelectType.GetInstance().m_arrCardSelect[i] = ((!isCheck) ? 1 : 0);
				PlayerPrefs.SetInt(SelectType.PR_CARDSELECT[i], SelectType.GetInstance().m_arrCardSelect[i]);
				ReFreshBag();
				break;
			}
		}
	}

	private void OnClickSelectEquip(bool isCheck)
	{
		Transform parent = UICheckbox.current.transform.parent;
		for (int i = 0; i < m_ucSelectEquip.Length; i++)
		{
			if (int.Parse(parent.name) - 1 == i)
			{
				SelectType.GetInstance().m_arrEquipSelect[i] = ((!isCheck) ? 1 : 0);
				PlayerPrefs.SetInt(SelectType.PR_EQUIPSELECT[i], SelectType.GetInstance().m_arrEquipSelect[i]);
				ReFreshBag();
				break;
			}
		}
	}

	private void OnClickSelectItem(bool isCheck)
	{
		Transform parent = UICheckbox.current.transform.parent;
		for (int i = 0; i < m_ucSelectItem.Length; i++)
		{
			if (int.Parse(parent.name) - 1 == i)
			{
				SelectType.GetInstance().m_arrItemSelect[i] = ((!isCheck) ? 1 : 0);
				PlayerPrefs.SetInt(SelectType.PR_ITEMSELECT[i], SelectType.GetInstance().m_arrItemSelect[i]);
				ReFreshBag();
				break;
			}
		}
	}

	/// <summary>
	/// Exchange button handler; stops when CheckPackage.CheckedPackage() returns true, otherwise
	/// finds the bag item by its server index and then the first exchange entry that demands that
	/// item's id.
	/// </summary>
	private void OnDuiHuanClick(GameObject obj)
	{
		if (gameMain.GetComponent<CheckPackage>().CheckedPackage())
		{
			return;
		}
		int itemIndex = int.Parse(obj.transform.parent.name);
		for (int i = 0; i < playerValue.myItems.Count; i++)
		{
			if (itemIndex != playerValue.myItems[i].index)
			{
				continue;
			}
			foreach (KeyValuePair<int, ChuMoDuiHuanData> chuMoDuiHuan in MyData.ChuMoDuiHuanList)
			{
				if (chuMoDuiHuan.Value.DemandItemId == playerValue.myItems[i].id)
				{
					// An exchange of nType 1 needs room in the card bag, and one of nType 2 needs
					// room in the equipment bag.
					if (chuMoDuiHuan.Value.nType == 1 && playerValue.myCards.Count >= playerValue.cardBagMax)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "卡片已满");
						return;
					}
					if (chuMoDuiHuan.Value.nType == 2 && playerValue.myEquips.Count >= playerValue.equipBagMax)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "装备已满");
						return;
					}
					// The request is a JSON object holding Type and ID followed by a carriage
					// return, sent through ConnectServer.AsyncSend; the success message is shown
					// at once, without waiting for a server reply.
					JsonData jsonData = new JsonData();
					jsonData["Type"] = (int)MessageAll.Boss_DuiHuanJiangLi_C2S;
					jsonData["ID"] = chuMoDuiHuan.Value.nId;
					string request = JsonMapper.ToJson(jsonData) + "\r";
					gameMain.GetComponent<ConnectServer>().AsyncSend(request);
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜您兑换成功");
					return;
				}
			}
		}
	}
}
