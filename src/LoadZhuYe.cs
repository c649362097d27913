//*****************************************************************************
// 功能描述 : 主界面UI加载控制脚本,UI界面的主要加载部分
// 应用于场景 : 主界面
//*****************************************************************************

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using LitJson;

/// <summary>
/// Main-screen controller. Awake gathers shared components, Start shows the player's head sprite,
/// and Update turns on the mail icon's fade tween once each time the new-mail flag is raised.
/// </summary>
public class Loadzhuye : MonoBehaviour
{
	#region 成员变量
	public UISprite headimg;

	public GameObject flickerMail;		// 邮件闪烁图标
	public GameObject AvoidFightBtn;   //退出免战按钮对象		
	public UILabel playerLabel;					//玩家名字
	private string AvoidLT;     //免战冷却时间
	private ComChainingDate comDate;
	private SendMsgInZY sendMsg;
	private GameObject msgBox;
	private GameObject temp;
	private GameObject msg_main;
	private LocatValue playerValue;
	private LoadData load_data;
	private CommonData com_data;
	private MessageBoxCtr msgCtr;
	private MsgSendBag msg_send_bag;
	private Socket mySock;
	private RobberySendMsg Rob_msg;
	#endregion

	#region public方法
	#endregion

	#region private方法
	// Use this for initialization
	void Awake ()
	{
		// Awake needs an object named "DontDestory" in the scene; its LocatValue, LoadData and
		// CommonData components are cached, and the message box comes from CommonData.
		GameObject obj = GameObject.Find("DontDestory");
		obj.transform.FindChild("UI_Button/Buttons_Camera").GetComponent<UICamera>().enabled = true;
		playerValue = obj.GetComponent<LocatValue>();
		load_data = obj.GetComponent<LoadData>();
		com_data = obj.GetComponent<CommonData>();
		// The name is read from the static LocatValue.instance rather than the cached playerValue.
		playerLabel.text = LocatValue.instance.myName;
		msgBox = com_data.msgBox;
		msgCtr = msgBox.GetComponent<MessageBoxCtr>();
		if(obj) comDate = obj.GetComponent<ComChainingDate>();
		msg_main = GameObject.Find("MessageMain");
		this.sendMsg = this.gameObject.GetComponent<SendMsgInZY>();
		Rob_msg = new RobberySendMsg();
		// Prefab for the not-yet-open notice, loaded once and cloned by ShowMessage and
		// HideMessage.
		temp = (GameObject)Resources.Load("changjing/dengjitishi/dengjitishi"); 
	}
	
	// Use this for initialization
	void Start ()
	{
		HeadData hd = new HeadData();
		// The head id is looked up in LoadData, and the out parameter replaces the HeadData
		// created above.
		load_data.GetHead(playerValue.PlyHead,out hd);
		headimg.spriteName = hd.h_image; 
		comDate.IsClickHinfoLvUp = false;//货币强化一次性属性
	}

	// Update is called once per frame
	void Update ()
	{
		// The flag is cleared here, so the tween is enabled once per new mail; pressing the mail
		// button turns the tween off again.
		if(comDate.gIsGetNewMail == true)
		{
			comDate.gIsGetNewMail = false;
			if(flickerMail && flickerMail.GetComponent<TweenAlpha>())
			{
				flickerMail.GetComponent<TweenAlpha>().enabled = true;
			}
		}
	}

	/// <summary>
	/// 按钮切换页面处理
	/// </summary>
	/// <param name="obj"></param>
	void SetzhuyeButtonChange(GameObject obj)
	{
		// Maps the clicked button's name to a UI key; an empty key means nothing more happens.
		if (obj==null) return;

		string strUI = string.Empty;
		switch(obj.name)
		{
		case "achievement_Button":
			strUI="chengjiu";
			break;
		// The bag and hero buttons both open "beibao"; the bag state 0 or 1 tells that screen
		// whether to show the plain bag or the hero view.
		case "Button_bag":
			comDate.gCurrBagState = 0;
			comDate.gCurrBagReturnState = 0;
			strUI="beibao";
			break;			
		case "Button_chuanyin":
			if(flickerMail && flickerMail.GetComponent<TweenAlpha>())
			{
				flickerMail.GetComponent<TweenAlpha>().enabled = false;
			}
			comDate.gMailState = 0;//打开就读邮件
			strUI="mail";
			break;
		case "Button_chumo":
			strUI="shijieboss";
			break;
		case "Button_fight":
			strUI="qiangduo";
			break;
		case "Button_hero":
			comDate.gIsLookProperty = 0;
			comDate.gCurrBagClickCardSeverId = -1;
			comDate.HeroCardSelected = null;
			comDate.gHdeployReturnState = 0;
			comDate.gCurHdeployState = 1;
			comDate.gCurrBagState = 1;
			comDate.IsSelectHeroScene = true;

			comDate.gCurrBagReturnState = 1;
			strUI="beibao";
			break;
		case "Button_huodong":
			strUI="huodong";
			break;
		case "Button_ronglian":
			strUI="Ronglian";
			Debug.Log(strUI);
			break;
		case "Button_xinyuan":
			strUI="xinyuan";
			sendMsg.SendDreamEnterMsg();
			break;
		case "Button_School":
			strUI="menpai";
			break;
		case "Button_lvup":
			comDate.SetSelectHinfoServerID(-1);
			comDate.m_nArrSelectEatCardUID.Clear();
			strUI="Hupgrade2";
			break;
		// Sets no key, so only the notice appears.
		case "Button_tujian":
			StartCoroutine(ShowMessage("tujian"));
			break;
		default:
			break;
		}
		
		// "qiangduo" and "menpai" show the notice, and every other key goes to
		// LoadFX.Instance.StartClose. For example, "Button_chumo" gives "shijieboss", which
		// results in StartClose("shijieboss").
		if (strUI.Length >0)
		{
			if(strUI == "qiangduo")
			{
				StartCoroutine(ShowMessage(strUI));
			}
			else if(strUI == "menpai")
			{
				StartCoroutine(HideMessage());
			}
			else if( strUI != "qiangduo" && strUI != "menpai")
			{
				LoadFX.Instance.StartClose(strUI);
			}
		}
	}

	IEnumerator HideMessage()
	{
		// Each call keeps its own notice, so overlapping notices are each destroyed after 0.5 s.
		GameObject msgObj = (Instantiate(temp, new Vector3(0, -1200, -120), Quaternion.identity) as GameObject);
		
		msgObj.transform.localScale = new Vector3(2f,2f,1);
		
		msgObj.SetActive(true);
		msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
		
		yield return new WaitForSeconds(0.5f);
		msgObj.SetActive(false);
		Destroy(msgObj);
	}
	
	// 提示界面消息
	IEnumerator ShowMessage(string str)
	{
		// The clone is placed at (0, -1200, -120) and doubled in size. Each listed key sets the
		// same sprite; any other key keeps the prefab's sprite.
		GameObject msgObj = (Instantiate(temp, new Vector3(0, -1200, -120), Quaternion.identity) as GameObject);
		
		msgObj.transform.localScale = new Vector3(2f,2f,1);
		
		msgObj.SetActive(true);
		switch(str)
		{
		case "qiangduo":
			msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
			break;
		case "tujian": 
			msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
			break;
		case "libao":  
			msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
			break;
		default:
			break;
		}
		
		// Half a second later the notice is hidden and destroyed.
		yield return new WaitForSeconds(0.5f);
		msgObj.SetActive(false);
		Destroy(msgObj);
	}
	//本次免战操作
	private void UseAvoidFightCard()
	{
		// When not under avoid-fight, an error box shows the MianZhan text. Otherwise a confirm
		// box shows the QuitMianZhan_1 text formatted with the end time, and its button targets
		// msg_main with the function OnSure.
		if(com_data.GetAvoidFight() == false)//如果未处于免战
		{
			if(msgCtr!=null)
			{
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
				                      load_data.MsgBoxInfoList[MsgBoxInfo.MianZhan].Content,null, string.Empty);
			}
		}
		else if(com_data.GetAvoidFight() == true)//如果使用了免战卡
		{
			//弹出是否要退出本次免战的消息提示
			Debug.Log(AvoidLT);
			if(msgCtr != null)
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure,string.Format(load_data.MsgBoxInfoList[MsgBoxInfo.QuitMianZhan_1].Content,com_data.stringEndTime), msg_main, "OnSure");
		}
	}
	
	//确定退出免战
	void OnSure()
	{
		// Sends the exit request, then hides the whole message-box root.
		Rob_msg.SendToServer(MessageAll.Exit_Avoid );
		msgBox.SetActive (false);
	}
	#endregion
}
