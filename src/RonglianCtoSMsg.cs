/*
 * Builds the two client-to-server requests of the smelting screen and sends them as JSON text
 * through the ConnectServer component on the DontDestory object. The requests come from slot
 * arrays and a card ID that other code fills in beforehand. Awake copies references from that
 * object. SendMsg picks the request by its MessageAll argument and returns without sending when
 * nothing is selected.
 */
using System;
using System.Net.Sockets;
using System.Timers;
using UnityEngine;
using LitJson;

public class RonglianCtoSMsg : MonoBehaviour
{
    #region Public
    public Socket mySock = null;             //客户端
    #endregion

    #region Private
    byte[] butter;
    CommonData common;                       //历史记录以及公共方法脚本.
    LoadData loadData;
    #endregion

    #region 融炼选中物品
    /// <summary>
    /// 融炼选中物品 
    /// </summary>
    public int[] CurrentSelectItem = new int[6];                                
    /// <summary>
    /// 升星选中物品
    /// </summary>
    public int[] ShengXingSelectItem = new int[6];
    /// <summary>
    /// 升星卡牌SID 
    /// </summary>
    public int ShengXingCardSID = -1;
    #endregion
    #region MonoBehaviour函数
    void Awake()
    {
        GameObject gb = GameObject.Find("DontDestory");

        if (gb != null)
        {
            mySock = gb.GetComponent<ConnectServer>().mySock;
        }
        common = gb.GetComponent<CommonData>();
        loadData = gb.GetComponent<LoadData>();
    }
    void Start()
    {
    }

    void Update()
    {
    }
    #endregion

    #region 发送消息
    /// <summary>
    /// 发送消息接口.
    /// </summary> 
    public void SendMsg(MessageAll msg)
    {
        string sendMsg = string.Empty;

        switch (msg)
        {   //融炼消息协议.
            case MessageAll.Ronglian_LianHua_C2S:
                // Each slot value goes into the array in order, -1 included, so the server gets
                // one entry per slot. Only -1 counts as an empty slot, and slots hold 0 until set.
                // Example: {12,-1,-1,-1,-1,-1} sends SXDChips [12,-1,-1,-1,-1,-1], while six -1
                // values send nothing.
                JsonData jsonLianHua = new JsonData();

                jsonLianHua["Type"] = (int)MessageAll.Ronglian_LianHua_C2S;
                JsonData jsonItem = new JsonData();
                Boolean anySmeltSelected = false;

                for (int i = 0; i < CurrentSelectItem.Length; i++)
                {
                    int temp = CurrentSelectItem[i];
                    jsonItem.Add(temp);

                    if (temp != -1)
                    {//是否有数据.
                        anySmeltSelected = true;
                    }
                }

                if (!anySmeltSelected)
                {
                    return;//如果没有融炼,不进行发送
                }
                jsonLianHua["SXDChips"] = jsonItem;
                // The trailing carriage return ends the message text, as in every request
                // SchoolSendMsg builds.
                sendMsg = JsonMapper.ToJson(jsonLianHua) + "\r";

                break;
            //升星消息协议   
            case MessageAll.Ronglian_ShengXing_C2S:
                // The card check comes before the material loop, so with no card nothing is built
                // even when materials are chosen.
                if (ShengXingCardSID == -1)
                {
                    return;
                }//未选中卡牌,则不发送消息.

              
              
                JsonData jsonShengXing = new JsonData();

                jsonShengXing["Type"] = (int)MessageAll.Ronglian_ShengXing_C2S;
                JsonData jsonShengXingItem = new JsonData();
                // Turns true when at least one material slot is filled.
                bool anySelected = false;
               
                for (int i = 0; i < ShengXingSelectItem.Length; i++)
                {
                 	int temp = ShengXingSelectItem[i];
                    jsonShengXingItem.Add(temp);

                    if (temp != -1)
                    {//是否有数据.
                        anySelected = true;
                    }
                }

                if (!anySelected)
                {
                    return;//如果没有升星素材,不进行发送
                }
                jsonShengXing["Items"] = jsonShengXingItem;                
                // Card carries the target card's SID next to the material array under Items, using
                // the same -1 empty-slot rule as the smelting request.
                jsonShengXing["Card"] = ShengXingCardSID;

                sendMsg = JsonMapper.ToJson(jsonShengXing) + "\r";
                break;

        }

        // The text goes through ConnectServer.AsyncSend, and the DontDestory object is looked up
        // again on every call.
        GameObject target = GameObject.Find("DontDestory");
        target.GetComponent<ConnectServer>().AsyncSend(sendMsg);
        
    }
    #endregion

}
