/*
 * Runs a screen with a main panel and two working panels, Lianhua and Shengxing, showing one at a
 * time. Awake finds the shared components on the "MessageMain" and "DontDestory" objects. It then
 * reads ComDate's WhereTo flags to either reopen a panel with earlier slot choices kept or clear
 * them. Slot buttons store a slot index and bag filter in ComDate and load the "beibao" scene.
 * When this scene loads again, the Ref methods redraw the slots by matching ComDate's server IDs
 * against playerValue's items and cards. Action clicks check gold against the cost label, copy the
 * selections into RonglianMsg and send; Update polls result flags set elsewhere, plays effects and
 * clears the slots.
 */
using UnityEngine;
using System.Collections;

public class RonglianControl : MonoBehaviour {
	/// <summary>
	/// Message sender found on "MessageMain". Selections and the chosen card ID are copied into its
	/// fields before SendMsg is called.
	/// </summary>
	private RonglianCtoSMsg RonglianMsg;
	/// <summary>
	/// Shared state on the "DontDestory" object. It carries slot selections, return flags, click
	/// indexes and results between this screen, the bag scene and the message code.
	/// </summary>
	private ComChainingDate ComDate;
	/// <summary>
	/// Player state: owned items and cards (matched by their index field), gold, and current and
	/// full strength.
	/// </summary>
	private LocatValue playerValue;
	/// <summary>
	/// Lookup tables used here: item, card, Lianhua and Shengxing data, plus the message box texts.
	/// </summary>
	private LoadData MyData;
	/// <summary>
	/// Provides the message box controller and atlas lookup by name.
	/// </summary>
	private CommonData comDateBox;

	public GameObject RonglianSurface;	//Surface for main
	public GameObject LianhuaSurface;	//Surface for lianhua
	public GameObject ShengxingSurface;	//Surface for shengxing
	
	public GameObject ShengxingJingQi;	//ShengxingJingQi
	public GameObject ShengxingJingQiLable;
    public GameObject LianHuaJingQi;
    public GameObject LianHuaJingQiLable;

	public GameObject FailpreWord;
	public GameObject SucepreWord;
	public GameObject SucepreShengXing;
	public GameObject ShengxingEffect;
	/// <summary>
	/// Sprites of the filled Shengxing slots, one entry per slot and null for empty ones. Update
	/// uses the non-null entries as start points for the effects that fly to ShengxingCenter.
	/// </summary>
	public GameObject[] ShengxingChildPos;
	public GameObject ShengxingCenter;
	
	public GameObject SucepreLianHua;
	public GameObject LianHuaEffect;
	public GameObject[] LianHuaChildPos;
	public GameObject LianHuaCenter;

	public UIAtlas			m_uaItem;
	public UIAtlas			m_uaRonglian;
	public GameObject		m_goCardFX;

	/// <summary>
	/// Star count of the selected card as last read by RefreshShengXing; 0 means no card has been
	/// read. It gates the Shengxing slot buttons, sets the bag level filter and picks the GaiLv
	/// column in RefShengXingChild.
	/// </summary>
	private int nShengxingCardStarNum;

	// Use this for initialization
	void Awake()
	{
		// Both arrays are replaced here, so anything assigned in the inspector is discarded. The
		// Ref methods write indexes 0 to 5 and Update reads 0 to 5, so the length must stay 6.
		ShengxingChildPos = new GameObject[6];
		LianHuaChildPos = new GameObject[6];

		//先把3个界面状态还原
		RonglianSurface.SetActive(true);	
		LianhuaSurface.SetActive(false);
		ShengxingSurface.SetActive(false);
		
		//找到需要的脚本
		GameObject MessageObj = GameObject.Find("MessageMain");
		// GameObject.Find matches by name. If the object or component is absent, the first use of
		// the field throws a NullReferenceException.
		RonglianMsg = MessageObj.GetComponent<RonglianCtoSMsg>();

		// The four shared components must all sit on this one object, whose name is matched
		// exactly as spelled.
		GameObject ObjBox = GameObject.Find("DontDestory");
		playerValue = ObjBox.GetComponent<LocatValue>();
		MyData = ObjBox.GetComponent<LoadData>();
		ComDate = ObjBox.GetComponent<ComChainingDate>();
		comDateBox = ObjBox.GetComponent<CommonData>();

		// A flag value of 2 reopens the Lianhua panel and keeps RonglianSID, so the earlier picks
		// are redrawn. Any other value resets every slot to -1, the empty marker that the Ref
		// methods test with "> -1".
		if(ComDate.WhereToLianHua == 2)
		{
			//记录上次操作的锁定物品，如果有就恢复为上次的内容
			OnLianHuaControlClick();
		}
		else
		{
			for(int i = 0; i < ComDate.RonglianSID.Length; ++i)
			{
				ComDate.RonglianSID[i] = -1;
			}
		}

		// Values 7 and 2 both reopen the Shengxing panel with the current card and items. If both
		// flags match, the Lianhua panel opens first and is then replaced, because each control
		// click activates only its own panel.
		if(ComDate.WhereToShengXing == 7)
		{
			OnShengXingControlClick();
		}
		else if(ComDate.WhereToShengXing == 2)
		{
			OnShengXingControlClick();
		}
		else
		{
			//记录上次操作的锁定内容，如果有就恢复为上次的内容
			for(int i = 0; i < ComDate.ShengXingItemSID.Length; ++i)
			{
				ComDate.ShengXingItemSID[i] = -1;
			}
			// -1 clears the level filter that the Shengxing slot buttons set from the card's star
			// count.
			ComDate.gFilterPropsLv = -1;
			nShengxingCardStarNum = 0;
			
			//恢复卡牌选择
			ComDate.ShengXingCardServerID = -1;
		}

		// The flags are overwritten once read. WhereToShengXing becomes 4, which matches neither 7
		// nor 2, and WhereToLianHua becomes 0, so the next load takes the reset path unless
		// something else sets them again.
		ComDate.WhereToShengXing = 4;
		ComDate.WhereToLianHua = 0;

		// -1 means no slot is waiting for a pick: slot buttons set 0 to 5 and the card button sets
		// 6 before leaving the scene. RongLianGenSID -1 shows the result slot as empty.
		ComDate.RonglianUIClickIndex = -1;
		ComDate.RongLianGenSID = -1;
	}

	// Update is called once per frame
	void Update () 
	{
		
		// Only the visible panel is handled. A result flag set while its panel is hidden stays set
		// and is played once that panel becomes active.
		if(LianhuaSurface.activeSelf)
		{
			// Set outside this class when a Lianhua reply arrives. It is handled once and cleared
			// further down in this block.
			if(ComDate.LianHuaMessageChange)
			{
				// A result item ID of 0 or more counts as success; a negative ID plays the failure
				// text.
				bool isShenG = true;
				if(ComDate.RongLianGenSID < 0)
					isShenG= false;

				// Each filled slot spawns an effect offset by -200 on z. The effect tweens to the
				// centre over 1.5 s with easeInCubic and is destroyed at 2 s, so it stays at the
				// centre for about 0.5 s.
				for(int i = 0; i < 6; ++i)
				{
					if(LianHuaChildPos[i] != null)
					{
						GameObject sucwordEffect = Instantiate(LianHuaEffect, new Vector3(LianHuaChildPos[i].transform.position.x,LianHuaChildPos[i].transform.position.y, LianHuaChildPos[i].transform.position.z - 200),Quaternion.identity)as GameObject;
						if(sucwordEffect!= null)
						{
							sucwordEffect.SetActive(true);
						}
						iTween.MoveTo(sucwordEffect,iTween.Hash("position",new Vector3(LianHuaCenter.transform.position.x, LianHuaCenter.transform.position.y,LianHuaCenter.transform.position.z-200),"time",1.5f,"easetype",iTween.EaseType.easeInCubic));

						Destroy(sucwordEffect, 2f);
					}
				}

				// Result popups are created inactive and revealed later by showEffect. On failure
				// the text appears at 3 s. On success the glow (z offset -20) appears at 1.2 s and
				// the text at 3 s; each is destroyed 3 s after it appears.
				if(!isShenG)
				{
					//失败
					GameObject failWordEffect = Instantiate(FailpreWord, new Vector3(LianHuaCenter.transform.position.x,LianHuaCenter.transform.position.y, LianHuaCenter.transform.position.z - 200),Quaternion.identity)as GameObject;
					
					failWordEffect.SetActive(false);
					
					StartCoroutine(showEffect(failWordEffect,3f,3f));
				}
				else
				{
					
					GameObject liuguangEffect = Instantiate(SucepreLianHua, new Vector3(LianHuaCenter.transform.position.x,LianHuaCenter.transform.position.y, LianHuaCenter.transform.position.z - 20),Quaternion.identity)as GameObject;
					
					liuguangEffect.SetActive(false);
					
					StartCoroutine(showEffect(liuguangEffect,1.2f,3f));

					//太牛逼了文字	
					GameObject sucwordEffect = Instantiate(SucepreWord, new Vector3(LianHuaCenter.transform.position.x,LianHuaCenter.transform.position.y, LianHuaCenter.transform.position.z - 200),Quaternion.identity)as GameObject;
					
					sucwordEffect.SetActive(false);	
					
					StartCoroutine(showEffect(sucwordEffect,3f,3f));
				}

				// Slots are cleared before redrawing, so the Lianhua panel returns to empty
				// placeholders after a request.
				for(int i = 0; i < ComDate.RonglianSID.Length; ++i)
				{
					ComDate.RonglianSID[i] = -1;
				}

				ComDate.LianHuaMessageChange	= false;
				RefLianHuaChild();
				// RefU6 runs while RongLianGenSID still holds the result, so the new item's icon
				// is shown. Resetting it first would show the placeholder instead.
				RefU6();
				ComDate.RongLianGenSID = -1;
			}
		}
		
		if(ShengxingSurface.activeSelf)
		{
			// -1 means idle, 0 success and 1 failure. Any other value plays only the fly-in
			// effects, then is reset like the others.
			if(ComDate.ShengxingResult != -1)
			{
				for (int i = 0; i < 6; ++i)
				{
					if(ShengxingChildPos[i] != null)
					{
						GameObject sucwordEffect = Instantiate(ShengxingEffect, new Vector3(ShengxingChildPos[i].transform.position.x,ShengxingChildPos[i].transform.position.y, ShengxingChildPos[i].transform.position.z - 200),Quaternion.identity)as GameObject;
						if(sucwordEffect != null)
						{
							sucwordEffect.SetActive(true);
						}
						iTween.MoveTo(sucwordEffect,iTween.Hash("position",new Vector3(ShengxingCenter.transform.position.x, ShengxingCenter.transform.position.y,ShengxingCenter.transform.position.z-200),"time",1.5f,"easetype",iTween.EaseType.easeInCubic));
						
						Destroy(sucwordEffect, 2f);
					}
				}

				// On success the glow is revealed at 0.8 s and the text at 3 s; each is destroyed
				// 3 s after appearing.
				if(ComDate.ShengxingResult == 0)
				{
					//成功
					//描边光颖
					GameObject liuguangEffect = Instantiate(SucepreShengXing, new Vector3(ShengxingCenter.transform.position.x,ShengxingCenter.transform.position.y, ShengxingCenter.transform.position.z - 20),Quaternion.identity)as GameObject;
					
					liuguangEffect.SetActive(false);
					
					StartCoroutine(showEffect(liuguangEffect,0.8f,3f));
					//太牛逼了文字	
					GameObject sucwordEffect = Instantiate(SucepreWord, new Vector3(ShengxingCenter.transform.position.x,ShengxingCenter.transform.position.y, ShengxingCenter.transform.position.z - 200),Quaternion.identity)as GameObject;
					
					sucwordEffect.SetActive(false);	
					
					StartCoroutine(showEffect(sucwordEffect,3f,3f));
				}
				else if(ComDate.ShengxingResult == 1)
				{
					//失败
					GameObject failWordEffect = Instantiate(FailpreWord, new Vector3(ShengxingCenter.transform.position.x,ShengxingCenter.transform.position.y, ShengxingCenter.transform.position.z - 200),Quaternion.identity)as GameObject;
					
					failWordEffect.SetActive(false);
					
					StartCoroutine(showEffect(failWordEffect,3f,3f));
				}

				// The item slots are cleared but ShengXingCardServerID is kept. The card is
				// therefore reloaded from playerValue.myCards by the same server ID.
				ComDate.ShengxingResult = -1;
				
				for(int i = 0; i < ComDate.ShengXingItemSID.Length; ++i)
				{
					ComDate.ShengXingItemSID[i] = -1;
				}
				
				// RefreshShengXing runs first so nShengxingCardStarNum is current when
				// RefShengXingChild picks the GaiLv column.
				RefreshShengXing();
				RefShengXingChild();
			}
		}
	}

	/// <summary>
	/// Waits, then activates the object and schedules its destruction. The null check uses Unity's
	/// overloaded equality, so an object destroyed during the wait is skipped. If this component is
	/// destroyed first, the coroutine stops and the object stays inactive.
	/// </summary>
	IEnumerator showEffect(GameObject obj,float Waittime,float Destroytime)
	{
		yield return new WaitForSeconds(Waittime);
		
		if(obj!= null)
		{
			obj.SetActive(true);
			
			Destroy(obj,Destroytime);
		}
	}
	
	public void DestryShengXingEffect(GameObject obj)
	{
		// Unity's bool conversion is false for both null and destroyed objects, so calling this
		// twice on one object does nothing the second time.
		if(obj)
		{
			Destroy(obj);
		}
	}

	private void RefShengXingJingQi()
	{
		// Bar fill is nowStrength / fullStrength. For example, 30 of 60 gives 0.5. The divisor is
		// raised to 1 when fullStrength is 0 or less, which avoids dividing by zero.
		int fullJingQi = playerValue.fullStrength;
		
		fullJingQi = fullJingQi <= 0 ? 1 : fullJingQi;
		
		
		if(ShengxingJingQi != null)
		{
			ShengxingJingQi.transform.GetComponent<UIFilledSprite>().fillAmount = playerValue.nowStrength / (float)fullJingQi;
		}
		
		if(ShengxingJingQiLable)
		{
			// The label shows the raw values, for example "30/60", including an unclamped
			// fullStrength.
			string strJingQi = playerValue.nowStrength.ToString() + "/" + playerValue.fullStrength.ToString();
			ShengxingJingQiLable.GetComponent<UILabel>().text = strJingQi;
		}
	}

	private void RefLianHuaJingQi()
	{
		// Same calculation as RefShengXingJingQi, applied to the Lianhua panel's bar and label.
		int fullJingQi = playerValue.fullStrength;
		
		fullJingQi = fullJingQi <= 0 ? 1 : fullJingQi;
		
		
		if(LianHuaJingQi != null)
		{
			LianHuaJingQi.transform.GetComponent<UIFilledSprite>().fillAmount = playerValue.nowStrength / (float)fullJingQi;
		}
		
		if(LianHuaJingQiLable)
		{
			string strJingQi = playerValue.nowStrength.ToString() + "/" + playerValue.fullStrength.ToString();
			LianHuaJingQiLable.GetComponent<UILabel>().text = strJingQi;
		}
	}
	
	private void OnBackControlClick()
	{
		//回到母界面 
		ComDate.WhereToLianHua = 0;

		//恢复卡牌选择
		ComDate.ShengXingCardServerID = -1;

		ComDate.RonglianUIClickIndex = -1;
		nShengxingCardStarNum = 0;
		
		for(int i = 0; i < ComDate.RonglianSID.Length; ++i)
		{
			ComDate.RonglianSID[i] = -1;
		}
		
		for(int i = 0; i < ComDate.ShengXingItemSID.Length; ++i)
		{
			ComDate.ShengXingItemSID[i] = -1;
		}
		
		RonglianSurface.SetActive(true);	
		LianhuaSurface.SetActive(false);
		ShengxingSurface.SetActive(false);
	}
	
	private void OnLianHuaControlClick()
	{
		// Shows only the Lianhua panel, then redraws strength, the six input slots and the result
		// slot. Awake also calls this to reopen the panel.
		RonglianSurface.SetActive(false);	
		LianhuaSurface.SetActive(true);
		ShengxingSurface.SetActive(false);

		RefLianHuaJingQi();
		RefLianHuaChild();
		RefU6();
	}
	
	private void OnShengXingControlClick()
	{
		// Shows only the Shengxing panel. RefreshShengXing runs before RefShengXingChild so the
		// star count is set before the rates are summed.
		RonglianSurface.SetActive(false);	
		LianhuaSurface.SetActive(false);
		ShengxingSurface.SetActive(true);
		
		RefShengXingJingQi();
		RefreshShengXing();
		RefShengXingChild();
	}
	
	private void OnLianHuaClick()
	{
		// The cost is read back from the label that RefLianHuaChild wrote. int.Parse throws if the
		// label holds anything but an integer. Cost 200 with 150 gold shows the no-gold message;
		// gold equal to the cost passes.
		int hasmoney = int.Parse(LianhuaSurface.transform.FindChild("lianhuaChild/Label_xiaohaoqian").GetComponent<UILabel>().text);
		if(hasmoney > playerValue.gold)
		{
			//没钱直接返回
			comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.NoGold].Content);
			return;
		}

		// No request is sent when all six slots are -1.
		bool bItem = false;
		for(int i = 0; i < ComDate.RonglianSID.Length; ++i)
		{
			if(ComDate.RonglianSID[i] != -1)
			{
				bItem = true;
				break;
			}
		}

		if(!bItem)
		{
			return;
		}

		// CopyTo writes all of RonglianSID into CurrentSelectItem from index 0, so that array must
		// be at least as long or an exception is thrown. The slots are then cleared in data only;
		// icons stay until Update handles the reply.
		ComDate.RonglianSID.CopyTo( RonglianMsg.CurrentSelectItem,0);
		RonglianMsg.SendMsg(MessageAll.Ronglian_LianHua_C2S);//发送C2S

		for(int i = 0; i < ComDate.RonglianSID.Length; ++i)
		{
			ComDate.RonglianSID[i] = -1;
		}

	}
	
	void SetShuoMingLabStr(string tmpstr)
	{
		// Writes the Lianhua description text computed in RefLianHuaChild.
		LianhuaSurface.transform.FindChild("lianhuaChild/Label(jieguoxianshi)").GetComponent<UILabel>().text = tmpstr;
	}
	void SetShengXingGaiLvLabStr(string tmpstr)
	{
		// Writes the Shengxing rate text computed in RefShengXingChild.
		ShengxingSurface.transform.FindChild("shengxingChild/Label(shuzi)").GetComponent<UILabel>().text = tmpstr;
	}
	
	/////////////////////////////////////////////////////////
	void OnUi1Click()
	{
		//前往背包界面
		if(LianhuaSurface.activeSelf)
		{
			// Six slot handlers share this body and differ only in the RonglianUIClickIndex they
			// store (0 to 5). On the Lianhua panel the bag filter type is 10 and the return state
			// is 2. On the Shengxing panel a card must be loaded; the filter uses types 3 and 4
			// with the card's star count as level and return state 3. With neither panel visible
			// nothing happens.
			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 10;	//炼化
			ComDate.gCurrBagReturnState = 2;
		}
		else if(ShengxingSurface.activeSelf)
		{
			// A star count of 0 means RefreshShengXing has not read a card, so the player is told
			// to pick one and the scene does not change.
			if(nShengxingCardStarNum <= 0)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content);
				return;
			}

			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 3;
			ComDate.gBagPropsType2	= 4;	//升星
			ComDate.gFilterPropsLv	= nShengxingCardStarNum;
			ComDate.gCurrBagReturnState = 3;
		}
		else
		{
			return;
		}
			
		// The index is written only after the checks pass, so a rejected click leaves the previous
		// index in place.
		ComDate.RonglianUIClickIndex	= 0;
		// Loading a level tears down this screen, and Awake rebuilds its fields on return.
		// Anything needed afterwards must therefore live in ComDate.
		Application.LoadLevel("beibao");
	}
	
	void OnUi2Click()
	{
		//前往背包界面
		if(LianhuaSurface.activeSelf)
		{
			ComDate.gCurrBagState = 3;
			ComDate.gBagPropsType = 10;	//炼化
			ComDate.gCurrBagReturnState = 2;
		}
		else if(ShengxingSurface.activeSelf)
		{
			if(nShengxingCardStarNum <= 0)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content);
				return;
			}

			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 3;
			ComDate.gBagPropsType2	= 4;	//升星
			ComDate.gFilterPropsLv	= nShengxingCardStarNum;
			ComDate.gCurrBagReturnState = 3;
		}
		else
		{
			return;
		}
		// Same as OnUi1Click but stores slot index 1.
		ComDate.RonglianUIClickIndex	= 1;
		Application.LoadLevel("beibao");
	}
	
	void OnUi3Click()
	{
		//前往背包界面
		if(LianhuaSurface.activeSelf)
		{
			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 10;	//炼化
			ComDate.gCurrBagReturnState = 2;
		}
		else if(ShengxingSurface.activeSelf)
		{
			if(nShengxingCardStarNum <= 0)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content);
				return;
			}

			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 3;
			ComDate.gBagPropsType2	= 4;	//升星
			ComDate.gFilterPropsLv	= nShengxingCardStarNum;
			ComDate.gCurrBagReturnState = 3;
		}
		else
		{
			return;
		}
		// Same as OnUi1Click but stores slot index 2.
		ComDate.RonglianUIClickIndex	= 2;
		Application.LoadLevel("beibao");
	}
	
	void OnUi4Click()
	{
		//前往背包界面
		if(LianhuaSurface.activeSelf)
		{
			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 10;	//炼化
			ComDate.gCurrBagReturnState = 2;
		}
		else if(ShengxingSurface.activeSelf)
		{
			if(nShengxingCardStarNum <= 0)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content);
				return;
			}

			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 3;
			ComDate.gBagPropsType2	= 4;	//升星
			ComDate.gFilterPropsLv	= nShengxingCardStarNum;
			ComDate.gCurrBagReturnState = 3;
		}
		else
		{
			return;
		}
		// Same as OnUi1Click but stores slot index 3.
		ComDate.RonglianUIClickIndex	= 3;
		Application.LoadLevel("beibao");
	}
	
	void OnUi5Click()
	{
		//前往背包界面
		if(LianhuaSurface.activeSelf)
		{
			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 10;	//炼化
			ComDate.gCurrBagReturnState = 2;
		}
		else if(ShengxingSurface.activeSelf)
		{
			if(nShengxingCardStarNum <= 0)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content);
				return;
			}

			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 3;
			ComDate.gBagPropsType2	= 4;	//升星
			ComDate.gFilterPropsLv	= nShengxingCardStarNum;
			ComDate.gCurrBagReturnState = 3;
		}
		else
		{
			return;
		}
		// Same as OnUi1Click but stores slot index 4.
		ComDate.RonglianUIClickIndex	= 4;
		Application.LoadLevel("beibao");
	}
	
	void OnUi6Click()
	{
		//前往背包界面
		if(LianhuaSurface.activeSelf)
		{
			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 10;	//炼化
			ComDate.gCurrBagReturnState = 2;
		}
		else if(ShengxingSurface.activeSelf)
		{
			if(nShengxingCardStarNum <= 0)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content);
				return;
			}

			ComDate.gCurrBagState	= 3;
			ComDate.gBagPropsType	= 3;
			ComDate.gBagPropsType2	= 4;	//升星
			ComDate.gFilterPropsLv	= nShengxingCardStarNum;
			ComDate.gCurrBagReturnState = 3;
		}
		else
		{
			return;
		}
		// Same as OnUi1Click but stores slot index 5, which RefLianHuaChild draws in the U7
		// widgets.
		ComDate.RonglianUIClickIndex	= 5;
		Application.LoadLevel("beibao");
	}

	void RefU6()
	{
		// Draws the Lianhua result slot. The value is passed straight to GetItem as an item ID and
		// is not matched against myItems. If that lookup fails, the method returns and the slot
		// keeps whatever it showed before.
		int itemServerid = ComDate.RongLianGenSID;

		if(itemServerid >= 0)
		{
			ItemData data = new ItemData();

			if(!MyData.GetItem(itemServerid, out data))
			{
				return;
			}

			LianhuaSurface.transform.FindChild("lianhuaChild/U6/Sprite6 (yxdiwen)").GetComponent<UISprite>().spriteName = data.strIcon;
			LianhuaSurface.transform.FindChild("lianhuaChild/U6/Button_6/Background").gameObject.SetActive(true);
		}
		else
		{
			// The empty state hides the button background, sets the placeholder sprite and
			// normalises any negative value to -1.
			LianhuaSurface.transform.FindChild("lianhuaChild/U6/Button_6/Background").gameObject.SetActive(false);
			LianhuaSurface.transform.FindChild("lianhuaChild/U6/Sprite6 (yxdiwen)").GetComponent<UISprite>().spriteName = "rongliansuiji";
			ComDate.RongLianGenSID = -1;
		}
	}

	//**************炼化的界面控件
	void RefLianHuaChild()
	{
		// Reads the six Lianhua selections; -1 means empty. For each filled slot, myItems is
		// searched for the entry whose index equals the selection. That entry's id gives ItemData,
		// whose level gives LianHuaData. The slot then shows the icon, hides the plus sign and
		// records its sprite for Update's effects.
		int iServerChild1		= ComDate.RonglianSID[0];
		int iServerChild2		= ComDate.RonglianSID[1];
		int iServerChild3		= ComDate.RonglianSID[2];
		int iServerChild4		= ComDate.RonglianSID[3];
		int iServerChild5		= ComDate.RonglianSID[4];
		int iServerChild6		= ComDate.RonglianSID[5];

		string strSueDes		= string.Empty;
		int nSucGaiLv			= 0;

		//先清除掉挂载的物件信息，必须这样做
		for(int i = 0; i < 6; ++i)
		{
			// Positions are cleared first so a slot that has become empty, or whose lookup now
			// fails, no longer spawns a fly-in effect in Update.
			if(LianHuaChildPos[i] != null)
			{
				LianHuaChildPos[i] = null;
			}
		}

		// Holds the level of the first resolved slot in slot order; only that level picks the cost
		// and description. For example, levels 7 then 3 give tmplv 7, so the cost is 200. If no
		// slot resolves, it stays -1.
		int tmplv = -1;

		// If no item matches, or either data lookup fails, the loop breaks. The slot's sprites are
		// then left as they were, with no icon or placeholder written, and no position is
		// recorded.
		if(iServerChild1 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild1 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;

					ItemData itemdata = new ItemData();

					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					LianHuaData lianhuadata = new LianHuaData();

					if(!MyData.GetLianHuaData(itemdata.lv, out lianhuadata))
						break;

					if(tmplv == -1)
					{
						tmplv = itemdata.lv;
					}

					// Each resolved slot adds its level's nRate to the success rate.
					nSucGaiLv += lianhuadata.nRate;

					//在这里显示图标
					LianhuaSurface.transform.FindChild("lianhuaChild/U1/Sprite1 (yxdiwen)").GetComponent<UISprite>().spriteName = itemdata.strIcon;

					//在这里隐藏加号
					LianhuaSurface.transform.FindChild("lianhuaChild/U1/Button_1/Sprite (jihao)").gameObject.SetActive(false);
					LianHuaChildPos[0] = LianhuaSurface.transform.FindChild("lianhuaChild/U1/Sprite1 (yxdiwen)").gameObject;
					break;
				}
			}
		}
		else
		{
			// Empty slot: frame and button placeholders, with the plus sign shown again.
			LianhuaSurface.transform.FindChild("lianhuaChild/U1/Sprite1 (yxdiwen)").GetComponent<UISprite>().spriteName = "kapaidikuang";
			LianhuaSurface.transform.FindChild("lianhuaChild/U1/Button_1/Background").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
			LianhuaSurface.transform.FindChild("lianhuaChild/U1/Button_1/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		// Slots 2 to 6 repeat the slot 1 steps with their own widgets and position index.
		if(iServerChild2 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild2 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid , out itemdata))
						break;				
					
					LianHuaData lianhuadata = new LianHuaData();
					
					if(!MyData.GetLianHuaData(itemdata.lv, out lianhuadata))
						break;

					if(tmplv == -1)
					{
						tmplv = itemdata.lv;
					}

					nSucGaiLv += lianhuadata.nRate;
					//在这里显示图标
					LianhuaSurface.transform.FindChild("lianhuaChild/U2/Sprite2 (yxdiwen)").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					LianhuaSurface.transform.FindChild("lianhuaChild/U2/Button_2/Sprite (jihao)").gameObject.SetActive(false);
					LianHuaChildPos[1] = LianhuaSurface.transform.FindChild("lianhuaChild/U2/Sprite2 (yxdiwen)").gameObject;
					break;
					
				}
			}
		}
		else
		{
			LianhuaSurface.transform.FindChild("lianhuaChild/U2/Sprite2 (yxdiwen)").GetComponent<UISprite>().spriteName = "kapaidikuang";
			LianhuaSurface.transform.FindChild("lianhuaChild/U2/Button_2/Background").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
			LianhuaSurface.transform.FindChild("lianhuaChild/U2/Button_2/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild3 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild3 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					LianHuaData lianhuadata = new LianHuaData();
					
					if(!MyData.GetLianHuaData(itemdata.lv, out lianhuadata))
						break;

					if(tmplv == -1)
					{
						tmplv = itemdata.lv;
					}
						
					nSucGaiLv += lianhuadata.nRate;
					//在这里显示图标
					LianhuaSurface.transform.FindChild("lianhuaChild/U3/Sprite3 (yxdiwen)").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					LianhuaSurface.transform.FindChild("lianhuaChild/U3/Button_3/Sprite (jihao)").gameObject.SetActive(false);
					LianHuaChildPos[2] = LianhuaSurface.transform.FindChild("lianhuaChild/U3/Sprite3 (yxdiwen)").gameObject;
					break;
					
				}
			}
		}
		else
		{
			LianhuaSurface.transform.FindChild("lianhuaChild/U3/Sprite3 (yxdiwen)").GetComponent<UISprite>().spriteName = "kapaidikuang";
			LianhuaSurface.transform.FindChild("lianhuaChild/U3/Button_3/Background").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
			LianhuaSurface.transform.FindChild("lianhuaChild/U3/Button_3/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild4 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild4 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					LianHuaData lianhuadata = new LianHuaData();
					
					if(!MyData.GetLianHuaData(itemdata.lv, out lianhuadata))
						break;

					if(tmplv == -1)
					{
						tmplv = itemdata.lv;
					}
						
					nSucGaiLv += lianhuadata.nRate;
					//在这里显示图标
					LianhuaSurface.transform.FindChild("lianhuaChild/U4/Sprite4 (yxdiwen)").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					LianhuaSurface.transform.FindChild("lianhuaChild/U4/Button_4/Sprite (jihao)").gameObject.SetActive(false);
					LianHuaChildPos[3] = LianhuaSurface.transform.FindChild("lianhuaChild/U4/Sprite4 (yxdiwen)").gameObject;
					break;
					
				}
			}
		}
		else
		{
			LianhuaSurface.transform.FindChild("lianhuaChild/U4/Sprite4 (yxdiwen)").GetComponent<UISprite>().spriteName = "kapaidikuang";
			LianhuaSurface.transform.FindChild("lianhuaChild/U4/Button_4/Background").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
			LianhuaSurface.transform.FindChild("lianhuaChild/U4/Button_4/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild5 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild5 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					LianHuaData lianhuadata = new LianHuaData();
					
					if(!MyData.GetLianHuaData(itemdata.lv, out lianhuadata))
						break;

					if(tmplv == -1)
					{
						tmplv = itemdata.lv;
					}
						
					nSucGaiLv += lianhuadata.nRate;
					//在这里显示图标
					LianhuaSurface.transform.FindChild("lianhuaChild/U5/Sprite5 (yxdiwen)").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					LianhuaSurface.transform.FindChild("lianhuaChild/U5/Button_5/Sprite (jihao)").gameObject.SetActive(false);
					LianHuaChildPos[4] = LianhuaSurface.transform.FindChild("lianhuaChild/U5/Sprite5 (yxdiwen)").gameObject;
					break;
					
				}
			}
		}
		else
		{
			LianhuaSurface.transform.FindChild("lianhuaChild/U5/Sprite5 (yxdiwen)").GetComponent<UISprite>().spriteName = "kapaidikuang";
			LianhuaSurface.transform.FindChild("lianhuaChild/U5/Button_5/Background").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
			LianhuaSurface.transform.FindChild("lianhuaChild/U5/Button_5/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild6 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild6 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					LianHuaData lianhuadata = new LianHuaData();
					
					if(!MyData.GetLianHuaData(itemdata.lv, out lianhuadata))
						break;

					if(tmplv == -1)
					{
						tmplv = itemdata.lv;
					}	
						
					nSucGaiLv += lianhuadata.nRate;
					//在这里显示图标
					LianhuaSurface.transform.FindChild("lianhuaChild/U7/Sprite7 (yxdiwen)").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					LianhuaSurface.transform.FindChild("lianhuaChild/U7/Button_7/Sprite (jihao)").gameObject.SetActive(false);
					// The sixth selection is drawn in the U7 widgets, because U6 is the result
					// slot that RefU6 fills.
					LianHuaChildPos[5] = LianhuaSurface.transform.FindChild("lianhuaChild/U7/Sprite7 (yxdiwen)").gameObject;
					break;
					
				}
			}
		}
		else
		{
			LianhuaSurface.transform.FindChild("lianhuaChild/U7/Sprite7 (yxdiwen)").GetComponent<UISprite>().spriteName = "kapaidikuang";
			LianhuaSurface.transform.FindChild("lianhuaChild/U7/Button_7/Background").GetComponent<UISprite>().spriteName = "xioyudouicon_01";
			LianhuaSurface.transform.FindChild("lianhuaChild/U7/Button_7/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		// The summed rate is clamped to 0 to 100. For example, three slots of 40 give 120, which
		// is shown as 100.
		if(nSucGaiLv > 100)
		{
			nSucGaiLv = 100;
		}
		else if(nSucGaiLv < 0)
		{
			nSucGaiLv = 0;
		}

		int nTmpGold = 0;
		// Level bands set the cost: 1–5 costs 100, 6–10 costs 200, 11–15 costs 300 and 16–20 costs
		// 400. tmplv -1 or any level outside 1–20 gives an empty description and cost 0.
		if(tmplv > 0 && tmplv <= 5)
		{
			strSueDes = "有几率获得一级升星丹.";
			//消耗的钱
			nTmpGold = 100;
		}
		else if(tmplv > 5 && tmplv <= 10)
		{
			strSueDes = "有几率获得二级升星丹.";
			//消耗的钱
			nTmpGold = 200;
		}
		else if(tmplv > 10 && tmplv <= 15)
		{
			strSueDes = "有几率获得三级升星丹.";
			//消耗的钱
			nTmpGold = 300;
		}
		else if(tmplv > 15 && tmplv <= 20)
		{
			strSueDes = "有几率获得四级升星丹.";
			//消耗的钱
			nTmpGold = 400;
		}
		else
		{
			strSueDes = string.Empty;
			//消耗的钱
			nTmpGold = 0;
		}

		SetShuoMingLabStr(strSueDes);
		LianhuaSurface.transform.FindChild("lianhuaChild/Label(shuzi)").GetComponent<UILabel>().text = nSucGaiLv.ToString() + " %";//概率显示
		// OnLianHuaClick parses this label, so it must hold only the integer cost.
		LianhuaSurface.transform.FindChild("lianhuaChild/Label_xiaohaoqian").GetComponent<UILabel>().text = nTmpGold.ToString();//消耗
	}

	/////炼化的界面控件
	/////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////
	//升星的界面控件

	void OnShengXingKaPaiClick()
	{
		// Picking a card clears all Shengxing item slots, stores click index 6 and loads the
		// "Hinfo" scene.
		for(int i = 0; i < ComDate.ShengXingItemSID.Length; ++i)
		{
			ComDate.ShengXingItemSID[i] = -1;
		}

		ComDate.RonglianUIClickIndex	= 6;
		Application.LoadLevel("Hinfo");
	}
	
	/// <summary>
	/// Redraws the card slot from ShengXingCardServerID. The ID -1 shows placeholders and sets the
	/// cost to "0"; this path leaves nShengxingCardStarNum unchanged.
	/// </summary>
	public void RefreshShengXing()
	{
		//得到server卡牌
		int serverID = ComDate.ShengXingCardServerID;

		if(serverID == -1)
		{
			//卡牌情况
			ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_job").gameObject.SetActive(false);
			ShengxingSurface.transform.FindChild("shengxingChild/kapai/jingying").gameObject.SetActive(false);
			
			string strname	= string.Empty;
			// Star sprites 1 to 5 are hidden for the empty card slot.
			for(int i = 1; i < 6; ++i)
			{
				strname = "shengxingChild/kapai/xingxing/Sprite_" + i.ToString();
				ShengxingSurface.transform.FindChild(strname).gameObject.SetActive(false);
			}

			UIAtlas atlas = null;
			// The atlas is swapped only when the lookup returns one; otherwise the sprite keeps
			// its current atlas.
			comDateBox.GetAtlasByName("kapai",out atlas);
			
			if(atlas != null)
			{
				ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_kapai").GetComponent<UISprite>().atlas = atlas;
			}
			
			m_goCardFX.SetActive(false);

			ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_kapai").GetComponent<UISprite>().spriteName = "kapai_dixq";
			ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_001";

			ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "0";//消耗
			return;
		}

		// The card is matched by index in myCards and its CardData fetched by id. If nothing
		// matches or GetCard fails, the slot and star count keep their previous state.
		for(int i = 0; i < playerValue.myCards.Count; ++i)
		{
			//根据index匹配出对应的父辈 document，是哪一张
			int myCardindex = playerValue.myCards[i].index;
			if(serverID == myCardindex)
			{
				int myCardid = playerValue.myCards[i].id;
				
				CardData carddata = new CardData();
				
				//根据ID找到对应的数据
				if(!MyData.GetCard(myCardid, out carddata))
					break;
				
				nShengxingCardStarNum = carddata.nStar;

				string strname	= string.Empty;
				// Star sprites 1 to nStar are switched on; for example, 3 stars enable Sprite_1 to
				// Sprite_3. Sprites above the count are not switched off here.
				for(int j = 1; j < nShengxingCardStarNum + 1; ++j)
				{
					strname = "shengxingChild/kapai/xingxing/Sprite_" + j.ToString();
					ShengxingSurface.transform.FindChild(strname).gameObject.SetActive(true);
				}

				UIAtlas atlas = null;
				comDateBox.GetAtlasByName(carddata.strImgTuJi,out atlas);
				
				if(atlas != null)
				{
					ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_kapai").GetComponent<UISprite>().atlas = atlas;
				}

				ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_kapai").GetComponent<UISprite>().spriteName = carddata.strImg;

				// Star count picks the frame and cost: 1 costs 300, 2 costs 500, 3 costs 700 and 4
				// costs 900. The card effect is on for 4 and 5. For 5 the cost label is not
				// written, so it keeps its last text.
				if(nShengxingCardStarNum == 1)
				{
					m_goCardFX.SetActive(false);
					ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_001";
					ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "300";//消耗
				}
				else if(nShengxingCardStarNum == 2)
				{
					m_goCardFX.SetActive(false);
					ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_002";
					ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "500";//消耗
				}
				else if(nShengxingCardStarNum == 3)
				{
					m_goCardFX.SetActive(false);
					ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_003";
					ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "700";//消耗
				}
				else if(nShengxingCardStarNum == 4)
				{
					m_goCardFX.SetActive(true);
					ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_004";
					ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "900";//消耗

				}	
				else if(nShengxingCardStarNum == 5)
				{
					m_goCardFX.SetActive(true);
					ShengxingSurface.transform.FindChild("shengxingChild/kapai/Sprite_biankuang").GetComponent<UISprite>().spriteName = "dikuang_005";

				}
				break;
			}
		}
	}

	//**************升星的界面控件
	void RefShengXingChild()
	{
		// Same slot matching as RefLianHuaChild, but each item's ShengXingData is looked up by
		// item type and level. Its GaiLv entry for the card's star count is summed only for star
		// counts 1 to 4. For example, 2 stars and two items with GaiLv[1] = 30 give 60%.
		int iServerChild1			= ComDate.ShengXingItemSID[0];
		int iServerChild2			= ComDate.ShengXingItemSID[1];
		int iServerChild3			= ComDate.ShengXingItemSID[2];
		int iServerChild4			= ComDate.ShengXingItemSID[3];
		int iServerChild5			= ComDate.ShengXingItemSID[4];
		int iServerChild6			= ComDate.ShengXingItemSID[5];
		
		string strSueDes	= string.Empty;
		int nSucGaiLv		= 0;
		
		//先清除掉挂载的物件信息，必须这样做
		for(int i = 0; i < 6; ++i)
		{
			// Positions are cleared first so Update animates only the slots filled in this redraw.
			if(ShengxingChildPos[i] != null)
			{
				ShengxingChildPos[i] = null;
			}
		}
		
		// Filled slots use the item atlas and empty ones the m_uaRonglian atlas with a
		// placeholder. Each slot shares one sprite between both states, so the atlas is set every
		// time.
		if(iServerChild1 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild1 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					ShengXingData shengxingdata = new ShengXingData();
					
					if(!MyData.GetShengXingData(itemdata.nType, itemdata.lv, out shengxingdata))
						break;

					//判断下卡牌星级跟物品星级
					if(nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
					{
						// Star counts 0 or 5 skip this step, so the rate stays 0 unless other
						// slots add to it.
						nSucGaiLv += shengxingdata.GaiLv[nShengxingCardStarNum - 1];
					}
					//在这里显示图标
					ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaItem;
					ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite").GetComponent<UISprite>().spriteName = itemdata.strIcon;

					//在这里隐藏加号
					ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite (jihao)").gameObject.SetActive(false);
					ShengxingChildPos[0] = ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite").gameObject;
					break;
					
				}
			}
		}
		else
		{
			ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaRonglian;
			ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite").GetComponent<UISprite>().spriteName = "danyaodiwen";
			ShengxingSurface.transform.FindChild("shengxingChild/U1/Button_hero/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild2 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild2 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;

					ShengXingData shengxingdata = new ShengXingData();
					
					if(!MyData.GetShengXingData(itemdata.nType, itemdata.lv, out shengxingdata))
						break;
					
					//判断下卡牌星级跟物品星级
					if(nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
					{
						nSucGaiLv += shengxingdata.GaiLv[nShengxingCardStarNum - 1];
					}
					//在这里显示图标
					ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaItem;
					ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite (jihao)").gameObject.SetActive(false);
					ShengxingChildPos[1] = ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite").gameObject;
					break;
					
				}
			}
		}
		else
		{
			ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaRonglian;
			ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite").GetComponent<UISprite>().spriteName = "danyaodiwen";
			ShengxingSurface.transform.FindChild("shengxingChild/U2/Button_hero/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild3 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild3 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;
					
					ShengXingData shengxingdata = new ShengXingData();
					
					if(!MyData.GetShengXingData(itemdata.nType, itemdata.lv, out shengxingdata))
						break;
					
					//判断下卡牌星级跟物品星级
					if(nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
					{
						nSucGaiLv += shengxingdata.GaiLv[nShengxingCardStarNum - 1];
					}
					//在这里显示图标
					ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaItem;
					ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite (jihao)").gameObject.SetActive(false);
					ShengxingChildPos[2] = ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite").gameObject;
					break;
					
				}
			}
		}
		else
		{
			ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaRonglian;
			ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite").GetComponent<UISprite>().spriteName = "danyaodiwen";
			ShengxingSurface.transform.FindChild("shengxingChild/U3/Button_hero/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild4 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild4 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;
					
					ShengXingData shengxingdata = new ShengXingData();
					
					if(!MyData.GetShengXingData(itemdata.nType, itemdata.lv, out shengxingdata))
						break;
					
					//判断下卡牌星级跟物品星级
					if(nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
					{
						nSucGaiLv += shengxingdata.GaiLv[nShengxingCardStarNum - 1];
					}
					//在这里显示图标
					ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaItem;
					ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite (jihao)").gameObject.SetActive(false);
					ShengxingChildPos[3] = ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite").gameObject;
					break;

				}
			}
		}
		else
		{
			ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaRonglian;
			ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite").GetComponent<UISprite>().spriteName = "danyaodiwen";
			ShengxingSurface.transform.FindChild("shengxingChild/U4/Button_hero/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild5 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild5 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;
					
					ShengXingData shengxingdata = new ShengXingData();
					
					if(!MyData.GetShengXingData(itemdata.nType, itemdata.lv, out shengxingdata))
						break;
					
					//判断下卡牌星级跟物品星级
					if(nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
					{
						nSucGaiLv += shengxingdata.GaiLv[nShengxingCardStarNum - 1];
					}
					//在这里显示图标
					ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaItem;
					ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite (jihao)").gameObject.SetActive(false);
					ShengxingChildPos[4] = ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite").gameObject;
					break;
					
				}
			}
		}
		else
		{
			ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaRonglian;
			ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite").GetComponent<UISprite>().spriteName = "danyaodiwen";
			ShengxingSurface.transform.FindChild("shengxingChild/U5/Button_hero/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		if(iServerChild6 > -1)
		{
			for(int i = 0; i < playerValue.myItems.Count; ++i)
			{
				//根据index匹配出对应的父辈 document，是哪一张
				int myitemindex = playerValue.myItems[i].index;
				if(iServerChild6 == myitemindex)
				{
					int myitemid = playerValue.myItems[i].id;
					
					ItemData itemdata = new ItemData();
					
					//根据ID找到对应的数据
					if(!MyData.GetItem(myitemid, out itemdata))
						break;
					
					ShengXingData shengxingdata = new ShengXingData();
					
					if(!MyData.GetShengXingData(itemdata.nType, itemdata.lv, out shengxingdata))
						break;
					
					//判断下卡牌星级跟物品星级
					if(nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
					{
						nSucGaiLv += shengxingdata.GaiLv[nShengxingCardStarNum - 1];
					}
					//在这里显示图标
					ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaItem;
					ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite").GetComponent<UISprite>().spriteName = itemdata.strIcon;
					
					//在这里隐藏加号
					ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite (jihao)").gameObject.SetActive(false);
					ShengxingChildPos[5] = ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite").gameObject;
					break;
					
				}
			}
		}
		else
		{
			ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite").GetComponent<UISprite>().atlas = m_uaRonglian;
			ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite").GetComponent<UISprite>().spriteName = "danyaodiwen";
			ShengxingSurface.transform.FindChild("shengxingChild/U6/Button_hero/Sprite (jihao)").gameObject.SetActive(true);
		}
		
		// Only an upper cap of 100 is applied, then the rate is shown with a "%" suffix.
		if(nSucGaiLv > 100)
		{
			nSucGaiLv = 100;
			strSueDes = nSucGaiLv.ToString() + "%";
		}
		else
			strSueDes = nSucGaiLv.ToString() + "%";

		SetShengXingGaiLvLabStr(strSueDes);
	}
	
	//**************升星的界面控件
	void OnShengXingClick()
	{
		// Checks run in order: a card is chosen, it is not one of three excluded IDs, it can still
		// gain a star, gold covers the cost, and at least one item is selected. The card ID is
		// copied into RonglianMsg before the later checks, so it is set even if one of them
		// rejects.
		if(ComDate.ShengXingCardServerID != -1)
		{
			RonglianMsg.ShengXingCardSID = ComDate.ShengXingCardServerID;
		}
		else
		{
			return;//没选择卡牌
		}

		//这几个卡牌不给升星
		CardValue tmpValue = new CardValue();
		playerValue.GetCardBySeverID(ComDate.ShengXingCardServerID, ref tmpValue);

		// These three card IDs are refused with a fixed message and no request is sent.
		if(tmpValue.id == 10032 || tmpValue.id == 10033
			||tmpValue.id == 10034)
		{
			comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error , "蟠桃不可以升星!");
			return;
		}

		//是否已经是最高级了
		CardData tmpcarddata = new CardData();
		if(MyData.GetCard(tmpValue.id, out tmpcarddata))
		{
			int srcstar = tmpcarddata.nStar;

			// Follows ntarget links until a card with ntarget 0 is reached, then compares its star
			// count with the starting one. A 3-star card whose chain ends at 5 stars passes; a
			// card whose own ntarget is 0 is refused at once.
			while(tmpcarddata.ntarget != 0)
			{
				//沿着升星链向下走，直至最后一张卡
				MyData.GetCard(tmpcarddata.ntarget, out tmpcarddata);
			}

			if(srcstar == tmpcarddata.nStar)
			{
				comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error , "你的英雄已经是最高星级了!");
				return;
			}
		}
		
		// The cost comes from the label written by RefreshShengXing. int.Parse throws on text that
		// is not an integer.
		int hasmoney = int.Parse( ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text );
		if(hasmoney > playerValue.gold)
		{
			//没钱直接返回
			comDateBox.msgBoxCtr.ShowMessageBox( MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.NoGold].Content);
			return;
		}
		
		bool bItem = false;
		for(int i = 0; i < ComDate.ShengXingItemSID.Length; ++i)
		{
			if(ComDate.ShengXingItemSID[i] != -1)
			{
				bItem = true;
				break;
			}
		}
		
		if(!bItem)
		{
			return;
		}

		// All of ShengXingItemSID is copied into ShengXingSelectItem and the request is sent.
		// ShengXingItemSID stays set until Update handles ShengxingResult. The loop below resets
		// RonglianSID.
		ComDate.ShengXingItemSID.CopyTo( RonglianMsg.ShengXingSelectItem,0);
		RonglianMsg.SendMsg(MessageAll.Ronglian_ShengXing_C2S);//发送C2S
		
		for(int i = 0; i < ComDate.RonglianSID.Length; ++i)
		{
			ComDate.RonglianSID[i] = -1;
		}
	}
	//升星的界面控件
	/////////////////////////////////////////////////////////

}
