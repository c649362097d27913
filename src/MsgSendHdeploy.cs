/*
 * Turns equipment removal and skill requests into JSON and sends them through ConnectServer on the
 * persistent object. Card, equip and skill choices come from ComChainingDate. The socket reference
 * is fetched again while it is null. Both skill messages work out the skill id the same way: an
 * awakened list entry of 0 means the card's base talent skill, and any other entry sends that
 * skill's nWakeUpID.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

public class MsgSendHdeploy : MonoBehaviour {
    public Socket mySock;

    private string       sendMsg;
    private byte[]       buffer;
    private CommonData   common;
    private ComChainingDate ComCD;
    private LoadData     loadData;
    private LocatValue   playerValue;
    private GameObject   msgManager;

    void Awake() {
        msgManager = GameObject.Find("DontDestory");
        // The socket may not exist yet, so Update and MsgSendToSever fetch it again while it is
        // null.
        if(mySock == null) {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common     = msgManager.GetComponent<CommonData>();
        loadData   = msgManager.GetComponent<LoadData>();
        ComCD      = msgManager.GetComponent<ComChainingDate>();
        playerValue = msgManager.GetComponent<LocatValue>();
    }

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
        if(mySock == null) {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }

    //! 发送消息给服务器
    public void MsgSendToSever(MessageAll msgEnum) {
        if(msgManager == null) {
            msgManager = GameObject.Find("DontDestory");
        }
        if(mySock == null) {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }

        // Null means nothing to send. Friend_XiNaJingQi_C2S and unknown types return without
        // sending.
        sendMsg = null;
        switch(msgEnum) {
        case MessageAll.Friend_XiNaJingQi_C2S: {

            break;
        }
        case MessageAll.Card_UnsnatchEquip_C2S: {
            //<! 卸下装备
            JsonData infoData = new JsonData();
            infoData["Type"]   = (int)MessageAll.Card_UnsnatchEquip_C2S;
            // CardID comes from the bag selection, and EquipID is the id Hdeploy2.HuanZhuang
            // stored.
            infoData["CardID"] = ComCD.gCurrBagClickCardSeverId;
            infoData["EquipID"]= ComCD.gCardUnsnatchEquipSeverId;

            sendMsg = JsonMapper.ToJson(infoData) + "\r";
            Debug.Log(sendMsg);

            break;
        }
        case MessageAll.Skill_NeedCardToLevelUp_C2S: {
			
			JsonData infoData1 = new JsonData();
			infoData1["Type"]    = (int)MessageAll.Skill_NeedCardToLevelUp_C2S;
			// Uses the bag selection, while Skill_EatCard_C2S uses nCrBCardSeverId.
			// gCurClickSkillIndexOfCard must already be a valid skill index, since it indexes both
			// SkillAwakeUpList and TalentSkill.
			infoData1["CardSvrId"]  = ComCD.gCurrBagClickCardSeverId;
			infoData1["SkillIndex"] = ComCD.gCurClickSkillIndexOfCard;
			CardValue clickCard = new CardValue();
			playerValue.GetCardBySeverID(ComCD.gCurrBagClickCardSeverId, ref clickCard);
			int nCardId = clickCard.id;
			//一、先检查此专长是否已经觉醒 二、没有则读取卡牌初始的第[0-9]个专长
			int nSkillId = playerValue.SkillAwakeUpList[ComCD.gCurrBagClickCardSeverId][ComCD.gCurClickSkillIndexOfCard];
			if ( nSkillId == 0 )
			{
				CardData cardData = new CardData();
				// If the card table lookup fails, nSkillId stays 0 and 0 is sent.
				if ( loadData.GetCard( nCardId , out cardData ) )
					nSkillId = cardData.TalentSkill[ComCD.gCurClickSkillIndexOfCard];
			}
			else
			{
				SkillData _sd = new SkillData();
				loadData.GetSkillByID(nSkillId, out _sd);
				// An already awakened skill sends the id of its next awakening.
				nSkillId = _sd.nWakeUpID;

			}
			infoData1["SkillId"] = nSkillId;
			
			sendMsg = JsonMapper.ToJson(infoData1)+"\r";
			Debug.Log(sendMsg);
			break;
		}
		
		case MessageAll.Skill_EatCard_C2S: {
			JsonData infoData1 = new JsonData();
			infoData1["Type"]    = (int)MessageAll.Skill_EatCard_C2S;
			infoData1["CardSvrId"]  = ComCD.nCrBCardSeverId;
			infoData1["nCsmCardSvrId"] = ComCD.gCurEatSkillOfCardServerId;
			infoData1["SkillIndex"] = ComCD.gCurClickSkillIndexOfCard;
			//一、先检查此专长是否已经觉醒 二、没有则读取卡牌初始的第[0-9]个专长
			int nSkillId = playerValue.SkillAwakeUpList[ComCD.nCrBCardSeverId][ComCD.gCurClickSkillIndexOfCard];
			if ( nSkillId == 0 )
			{
				CardData cardData = new CardData();
				CardValue cv = new CardValue();
				// Both lookups must succeed; otherwise 0 is sent as SkillId.
				if ( playerValue.GetCardBySeverID( ComCD.nCrBCardSeverId , ref cv ) && loadData.GetCard( cv.id , out cardData ) )
					nSkillId = cardData.TalentSkill[ComCD.gCurClickSkillIndexOfCard];
			}
			else
			{
				SkillData _sd = new SkillData();
				loadData.GetSkillByID(nSkillId, out _sd);
				nSkillId = _sd.nWakeUpID;
				
			}
			infoData1["SkillId"] = nSkillId;
			
			sendMsg = JsonMapper.ToJson(infoData1)+"\r";
			Debug.Log(sendMsg);
			break;
		}
        default: {
            break;
        }
        }
        if(sendMsg == null)
            return;

        // ConnectServer is found again here rather than through the cached msgManager.
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
