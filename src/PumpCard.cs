/*
 * Runs the card lottery screen: it requests lottery data from the server, shows drawn cards face
 * up or face down, and sends single or full draw requests after the player confirms the cost.
 * Awake and Start collect shared components from the persistent "DontDestory" object, and Start
 * then locks card input and sends the entry request. Button handlers check the package, the
 * remaining draws and the jewel or gold balance, then open a confirm box that calls
 * RequireAllCard, GetOneCard or GetAllCard by name. Those callbacks set m_bIsLookCard or
 * m_bIsOneLottery before sending, and those flags decide the cost thresholds and the LOTTERY
 * field. Update polls one-shot flags on CommonData and, when one is set, redraws the cards, labels
 * and buttons and then clears it.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Net.Sockets;
using System.Text;

public class PumpCard : MonoBehaviour {
    //判断是哪种抽牌状态
    public enum PumpState {
        one = 0,
        two,
        three,
    }

    ArrayList list = new ArrayList();
    GameObject nGameObject;                //获取场景中物体的变量。
    public GameObject PumpCardOne;         //抽牌状态1的造型。
    public GameObject PumpCardTwo;         //抽牌状态2的造型。
    public GameObject PumpCardThree;       //抽牌状态3的造型。

    public UIAtlas Textures01;             //图集。
    public UIAtlas Textures02;             //图集。

    public UILabel m_ulLotteryTimes;       //抽取次数。

    /// <summary>
    /// m_goIBChanKan and m_goIBShuaXin are toggled as a pair: results shown in Update hide the
    /// first and show the second, and RefCard reverses this.
    /// </summary>
    public GameObject m_goIBChanKan;
    public GameObject m_goIBShuaXin;

    private bool m_bIsLookCard;            //是否查看过卡牌。
    private bool m_bIsOneLottery;          //是否单抽。
    /// <summary>
    /// In the multi-card branch, SetAllCardInfo reads PumpCardDate[i] for every slot, so that list
    /// must hold at least as many ids as this array has entries.
    /// </summary>
    public Card_pump [] m_cpCards;         //3张卡牌的位置。
    public Card_pump m_cpCardItem;         //卡牌抽到的卡牌的类型。
    public UILabel m_ulGetCardTips;        //抽取的卡牌的信息。

    public GameObject m_goEffect;          //粒子特效，爆炸效果。 
    public Transform m_trTargetPosition;   //爆炸之后的粒子到达的目标位置（左上角）。

    public Socket mySocket;
    private GameObject MessageBox;//消息框对象
    private MessageBoxCtr msgctr;           //消息框的控制类。
    private CommonData commomdata;
    private LocatValue playerValue;
    private LoadData Load_Data;             //数据文件（xml文件的数据）
    private CheckPackage checkPackage;      //检测背包是否已满的脚本。
    private string SendMsg;
    private byte[] buffer;
    public PumpState m_pumpState;          //判断是哪种抽牌状态。

    void Awake() {
        // Awake runs before Start, so checkPackage and the socket are ready before Start sends its
        // first message.
        nGameObject = GameObject.Find("DontDestory");
        checkPackage = nGameObject.GetComponent<CheckPackage>();

        // A socket assigned in the Inspector is kept, and one is taken from ConnectServer only
        // while the field is empty.
        if (mySocket == null) {
            mySocket = nGameObject.GetComponent<ConnectServer>().mySock;
        }

        m_bIsLookCard = false;
    }

	// Use this for initialization
	void Start () {
        commomdata = nGameObject.GetComponent<CommonData>();
        playerValue = nGameObject.GetComponent<LocatValue>();
        Load_Data = nGameObject.GetComponent<LoadData>();
        MessageBox = commomdata.msgBox;
        msgctr = MessageBox.GetComponent<MessageBoxCtr>();

        // Cards begin with touch objects and colliders off, so nothing can be flipped before data
        // arrives.
        MakeCardCanPump(false);

        SendPumpCardMsg(MessageAll.EnterLottery_C2S);
	}
	
    /// <summary>
    /// 切换抽牌的状态
    /// </summary>
    /// <param name="m_pumpState"></param>
    void ChangePumpState(PumpState m_pumpState) {
        switch (m_pumpState) {
            case PumpState.one:
                SwitchAllCards(true);
                PumpCardOne.SetActive(true);
                PumpCardTwo.SetActive(false);
                PumpCardThree.SetActive(false);
                m_bIsLookCard = false;
            break;

            case PumpState.two:
                PumpCardOne.SetActive(false);
                PumpCardTwo.SetActive(true);
                PumpCardThree.SetActive(false);
            break;

            case PumpState.three:
                SwitchAllCards(false);
                PumpCardOne.SetActive(false);
                PumpCardTwo.SetActive(false);
                PumpCardThree.SetActive(true);
                m_bIsLookCard = false;
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The component does nothing outside the scene with this name, even when its CommonData
        // flags are set.
        if (!Application.loadedLevelName.Equals("kaipaichoujiang")) {
            return;
        }

        if (mySocket == null) {
           mySocket = nGameObject.GetComponent<ConnectServer>().mySock;
        }

        // Each of the flags checked below is cleared right after it is handled, so its work runs
        // once for each time it is set.
        if(commomdata.IsGetLotteryTimes){
            InitLotteryTimes();
            commomdata.IsGetLotteryTimes=false;
        }

        if (commomdata.GetPumpCardsMsg()) {
            msgctr.ExitClick();
            m_goIBChanKan.SetActive(false);
            m_goIBShuaXin.SetActive(true);
            SetAllCardInfo();
            commomdata.IsUpdatePump(false);
        }

        if (commomdata.GetUpdatePumpCardID()) {
            // More than one id means a full draw: all slots are filled and turned face up, and
            // each slot spawns an effect. A single id fills only m_cpCardItem and switches to
            // state three.
            if (playerValue.PumpCardDate.Count > 1) {
                ChangePumpState(PumpState.one);
                SetAllCardInfo();
                ShowCardInfo();
                //特效
                for (int i = 0; i < m_cpCards.Length; i++) {
                    // The effect starts at the position of the slot's "back" child, moved 500
                    // units along z, and SetTarget sends it toward m_trTargetPosition.
                    GameObject goEffect = Instantiate(m_goEffect, new Vector3(m_cpCards[i].transform.FindChild("back").transform.position.x, m_cpCards[i].transform.FindChild("back").transform.position.y, m_cpCards[i].transform.FindChild("back").transform.position.z - 500), Quaternion.identity) as GameObject;
                    goEffect.GetComponent<EffectLottery>().SetTarget(m_trTargetPosition);
                }

                m_goIBChanKan.SetActive(false);
                m_goIBShuaXin.SetActive(true);
            } 
            else {
                SetAllCardInfo();
                ChangePumpState(PumpState.three);
            }

            msgctr.ExitClick();         
            // One draw is taken off the local count for each result, single or full. For example,
            // 3 becomes 2 and the label shows "2".
            commomdata.LotteryTimes--;
            m_ulLotteryTimes.text = commomdata.LotteryTimes.ToString();
            commomdata.IsUpdatePumpCardID(false);
        }
	}

    /// <summary>
    /// 发送数据包给服务器（参数是发送给服务器的数据包的类型）。
    /// </summary>
    /// <param name="type"></param>
    public void SendPumpCardMsg(MessageAll type) {
        if (nGameObject == null) {
            nGameObject = GameObject.Find("DontDestory");
        }

        if (mySocket == null) {
            mySocket = nGameObject.GetComponent<ConnectServer>().mySock;
        }
        
        SendMsg = null;
        switch (type) {
            case MessageAll.EnterLottery_C2S :
                JsonData jd1 = new JsonData();
                jd1["Type"] = (int)MessageAll.EnterLottery_C2S;
                SendMsg = JsonMapper.ToJson(jd1) + "\r";
                break;

            case MessageAll.LoadPumpCard_C2S:
                JsonData jd2 = new JsonData();
                jd2["Type"] = (int)MessageAll.LoadPumpCard_C2S;
                SendMsg = JsonMapper.ToJson(jd2) + "\r";
                break;

            case MessageAll.PumpCard_C2S :
                JsonData jd3 = new JsonData();
                jd3["Type"] = (int)MessageAll.PumpCard_C2S;
                jd3["LOTTERY"] = (m_bIsOneLottery ? 0 : 1);
                SendMsg = JsonMapper.ToJson(jd3) + "\r";
                break;

            default:
                break;
        }

        if(SendMsg==null){
            return;
        }
        if (SendMsg.Length > 0) {
            // The string is encoded as UTF-8 and passed to Socket.Send on the current socket.
            buffer = System.Text.Encoding.UTF8.GetBytes(SendMsg);
            mySocket.Send(buffer);
        }
    }

    /// <summary>
    /// 设置抽奖卡牌的次数。
    /// </summary>
    private void InitLotteryTimes() {
        m_ulLotteryTimes.text = commomdata.LotteryTimes.ToString();
    }

    /// <summary>
    /// 设置卡牌上面的信息。
    /// </summary>
    public void SetAllCardInfo() {
        CardData cardInfo;

        // This test is true only when exactly one id is present. Any other count goes to the loop
        // over all slots.
        if (playerValue.PumpCardDate.Count > 0 && playerValue.PumpCardDate.Count <= 1) {
            cardInfo = new CardData();
            Load_Data.GetCard(playerValue.PumpCardDate[0], out cardInfo);

            // The frame sprite name is built from the star count. For example, nStar 3 gives
            // "dikuang_003".
            m_cpCardItem.m_usKuang.spriteName = "dikuang_00" + cardInfo.nStar;

            // Star children are named Sprite_1 to Sprite_5, and the first nStar of them are shown.
            // For example, with nStar 3, stars 1 to 3 are shown and 4 and 5 are hidden.
            for (int j = 1; j <= 5; j++) {
                m_cpCardItem.m_tfStar.FindChild("Sprite_" + j).gameObject.SetActive(j <= cardInfo.nStar ? true : false);
            }

            m_cpCardItem.m_usIcon.atlas = GetAtlas(cardInfo.strImgTuJi);
            m_cpCardItem.m_usIcon.spriteName = cardInfo.strImg;

            // The card effect is shown only for cards with four or more stars.
            if (cardInfo.nStar >= 4) {
                m_cpCardItem.m_goCardFX.SetActive(true);
            }
            else {
                m_cpCardItem.m_goCardFX.SetActive(false);
            }

            m_ulGetCardTips.text = "本次抽取到" + cardInfo.nStar + "星:" + cardInfo.strName;
        } 
        else {
            for (int i = 0; i < m_cpCards.Length; i++) {
                cardInfo = new CardData();
                Load_Data.GetCard(playerValue.PumpCardDate[i], out cardInfo);

                m_cpCards[i].m_usKuang.spriteName = "dikuang_00" + cardInfo.nStar;

                for (int j = 1; j <= 5; j++) {
                    m_cpCards[i].m_tfStar.FindChild("Sprite_" + j).gameObject.SetActive(j <= cardInfo.nStar ? true : false);
                }

                m_cpCards[i].m_usIcon.atlas = GetAtlas(cardInfo.strImgTuJi);
                m_cpCards[i].m_usIcon.spriteName = cardInfo.strImg;

                if (cardInfo.nStar >= 4) {
                    m_cpCards[i].m_goCardFX.SetActive(true);
                }
                else {
                    m_cpCards[i].m_goCardFX.SetActive(false);
                }

                // Besides filling the data, this branch turns each slot face up in the same way as
                // ShowCardInfo.
                m_cpCards[i].m_goBack.SetActive(false);
                m_cpCards[i].m_goTouch.SetActive(false);
                m_cpCards[i].m_tfStar.gameObject.SetActive(true);
                m_cpCards[i].m_usDi.gameObject.SetActive(true);
                m_cpCards[i].m_usIcon.gameObject.SetActive(true);
                m_cpCards[i].m_usKuang.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 消息框需要回调的方法（重新抽取的时候）
    /// </summary>
    void ClickRequireAllCard() {
        // Fewer than 1000 gold stops here with an error. Otherwise a confirm box is opened with
        // this object and the method name, so that confirming reaches RequireAllCard.
        if (playerValue.gold < 1000) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.TipNoEnoughMoney].Content);
            return;
        }
        msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, Load_Data.MsgBoxInfoList[MsgBoxInfo.ConfirmLookCard].Content, this.gameObject, "RequireAllCard");
    }

    /// <summary>
    /// 重新抽取的时候的时候
    /// </summary>
    void RequireAllCard() {
        MakeCardCanPump(false);
        // Setting this flag makes later draws use the higher jewel thresholds (100 and 1000) and
        // the "look" confirm texts.
        m_bIsLookCard = true;
        SendPumpCardMsg(MessageAll.LoadPumpCard_C2S);
    }

    /// <summary>
    /// 刷新的时候
    /// </summary>
    void ClickRefCard() {
        RefCard();
    }

    /// <summary>
    /// 刷新卡牌（就是查看过的卡牌会被翻转回去）
    /// </summary>
    void RefCard() {
        // State one already clears m_bIsLookCard. HideCardInfo then turns every slot face down and
        // keeps input locked.
        ChangePumpState(PumpState.one);
        m_bIsLookCard = false;
        HideCardInfo();
        msgctr.ExitClick();
        m_goIBChanKan.SetActive(true);
        m_goIBShuaXin.SetActive(false);
    }

    /// <summary>
    /// 翻牌需要源本的回调方法
    /// </summary>
    void ClickGetOneCard() {
        //查看，消耗100元宝
        if (m_bIsLookCard && playerValue.jewel < 100) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content);
            return;
        }

        //不查看，消耗50元宝
        if (!m_bIsLookCard && playerValue.jewel < 50) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content);
            return;
        }

        msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, Load_Data.MsgBoxInfoList[(m_bIsLookCard ? MsgBoxInfo.ConfirmGetChaKan1Card : MsgBoxInfo.ConfirmGetBuKan1Card)].Content, this.gameObject, "GetOneCard");
    }

    /// <summary>
    /// 翻牌需要的回调方法
    /// </summary>
    void GetOneCard() {
        m_bIsOneLottery = true;
        SendPumpCardMsg(MessageAll.PumpCard_C2S);
    }

    /// <summary>
    /// 通过设置父物体的显示和隐藏来设置3张卡牌的显示和隐藏
    /// </summary>
    /// <param name="isShow"></param>
    void SwitchAllCards(bool isShow) {
        for (int i = 0; i < m_cpCards.Length; i++) {
            m_cpCards[i].gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 翻牌的时候，就是翻牌的过程中背面不见了,就触发当脚本一激活的时候造型就会改变。
    /// </summary>
    void HideCardInfo() {
        for (int i = 0; i < m_cpCards.Length; i++) {
            m_cpCards[i].m_goBack.SetActive(true);
            m_cpCards[i].m_goTouch.SetActive(false);
            m_cpCards[i].m_tfStar.gameObject.SetActive(false);
            m_cpCards[i].m_usDi.gameObject.SetActive(false);
            m_cpCards[i].m_usIcon.gameObject.SetActive(false);
            m_cpCards[i].m_usKuang.gameObject.SetActive(false);
            m_cpCards[i].m_goCardFX.SetActive(false);
        }

        MakeCardCanPump(false);
    }

    /// <summary>
    /// 设置每张卡牌上的内容（翻牌之后会显示）
    /// </summary>
    void ShowCardInfo() {
        for (int i = 0; i < m_cpCards.Length; i++) {
            m_cpCards[i].m_goBack.SetActive(false);
            m_cpCards[i].m_goTouch.SetActive(false);
            m_cpCards[i].m_tfStar.gameObject.SetActive(true);
            m_cpCards[i].m_usDi.gameObject.SetActive(true);
            m_cpCards[i].m_usIcon.gameObject.SetActive(true);
            m_cpCards[i].m_usKuang.gameObject.SetActive(true);
        }

        //不能翻牌了。
        MakeCardCanPump(false);
    }

    /// <summary>
    /// With false, the touch object is hidden and the collider is disabled, so the card cannot
    /// receive NGUI input.
    /// </summary>
    public void MakeCardCanPump(bool _canPump) {
        for (int i = 0; i < m_cpCards.Length; i++) {
            m_cpCards[i].m_goTouch.SetActive(_canPump);
            m_cpCards[i].collider.enabled = _canPump;
        }
    }

    /// <summary>
    /// 翻牌之前，会反转的那个造型。
    /// </summary>
    /// <param name="_gameObject"></param>
    void RequireGetOneCard(GameObject _gameObject) {
        // A true result from CheckedPackage stops the draw, as the handler for the full draw also
        // does.
        if (checkPackage.CheckedPackage()) {
            return;
        }

        if (!CheckLotteryTimes()) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.TipNoTimes].Content);
            return;
        }

        HideCardInfo();
        // The animation is played on the grandparent of the clicked object, so the card prefab
        // must keep that hierarchy.
        _gameObject.transform.parent.parent.animation.Play();
    }

    /// <summary>
    /// 全抽的回调方法。
    /// </summary>
    void ClickGetAllCard() {
        if (checkPackage.CheckedPackage()) {
            return; //背包满了，不能抽。
        }
        if (!CheckLotteryTimes()) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.TipNoTimes].Content);
            return;
        }
        //查看，消耗1000元宝
        if (m_bIsLookCard && playerValue.jewel < 1000) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content);
            return;
        }

        //不查看，消耗225元宝
        if (!m_bIsLookCard && playerValue.jewel < 225) {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content);
            return;
        }

        msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, Load_Data.MsgBoxInfoList[(m_bIsLookCard ? MsgBoxInfo.ConfirmGetChaKanCards : MsgBoxInfo.ConfirmGetBuKanCards)].Content, this.gameObject, "GetAllCard");
    }

    /// <summary>
    /// 全抽的回调方法。
    /// </summary>
    void GetAllCard() {
        m_bIsOneLottery = false;
        SendPumpCardMsg(MessageAll.PumpCard_C2S);
    }

    private UIAtlas GetAtlas(string atlasName) {
        // "kapai1" selects Textures01, and any other name selects Textures02. A null name would
        // throw when Equals is called.
        if (atlasName.Equals("kapai1")) {
            return Textures01;
        }
        else {
            return Textures02;
        }
    }

    /// <summary>
    /// 判断抽奖的次数是不是大于0，如果大于0，可以继续执行抽奖系统，否则就弹出消息框，而且不执行只能系统。
    /// </summary>
    /// <returns></returns>
    private bool CheckLotteryTimes() {
        // A count of zero or less returns false.
        if (commomdata.LotteryTimes > 0) {
            return true;
        }
        return false;
    }

    void LotteryAgain() {
        // Going back to state one shows the slots again and clears m_bIsLookCard.
        ChangePumpState(PumpState.one);
    }
}
