/*
 * Builds JSON requests for the robbery screen and hands them to ConnectServer.AsyncSend on the
 * persistent "DontDestory" object. The socket field is refreshed in Awake, in Update and before
 * each send, but the send itself goes through AsyncSend. Rob_Begin reads the target id from
 * CommonData, which Start looks up, so it depends on Start having run.
 */
using UnityEngine;
using System;
using LitJson;
using System.Net.Sockets;

public class RobberySendMsg : MonoBehaviour
{
    public Socket mySock;                           //数据包形式用于发送的套借口
    GameObject msgManager;                          //用于获取MsgManager对象（DontDestory）
    string sendMsg;                                 //用于发送给服务器的数据包字符串
    byte[] buffer;                                  ////传送的传输字符串

    Robbery rob_data;
    CommonData common;
    LoadData loadData;

    void Awake()
    {
        msgManager = GameObject.Find("DontDestory");
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        loadData = msgManager.GetComponent<LoadData>();
    }

    void Start()
    {
        GameObject robbery = GameObject.Find("RobberyMsg");
        rob_data = robbery.GetComponent<Robbery>();
        common = msgManager.GetComponent<CommonData>();

    }

    void Update()
    {
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }
    /// <summary>
    /// Each message is a JSON object with the numeric type, followed by "\r", and Rob_Begin adds
    /// the target's PID. A type that is not handled leaves sendMsg null, and nothing is sent.
    /// </summary>
    public void SendToServer(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        sendMsg = null;
        switch (msgEnum)
        {
            //为抢夺界面的刷新按钮定义的发送协议
            case MessageAll.Rob_Send:
                JsonData jd1 = new JsonData();
                jd1["Type"] = (int)MessageAll.Rob_Send;
                
                sendMsg = JsonMapper.ToJson(jd1) + "\r";
                break;
            //抢夺按钮的发送协议
            case MessageAll.Rob_Begin:
                JsonData jd2 = new JsonData();
                jd2["Type"] = (int)MessageAll.Rob_Begin;
                jd2["PID"] = common.SetRobID();                     //PID的参数为需要抢夺的对象的id。
                
                sendMsg = JsonMapper.ToJson(jd2) + "\r";
                break;
            //发送退出免战牌的协议。
            case MessageAll.Exit_Avoid:
                JsonData jd3 = new JsonData();
                jd3["Type"] = (int)MessageAll.Exit_Avoid;
                sendMsg = JsonMapper.ToJson(jd3) + "\r";
                break;
            default:
                break;
        }
        if (sendMsg == null)
            return;
        msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
