/*
 * Drives the three-stage event screen. ToPuTong, ToKunNan and ToDiYu first check the formation,
 * then store a stage index of 0, 1 or 2 in nGkID and call SetGkClick. SetGkClick checks strength,
 * loads the stage record into gkData, writes the current FB and stage IDs into CommonData, and
 * opens the gate dialog with drop icons, qualities, cost, intro and remaining attempts. nGkID and
 * gkData are the shared state, so the index must be set before SetGkClick runs. Awake must run
 * first, because every path reads the components it caches.
 */
using System;
using UnityEngine;
public class HuoDong : MonoBehaviour
{
	private LoadData MyData;
	private GameObject GameMain;
	private int CurID;
	private CommonData CData;
	private LocatValue playerValue;
	private GuanKa gkData = new GuanKa();
	/// <summary>
	/// These are parallel three-slot buffers filled by SetGKDrop: slot i holds the quality and icon
	/// name of the i-th drop.
	/// </summary>
	private int[] QualityNum = new int[3];
	private string[] DropList = new string[3];
	private GameObject MsgMain;
	private int nGkID;
	private MessageBoxCtr BoxCtr;
	private CheckPackage m_CheckPackage;
	private void Awake()
	{
		GameMain = GameObject.Find("DontDestory");
		this.MyData = GameMain.GetComponent<LoadData>();
		this.CurID = -1;
		this.CData = GameMain.GetComponent<CommonData>();
		MsgMain = GameObject.Find("MessageMain");
		this.m_CheckPackage = this.GameMain.GetComponent<CheckPackage>();
		if (this.CData != null)
		{
			this.CurID = this.CData.GetCurFBID();
		}
		this.playerValue = GameMain.GetComponent<LocatValue>();
		this.BoxCtr = this.CData.msgBox.GetComponent<MessageBoxCtr>();
	}
	private bool IsRestrictLV(int nLV)
	{
		return this.playerValue.level >= nLV;
	}
	/// <summary>
	/// Returns true when the current FB's server record is marked complete or lists nID among its
	/// stages. Returns false for an empty FBList or when the FB has no record. The record is looked
	/// up by CurID, so nID is only compared within that FB.
	/// </summary>
	public bool IsComplete(int nID)
	{
		if (this.playerValue.FBList.Count == 0)
		{
			return false;
		}
		if (this.playerValue.FBList.ContainsKey(this.CurID))
		{
			FBInfoFormSever fBInfoFormSever = (FBInfoFormSever)this.playerValue.FBList[this.CurID];
			if (fBInfoFormSever.bComplete)
			{
				return true;
			}
			for (int i = 0; i < fBInfoFormSever.GKList.Count; i++)
			{
				if (nID == fBInfoFormSever.GKList[i])
				{
					return true;
				}
			}
		}
		return false;
	}
	private bool IsCanJoin(int nGkId)
	{
		GuanKa guanKa = new GuanKa();
		this.MyData.GetGuanKa(this.CurID, nGkId, out guanKa);
		return this.IsComplete(nGkId);
	}
	/// <summary>
	/// The cost is read using CData.GetCurFBID() rather than CurID. The check passes on equality,
	/// so 10 strength against a cost of 10 is enough.
	/// </summary>
	private bool IsEnoughStrength(int nGkID)
	{
		int guankaStrength = this.MyData.GetGuankaStrength(this.CData.GetCurFBID(), nGkID);
		return this.playerValue.nowStrength >= guankaStrength;
	}
	private void SetGkClick()
	{
		GuanKa guanKa = new GuanKa();
		// Strength is checked before gkData is loaded or any IDs are stored, so a failed check
		// leaves CommonData's current FB and stage unchanged.
		if (!this.IsEnoughStrength(this.nGkID))
		{
			this.m_CheckPackage.ShowJingqiErrMessageBox();
			return;
		}
		this.MyData.GetGuanKa(this.CurID, this.nGkID, out this.gkData);
		this.CData.SetCurFBID(this.CurID);
		this.CData.SetCurGKID(this.nGkID);
		Debug.Log(string.Concat(new object[]
		{
			"CurID   ",
			this.CurID,
			"   nGkID   ",
			this.nGkID
		}));
		this.SetShowMessageboxClick();
	}
	private void SetShowMessageboxClick()
	{
		// No dialog is shown if GetGuanKa left gkData null. MsgMain is passed together with the
		// method names SetJoinFightClick and HideMessage.
		if (this.gkData == null)
		{
			return;
		}
		this.SetGKDrop(this.gkData.DropId);
		this.CData.msgBoxCtr.ShowMessageBoxInGate(this.QualityNum, this.DropList, this.gkData.nJingqi, this.gkData.strIntro, this.MsgMain, "SetJoinFightClick", "HideMessage", this.GetLeftTims(this.gkData.nGKID));
	}
	/// <summary>
	/// The server's per-stage count is used first. m_liID and m_liTHLeftTimes are read as parallel
	/// lists, so index i in one must match index i in the other. A stage missing from m_liID falls
	/// back to m_nLeftTimes from the loaded stage table.
	/// </summary>
	private int GetLeftTims(int GKId)
	{
		for (int i = 0; i < this.playerValue.m_liID.Count; i++)
		{
			if (GKId == this.playerValue.m_liID[i])
			{
				return this.playerValue.m_liTHLeftTimes[i];
			}
		}
		GuanKa guanKa = new GuanKa();
		this.MyData.GetGuanKa(this.CurID, GKId, out guanKa);
		return guanKa.m_nLeftTimes;
	}
	/// <summary>
	/// Exactly three entries are read, so drop must hold at least three IDs. A slot whose ID is 0,
	/// or that is still empty, first gets the placeholder "zhuangbeisuodiwen" with quality 0. The
	/// card, equipment and item tables are then checked in that order, and each match overwrites
	/// the slot, so an ID found in several tables ends with the item's icon. Cards supply nStar,
	/// equipment supplies nQuality, and items always set quality 0.
	/// </summary>
	public void SetGKDrop(int[] drop)
	{
		if (drop == null || this.MyData == null)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			if (drop[i] == 0 || this.DropList[i] == null)
			{
				this.DropList[i] = "zhuangbeisuodiwen";
				this.QualityNum[i] = 0;
			}
			int num = drop[i];
			if (this.MyData.CardIDs.Contains(num))
			{
				CardData cardData = new CardData();
				this.MyData.GetCard(num, out cardData);
				this.QualityNum[i] = cardData.nStar;
				this.DropList[i] = cardData.strIcon;
			}
			if (this.MyData.EquipList.ContainsKey(num))
			{
				EquipData equipData = new EquipData();
				this.MyData.GetEquip(num, out equipData);
				this.QualityNum[i] = equipData.nQuality;
				this.DropList[i] = equipData.strImg;
			}
			if (this.MyData.ItemsIDs.Contains(num))
			{
				ItemData itemData = this.MyData.ItemList[num];
				this.QualityNum[i] = 0;
				this.DropList[i] = itemData.strIcon;
			}
		}
	}
	private void BtnReturnZhuye()
	{
		// This stage screen is huodong3; the button goes back to the event list.
		Application.LoadLevel("huodong");
	}
	private void ToPuTong()
	{
		// If CheckParty reports an empty formation, the SetZhenXing error is shown and no stage is
		// opened. ToKunNan and ToDiYu follow the same pattern with indexes 1 and 2.
		if (this.CheckParty())
		{
			this.BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, this.MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content, null, null);
			return;
		}
		this.nGkID = 0;
		this.SetGkClick();
		Debug.Log("ToPuTong");
	}
	private void ToKunNan()
	{
		if (this.CheckParty())
		{
			this.BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, this.MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content, null, null);
			return;
		}
		this.nGkID = 1;
		this.SetGkClick();
		Debug.Log("ToKunNan");
	}
	private void ToDiYu()
	{
		if (this.CheckParty())
		{
			this.BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, this.MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content, null, null);
			return;
		}
		this.nGkID = 2;
		this.SetGkClick();
		Debug.Log("ToDiYu");
	}
	/// <summary>
	/// Returns true only when no zhengxings entry is above -1. An empty array also returns true.
	/// </summary>
	private bool CheckParty()
	{
		for (int i = 0; i < this.playerValue.zhengxings.Length; i++)
		{
			if (this.playerValue.zhengxings[i] > -1)
			{
				return false;
			}
		}
		return true;
	}
}
