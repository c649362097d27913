/*
 * Drives a Unity screen that shows the player's VIP tier. Awake and Start fetch shared components
 * from the persistent "DontDestory" object, then set sprites and text for the current tier and the
 * one after it. The refresh methods copy stamina, level, jewel and gold values from LocatValue
 * into widgets, but only for widgets that are assigned. Start reads element 0 of each tier's
 * content list, so those lists must hold at least one entry before this screen starts.
 */
using LitJson;


using UnityEngine;

public class Vip : MonoBehaviour {

		public GameObject playerName;
		public GameObject playerMoney;
		public GameObject playerLevel;
		public GameObject playerJewel;
		public GameObject playerJingQi;

		/// <summary>
		/// The front sprite shows the player's current tier and the back sprite shows the next
		/// tier; Start sets both sprite names.
		/// </summary>
		public GameObject foreVip;
		public GameObject backVip;
		public GameObject expVip;
		public GameObject tipVipUpgrade;
		/// <summary>
		/// Labels that show the content text of the current tier (front) and of the next tier
		/// (back).
		/// </summary>
		public GameObject foreVipContent;
		public GameObject backVipContent;

		/// <summary>
		/// Assigned only in Start, so the Refresh methods throw if they are called before Start has
		/// run.
		/// </summary>
		private LocatValue playerValue;
		private LoadData vipData;
		private MsgReceipt msgReceiptMgr;
		private GameObject messageMain;
		private GameObject msgBox;

		/// <summary>
		/// Assigned in Awake rather than Start; Chongzhi writes a flag to it.
		/// </summary>
		private ComChainingDate ComDate;
		
		void Awake()
		{
				// A scene object named "DontDestory" must exist, or Find returns null and the
				// GetComponent call throws.
				GameObject ComponentObj = GameObject.Find ("DontDestory");
				ComDate = ComponentObj.GetComponent<ComChainingDate>();
		}
		// Use this for initialization
		void Start () {
				messageMain = GameObject.Find ("MessageMain");
				
				GameObject playerObj = GameObject.Find ("DontDestory");
				playerValue = playerObj.GetComponent<LocatValue>();
				vipData = playerObj.GetComponent<LoadData>();

				msgReceiptMgr = playerObj.GetComponent<MsgReceipt> ();

				if (playerName) {
						playerName.GetComponent<UILabel> ().text = playerValue.myName;
				}
				// Levels 1 to 7 show that tier in front and the next tier behind. Any other value,
				// including 0 and anything above 7, falls to vip0 and vip1. For example, gVipLv 3
				// gives the sprites vip3 and vip4.
				if (playerValue.gVipLv == 1) {
					foreVip.transform.GetComponent<UISprite>().spriteName = "vip1";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip2";
				} else if (playerValue.gVipLv == 2) {
				    foreVip.transform.GetComponent<UISprite>().spriteName = "vip2";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip3";
				} else if (playerValue.gVipLv == 3) {
				    foreVip.transform.GetComponent<UISprite>().spriteName = "vip3";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip4";
				} else if (playerValue.gVipLv == 4) {
				    foreVip.transform.GetComponent<UISprite>().spriteName = "vip4";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip5";
				} else if (playerValue.gVipLv == 5) {
				    foreVip.transform.GetComponent<UISprite>().spriteName = "vip5";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip6";
				} else if (playerValue.gVipLv == 6) {
				    foreVip.transform.GetComponent<UISprite>().spriteName = "vip6";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip7";
				} else if (playerValue.gVipLv == 7) {
						foreVip.transform.GetComponent<UISprite>().spriteName = "vip7";
						backVip.transform.GetComponent<UISprite>().spriteName = "vip8";
						
				} else {
				    foreVip.transform.GetComponent<UISprite>().spriteName = "vip0";
					backVip.transform.GetComponent<UISprite>().spriteName = "vip1";
				}

				// Each label gets newline-joined lines from element 0 of the matching tier list. A
				// fourth QiangDuo line is added for the vip0 and vip3 to vip7 lists but not for
				// vip1 or vip2. Level 7 shows vip7 in both labels because no higher tier is read.
				// Levels outside 0 to 7 leave both labels as they were.
				switch(playerValue.gVipLv){
				case 0:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip0ContentList[0].JingQi + "\n" + vipData.vip0ContentList[0].CiShu1 + "\n" + vipData.vip0ContentList[0].CiShu2 + "\n" + vipData.vip0ContentList[0].QiangDuo;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip1ContentList[0].JingQi + "\n" + vipData.vip1ContentList[0].CiShu1 + "\n" + vipData.vip1ContentList[0].CiShu2;
						break;
				case 1:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip1ContentList[0].JingQi + "\n" + vipData.vip1ContentList[0].CiShu1 + "\n" + vipData.vip1ContentList[0].CiShu2;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip2ContentList[0].JingQi + "\n" + vipData.vip2ContentList[0].CiShu1 + "\n" + vipData.vip2ContentList[0].CiShu2;
						break;
				case 2:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip2ContentList[0].JingQi + "\n" + vipData.vip2ContentList[0].CiShu1 + "\n" + vipData.vip2ContentList[0].CiShu2;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip3ContentList[0].JingQi + "\n" + vipData.vip3ContentList[0].CiShu1 + "\n" + vipData.vip3ContentList[0].CiShu2 + "\n" + vipData.vip3ContentList[0].QiangDuo;
						break;
				case 3:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip3ContentList[0].JingQi + "\n" + vipData.vip3ContentList[0].CiShu1 + "\n" + vipData.vip3ContentList[0].CiShu2 + "\n" + vipData.vip3ContentList[0].QiangDuo;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip4ContentList[0].JingQi + "\n" + vipData.vip4ContentList[0].CiShu1 + "\n" + vipData.vip4ContentList[0].CiShu2 + "\n" + vipData.vip4ContentList[0].QiangDuo;
						break;
				case 4:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip4ContentList[0].JingQi + "\n" + vipData.vip4ContentList[0].CiShu1 + "\n" + vipData.vip4ContentList[0].CiShu2 + "\n" + vipData.vip4ContentList[0].QiangDuo;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip5ContentList[0].JingQi + "\n" + vipData.vip5ContentList[0].CiShu1 + "\n" + vipData.vip5ContentList[0].CiShu2 + "\n" + vipData.vip5ContentList[0].QiangDuo;
						break;
				case 5:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip5ContentList[0].JingQi + "\n" + vipData.vip5ContentList[0].CiShu1 + "\n" + vipData.vip5ContentList[0].CiShu2 + "\n" + vipData.vip5ContentList[0].QiangDuo;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip6ContentList[0].JingQi + "\n" + vipData.vip6ContentList[0].CiShu1 + "\n" + vipData.vip6ContentList[0].CiShu2 + "\n" + vipData.vip6ContentList[0].QiangDuo;
						break;
				case 6:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip6ContentList[0].JingQi + "\n" + vipData.vip6ContentList[0].CiShu1 + "\n" + vipData.vip6ContentList[0].CiShu2 + "\n" + vipData.vip6ContentList[0].QiangDuo;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip7ContentList[0].JingQi + "\n" + vipData.vip7ContentList[0].CiShu1 + "\n" + vipData.vip7ContentList[0].CiShu2 + "\n" + vipData.vip7ContentList[0].QiangDuo;
						break;
				case 7:
						foreVipContent.transform.GetComponent<UILabel>().text = vipData.vip7ContentList[0].JingQi + "\n" + vipData.vip7ContentList[0].CiShu1 + "\n" + vipData.vip7ContentList[0].CiShu2 + "\n" + vipData.vip7ContentList[0].QiangDuo;
						backVipContent.transform.GetComponent<UILabel>().text = vipData.vip7ContentList[0].JingQi + "\n" + vipData.vip7ContentList[0].CiShu1 + "\n" + vipData.vip7ContentList[0].CiShu2 + "\n" + vipData.vip7ContentList[0].QiangDuo;
						break;
				default:
						break;
				}

		}
		
		// Update is called once per frame
		void Update () {
		}
		
		void ChongZhi ()
		{
		}
		
		void BtnReturn ()
		{
				// Loads the scene by name, so "xitongshezhi" must be included in the build's scene
				// list.
				Application.LoadLevel("xitongshezhi");
		}
		
		void Chongzhi ()
		{
				// The flag is set before the load, so it is already on the shared component when
				// the Mall scene starts.
				ComDate.IsVipChongZhiClic = true;
				Application.LoadLevel("Mall");
		}

		public void RefreshJingQi(){
			// A maximum of zero or less is replaced by 70, which keeps the division below from
			// dividing by zero. The float casts avoid integer division. For example, nowStrength
			// 35 with fullStrength 0 gives a fill of 35/70 = 0.5.
			int fullShp = playerValue.fullStrength;
			fullShp = (fullShp <= 0) ? 70 : fullShp;
			if(playerJingQi != null){
				playerJingQi.transform.GetComponent<UIFilledSprite>().fillAmount=(float)playerValue.nowStrength/(float)fullShp;
			}
		}
		/// <summary>
		/// Like the jewel and money refreshes, this does nothing when its label is unassigned, so
		/// the same component can serve screens that lack that widget.
		/// </summary>
		public void ReFreshLevel(){		
			if(playerLevel != null){
				playerLevel.GetComponent<UILabel>().text = playerValue.level.ToString();
			}
		}

		/// <summary>
		/// Writes the current jewel count as plain text with no formatting.
		/// </summary>
		public void ReFreshJewel(){
				if(playerJewel){
						playerJewel.GetComponent<UILabel>().text = playerValue.jewel.ToString();
				}
		}

		/// <summary>
		/// Shows playerValue.gold, the value read from the shared LocatValue at the time of the
		/// call.
		/// </summary>
		public void ReFreshMoney(){
				if(playerMoney){
						playerMoney.GetComponent<UILabel>().text = playerValue.gold.ToString();
				}
		}
}
