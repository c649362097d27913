/*
 * Builds JSON shop requests and hands them to ConnectServer.AsyncSend on the "DontDestory" object.
 * The socket reference is copied from ConnectServer in Awake, Update and SendMsg whenever it is
 * still null, though sending itself goes through ConnectServer. GoodsToBuyID holds the goods ID
 * that a Shop_Buy_C2S message carries, so callers set it before sending that message.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using LitJson;

public class SendMsgToServer : MonoBehaviour
{
    public Socket mySock;
    private GameObject msgManager;
    private string sendMsg;
    private byte[] buffer;
    private int goods_id;
    private CommonData common;
    private LoadData loadData;

    void Awake()
    {
        msgManager = GameObject.Find("DontDestory");
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common = msgManager.GetComponent<CommonData>();
        loadData = msgManager.GetComponent<LoadData>();
    }
    void Start()
    {

    }
    void Update()
    {
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }
    
    public int GoodsToBuyID
    {
        get { return goods_id; }
        set { goods_id = value; }
    }
    public void SendMsg(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        // sendMsg is reset so that an enum value with no case below leaves it null and nothing is
        // sent.
        sendMsg = null;
        switch (msgEnum)
        {
            case MessageAll.LoadShop_C2S:      //商店
                JsonData load_data = new JsonData();
                load_data["Type"] = (int)MessageAll.LoadShop_C2S;
                // Each message is a JSON object with a numeric "Type" field, terminated by "\r".
                sendMsg = JsonMapper.ToJson(load_data) + "\r";
                break;
            case MessageAll.Shop_Buy_C2S:       //购买商品
                JsonData buy_data = new JsonData();
                buy_data["Type"] = (int)MessageAll.Shop_Buy_C2S;
                buy_data["GoodsID"] = goods_id;
                sendMsg = JsonMapper.ToJson(buy_data) + "\r";
                break;
        }
        if (sendMsg == null)
        {
            return;
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
