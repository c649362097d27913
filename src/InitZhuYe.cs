/*
 * Fills the home page top panel from player state on the persistent DontDestory object: the exp
 * bar and label, the lead label, power, the VIP badge and five formation slots. Awake finds the
 * panel objects by fixed hierarchy paths, so the scene must contain them. Update redraws a part
 * when ComChainingDate raises its change flag, then clears that flag. The RefHinfo handlers mark
 * the clicked slot and then load Hinfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitZhuYe : MonoBehaviour
{
	private GameObject Commander;
	private GameObject Power;
	private GameObject Exp;
	public GameObject lblExp;
	public GameObject vipLevel;
	private List<GameObject> HeroList = new List<GameObject>();
	ComChainingDate ComDate;
	
	void Awake()
	{
		GameObject dontDestroy = GameObject.Find("DontDestory");
		playerValue = dontDestroy.GetComponent<LocatValue>();
		loadData = dontDestroy.GetComponent<LoadData>();
		ComDate = dontDestroy.GetComponent<ComChainingDate>();

		string path = "UI Root (2D)/Camera/Anchor/PanelXMB/Homepage";
		string path2 = path + "/TopPanel";
		for (int i = 1; i < 6; ++i)
		{
			// Slots are named "1" to "5"; a slot that is not found is still added to the list as
			// null.
			string path3 = path2 + "/" + i.ToString();
			GameObject obj = GameObject.Find(path3);

			HeroList.Add(obj);
		}

		Exp = GameObject.Find(path2 + "/Cultivation");
		Commander = GameObject.Find(path2 + "/Commandersum");
		Power = GameObject.Find(path2 + "/Sword");

		RefreshExp();
		ReFreshCommander();
		RefreshPower();
		RefreshFormation();
		RefreshVip();
	}

	LocatValue playerValue = null;
	LoadData loadData = null;

	/// <summary>
	/// Shows the VIP tier badge as the VIP page does: "vip" + tier, with tiers outside 1-7 as "vip0".
	/// </summary>
	public void RefreshVip()
	{
		if (vipLevel)
		{
			int tier = playerValue.gVipLv >= 1 && playerValue.gVipLv <= 7 ? playerValue.gVipLv : 0;
			vipLevel.GetComponent<UISprite>().spriteName = "vip" + tier;
		}
	}
	/// <summary>
	/// Filled slots are packed to the front. Entries of -1, and cards with no table data, are
	/// skipped: entries {-1, 7, 9, -1, -1} fill slots 0 and 1 and blank slots 2 to 4. Blank slots
	/// stay active with the face and level hidden.
	/// </summary>
	public void RefreshFormation()
	{
		int n = 0;
		for (int i = 0; i < 5; ++i)
		{
			int serID = playerValue.zhengxings[i];
			if( serID == -1)
				continue;
			
			CardValue card = new CardValue();
			playerValue.GetCardBySeverID(serID, ref card);
			
			CardData cardData1 = new CardData();
			int nCardId = card.id;
			if (!loadData.GetCard(nCardId, out cardData1))
			{
				continue;
			}
			
			GameObject temp = HeroList[n];
			temp.transform.FindChild("Face").GetComponent<UISprite>().spriteName = cardData1.strIcon;
			temp.transform.FindChild("Face").gameObject.SetActive(true);
			temp.transform.FindChild("LV").gameObject.SetActive(true);
			temp.transform.FindChild("LV").GetComponent<UILabel>().text = card.level.ToString();
			temp.SetActive(true);
			n++;
		}
		for (; n < 5; ++n)
		{
			GameObject temp = HeroList[n];
			temp.transform.FindChild("Face").GetComponent<UISprite>().spriteName = string.Empty;
			temp.transform.FindChild("Face").gameObject.SetActive(false);
			temp.transform.FindChild("LV").gameObject.SetActive(false);
			temp.SetActive(true);
		}
	}
	
	public void RefreshExp()
	{
		int fullExp = playerValue.fullExp;
		// A max exp of zero or less is treated as 1 to avoid dividing by zero, so 0 of 0 gives an
		// empty bar and the label "0/1".
		fullExp = fullExp <= 0 ? 1 : fullExp;
		Exp.GetComponent<UIFilledSprite>().fillAmount = (float)playerValue.nowExp / (float)fullExp;
		if (lblExp)
		{
			lblExp.GetComponent<UILabel>().text = playerValue.nowExp + "/" + fullExp;
		}
	}

	public void ReFreshCommander()
	{
		Commander.GetComponent<UILabel>().text = playerValue.nowlead + "/" + playerValue.lead;
	}

	public void RefreshPower()
	{
		Power.GetComponent<UILabel>().text = playerValue.Power.ToString();
	}



	void Update()
	{
		//阵型转跳

		if (ComDate.HinfoTeamChange)//无提示框//队伍刷新
		{
			// Each flag is cleared before the refresh, so each change is handled once.
			ComDate.HinfoTeamChange = false;
			RefreshFormation();
		}

		if (ComDate.PlayerAttributeChange)
		{
			ComDate.PlayerAttributeChange = false;
			
			
			RefreshExp();
			ReFreshCommander();
			RefreshPower();
		}
	}
	
	
	void RefHinfo1()
	{
		// Each RefHinfo handler marks its slot index, 0 to 4, in ZhuYeMianHinfoClick and then
		// loads the Hinfo scene.
		ComDate.ZhuYeMianHinfoClick[0] = true;
		Application.LoadLevel("Hinfo");
	}
	void RefHinfo2()
	{
		ComDate.ZhuYeMianHinfoClick[1] = true;
		Application.LoadLevel("Hinfo");
	}
	void RefHinfo3()
	{
		ComDate.ZhuYeMianHinfoClick[2] = true;
		Application.LoadLevel("Hinfo");
	}
	void RefHinfo4()
	{
		
		ComDate.ZhuYeMianHinfoClick[3] = true;
		Application.LoadLevel("Hinfo");
	}
	void RefHinfo5()
	{
		ComDate.ZhuYeMianHinfoClick[4] = true;
		Application.LoadLevel("Hinfo");
	}
}
