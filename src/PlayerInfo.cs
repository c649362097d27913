/*
 * Shows the player's name, level, jewels, gold and strength on NGUI labels and sprites, reading
 * the values from components on the persistent "DontDestory" object. Awake copies the before and
 * current level, exp and gold values and draws everything once. Update redraws whenever
 * ComChainingDate raises its attribute-changed flag, and keeps the avoid-fight button's two
 * sprites in step with CommonData. In the "FightBalance" scene, the gold refresh becomes iTween
 * animations that count from the pre-battle values to the current ones, driven through the private
 * callbacks at the end.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

	public GameObject playerName = null;
	public GameObject playerMoney = null;
	public GameObject playerLevel = null;
	public GameObject playerJewel = null;
	private GameObject playerStrength = null;
	private GameObject playerStrengthLable = null;
	public GameObject AvoidFightBtn = null;
	public GameObject getGold = null;
	public GameObject getExp = null;
	public GameObject expBar = null;
	public GameObject level = null;
	private GameObject msg_main = null;
	private LocatValue playerValue;
	private ComChainingDate comDate;
	private CommonData com_data;
	public NotesPlayerInfo notes;
	
	public int beforeMoney;
	public int beforeLevel;
	public int beforeExp;
	public int beforeMaxExp;
		
	public int curLevel;
	public int curEXP;
	public int maxEXP;
	public int curMoney;

	void Awake()
	{
		GameObject objDontDestory = GameObject.Find("DontDestory");
		
		com_data = objDontDestory.GetComponent<CommonData>();
		playerValue = objDontDestory.GetComponent<LocatValue>();
		comDate = objDontDestory.GetComponent<ComChainingDate>();		
		notes = objDontDestory.GetComponent<NotesPlayerInfo>();
		
		playerStrength = objDontDestory.transform.FindChild("UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Essence").gameObject;
		playerStrengthLable = objDontDestory.transform.FindChild("UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Label_jingyan").gameObject;
		
		if (playerName != null)	
		{
			playerName.GetComponent<UILabel>().text = playerValue.myName;			
		}
		
		#region Dealt with level ups
		
		{
			// The before values come from NotesPlayerInfo and the current ones from LocatValue;
			// ReFreshMoney compares the two sets to choose how to animate the battle result.
			beforeLevel = notes.BeforeLevel;
			beforeExp = notes.BeforeExp;
			beforeMaxExp = notes.BeforeFullExp;
			beforeMoney = notes.BeforeMoney;
			
			curLevel = playerValue.level;
			curEXP = playerValue.nowExp;
			maxEXP = playerValue.fullExp;
			curMoney = playerValue.gold;
		}
		#endregion
		
		ReFreshLevel();
		ReFreshJewel();
		ReFreshMoney();	
		RefreshStr();
	}
	
	// Use this for initialization
	void Start () 
	{
		GameObject objDontDestory = GameObject.Find("DontDestory");
		com_data = objDontDestory.GetComponent<CommonData>();		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Receive update information
		if (comDate && comDate.GIsChangeAttributePlayer)
		{	//Update player level
			// The flag is cleared before redrawing, so one change produces one refresh rather than
			// one per frame.
			comDate.GIsChangeAttributePlayer = false;
			ReFreshLevel();
			ReFreshJewel();
			ReFreshMoney();	
			RefreshStr();

			
			#region The Refresh prudence equipment property
			// When bag state 2 and return state 1 coincide with a pending equip, the equip flag is
			// consumed and the "Hdeploy" scene is loaded.
			if (comDate.gCurrBagState == 2 &&
				comDate.gCurrBagReturnState == 1 &&
				comDate.GIsEquipItem)
			{
				comDate.GIsEquipItem = false;
				Application.LoadLevel("Hdeploy");
			}
			#endregion
		}
		
		if (AvoidFightBtn!=null)
		{
			// Runs every frame: mianzhan1 is shown when avoid-fight is on and mianzhan0 when it is
			// off.
			if (com_data.GetAvoidFight())
			{
				AvoidFightBtn.transform.FindChild("Sprite (mianzhan1)").gameObject.SetActive(true);
				AvoidFightBtn.transform.FindChild("Sprite (mianzhan0)").gameObject.SetActive(false);
			}
			else if (!com_data.GetAvoidFight())
			{
				AvoidFightBtn.transform.FindChild("Sprite (mianzhan1)").gameObject.SetActive(false);
				AvoidFightBtn.transform.FindChild("Sprite (mianzhan0)").gameObject.SetActive(true);
			}
		}
	}
	
	public void RefreshStr()
	{
		int fullStrength = playerValue.fullStrength;
		// The divisor is floored at 1, so a zero or negative maximum gives nowStrength/1 instead
		// of a division by zero. The label below still prints the raw maximum, e.g. "30/0".
		fullStrength = fullStrength <= 0 ? 1 : fullStrength;

		if (playerStrength != null)
		{
			playerStrength.transform.GetComponent<UIFilledSprite>().fillAmount = playerValue.nowStrength /(float)fullStrength;
		}
		
		if (playerStrengthLable!=null)
		{
			string temp = playerValue.nowStrength.ToString()+"/"+playerValue.fullStrength.ToString();
			playerStrengthLable.GetComponent<UILabel>().text = temp;
		}
	}
	public void ReFreshLevel()
	{		
		if (playerLevel != null)
		{
			playerLevel.GetComponent<UILabel>().text = playerValue.level.ToString();
		}
	}
	
	public void ReFreshJewel()
	{
		if (playerJewel != null)
		{
			playerJewel.GetComponent<UILabel>().text = playerValue.jewel.ToString();
		}
	}
	
	public void ReFreshMoney()
	{
		if (playerMoney != null)
		{
			// Outside "FightBalance" the label is set directly. Inside it, the gold total counts
			// up from beforeMoney to curMoney and the gain counts up from 0, both over two
			// seconds.
			if (Application.loadedLevelName=="FightBalance")
			{
				iTween.ValueTo(gameObject,iTween.Hash("from",beforeMoney,"to",curMoney,"time",2.0f,"onUpdate","GoldAdd"));
				iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",curMoney-beforeMoney,"time",2.0f,"onUpdate","GetGold"));
				
				// Same level: the bar slides from the old fraction to the new one over three
				// seconds. For example, 40/100 to 70/100 moves the bar from 0.4 to 0.7 while the
				// gain counter runs from 0 to 30.
				if (beforeLevel==curLevel)//同一级
				{
					//Current player's empirical bar updated
					iTween.ValueTo(gameObject,iTween.Hash("from",(1.0*beforeExp)/beforeMaxExp,"to",(1.0*curEXP)/maxEXP,"time",3.0f,"onUpdate","ChangeEXPBar"));
					iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",curEXP-beforeExp,"time",3.0f,"onUpdate","GetEXP"));
				}
				else if (curLevel>beforeLevel)//发生升级
				{
					// Gained exp is the rest of the old level plus the exp held in the new one.
					// With beforeExp 80, beforeMaxExp 100, curEXP 30 and maxEXP 200, getToExp is
					// 50, percent1 is 0.4 and percent2 is 0.15.
					int getToExp = beforeMaxExp-beforeExp+curEXP;	
					
					float percent1 = 1.0f*(beforeMaxExp-beforeExp)/getToExp;
					float percent2 = (1.0f*curEXP)/maxEXP;
						
					iTween.ValueTo(gameObject,iTween.Hash("from",beforeLevel,"to",curLevel,"time",percent1*3.0f,"onUpdate","ChangeLevel"));
					iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",getToExp,"time",3.0f,"onUpdate","GetEXP"));
					
					//Current player's empirical bar updated
					iTween.ValueTo(gameObject,iTween.Hash("from",(1.0*beforeExp)/beforeMaxExp,"to",1.0,"time",percent1*3.0f,"onUpdate","ChangeEXPBar"));
					iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",percent2,"time",3.0f-percent1*3.0f,"delay",percent1*3.0f,"onUpdate","ChangeEXPBar"));
				}
			}
			else
			{
				playerMoney.GetComponent<UILabel>().text = playerValue.gold.ToString();
			}
		}
	}
	
	/// <summary>
	/// iTween calls these by name through "onUpdate", passing the current tweened value on each
	/// step.
	/// </summary>
	private void GoldAdd(int n)
	{
		playerMoney.GetComponent<UILabel>().text = n.ToString();
	}
	
	private void GetGold(int n)
	{
		getGold.GetComponent<UILabel>().text = n.ToString();
	}
	
	private void GetEXP(int n)
	{
		getExp.GetComponent<UILabel>().text = n.ToString();
	}
	
	private void ChangeEXPBar(float n)
	{
		expBar.GetComponent<UIFilledSprite>().fillAmount = n;
	}
	
	private void ChangeLevel(int n)
	{
		level.GetComponent<UILabel>().text = n.ToString();
	}
}
