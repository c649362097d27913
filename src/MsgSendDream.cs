/*
 * Builds the dream screen's JSON requests and hands them to ConnectServer.AsyncSend on the
 * "DontDestory" object. Each request is a JSON object whose "Type" is the MessageAll value, ended
 * by a carriage return. The sign-item and prize requests also carry "QDType" or "CJType", taken
 * from nSignItemType and nSelectPrizeType, which callers set before calling MsgSendToSever. Start
 * asks AllMessage to send the enter request once the scene starts.
 */
using System;
using System.Net.Sockets;
using LitJson;
using UnityEngine;

public class MsgSendDream : MonoBehaviour {

    public Socket mySock;
    private string sendMsg;
    private byte[] buffer;
    private CommonData common;
    private LoadData loadData;

    private GameObject msgManager;
    public int nSignItemType;
    public int nSelectPrizeType;

	// Use this for initialization
	void Awake () {

        // Both fields start at -1 and keep the last value set by a caller from one send to the
        // next.
        nSignItemType = -1;
        nSelectPrizeType = -1;
        msgManager = GameObject.Find("DontDestory");
        // The socket comes from ConnectServer and is fetched again in Update and before each send
        // while it is null. Sending itself goes through AsyncSend.
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common = msgManager.GetComponent<CommonData>();
        loadData = msgManager.GetComponent<LoadData>();
	}

    void Start()
    {
        GameObject mm = GameObject.Find("MessageMain");
        mm.GetComponent<AllMessage>().MsgPass(MessageAll.Dream_Enter_C2S);
    }
	
	// Update is called once per frame
	void Update () {
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
	}

    public void MsgSendToSever(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        
        // Cleared so that any enum value without a case sends nothing.
        sendMsg = null;

        switch (msgEnum)
        {
            case MessageAll.Dream_Enter_C2S:
                {
                    JsonData inputData = new JsonData();
                    inputData["Type"] = (int)MessageAll.Dream_Enter_C2S;                    
                    sendMsg = JsonMapper.ToJson(inputData) + "\r";                  
                }
                break;
            case MessageAll.Dream_SignDay_C2S:
                {
                    JsonData inputData = new JsonData();
                    inputData["Type"] = (int)MessageAll.Dream_SignDay_C2S;
                    sendMsg = JsonMapper.ToJson(inputData) + "\r";              
                }
                break;
            case MessageAll.Dream_SignItem_C2S:
                {
                    JsonData inputData = new JsonData();
                    inputData["Type"] = (int)MessageAll.Dream_SignItem_C2S;
                    inputData["QDType"] = nSignItemType;
                    sendMsg = JsonMapper.ToJson(inputData) + "\r";                    
                }
                break;
            case MessageAll.Dream_SelectPrize_C2S:
                {
                    JsonData inputData = new JsonData();
                    inputData["Type"] = (int)MessageAll.Dream_SelectPrize_C2S;
                    // For example, JingQiBtn sets nSelectPrizeType to 5, so the message carries
                    // "CJType":5 next to its Type.
                    inputData["CJType"] = nSelectPrizeType;
                    sendMsg = JsonMapper.ToJson(inputData) + "\r";                
                }
                break;
            default:
                break;
        }
        if (sendMsg == null)
        {
            return;
        }        
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
