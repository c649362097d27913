using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Bag screen with three tabs: cards (1), equipment (2) and items (3). gCurrBagState 0 is plain
/// browsing with sell checkboxes; other values are selection for another screen, and
/// gCurrBagReturnState then picks the flow and the scene to return to.
/// </summary>
public class BagControl : MonoBehaviour
{
	public GameObject CardPre;

	public GameObject ItemPre;

	public GameObject EquipPre;

	public Transform CardFather;

	public Transform ItemFather;

	public Transform EquipFather;

	public GameObject messageMain;

	public UIAtlas uiAtlasPrefab;

	public GameObject btnSale;

	public GameObject m_goQueding;

	public GameObject m_goCardButton;

	public GameObject m_goItemButton;

	public GameObject m_goEquipButton;

	public GameObject m_goArr_Left;

	public GameObject m_goArr_Right;

	public GameObject m_goEquiupInfo;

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

	private List<GameObject> allItems = new List<GameObject>();

	private List<GameObject> allEquips = new List<GameObject>();

	private List<GameObject> allCards = new List<GameObject>();

	private List<GameObject> allShowCards = new List<GameObject>();

	private List<GameObject> allShowItems = new List<GameObject>();

	private List<GameObject> allShowEquips = new List<GameObject>();

	private List<int> CardIDList = new List<int>();

	public List<int> sellKaPaiList = new List<int>();

	public List<int> sellDaoJuList = new List<int>();

	public List<int> sellZhuangBeiList = new List<int>();

	private UIGrid CardGrid;

	private UIGrid ItemGrid;

	private UIGrid EquipGrid;

	private int nTotalPage;

	private int currKaPaiCounter;

	private int currDaoJuCounter;

	private int currZhuangBeiCounter;

	private int showKaPaiCounter;

	private int showDaoJuCounter;

	private int showZhuangBeiCounter;

	public UICheckbox[] m_ucSelectCard;

	public UICheckbox[] m_ucSelectEquip;

	public UICheckbox[] m_ucSelectItem;

	private static Dictionary<string, int> cc;

	/// <summary>
	/// Grids and shared data objects are looked up once; the DontDestory object and the fixed bag
	/// path must exist in the scene or this throws.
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
		gameMain = GameObject.Find("DontDestory");
		playerValue = gameMain.GetComponent<LocatValue>();
		MyData = gameMain.GetComponent<LoadData>();
		comDate = gameMain.GetComponent<ComChainingDate>();
		// Paging restarts on page 1 every time the bag opens.
		comDate.m_nCurPage = 1;
		comDate.m_nCurPageCount = 0;
		comDateMsgBox = gameMain.GetComponent<CommonData>();
		MessageBox = comDateMsgBox.msgBox;
		msgCtr = MessageBox.GetComponent<MessageBoxCtr>();
		rob_send_msg = new RobberySendMsg();
		Bagparent = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag");
		Transform transform = Bagparent.transform.FindChild("xiaobiaoqian");
		BagTopPanel = Bagparent.transform.FindChild("TopPanel").gameObject;
		ItemSum = transform.FindChild("Sum");
		if ((bool)messageMain)
		{
			msgSendToServer = messageMain.GetComponent<MsgSendBag>();
		}
		// Opens the tab from the shared bag state, which builds its list before the counters below
		// are read.
		SetBagActive(comDate.gCurrBagState);
		currDaoJuCounter = playerValue.myItems.Count;
		currKaPaiCounter = playerValue.myCards.Count;
		currZhuangBeiCounter = playerValue.myEquips.Count;
		showKaPaiCounter = playerValue.myCards.Count;
		showDaoJuCounter = playerValue.myItems.Count;
		showZhuangBeiCounter = playerValue.myEquips.Count;
	}

	/// <summary>
	/// The filter checkboxes are loaded before the first full refresh so saved filters apply to the
	/// first list.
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
	/// Each frame compares cached bag sizes with the player data; only a change in count triggers a
	/// rebuild. An edit that keeps the count the same, such as locking an entry, is not picked up
	/// here.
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
				item result = null;
				for (int i = 0; i < sellDaoJuList.Count; i++)
				{
					// A failed lookup means the item left the bag, for example after a sale, so
					// its stale index is dropped. The i-- keeps the next entry from being skipped
					// after RemoveAt shifts the list.
					if (!playerValue.GetDaoJuBySeverID(sellDaoJuList[i], ref result))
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
				CardValue result2 = null;
				for (int j = 0; j < sellKaPaiList.Count; j++)
				{
					// Same pruning as for items: cards no longer owned are dropped from the sell
					// list, and j-- offsets the shift caused by RemoveAt.
					if (!playerValue.GetCardBySeverID(sellKaPaiList[j], ref result2))
					{
						sellKaPaiList.RemoveAt(j);
						j--;
					}
				}
			}
		}
		// The equipment check comes last and uses early returns, so any new per-frame work must go
		// above this point or it is skipped whenever the equipment count has not changed.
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
		equip result3 = null;
		for (int k = 0; k < sellZhuangBeiList.Count; k++)
		{
			// Same pruning for equipment; k-- offsets the shift caused by RemoveAt.
			if (!playerValue.GetZhuangBeiBySeverID(sellZhuangBeiList[k], ref result3))
			{
				sellZhuangBeiList.RemoveAt(k);
				k--;
			}
		}
	}

	/// <summary>
	/// Other screens set m_bDelItem to ask for a full rebuild; it is cleared first so the rebuild
	/// runs once.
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
	/// Refreshes only the label of the active tab when the shared data asks for it.
	/// </summary>
	private void OnCheckBagMaxCount()
	{
		if (!comDate.m_bUpdatePlayerBagCount)
		{
			return;
		}
		comDate.m_bUpdatePlayerBagCount = false;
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
	/// Plain mode rebuilds the active tab; selection mode also disables the tab buttons and the
	/// sell button so the player stays on the requested tab.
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
		if ((bool)btnSale)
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

	public void ReFreshCardBag()
	{
		comDate.m_nCurPageCount = 0;
		btnSale.SetActive(true);
		m_goQueding.SetActive(false);
		for (int i = 0; i < allCards.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(allCards[i]);
		}
		allCards.Clear();
		CardIDList.Clear();
		for (int j = 0; j < playerValue.myCards.Count; j++)
		{
			int index = playerValue.myCards[j].index;
			int id = playerValue.myCards[j].id;
			bool flag = false;
			for (int k = 0; k < playerValue.zhengxings.Length; k++)
			{
				if (playerValue.zhengxings[k] == index)
				{
					flag = true;
					break;
				}
			}
			// Return state 5 lists only cards that can be eaten: not the clicked card, not in the
			// formation, and with a card id equal to the one GetCanEatCardID derives.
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
				List<int> list = new List<int>();
				list.AddRange(playerValue.zhengxings);
				// The clicked card and formation members are never offered as food for the clicked
				// card.
				if (gCurrBagClickCardSeverId == index || list.Contains(index))
				{
					continue;
				}
				if (playerValue.myCards[j].id != GetCanEatCardID())
				{
					continue;
				}
			}
			// In return state 3, cards already placed in a ShengXingItemSID slot are hidden so the
			// same card cannot fill two slots.
			if (comDate.gCurrBagReturnState == 3)
			{
				bool flag2 = false;
				for (int l = 0; l < comDate.ShengXingItemSID.Length; l++)
				{
					if (comDate.ShengXingItemSID[l] == index)
					{
						flag2 = true;
						break;
					}
				}
				if (flag2)
				{
					continue;
				}
			}
			// Return state 6 picks several cards to eat. Locked cards, formation members and the
			// card chosen in the hero info screen are left out, and the confirm button is shown.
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
				if (playerValue.myCards[j].locket == 1 || flag || index == comDate.GetSelectHinfoServerID())
				{
					continue;
				}
			}
			CardValue result = new CardValue();
			if (!playerValue.GetCardBySeverID(index, ref result))
			{
				continue;
			}
			CardData result2 = new CardData();
			// The star filter array is indexed by 5 - nStar, so a 5-star card reads slot 0 and a
			// 1-star card slot 4; stars outside 1..5 would index outside a five-slot array.
			if (!MyData.GetCard(result.id, out result2) || SelectType.GetInstance().m_arrCardSelect[5 - result2.nStar] == 1 || !comDate.CheckRange())
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(CardPre, new Vector3(0f, 0f, 50f), Quaternion.identity) as GameObject;
			gameObject.name = index.ToString();
			gameObject.transform.FindChild("Face").GetComponent<UISprite>().spriteName = result2.strIcon;
			gameObject.transform.FindChild("Label(name)").GetComponent<UILabel>().text = result2.strName;
			gameObject.transform.FindChild("Label(LV)").GetComponent<UILabel>().text = result.level.ToString();
			gameObject.transform.FindChild("Label(money)").GetComponent<UILabel>().text = result2.nPrice.ToString();
			gameObject.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
			// Checkboxes for selling show only in plain bag mode and never on formation cards;
			// state 6 turns them back on below for multi-select.
			if (comDate.gCurrBagState != 0 || flag)
			{
				gameObject.transform.FindChild("Checkbox").gameObject.SetActive(false);
			}
			if (comDate.gCurrBagReturnState == 6)
			{
				gameObject.transform.FindChild("Checkbox").gameObject.SetActive(true);
			}
			// A card already in the eat list comes back ticked after the bag is rebuilt.
			for (int m = 0; m < comDate.m_nArrSelectEatCardUID.Count; m++)
			{
				if (index == comDate.m_nArrSelectEatCardUID[m])
				{
					gameObject.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = true;
					break;
				}
			}
			// The hero picked earlier is shown ticked with the checkbox disabled so it cannot be
			// unticked from this screen.
			if (comDate.HeroCardSelected != null && comDate.gCurrBagReturnState != 6 && comDate.IsSelectHeroScene && index == comDate.HeroCardSelected.index)
			{
				GameObject gameObject2 = null;
				gameObject2 = gameObject.transform.FindChild("Checkbox").gameObject;
				gameObject2.SetActive(true);
				gameObject2.GetComponent<UICheckbox>().isChecked = true;
				gameObject2.GetComponent<UICheckbox>().enabled = false;
			}
			if ((bool)gameObject.transform.FindChild("Button_suo").GetComponent<Press>())
			{
				gameObject.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			}
			if (playerValue.myCards[j].locket == 1)
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			// This reads CardList by card id directly, not by the GetCard lookup above, so an id
			// missing from CardList throws here even though GetCard succeeded.
			int nStar = MyData.CardList[id].nStar;
			switch (nStar)
			{
			case 1:
				gameObject.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_01";
				break;
			case 2:
				gameObject.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_02";
				break;
			case 3:
				gameObject.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_03";
				break;
			case 4:
				gameObject.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_04";
				break;
			case 5:
				gameObject.transform.FindChild("ditu").GetComponent<UISprite>().spriteName = "ICON_05";
				break;
			}
			gameObject.transform.GetComponent<Press>().target = messageMain;
			gameObject.transform.GetComponent<UIButton>().tweenTarget = gameObject.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			gameObject.transform.FindChild("ditu").GetComponent<Press>().target = messageMain;
			SetCardStar(ref gameObject, result2.nStar);
			gameObject.transform.parent = CardFather;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.SetActive(true);
			CardGrid.repositionNow = true;
			CardGrid.sorted = true;
			allCards.Add(gameObject);
		}
		// The count shown is the number of entries that passed the filters, taken before the
		// padding cells are added.
		showKaPaiCounter = allCards.Count;
		SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
		// Fewer than four real entries are padded with blank cells, with only the level label left
		// visible, so the grid keeps a minimum layout. With zero cards, four blanks are added.
		if (allCards.Count < 4)
		{
			int num = 4 - allCards.Count;
			for (int n = 0; n < num; n++)
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate(CardPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int num2 = 0; num2 < gameObject3.transform.childCount; num2++)
				{
					gameObject3.transform.GetChild(num2).gameObject.SetActive(false);
				}
				gameObject3.transform.FindChild("Label(LV)").gameObject.SetActive(true);
				gameObject3.transform.parent = CardFather;
				gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
				CardGrid.repositionNow = true;
				CardGrid.sorted = true;
				allCards.Add(gameObject3);
			}
		}
		// Resetting the spring panel target to the origin scrolls the list back to the top after a
		// rebuild.
		CardFather.transform.parent.GetComponent<SpringPanel>().target = new Vector3(0f, 0f, 0f);
		CardFather.transform.parent.GetComponent<SpringPanel>().enabled = true;
		CardFather.GetComponent<UIGrid>().repositionNow = true;
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
	}

	/// <summary>
	/// The card to eat is looked up from the clicked card's awakening table, indexed by the level
	/// of the selected skill. With no selected skill the index is 0, so the first awakening id is
	/// used.
	/// </summary>
	private int GetCanEatCardID()
	{
		CardValue result = new CardValue();
		if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref result))
		{
			SkillData result2 = new SkillData();
			CardData result3 = new CardData();
			MyData.GetCard(result.id, out result3);
			int gSelectedLevelUpSkillID = comDate.gSelectedLevelUpSkillID;
			int num = 0;
			if (gSelectedLevelUpSkillID != 0)
			{
				MyData.GetSkillByID(gSelectedLevelUpSkillID, out result2);
				num = result2.nLV;
			}
			// nWakeUpIDs must have more entries than the skill's nLV, or this indexing throws. A
			// skill at level 2 reads entry 2.
			int result4 = result3.nWakeUpIDs[num];
			return result4;
		}
		// Returns 0 when the clicked card is not owned; then no card id is expected to match, so
		// state 5 lists nothing.
		return 0;
	}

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
	/// Shows the first nStar star sprites and hides the rest up to five; for nStar 3, Sprite1..3
	/// are shown and Sprite4..5 are hidden. A value above five would look for a Sprite6 child.
	/// </summary>
	private void SetCardStar(ref GameObject obj, int nStar)
	{
		Transform transform = obj.transform.FindChild("Xingxing");
		int i;
		for (i = 0; i < nStar; i++)
		{
			string name = "Sprite" + (i + 1);
			transform.FindChild(name).gameObject.SetActive(true);
		}
		for (; i < 5; i++)
		{
			string name2 = "Sprite" + (i + 1);
			transform.FindChild(name2).gameObject.SetActive(false);
		}
	}

	public void ReFreshItemBag()
	{
		comDate.m_nCurPageCount = 0;
		// In selection mode this view is not built, and ShowSelectProps fills the list instead;
		// the counter is zeroed so a stale count is not shown.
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
			if (comDate.gCurrBagReturnState == 3)
			{
				bool flag = false;
				for (int k = 0; k < comDate.ShengXingItemSID.Length; k++)
				{
					if (comDate.ShengXingItemSID[k] == index)
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					continue;
				}
			}
			ItemData result = new ItemData();
			if (!MyData.GetItem(id, out result))
			{
				continue;
			}
			// Filter slot 0 keeps only type 11 and 12 items, and filter slot 1 hides exactly
			// those, so with both set no item is listed.
			if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && result.nType != 11 && result.nType != 12)
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (result.nType == 11 || result.nType == 12))
			{
				continue;
			}
			if (!comDate.CheckRange())
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(ItemPre, new Vector3(0f, 0f, 50f), Quaternion.identity) as GameObject;
			gameObject.name = playerValue.myItems[j].index.ToString();
			gameObject.transform.FindChild("Sprite_ID").GetComponent<UISprite>().spriteName = result.strIcon;
			gameObject.transform.FindChild("Label_Name").GetComponent<UILabel>().text = result.strName;
			gameObject.transform.FindChild("Label_cost").GetComponent<UILabel>().text = result.nCost.ToString();
			gameObject.transform.FindChild("Label_Info").GetComponent<UILabel>().text = result.strIntro;
			gameObject.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
			// Stackable items show a count instead of a use button. For types 11 and 12, once the
			// stack reaches the exchange quantity, the count is replaced by an exchange button.
			if (result.nNum > 1)
			{
				gameObject.transform.FindChild("Button").gameObject.SetActive(false);
				gameObject.transform.FindChild("Count/Label_Count").GetComponent<UILabel>().text = playerValue.myItems[j].num.ToString();
				gameObject.transform.FindChild("Count/Label_Count").gameObject.SetActive(true);
				gameObject.transform.FindChild("Count/Label_X").gameObject.SetActive(true);
				if (result.nType == 11 || result.nType == 12)
				{
					ChuMoDuiHuanData value = new ChuMoDuiHuanData();
					// TryGetValue leaves value as the default when the id has no exchange entry;
					// the quantity read next assumes an entry exists for every item of these
					// types.
					MyData.ChuMoDuiHuanList.TryGetValue(result.nID, out value);
					if (playerValue.myItems[j].num >= value.Quantity)
					{
						gameObject.transform.FindChild("Count/Label_Count").gameObject.SetActive(false);
						gameObject.transform.FindChild("Count/Label_X").gameObject.SetActive(false);
						gameObject.transform.FindChild("Button_duihuan").gameObject.SetActive(true);
						// The exchange button reports to this component, not messageMain, so
						// OnDuiHuanClick here handles it.
						gameObject.transform.FindChild("Button_duihuan").GetComponent<Press>().target = base.gameObject;
					}
				}
			}
			else
			{
				gameObject.transform.FindChild("Button").gameObject.SetActive(true);
				gameObject.transform.FindChild("Count/Label_Count").gameObject.SetActive(false);
				gameObject.transform.FindChild("Count/Label_X").gameObject.SetActive(false);
			}
			gameObject.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myItems[j].locket == 1)
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			gameObject.transform.GetComponent<Press>().target = messageMain;
			gameObject.transform.GetComponent<UIButton>().tweenTarget = gameObject.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			if (result.bUse)
			{
				gameObject.transform.FindChild("Button").GetComponent<Press>().target = messageMain;
			}
			else
			{
				gameObject.transform.FindChild("Button").gameObject.SetActive(false);
			}
			gameObject.transform.parent = ItemFather;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.SetActive(true);
			ItemGrid.repositionNow = true;
			ItemGrid.sorted = true;
			allItems.Add(gameObject);
		}
		showDaoJuCounter = allItems.Count;
		SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
		if (allItems.Count < 4)
		{
			int num = 4 - allItems.Count;
			for (int l = 0; l < num; l++)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int num2 = 0; num2 < gameObject2.transform.childCount; num2++)
				{
					gameObject2.transform.GetChild(num2).gameObject.SetActive(false);
				}
				gameObject2.transform.FindChild("Label_cost").gameObject.SetActive(true);
				gameObject2.transform.parent = ItemFather;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				ItemGrid.repositionNow = true;
				ItemGrid.sorted = true;
				allItems.Add(gameObject2);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		ItemFather.GetComponent<UIGrid>().repositionNow = true;
	}

	private void ShowSelectProps()
	{
		comDate.m_nCurPageCount = 0;
		// Selection mode always sets filter slot 1 and disables its checkbox, so type 11 and 12
		// items never appear as picks. The value is left set after the screen closes.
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
		// num2 moves in step with num, so at most the first 100 bag entries are examined; items
		// beyond that are never offered.
		for (int num = 0, num2 = 0; num < playerValue.myItems.Count && num2 < 100; num++, num2++)
		{
			int level = -1;
			int id = playerValue.myItems[num].id;
			int index = playerValue.myItems[num].index;
			ItemData result = new ItemData();
			if (!MyData.GetItem(id, out result))
			{
				continue;
			}
			if (comDate.gCurrBagReturnState == 3)
			{
				// Return state 3 accepts only types 3 and 4; type 3 items must also match
				// gFilterPropsLv exactly.
				if (result.nType != 3 && result.nType != 4)
				{
					continue;
				}
				if (result.nType == 3 && result.lv != comDate.gFilterPropsLv)
				{
					continue;
				}
				bool flag = false;
				for (int i = 0; i < comDate.ShengXingItemSID.Length; i++)
				{
					if (comDate.ShengXingItemSID[i] == index)
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					continue;
				}
			}
			if (comDate.gCurrBagReturnState == 2)
			{
				bool flag2 = false;
				for (int j = 0; j < comDate.RonglianSID.Length; j++)
				{
					if (comDate.RonglianSID[j] == index)
					{
						flag2 = true;
						break;
					}
				}
				// The first filled RonglianSID slot, skipping -1 empties, fixes a level band from
				// that item's lv: above 15 gives 20, 11..15 gives 15, 6..10 gives 10, and 5 or
				// less gives 5.
				for (int k = 0; k < comDate.RonglianSID.Length; k++)
				{
					if (comDate.RonglianSID[k] == -1)
					{
						continue;
					}
					for (int l = 0; l < playerValue.myItems.Count; l++)
					{
						int id2 = playerValue.myItems[l].id;
						int index2 = playerValue.myItems[l].index;
						if (comDate.RonglianSID[k] == index2)
						{
							ItemData result2 = new ItemData();
							if (!MyData.GetItem(id2, out result2))
							{
								continue;
							}
							if (result2.lv > 15)
							{
								level = 20;
							}
							else if (result2.lv > 10)
							{
								level = 15;
							}
							else if (result2.lv > 5)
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
				if (flag2)
				{
					continue;
				}
			}
			// With a band set, only items with lv in [band-4, band] pass; band 15 admits lv
			// 11..15. With no filled slot the band stays -1 and lv is not filtered.
			if (level != -1 && (result.lv > level || result.lv < level - 4))
			{
				continue;
			}
			// Only the one or two types requested by the calling screen are listed.
			if (result.nType != comDate.gBagPropsType && result.nType != comDate.gBagPropsType2)
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && result.nType != 11 && result.nType != 12)
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (result.nType == 11 || result.nType == 12))
			{
				continue;
			}
			if (!comDate.CheckRange())
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
			gameObject.name = playerValue.myItems[num].index.ToString();
			gameObject.transform.FindChild("Sprite_ID").GetComponent<UISprite>().spriteName = result.strIcon;
			gameObject.transform.FindChild("Label_Name").GetComponent<UILabel>().text = result.strName;
			gameObject.transform.FindChild("Label_cost").GetComponent<UILabel>().text = result.nCost.ToString();
			gameObject.transform.FindChild("Label_Info").GetComponent<UILabel>().text = result.strIntro;
			gameObject.transform.FindChild("Checkbox").gameObject.SetActive(false);
			gameObject.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myItems[num].locket == 1)
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			gameObject.transform.GetComponent<Press>().target = messageMain;
			gameObject.transform.GetComponent<UIButton>().tweenTarget = gameObject.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			if (result.bUse)
			{
				gameObject.transform.FindChild("Button").GetComponent<Press>().target = messageMain;
			}
			else
			{
				gameObject.transform.FindChild("Button").gameObject.SetActive(false);
			}
			gameObject.transform.parent = ItemFather;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.SetActive(true);
			ItemGrid.repositionNow = true;
			ItemGrid.sorted = true;
			allShowItems.Add(gameObject);
		}
		showDaoJuCounter = allShowItems.Count;
		SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
		if (allShowItems.Count < 4)
		{
			int num3 = 4 - allShowItems.Count;
			for (int m = 0; m < num3; m++)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int num4 = 0; num4 < gameObject2.transform.childCount; num4++)
				{
					gameObject2.transform.GetChild(num4).gameObject.SetActive(false);
				}
				gameObject2.transform.FindChild("Label_cost").gameObject.SetActive(true);
				gameObject2.transform.parent = ItemFather;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				ItemGrid.repositionNow = true;
				ItemGrid.sorted = true;
				allShowItems.Add(gameObject2);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		ItemFather.GetComponent<UIGrid>().repositionNow = true;
	}

	public void RefreshEuqipBag()
	{
		comDate.m_nCurPageCount = 0;
		// In selection mode ShowSelectEquip builds the list instead; the counter is zeroed so a
		// stale count is not shown.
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
			EquipData result = new EquipData();
			if (!MyData.GetEquip(id, out result))
			{
				continue;
			}
			// Quality uses the same reversed layout as card stars: quality 5 reads filter slot 0
			// and quality 1 reads slot 4.
			if (SelectType.GetInstance().m_arrEquipSelect[5 - result.nQuality] == 1 || !comDate.CheckRange())
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(EquipPre, new Vector3(0f, 0f, 50f), Quaternion.identity) as GameObject;
			gameObject.name = playerValue.myEquips[j].index.ToString();
			gameObject.transform.FindChild("Label_Name").GetComponent<UILabel>().text = result.strName;
			gameObject.transform.FindChild("Label_cost").GetComponent<UILabel>().text = result.nPrice.ToString();
			gameObject.transform.FindChild("Label_DF").GetComponent<UILabel>().text = result.describe;
			gameObject.transform.FindChild("btn_icon/Background").GetComponent<UISprite>().spriteName = result.strImg;
			gameObject.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
			gameObject.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myEquips[j].locket == 1)
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			int nQuality = MyData.EquipList[id].nQuality;
			switch (nQuality)
			{
			case 1:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_01";
				break;
			case 2:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_02";
				break;
			case 3:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_03";
				break;
			case 4:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_04";
				break;
			case 5:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_05";
				break;
			}
			gameObject.transform.GetComponent<Press>().target = messageMain;
			gameObject.transform.GetComponent<UIButton>().tweenTarget = gameObject.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			SetCardStar(ref gameObject, result.nQuality);
			gameObject.transform.parent = EquipFather;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.SetActive(true);
			EquipGrid.repositionNow = true;
			EquipGrid.sorted = true;
			allEquips.Add(gameObject);
		}
		showZhuangBeiCounter = allEquips.Count;
		SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
		if (allEquips.Count < 4)
		{
			int num = 4 - allEquips.Count;
			for (int k = 0; k < num; k++)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int num2 = 0; num2 < gameObject2.transform.childCount; num2++)
				{
					gameObject2.transform.GetChild(num2).gameObject.SetActive(false);
				}
				gameObject2.transform.FindChild("Label_DF").gameObject.SetActive(true);
				gameObject2.transform.parent = EquipFather;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipGrid.repositionNow = true;
				EquipGrid.sorted = true;
				allEquips.Add(gameObject2);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		EquipFather.GetComponent<UIGrid>().repositionNow = true;
	}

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
		// As with items, only the first 100 equipment entries are examined in selection mode.
		for (int num = 0, num2 = 0; num < playerValue.myEquips.Count && num2 < 100; num++, num2++)
		{
			int id = playerValue.myEquips[num].id;
			EquipData result = new EquipData();
			if (!MyData.GetEquip(id, out result))
			{
				continue;
			}
			if (SelectType.GetInstance().m_arrEquipSelect[5 - result.nQuality] == 1)
			{
				continue;
			}
			// Only equipment of the requested type whose level requirement does not exceed
			// gFilterEquipLv is listed.
			if (result.nType != comDate.gBagEquipType || result.nLvNeed > comDate.gFilterEquipLv)
			{
				continue;
			}
			// gBagCardPro 1..11 hides attack type 2 and 12..22 hides attack type 1; any other
			// value leaves attack type unfiltered.
			if (comDate.gBagCardPro > 0 && comDate.gBagCardPro <= 11 && result.m_natktype == 2)
			{
				continue;
			}
			if (comDate.gBagCardPro > 11 && comDate.gBagCardPro <= 22 && result.m_natktype == 1)
			{
				continue;
			}
			if (!comDate.CheckRange())
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
			gameObject.name = playerValue.myEquips[num].index.ToString();
			gameObject.transform.FindChild("Label_Name").GetComponent<UILabel>().text = result.strName;
			gameObject.transform.FindChild("Label_cost").GetComponent<UILabel>().text = result.nPrice.ToString();
			gameObject.transform.FindChild("Label_DF").GetComponent<UILabel>().text = result.describe;
			gameObject.transform.FindChild("btn_icon/Background").GetComponent<UISprite>().spriteName = result.strImg;
			gameObject.transform.FindChild("Checkbox").gameObject.SetActive(false);
			gameObject.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
			if (playerValue.myEquips[num].locket == 1)
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "suo";
			}
			else
			{
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.atlas = uiAtlasPrefab;
				gameObject.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>()
					.spriteName = "kaisuo";
			}
			int nQuality = MyData.EquipList[id].nQuality;
			switch (nQuality)
			{
			case 1:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_01";
				break;
			case 2:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_02";
				break;
			case 3:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_03";
				break;
			case 4:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_04";
				break;
			case 5:
				gameObject.transform.FindChild("Sprite(waikuang)").GetComponent<UISprite>().spriteName = "ICON_05";
				break;
			}
			gameObject.transform.GetComponent<Press>().target = messageMain;
			gameObject.transform.GetComponent<UIButton>().tweenTarget = gameObject.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			SetCardStar(ref gameObject, result.nQuality);
			gameObject.transform.parent = EquipFather;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.SetActive(true);
			EquipGrid.repositionNow = true;
			EquipGrid.sorted = true;
			allShowEquips.Add(gameObject);
		}
		showZhuangBeiCounter = allShowEquips.Count;
		SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
		if (allShowEquips.Count < 4)
		{
			int num3 = 4 - allShowEquips.Count;
			for (int j = 0; j < num3; j++)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
				for (int num4 = 0; num4 < gameObject2.transform.childCount; num4++)
				{
					gameObject2.transform.GetChild(num4).gameObject.SetActive(false);
				}
				gameObject2.transform.FindChild("Label_DF").gameObject.SetActive(true);
				gameObject2.transform.parent = EquipFather;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipGrid.repositionNow = true;
				EquipGrid.sorted = true;
				allShowEquips.Add(gameObject2);
			}
		}
		comDate.CheckPage(m_goArr_Left, m_goArr_Right);
		EquipFather.GetComponent<UIGrid>().repositionNow = true;
	}

	private void SetbagNumShow(int nCount, int nMax)
	{
		RefreshItemCount(nCount, nMax);
		RefreshPageShow(nMax);
	}

	private void CheckEatCardCount()
	{
		if (comDate.m_nArrSelectEatCardUID.Count < 6)
		{
			return;
		}
		// Once six or more cards are chosen for eating, the checkbox is hidden on every card whose
		// name is not already in the list, so no seventh card can be ticked.
		foreach (GameObject allCard in allCards)
		{
			// Padding cells keep the prefab clone name, hold no card and are skipped here.
			int cardIndex;
			if (!int.TryParse(allCard.name, out cardIndex))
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
				// Reaching the last list index without a break means this card is not selected;
				// with an empty list the loop never runs, but the guard above leaves the method
				// before that can happen.
				if (i == comDate.m_nArrSelectEatCardUID.Count - 1)
				{
					allCard.transform.FindChild("Checkbox").gameObject.SetActive(false);
				}
			}
		}
	}

	private void CheckKaPai(bool isCheck)
	{
		// Runs before the new tick is recorded; the state 6 branch runs it again after adding, so
		// the cap applies as soon as the sixth card is chosen.
		CheckEatCardCount();
		CardValue result = null;
		// The ticked checkbox's parent is the entry, whose name is the server index set when it
		// was built.
		Transform parent = UICheckbox.current.transform.parent;
		if (playerValue.GetCardBySeverID(int.Parse(parent.name), ref result))
		{
			int index = result.index;
			if (isCheck)
			{
				if (comDate.gCurrBagReturnState == 6)
				{
					// In the eat-selection state a repeated tick of a card already in the list is
					// ignored, so the list holds each server index at most once.
					foreach (int item in comDate.m_nArrSelectEatCardUID)
					{
						if (item == index)
						{
							return;
						}
					}
					comDate.m_nArrSelectEatCardUID.Add(index);
					CheckEatCardCount();
				}
				else
				{
					// Outside the eat-selection state a tick adds to the sell list without a
					// duplicate check; duplicates are removed one at a time by the untick branch.
					sellKaPaiList.Add(index);
				}
			}
			else if (comDate.gCurrBagReturnState == 6)
			{
				foreach (int item2 in comDate.m_nArrSelectEatCardUID)
				{
					if (item2 == index)
					{
						// Removing inside the foreach is only valid because the method returns at
						// once; continuing the loop after Remove would throw on the changed list.
						comDate.m_nArrSelectEatCardUID.Remove(item2);
						foreach (GameObject allCard in allCards)
						{
							// Padding cells keep the prefab clone name and have their checkbox
							// hidden on purpose, so they are skipped when checkboxes are shown
							// again below the six-card cap.
							if (!allCard.name.Equals("carditem(Clone)") && !allCard.transform.FindChild("Checkbox").gameObject.activeSelf)
							{
								allCard.transform.FindChild("Checkbox").gameObject.SetActive(true);
							}
						}
						return;
					}
				}
			}
			else
			{
				foreach (int item3 in sellKaPaiList)
				{
					if (item3 == index)
					{
						// The break right after Remove is required: a foreach over a List throws
						// if it carries on after the list has changed.
						sellKaPaiList.Remove(item3);
						break;
					}
				}
			}
		}
	}

	private void CheckDaoJu(bool isCheck)
	{
		item result = null;
		Transform parent = UICheckbox.current.transform.parent;
		if (playerValue.GetDaoJuBySeverID(int.Parse(parent.name), ref result))
		{
			int index = result.index;
			if (isCheck)
			{
				sellDaoJuList.Add(index);
				return;
			}
			foreach (int daoJuIndex in sellDaoJuList)
			{
				if (daoJuIndex == index)
				{
					// Remove is followed by break because continuing a foreach over the changed
					// list would throw.
					sellDaoJuList.Remove(daoJuIndex);
					break;
				}
			}
		}
	}

	private void CheckZhuangBei(bool isCheck)
	{
		equip result = null;
		Transform parent = UICheckbox.current.transform.parent;
		if (playerValue.GetZhuangBeiBySeverID(int.Parse(parent.name), ref result))
		{
			int index = result.index;
			if (isCheck)
			{
				sellZhuangBeiList.Add(index);
				return;
			}
			foreach (int item in sellZhuangBeiList)
			{
				if (item == index)
				{
					// Remove is followed by break because continuing a foreach over the changed
					// list would throw.
					sellZhuangBeiList.Remove(item);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Flips the lock flag locally, updates the lock sprite and the player data at once, then tells
	/// the server. The UI does not wait for a reply.
	/// </summary>
	private void KaPaiSuo(GameObject objGame)
	{
		CardValue result = null;
		if (!playerValue.GetCardBySeverID(int.Parse(objGame.transform.parent.name), ref result))
		{
			return;
		}
		// msgSendToServer is written here before the null check further down, so a missing sender
		// fails at this line, not at the send.
		msgSendToServer.KaPaiLockSeverId = result.index;
		if (result.locket == 1)
		{
			msgSendToServer.KaPaiIsLock = 0;
			UIButton[] componentsInChildren = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton obj in componentsInChildren)
			{
				if (obj.name == "Button_suo")
				{
					obj.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					obj.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
				}
			}
		}
		else
		{
			msgSendToServer.KaPaiIsLock = 1;
			UIButton[] componentsInChildren2 = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton obj2 in componentsInChildren2)
			{
				if (obj2.name == "Button_suo")
				{
					obj2.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					obj2.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
				}
			}
		}
		// Every matching entry is updated, not just the first, so duplicate indexes stay in step.
		for (int j = 0; j < playerValue.myCards.Count; j++)
		{
			if (playerValue.myCards[j].index == result.index)
			{
				playerValue.myCards[j].locket = msgSendToServer.KaPaiIsLock;
			}
		}
		if ((bool)msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_KaPaiSetLock_C2S);
		}
	}

	private void ZhuangBeiSuo(GameObject objGame)
	{
		equip result = null;
		if (!playerValue.GetZhuangBeiBySeverID(int.Parse(objGame.transform.parent.name), ref result))
		{
			return;
		}
		msgSendToServer.ZhuangBeiLockSeverId = result.index;
		if (result.locket == 1)
		{
			msgSendToServer.ZhuangBeiIsLock = 0;
			UIButton[] componentsInChildren = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton obj in componentsInChildren)
			{
				if (obj.name == "Button_suo")
				{
					obj.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					obj.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
				}
			}
		}
		else
		{
			msgSendToServer.ZhuangBeiIsLock = 1;
			UIButton[] componentsInChildren2 = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton obj2 in componentsInChildren2)
			{
				if (obj2.name == "Button_suo")
				{
					obj2.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					obj2.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
				}
			}
		}
		for (int j = 0; j < playerValue.myEquips.Count; j++)
		{
			if (playerValue.myEquips[j].index == result.index)
			{
				playerValue.myEquips[j].locket = msgSendToServer.ZhuangBeiIsLock;
			}
		}
		if ((bool)msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_ZhuangBeiSetLock_C2S);
		}
	}

	private void DaoJuSuo(GameObject objGame)
	{
		item result = null;
		if (!playerValue.GetDaoJuBySeverID(int.Parse(objGame.transform.parent.name), ref result))
		{
			return;
		}
		msgSendToServer.DaoJuLockSeverId = result.index;
		if (result.locket == 1)
		{
			msgSendToServer.DaoJuIsLock = 0;
			UIButton[] componentsInChildren = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton obj in componentsInChildren)
			{
				if (obj.name == "Button_suo")
				{
					obj.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					obj.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
				}
			}
		}
		else
		{
			msgSendToServer.DaoJuIsLock = 1;
			UIButton[] componentsInChildren2 = objGame.transform.parent.GetComponentsInChildren<UIButton>();
			foreach (UIButton obj2 in componentsInChildren2)
			{
				if (obj2.name == "Button_suo")
				{
					obj2.transform.GetComponentInChildren<UISprite>().atlas = uiAtlasPrefab;
					obj2.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
				}
			}
		}
		for (int j = 0; j < playerValue.myItems.Count; j++)
		{
			if (playerValue.myItems[j].index == result.index)
			{
				playerValue.myItems[j].locket = msgSendToServer.DaoJuIsLock;
			}
		}
		if ((bool)msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_DaoJuSetLock_C2S);
		}
	}

	private void UseDaoJu(GameObject objGame)
	{
		item result = null;
		if (!playerValue.GetDaoJuBySeverID(int.Parse(objGame.transform.parent.name), ref result))
		{
			return;
		}
		// Locked items cannot be used; the player must unlock first.
		if (result.locket == 1)
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.PleaseUnlock].Content);
			return;
		}
		int id = result.id;
		// These item ids need a free item slot before use; a full item bag blocks them with a
		// message.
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
		msgSendToServer.UseDaoJuSeverId = result.index;
		if ((bool)msgSendToServer)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_UseDaoJu_C2S);
		}
	}

	/// <summary>
	/// Sends only when something is selected, then closes the dialog and scrolls the list to the
	/// top. The rebuild comes later, from Update seeing the bag count change.
	/// </summary>
	private void ConfirmSellCard()
	{
		if ((bool)msgSendToServer && sellKaPaiList.Count > 0)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_SellCard_C2S);
		}
		comDateMsgBox.msgBoxCtr.ExitClick();
		SpringPanel component = CardFather.parent.GetComponent<SpringPanel>();
		component.target.y = 0f;
		component.enabled = true;
	}

	private void ConfirmSellItem()
	{
		if ((bool)msgSendToServer && sellDaoJuList.Count > 0)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_SellItem_C2S);
		}
		comDateMsgBox.msgBoxCtr.ExitClick();
		SpringPanel component = ItemFather.parent.GetComponent<SpringPanel>();
		component.target.y = 0f;
		component.enabled = true;
	}

	private void ConfirmSellEquip()
	{
		if ((bool)msgSendToServer && sellZhuangBeiList.Count > 0)
		{
			msgSendToServer.MsgSendToSever(MessageAll.Bag_SellEquip_C2S);
		}
		comDateMsgBox.msgBoxCtr.ExitClick();
		SpringPanel component = EquipFather.parent.GetComponent<SpringPanel>();
		component.target.y = 0f;
		component.enabled = true;
	}

	/// <summary>
	/// Before the sale confirm dialog is shown, the whole selection is checked; one locked entry,
	/// or for cards one formation member, cancels the sale.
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
					CardValue result = null;
					if (playerValue.GetCardBySeverID(sellKaPaiList[j], ref result) && result.locket == 1)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content);
						return;
					}
					// Only the first five formation slots are checked, so zhengxings must hold at
					// least five entries.
					for (int k = 0; k < 5; k++)
					{
						if (sellKaPaiList[j] == playerValue.zhengxings[k])
						{
							comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.HeroFightingCanntSale].Content);
							return;
						}
					}
				}
				// The confirm dialog calls ConfirmSellCard by name on messageMain, so renaming
				// that method breaks the dialog.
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
					equip result2 = null;
					if (playerValue.GetZhuangBeiBySeverID(sellZhuangBeiList[l], ref result2) && result2.locket == 1)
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
					item result3 = null;
					if (playerValue.GetDaoJuBySeverID(sellDaoJuList[i], ref result3) && result3.locket == 1)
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

	private void BtnKaPaiHorizontal(GameObject objGame)
	{
		CardValue result = null;
		CardData result2 = new CardData();
		// The flag is set before the lock check, so it stays set even when a locked card is
		// rejected.
		comDate.IsSelectHeroScene = true;
		if (playerValue.GetCardBySeverID(int.Parse(objGame.name), ref result))
		{
			MyData.GetCard(result.id, out result2);
			if (result.locket == 1)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content);
				return;
			}
		}
		// HeroCardSelected is still assigned when the card was not found, and may then be null;
		// return state 0 stops here with no scene change.
		comDate.HeroCardSelected = result;
		if (comDate.gCurrBagReturnState == 0)
		{
			return;
		}
		if (comDate.gCurrBagState == 1)
		{
			// In state 5 the clicked-card id must stay as the card being awakened, so it is not
			// overwritten by the food card.
			if (comDate.gCurrBagReturnState != 5)
			{
				CardValue result3 = new CardValue();
				comDate.gCurrBagClickCardSeverId = int.Parse(objGame.name);
				comDate.nCrBCardSeverId = int.Parse(objGame.name);
				if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref result3))
				{
					comDate.gCurrBagClickCardId = result3.id;
				}
			}
			switch (comDate.gCurrBagReturnState)
			{
			case 1:
				comDate.gCurHdeployState = 2;
				comDate.gBagCardPro = result2.nPro;
				Application.LoadLevel("Hdeploy");
				break;
			case 2:
				comDate.WhereToLianHua = 2;
				// The slot index is bounds-checked; an out-of-range index skips the write but the
				// scene still loads.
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
			// State 5 records the chosen food card and goes to the awakening scene.
			case 5:
				comDate.gCurEatSkillOfCardServerId = int.Parse(objGame.name);
				Application.LoadLevel("Juexing");
				break;
			}
		}
		else
		{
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

	private void BtnZhuangBeiHorizontal(GameObject objGame)
	{
		equip result = null;
		if (playerValue.GetZhuangBeiBySeverID(int.Parse(objGame.name), ref result) && result.locket == 1)
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content);
		}
		else
		{
			if (comDate.gCurrBagReturnState == 0)
			{
				return;
			}
			int num = int.Parse(objGame.name);
			if (comDate.gCurrBagState == 2)
			{
				comDate.gCurrBagClickZhuangBeiId = num;
				if (comDate.gCurrBagReturnState == 1)
				{
					// Equipping is sent to the server directly; no scene is loaded here.
					if ((bool)msgSendToServer)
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

	private void BtnDaoJuHorizontal(GameObject objGame)
	{
		item result = null;
		if (playerValue.GetDaoJuBySeverID(int.Parse(objGame.name), ref result) && result.locket == 1)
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
				// This case assigns gCurrBagClickDaoJuId again, the same value set before the
				// switch.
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
		// The shown maximum is raised to the count when over capacity, so the label reads 12/12
		// rather than 12/10.
		nMax = ((nCount > nMax) ? nCount : nMax);
		string text = string.Empty + nCount.ToString() + "/" + nMax.ToString();
		ItemSum.GetComponent<UILabel>().text = text;
		ItemSum.gameObject.SetActive(true);
	}

	private void RefreshPageShow(int nMax)
	{
	}

	/// <summary>
	/// Page moves change the shared page number and rebuild; the lower bound is not checked here.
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
	/// The active tab is found by which child panel is active: 1 card, 2 equipment, 3 items, -1
	/// when none is active.
	/// </summary>
	private int GetActiveBag()
	{
		Transform transform = Bagparent.transform.FindChild("Card");
		if ((bool)transform && transform.gameObject.activeSelf)
		{
			return 1;
		}
		transform = Bagparent.transform.FindChild("Equipment");
		if ((bool)transform && transform.gameObject.activeSelf)
		{
			return 2;
		}
		transform = Bagparent.transform.FindChild("daoju");
		if ((bool)transform && transform.gameObject.activeSelf)
		{
			return 3;
		}
		return -1;
	}

	/// <summary>
	/// Button names map to a package key and tab index; any other name gives -1, which SetBagActive
	/// ignores, and passes a null package name on.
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

	private void SetBagActive(int index)
	{
		if (index < 0)
		{
			return;
		}
		comDate.m_nCurPage = 1;
		Transform transform = Bagparent.transform.FindChild("Card");
		Transform transform2 = Bagparent.transform.FindChild("Equipment");
		Transform transform3 = Bagparent.transform.FindChild("daoju");
		Transform transform4 = BagTopPanel.transform.FindChild("Card_B_Button");
		Transform transform5 = BagTopPanel.transform.FindChild("Item_B_Button");
		Transform transform6 = BagTopPanel.transform.FindChild("Equip_Button");
		switch (index)
		{
		// Index 0 falls through to the card tab, so the initial state 0 opens cards.
		case 0:
		case 1:
			transform.gameObject.SetActive(true);
			transform2.gameObject.SetActive(false);
			transform3.gameObject.SetActive(false);
			transform4.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
			transform5.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			transform6.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			ReFreshCardBag();
			SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
			break;
		case 2:
			transform.gameObject.SetActive(false);
			transform2.gameObject.SetActive(true);
			transform3.gameObject.SetActive(false);
			transform6.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
			transform5.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			transform4.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			// A non-zero return state means another screen is picking an entry, so the filtered
			// selection list is built instead of the full bag.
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
			transform.gameObject.SetActive(false);
			transform2.gameObject.SetActive(false);
			transform3.gameObject.SetActive(true);
			transform5.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
			transform6.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
			transform4.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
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
	/// Opens hero details for the tapped card; the entry's parent name is its server index.
	/// </summary>
	private void ClickCardFace(GameObject objGame)
	{
		comDate.gIsLookProperty = 0;
		comDate.gHdeployReturnState = 2;
		comDate.gCurHdeployState = 2;
		comDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
		comDate.nCrBCardSeverId = comDate.gCurrBagClickCardSeverId;
		CardValue result = new CardValue();
		if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref result))
		{
			comDate.gCurrBagClickCardId = result.id;
		}
		Application.LoadLevel("Hdeploy");
	}

	/// <summary>
	/// Unity calls OnDestroy, not this spelling, so this method is not called by the engine.
	/// </summary>
	private void OnDestory()
	{
		Debug.Log("OnDestory");
	}

	private void OnDisable()
	{
		Debug.Log("OnDisable");
	}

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
		rob_send_msg.SendToServer(MessageAll.Exit_Avoid);
		MessageBox.SetActive(false);
	}

	private void OnClickQueding()
	{
		Application.LoadLevel("Hupgrade2");
	}

	/// <summary>
	/// Checkbox parents are named 1..N; name 1 maps to filter slot 0. A tick clears the filter (0)
	/// and an untick sets it (1), the value saved to PlayerPrefs.
	/// </summary>
	private void OnClickSelectCard(bool isCheck)
	{
		Transform parent = UICheckbox.current.transform.parent;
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

	private void OnDuiHuanClick(GameObject obj)
	{
		// The exchange is cancelled when CheckPackage returns true.
		if (gameMain.GetComponent<CheckPackage>().CheckedPackage())
		{
			return;
		}
		int num = int.Parse(obj.transform.parent.name);
		for (int i = 0; i < playerValue.myItems.Count; i++)
		{
			if (num != playerValue.myItems[i].index)
			{
				continue;
			}
			// Only the first exchange entry whose demanded item matches is used.
			foreach (KeyValuePair<int, ChuMoDuiHuanData> chuMoDuiHuan in MyData.ChuMoDuiHuanList)
			{
				if (chuMoDuiHuan.Value.DemandItemId == playerValue.myItems[i].id)
				{
					// Exchange type 1 needs a free card slot and type 2 a free equipment slot.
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
					JsonData jsonData = new JsonData();
					jsonData["Type"] = (int)MessageAll.Boss_DuiHuanJiangLi_C2S;
					jsonData["ID"] = chuMoDuiHuan.Value.nId;
					// The request is JSON with a trailing carriage return as the message
					// terminator; the success message is shown at once, without waiting for a
					// server reply.
					string text = JsonMapper.ToJson(jsonData) + "\r";
					gameMain.GetComponent<ConnectServer>().AsyncSend(text);
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜您兑换成功");
					return;
				}
			}
		}
	}
}
