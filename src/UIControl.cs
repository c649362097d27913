/*
 * Builds NGUI views of the player's header stats and of four paged bags (cards, battle heroes,
 * items, equipment) from the shared LocatValue on the DontDestory object, looking up names, prices
 * and stars in LoadData. Each bag refresh destroys the objects it made last time, which it tracks
 * in its list. It then instantiates up to 20 prefab copies for the requested page under its parent
 * transform and has the UIGrid reposition them. Awake fills the header and page 1 of the card,
 * item and equipment bags, and Update rebuilds the card bag whenever the card count changes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using LitJson;


public class UIControl : MonoBehaviour {

	public GameObject playerName;
	public GameObject playerMoney;
	public GameObject playerExp;
	public GameObject playerLevel;
	public GameObject playerJewel;
    public GameObject playerStrength;
    public GameObject playerLead;
	public GameObject playerCard;
    public GameObject heroCard;
    public GameObject ItemPre;
    public GameObject EquipPre;
	/// <summary>
	/// Shared player state from DontDestory; every label and bag here reads it directly.
	/// </summary>
	LocatValue playerValue ;


	public Transform cardFather;
    public Transform heroCardFather;
    public Transform ItemFather;
    public Transform EquipFather;
    /// <summary>
    /// Grids are looked up once in Awake. Only the card refresh checks its grid for null, so the
    /// hero, item and equipment parents need a UIGrid.
    /// </summary>
    UIGrid gridCard;
    UIGrid gridHero;
    UIGrid gridItem;
    UIGrid gridEquip;
    public List<GameObject> heroList;

    public List<GameObject> allCards;
    public List<GameObject> allHeroCard;
    public List<GameObject> allItems;
    public List<GameObject> allEquip;
    /// <summary>
    /// Card count seen at the last rebuild; Update compares it with myCards to detect a change.
    /// </summary>
    int cardBagNum;

    LoadData MyData;

    GameObject messagemain;

	/// <summary>
	/// Grids, MessageMain and the data sources are cached before any refresh runs because every
	/// refresh uses them. Clearing each list first means the first refresh has nothing to destroy.
	/// </summary>
	void Awake ()
    {
        if (cardFather != null)
        {
            gridCard = cardFather.GetComponent<UIGrid>();
        }

        if (heroCardFather != null)
        {
            gridHero = heroCardFather.GetComponent<UIGrid>();
        }

        if (ItemFather != null)
        {
            gridItem = ItemFather.GetComponent<UIGrid>();
        }
        if (EquipFather != null)
        {
            gridEquip = EquipFather.GetComponent<UIGrid>();
        }

        messagemain = GameObject.Find("MessageMain");


		GameObject dontdestroy = GameObject.Find("DontDestory");
		playerValue = dontdestroy.GetComponent<LocatValue>();
        MyData = dontdestroy.GetComponent<LoadData>();

        playerName.GetComponent<UILabel>().text = playerValue.myName;
		cardBagNum = playerValue.myCards.Count;   

		RefreshExp();
        RefreshStr();
        ReFreshLevel();
		ReFreshJewel();
		ReFreshMoney();
        ReFreshLead();

        allCards.Clear();
        ReFreshCardBag(1);

        allItems.Clear();
        ReFreshItemBag(1);

        allEquip.Clear();
        RefreshEuqipBag(1);
    }

	// Use this for initialization
	void Start ()
    {	
	}

	// Update is called once per frame
	void Update ()
    {
        // Only a change in count triggers a rebuild, and the rebuild jumps back to page 1 whatever
        // page was showing.
        if (cardBagNum != playerValue.myCards.Count)
        {
            ReFreshCardBag(1);
            cardBagNum = playerValue.myCards.Count;
        }
	}

	/// <summary>
	/// The fill is nowExp / fullExp as floats, so 30 / 120 gives 0.25. When fullExp is 0, the bar
	/// keeps its previous fill.
	/// </summary>
	public void RefreshExp()
	{
        int nFull = playerValue.fullExp;
        nFull = nFull <= 0 ? 1 : nFull;
		if(playerValue.fullExp != 0)
		{
			playerExp.transform.GetComponent<UIFilledSprite>().fillAmount = (float)(playerValue.nowExp) / (float)(playerValue.fullExp);
		}
		
	}

    public void RefreshStr()
    {
        int nFull = playerValue.fullStrength;
        nFull = nFull <= 0 ? 1 : nFull;
        if (playerValue.fullStrength != 0)
        {
            playerStrength.transform.GetComponent<UIFilledSprite>().fillAmount = (float)(playerValue.nowStrength) / (float)(playerValue.fullStrength);
        }
    }

	public void ReFreshLevel()
	{
		playerLevel.GetComponent<UILabel>().text = playerValue.level.ToString();
	}

	public void ReFreshJewel()
	{
		playerJewel.GetComponent<UILabel>().text = playerValue.jewel.ToString();
	}

	public void ReFreshMoney()
	{
		playerMoney.GetComponent<UILabel>().text = playerValue.gold.ToString();
	}

    /// <summary>
    /// Shown as current over maximum, such as 12/40.
    /// </summary>
    public void ReFreshLead()
    {
        playerLead.GetComponent<UILabel>().text = playerValue.nowlead.ToString() + "/" + playerValue.lead.ToString();
    }

    /// <summary>
    /// 刷新武将背包
    /// </summary>
    public void ReFreshCardBag(int nCurpage)
    {
        for (int i = 0 ; i < allCards.Count ; ++i)
        {
            Destroy(allCards[i].gameObject);
        }

        allCards.Clear();

        // Page n starts at index (n - 1) * 20, so page 2 covers indices 20 to 39. j counts a slot
        // even when a card id is missing from LoadData and skipped, so such a page shows fewer
        // than 20 cards.
        for (int i = ((nCurpage - 1) * 20) , j = 0; i < playerValue.myCards.Count &&  j < 20; i ++ , j++)
        {
            int ID = playerValue.myCards[i].id;
            CardData newCard = new CardData();
            if (false == MyData.GetCard(ID, out newCard))
            {
                continue;
            }
            GameObject cardObj = Instantiate(playerCard, Vector3.zero, Quaternion.identity) as GameObject;
            // The object name is the index into myCards, not the card id; the id goes to the Face
            // sprite.
            cardObj.name = (i).ToString();
            cardObj.transform.FindChild("Face").GetComponent<UISprite>().spriteName = ID.ToString();
            
            cardObj.transform.FindChild("Label(name)").GetComponent<UILabel>().text = newCard.strName;
            cardObj.transform.FindChild("Label(LV)").GetComponent<UILabel>().text = playerValue.myCards[i].level.ToString();
            cardObj.transform.FindChild("Label(money)").GetComponent<UILabel>().text = (newCard.nPrice).ToString();
            // Checkbox events go to the MessageMain object found in Awake.
            cardObj.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messagemain;

            SetCardStar(ref cardObj, newCard.nStar);

            // Assigning a parent keeps the world transform, so the local scale is reset to 1 after
            // attaching.
            cardObj.transform.parent = cardFather;
            cardObj.transform.localScale = new Vector3(1,1,1);
            cardObj.gameObject.SetActive(true);
            if (gridCard != null)
            {

                gridCard.repositionNow = true;
            }
            allCards.Add(cardObj);
        }
    }

    /// <summary>
    /// Shows Sprite1 up to the nStar-th sprite under Xingxing and hides the rest up to Sprite5. For
    /// example, nStar 3 turns on Sprite1 to Sprite3 and turns off Sprite4 and Sprite5, while nStar
    /// 0 hides all five.
    /// </summary>
    void SetCardStar(ref GameObject obj, int nStar)
    {
        Transform Xingxing = obj.transform.FindChild("Xingxing");

        int i = 0;
        for (; i < nStar; ++i)
        {
            string sp = "Sprite" + (i + 1);
            Xingxing.FindChild(sp).gameObject.SetActive(true);
        }

        for (; i < 5; ++i)
        {
            string sp = "Sprite" + (i + 1);
            Xingxing.FindChild(sp).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新出战武将列表
    /// </summary>
    public void ReFreshHeroCardBag(int nCurpage)
    {
        // Clamps the page to at least 1. It reads HP and battleValue straight from myCards without
        // a LoadData lookup, so no entry is skipped.
        nCurpage = (nCurpage < 1? 1 : nCurpage);
        for (int i = 0 ; i < allHeroCard.Count ; ++i)
        {
            Destroy(allHeroCard[i].gameObject);
        }

        allHeroCard.Clear();
    
        for (int i = ((nCurpage - 1) * 20) , j = 0 ; i < playerValue.myCards.Count && j <20 ; ++i,++j)
        {
            GameObject cardObj = Instantiate(heroCard, Vector3.zero, Quaternion.identity) as GameObject;
            cardObj.name = (i).ToString();
            cardObj.transform.FindChild("hero_Face").GetComponent<UISprite>().spriteName = playerValue.myCards[i].id.ToString();
            cardObj.transform.FindChild("hero_HP").GetComponent<UILabel>().text = (playerValue.myCards[i].life).ToString();
            cardObj.transform.FindChild("hero_Lead").GetComponent<UILabel>().text = (playerValue.myCards[i].battleValue).ToString();

            cardObj.transform.parent = heroCardFather;
            cardObj.transform.localScale = new Vector3(1,1,1);
            cardObj.gameObject.SetActive(true);
            gridHero.repositionNow = true;

            allHeroCard.Add(cardObj);
        }
    }

    /// <summary>
    /// 刷新计时读物背包
    /// </summary>
    public void ReFreshItemBag(int nCurpage)
    {
        nCurpage = (nCurpage < 1? 1 : nCurpage);
        for (int i = 0 ; i < allItems.Count ; ++i)
        {
            Destroy(allItems[i].gameObject);
        }
        allItems.Clear();

        // Here the bound 20 * nCurpage replaces a slot counter, so page 3 covers indices 40 to 59.
        // Items missing from LoadData are skipped and leave the page short.
        for (int i = ((nCurpage - 1) * 20); i < playerValue.myItems.Count && i <20*nCurpage; ++i)
        {
            int ID = playerValue.myItems[i].id;
            ItemData newItem = new ItemData();
            if (false == MyData.GetItem(ID, out newItem))
            {
                continue;
            }
            GameObject cardObj = Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
            cardObj.name = (i).ToString();
            cardObj.transform.FindChild("Sprite_ID").GetComponent<UISprite>().spriteName = ID.ToString();
            cardObj.transform.FindChild("Label_Name").GetComponent<UILabel>().text = newItem.strName;
            cardObj.transform.FindChild("Label_Money").GetComponent<UILabel>().text = newItem.nCost.ToString();
            cardObj.transform.FindChild("Label_Info").GetComponent<UILabel>().text = newItem.strIntro;

            cardObj.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messagemain;
          
            Transform go = cardObj.transform.FindChild("Sprite (suotou)");

            // The lock sprite is shown only when locket is 1; any other value hides it.
            if (playerValue.myItems[i].locket == 1)
            {
                go.gameObject.SetActive(true);
            }
            else
            {
                go.gameObject.SetActive(false);
            }

            cardObj.transform.parent = ItemFather;
            cardObj.transform.localScale = new Vector3(1, 1, 1);
            cardObj.gameObject.SetActive(true);
            gridItem.repositionNow = true;


            allItems.Add(cardObj);
        }
    }

    public void RefreshEuqipBag(int nCurpage)
    {
        nCurpage = (nCurpage < 1? 1 : nCurpage);
        for (int i = 0 ; i < allEquip.Count ; ++i)
        {
            Destroy(allEquip[i].gameObject);
        }
        allEquip.Clear();

        // Uses the same windowing as the item bag; each row shows name, price and nPhyDef from
        // LoadData.
        for (int i = ((nCurpage - 1) * 20); i < playerValue.myEquips.Count && i < 20*nCurpage; ++i)
        {

            int ID = playerValue.myEquips[i].id;
            EquipData newEquif = new EquipData();
            if (false == MyData.GetEquip(ID, out newEquif))
            {
                continue;
            }
            GameObject cardObj = Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
            
            cardObj.name = (i).ToString();
            cardObj.transform.FindChild("Label_Name").GetComponent<UILabel>().text = newEquif.strName;
            cardObj.transform.FindChild("Label_cost").GetComponent<UILabel>().text = (newEquif.nPrice).ToString();
            cardObj.transform.FindChild("Label_DF").GetComponent<UILabel>().text = (newEquif.nPhyDef).ToString();
            cardObj.transform.FindChild("Sprite_ID").GetComponent<UISprite>().spriteName = ID.ToString();
            cardObj.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messagemain;

            Transform go = cardObj.transform.FindChild("Sprite (suotou)");
            if (playerValue.myEquips[i].locket == 1)
            {
                go.gameObject.SetActive(true);
            }
            else
            {
                go.gameObject.SetActive(false);
            }

            cardObj.transform.parent = EquipFather;
            cardObj.transform.localScale = new Vector3(1, 1, 1);
            cardObj.gameObject.SetActive(true);
            gridEquip.repositionNow = true;
            allEquip.Add(cardObj);
        }
    }

}
