/*
 * Builds and manages the pre-battle lineup screen. Up to five cards from the player's saved lineup
 * become portraits on named slot children of BattleParent, placed according to one of three
 * layouts chosen by button. A nine-entry Formation array mirrors those slots. A swap between two
 * slots is written both to Formation and to the order of the saved card ids, so a rebuild keeps
 * each card where the player put it. Pressing fight copies the slots into shared data and sends
 * the battle request, and Update loads the next scene once SetIsFight receives a result.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleControl : MonoBehaviour {
	LocatValue		playValue;
	LoadData		myData;
	GameObject		GameMain;
	GameObject		sort;
	Sort			sortScript;
	GameObject		MessageBox;
	MessageBoxCtr	msgCtr;
	public GameObject BattleParent;
	public GameObject battleobj;
	public GameObject[] BtnEffect;
	public UIAtlas	kapai;
	public UIAtlas	kapai1;
	public int		ZhenXingID;
	public GameObject ZhenXingDes;
	CommonData		common;
	public GameObject FightCardPre;
	public GameObject LoadEffect;
	private List<GameObject> CardObjects = new List<GameObject>();
	/// <summary>
	/// Nine slot records, where index i stands for the slot child named by Self[i]; after
	/// ClearFormation an empty slot has nID -1 and a null obj.
	/// </summary>
	private memberData[] Formation		= new memberData[9];
	private	Dictionary<string, UIAtlas> cardTuji = new Dictionary<string, UIAtlas>();
	private	Dictionary<int, GameObject> memberlist = new Dictionary<int, GameObject>();
	//战斗位置
	private int[]  Self					= new int[]{0,1,2,
													6,7,8,
													12,13,14};//9
	private int nFight;
	/// <summary>
	/// Formation index that follows its card when two slots are swapped; it starts at -1, which
	/// matches no slot.
	/// </summary>
	private int nFriendIndex			= -1;
	/// <summary>
	/// The stored value is handled by the next Update: 1 loads Fight and 2 loads FightBalance.
	/// </summary>
	public void SetIsFight(int FightType){
		nFight = FightType;
	}
	
	void ClearFormation(){
		for(int i=0;i<9;i++){
			if(Formation[i] == null)
				continue;
				
			Formation[i].nID = -1;
			Formation[i].obj = null;
		}
	}
	/// <summary>
	/// Maps a slot name to its Formation index through Self, e.g. slot 7 gives 4 and slot 13 gives
	/// 7; any value not in Self gives -1.
	/// </summary>
	int GetFormationIndex(int nValue){
		for(int i = 0;i<9;i++){
			if(nValue == Self[i]){
				return i;
			}
		}
		
		return -1;
	}
	/// <summary>
	/// Both arguments are slot names, not indices, and an unknown slot makes the call do nothing.
	/// The card ids are also swapped in the saved lineup, because Setformation puts the i-th saved
	/// id into the i-th slot of the layout.
	/// </summary>
	public void ChangeFormation(int nDest, int nSrc){
		int index0 = GetFormationIndex(nDest);
		int index1 = GetFormationIndex(nSrc);
		
		if(index0 == -1 || index1 == -1)
			return;
		
		if(nFriendIndex == index0){
			nFriendIndex = index1;
		}else if(nFriendIndex == index1){
			nFriendIndex = index0;
		}
		
		memberData temp = Formation[index0];
		Formation[index0]   = Formation[index1];
		Formation[index1]   = temp;
		
		ChangeZhenXing(Formation[index0].nID, Formation[index1].nID);
	}
	
	/// <summary>
	/// Finds where each id sits among the five lineup entries and swaps them; the last match wins,
	/// and an id absent from the entries leaves its index at 0.
	/// </summary>
	void ChangeZhenXing(int ndest, int nsrc){
		int index0 = 0;
		int index1 = 0;
		for(int i = 0;i < 5;i++){
			if(ndest == playValue.zhengxings[i]){
				index0 = i;
			}
			if(nsrc == playValue.zhengxings[i]){
				index1 = i;
			}
		}
		int itemp = playValue.zhengxings[index0];
		playValue.zhengxings[index0] = playValue.zhengxings[index1];
		playValue.zhengxings[index1] = itemp;
	}
	/// <summary>
	/// Shared components come from the scene objects "Sort" and "DontDestory". Formation entries
	/// are allocated before Setformation so ClearFormation never meets null, and the first build
	/// uses the first five entries of Self as slots.
	/// </summary>
	void Awake(){
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		nFight = 0;
		ZhenXingID = -1;
		sort = GameObject.Find("Sort");
		sortScript = sort.GetComponent<Sort>();
		GameMain = GameObject.Find("DontDestory");
		myData = GameMain.GetComponent<LoadData>();
		playValue = GameMain.GetComponent<LocatValue>();
		common		= GameMain.GetComponent<CommonData>();
		MessageBox  = common.msgBox;
		msgCtr = MessageBox.GetComponent<MessageBoxCtr>();
		if(LoadEffect != null)
			LoadEffect.SetActive(false);
		if(kapai!=null)
			cardTuji.Add("kapai", kapai);
		if(kapai1!=null)
			cardTuji.Add("kapai1", kapai1);
		for(int i =0; i< Formation.Length;i++){
			Formation[i] = new memberData();
		}
		Setformation(Self);
	}
	
	public memberData[] GetFormation(){
		return Formation;
	}
	void ClearMemberList(){
		if(memberlist == null)
			return;
		foreach(KeyValuePair<int, GameObject> kv in memberlist){
			Destroy(kv.Value);
		}
		memberlist.Clear();
	}
	/// <summary>
	/// obj comes back null when nID has no entry.
	/// </summary>
	public void GetMemberById(int nID,out GameObject obj){
		memberlist.TryGetValue(nID, out obj);
	}
	
	/// <summary>
	/// info[i] names the slot child that receives the i-th lineup entry, and only info[0..4] is
	/// read. Negative entries and cards without data are skipped, which leaves their slot empty.
	/// </summary>
	private void Setformation(int[] info){
		ClearFormation();
		ClearMemberList();
		if(CardObjects.Count != 0){
			for(int i = 0; i< CardObjects.Count;i++){
			DestroyImmediate(CardObjects[i]);
		}
		}
		
		for(int i = 0;i < 5;i++){
			int cardindex = -1;
			cardindex = playValue.zhengxings[i];
			
			if(cardindex >= 0){
				CardValue	cardValue = new CardValue();
				CardData	cardData = new CardData();
				playValue.GetCardBySeverID(cardindex, ref cardValue);
				if(cardValue == null)
					continue;
				
				myData.GetCard(cardValue.id, out cardData);
				if(cardData != null){
					Transform Child = this.BattleParent.transform.FindChild(info[i].ToString());
					GameObject obj = Instantiate(FightCardPre, Vector3.zero, Quaternion.identity) as GameObject;
					// The first lineup entry is the team leader: its portrait gets the captain
					// badge, and its slot is reported to shared data.
					if(i == 0){
						UISprite leader = obj.transform.FindChild("Sprite_laiyuan").GetComponent<UISprite>();
						if(leader != null)
						{
							leader.spriteName = "duizhang";
							leader.gameObject.SetActive(true);
						}
						common.SetTeamLeader(info[i]);
					}
					
					string spriteName = "job_" + cardData.nPro.ToString();
					spriteName = "dikuang_00" + cardData.nStar.ToString();
					obj.transform.FindChild("Sprite_pinzhi").GetComponent<UISprite>().spriteName = spriteName;
					
					Transform	face = obj.transform.FindChild("Sprite_touxiang");
					if(face != null){
						
						UIAtlas tuji = null;
						// The atlas is picked by the card's atlas name from those registered in
						// Awake; if none matches, the prefab's atlas stays.
						cardTuji.TryGetValue(cardData.strImgTuJi, out tuji);
						if(tuji!=null){
							face.GetComponent<UISprite>().atlas = tuji;
						}
						face.GetComponent<UISprite>().spriteName = cardData.strImg;
						Rect rr;
						rr = face.GetComponent<UISprite>().GetAtlasSprite().outer;
					}

					if (cardData.nStar >= 4){
						obj.transform.FindChild("gaojikapai").gameObject.SetActive(true);
					}
					else{
						obj.transform.FindChild("gaojikapai").gameObject.SetActive(false);
					}
					//点击acard 后收到消息
					obj.GetComponent<Press>().target= sort;

					Transform ttt = obj.transform.FindChild("PanelXing/xingxing");
					// A three-star card enables Sprite_1 through Sprite_3.
					for (int j = 0; j < cardData.nStar; j++)
					{
						string starname = "Sprite_" + (j + 1);
						ttt.FindChild(starname).gameObject.SetActive(true);
					}
					// The card is placed at the slot's world position while still unparented;
					// assigning parent keeps that world position, so the card sits on the slot
					// before its local z is set to -10.
					obj.transform.localPosition	= Child.position;
					obj.transform.parent		= Child;
					Vector3 locPos = obj.transform.localPosition;
					locPos.z = -10;
					obj.transform.localPosition = locPos;
					obj.transform.localScale	= new Vector3(0.55f, 0.55f, 1.0f);
					obj.SetActive(true);
					//人物头像下的hp条
					obj.transform.FindChild("HP").gameObject.SetActive(false);
					CardObjects.Add(obj);

					memberData temp = new memberData();
					temp.nID = cardValue.index;
					temp.obj = obj;
					
					// Converts a slot name to a Formation index, matching Self: slots 0-2 stay as
					// they are, 6-8 minus 3 give 3-5, and 12-14 minus 6 give 6-8.
					int tIndex = info[i];
					
					if(tIndex < 3){
						Formation[tIndex] = temp;
					}
					if(tIndex > 3 && tIndex < 11){
						Formation[tIndex - 3] = temp;
					}
					
					if(tIndex > 11){
						Formation[tIndex - 6] = temp;
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Restores the last layout used, or Button1 by default; the label reads ZhenXingID, which
		// only ChoseZhenxing sets, so the call order matters.
		if (common.LastBattleZhenxing != string.Empty)
		{
			SetZhenxingData();
			ChoseZhenxing(common.LastBattleZhenxing);
			ZhenXingDes.GetComponent<UILabel>().text = myData.ZhenXingList[ZhenXingID].Des;
		}
		else
		{
			SetZhenxingData();
			ChoseZhenxing("Button1");
			ZhenXingDes.GetComponent<UILabel>().text = myData.ZhenXingList[ZhenXingID].Des;
		}
	}
	
	// Update is called once per frame
	void Update () {
	// Resetting to 0 after the switch means each SetIsFight call requests at most one scene load;
	// any other nonzero value is simply cleared.
	if (nFight != 0){
		switch (nFight)
		{
		case 1:
			Application.LoadLevel("Fight");
			break;
		case 2:
			Application.LoadLevel("FightBalance");
			break;
		default:
			break;
		}
			nFight = 0;
		}
	}
	
	void FightClick(GameObject obj)
	{
		// ZhenXingID stays -1 until a layout has been chosen.
		if (ZhenXingID == -1)
		{
			msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请先设置阵型");
			return;
		}
		SendMsgInBattle sendMsg = this.gameObject.GetComponent<SendMsgInBattle> ();
		if (sendMsg != null) {
			//设置上阵卡牌
			for(int i=0; i<9; i++){
				if(Formation[i] == null || Formation[i].obj == null){
					common.SetMyFormation(i, -1);
				} else {
					common.SetMyFormation(i, Formation[i].nID);
				}
			}
			this.LoadEffect.SetActive(true);
			sendMsg.SendMsg(MessageAll.Battle_C2S);
		}
	}

	/// <summary>
	/// Button handler whose object name selects the layout.
	/// </summary>
	void SelectZhenXing(GameObject obj)
	{
		if (obj == null){
			return;
		}

		SetZhenxingData();
		ChoseZhenxing(obj.name);
		ZhenXingDes.GetComponent<UILabel>().text = myData.ZhenXingList[ZhenXingID].Des;

	}
	
	//阵型
	void SetZhenxingData()
	{
		int childCount = BattleParent.transform.GetChildCount();
		for (int i = 0; i < childCount; ++i)
		{
			BattleParent.transform.GetChild(i).gameObject.SetActive(true);
		}

		for (int i = 0; i < this.BtnEffect.Length; i++)
		{
			BtnEffect[i].SetActive(false);
		}

		if (sortScript.card != null){
			sortScript.card = null;
			sortScript.bSel = false;
			Destroy(sortScript.selobj);
		}
	}

	/// <summary>
	/// Each case saves the choice, lights its button, takes its layout id and hides the four slots
	/// it does not use, which leaves exactly the five slots passed to Setformation; an unknown name
	/// changes nothing.
	/// </summary>
	void ChoseZhenxing(string name)
	{
		switch (name)
		{
		//排兵布阵
		case "Button1":
			//保存上次战斗阵型
			common.LastBattleZhenxing = "Button1";
			BtnEffect[0].SetActive(true);
			ZhenXingID = myData.ZhenXingIDList[0];
			
			BattleParent.transform.FindChild("6").gameObject.SetActive(false);
			BattleParent.transform.FindChild("8").gameObject.SetActive(false);
			BattleParent.transform.FindChild("12").gameObject.SetActive(false);
			BattleParent.transform.FindChild("14").gameObject.SetActive(false);
			
			int[] bb = {0, 1, 2, 7, 13};
			
			Setformation(bb);
			break;
		//一字长蛇
		case "Button2":
			//保存上次战斗阵型
			common.LastBattleZhenxing = "Button2";
			BtnEffect[1].SetActive(true);
			ZhenXingID = myData.ZhenXingIDList[1];

			BattleParent.transform.FindChild("1").gameObject.SetActive(false);
			BattleParent.transform.FindChild("7").gameObject.SetActive(false);
			BattleParent.transform.FindChild("12").gameObject.SetActive(false);
			BattleParent.transform.FindChild("14").gameObject.SetActive(false);
			int[] bb1 = {0, 2, 6, 8, 13};
			
			Setformation(bb1);
			break;
		//穿插中路
		case "Button3":
			//保存上次战斗阵型
			common.LastBattleZhenxing = "Button3";
			BtnEffect[2].SetActive(true);
			ZhenXingID = myData.ZhenXingIDList[2];

			BattleParent.transform.FindChild("0").gameObject.SetActive(false);
			BattleParent.transform.FindChild("2").gameObject.SetActive(false);
			BattleParent.transform.FindChild("12").gameObject.SetActive(false);
			BattleParent.transform.FindChild("14").gameObject.SetActive(false);
			// With this layout the leader lands in slot 1; the other two put it in slot 0.
			int[] bb2 = {1, 6, 7, 8, 13};
			
			Setformation(bb2);
			break;
		default:
			break;
		}
	}
}
