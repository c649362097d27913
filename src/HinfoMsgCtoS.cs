/*
 * Builds JSON requests for a team member change and a card level-up, and sends them as text
 * through ConnectServer.AsyncSend on the persistent object. Callers set ChangeIndex and
 * HinfoServerId with the setters first. SendMsg resets both to -1 after a send, so each value
 * serves one message.
 */
using UnityEngine;
using LitJson;
using System.Net.Sockets;

public class HinfoMsgCtoS : MonoBehaviour {
    public Socket mySock;
    private byte[] butter;
    private int ChangeIndex;
    private int HinfoServerId;
    private CommonData common;
    private LoadData loadData;
    private ComChainingDate comDate;

    void Awake() {
        ChangeIndex    = -1;
        HinfoServerId  = -1;
        GameObject of  = GameObject.Find("DontDestory");
        if(of != null) {
            mySock     = of.GetComponent<ConnectServer>().mySock;
        }
        common         = of.GetComponent<CommonData>();
        loadData       = of.GetComponent<LoadData>();
        comDate        = of.GetComponent<ComChainingDate>();
    }

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Used as TeamIndex for a team change and as CardServerID for a level-up.
    /// </summary>
    public void SetHinfoChangeIndex(int nIndex) {
        ChangeIndex = nIndex;
    }

    public void SetHinfoServerId(int nServerId) {
        HinfoServerId = nServerId;
    }
   
    public void SendMsg(MessageAll msg) {
        string spr_test = string.Empty;
        switch(msg) {
        case MessageAll.Team_Hinfo_Change_C2S: {
            JsonData infoData = new JsonData();
            infoData["Type"] = (int)MessageAll.Team_Hinfo_Change_C2S;
            infoData["TeamIndex"] = ChangeIndex;
            infoData["ServerID"] = HinfoServerId;
            // Each message ends with "\r", as the level-up message does too.
            spr_test = JsonMapper.ToJson(infoData) + "\r";
            break;
        }
        //升级卡牌send
        case MessageAll.Card_LvUp_C2S: {
            JsonData rootInfoData = new JsonData();
            rootInfoData["Type"] = (int)MessageAll.Card_LvUp_C2S;
            rootInfoData["CardServerID"] = ChangeIndex;

            JsonData cardInfoArray = new JsonData();
            bool bResult = false;
            for(int i = 0; i < comDate.m_nArrSelectEatCardUID.Count; i++) {
                // Entries of -1 are skipped. If none remain, the method returns before the reset
                // lines, so ChangeIndex stays set and nothing is sent.
                if(comDate.m_nArrSelectEatCardUID[i] != -1) {
                    bResult = true;
                    cardInfoArray.Add(comDate.m_nArrSelectEatCardUID[i]);
                }
            }
            if(!bResult)
                return;
            rootInfoData["NeedCards"] = cardInfoArray;

            spr_test = JsonMapper.ToJson(rootInfoData) + "\r";

            break;
        }
        // Other message types reach AsyncSend with an empty string.
        default:
            break;
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(spr_test);
        ChangeIndex = -1;
        HinfoServerId = -1;
    }
}
