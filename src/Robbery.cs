/*
 * Runs the robbery screen, which has a list of targets and a result panel. Start takes shared
 * components from "DontDestory" and the sender from the "RobberyMsg" object. If a settlement is
 * pending, it shows the result panel; otherwise it requests the target list. Update polls
 * CommonData flags: it loads the "Battle" scene when a robbery may start, rebuilds the list when
 * new data has arrived, and shows an error once for a failed robbery. Each list item is named
 * after its index in playerValue.RobDataList, and OnClickRobbery parses that name to find which
 * target's PID to store before sending Rob_Begin through RobberySendMsg.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Robbery:MonoBehaviour
{
    /// <summary>
    /// 定义了一个抢夺的场景对象。
    /// </summary>
    public GameObject RobberyScene;
    public GameObject RobberyPanel;             //用于存储抢夺界面的对象。
    public GameObject RobberyResultPanel;       //用于存储抢夺结果界面的对象。

    /// <summary>
    /// 关于抢夺界面
    /// </summary>
   
    public GameObject RobberyItem;              //用于存储抢夺界面那个预制的对象。
    public Transform RobberyItemFather;         //用于存储抢夺界面因预制而生成的所有子项所拥有的父对象。
    public Transform DragPanel;                 //PullPanel对象，用于存储那个做拖动或拉动的底节点。
    UIGrid RobberyGrid;

    public GameObject Rob_Num;                  //用于存储次数转盘上的可抢夺次数。


    /// <summary>
    /// 关于抢夺结果的界面
    /// </summary>
    public GameObject Result_Exp;               //用于存储抢夺结果界面上显示经验值的对象。
    public GameObject Result_Money;             //用于存储抢夺结果界面上显示金钱的对象。
    public GameObject[] Result_item;            //用于存储抢夺结果界面上显示好友掉落装备图标的对象数组。

    public List<GameObject> RobberyItems;      //抢夺界面预制体的子项的列表。

    public GameObject AvoidFightBtn;            //免战牌按钮。(请无视。)
    public GameObject FightResult;      //战斗结果对象。
    //打开就发送刷新抢夺好友的请求
    //“抢夺”按钮得触发客户端向服务器请求抢夺的相关信息后的一系列操作
    GameObject robbery_msg;                             //用于存储RobberyMsg对象(用于做发送和接收消息的)
    RobberySendMsg rob_send_msg;                        //用于存储RobberySendMsg类的对象，用于发包调用其方法，实现发包行为。

    CommonData com_data;
    EnemyTeamData enemy_data;               //用于存储敌方队伍数据 
    RobberyRewardData rob_reward_data;

    private MessageBoxCtr msgCtr;          //消息框的类。
    private GameObject MessageBox;         //消息框对象。

    RobberyData rob_data;                   //命运罗盘的类。
    LocatValue playerValue;                 //角色的psBean的类。
    LoadData my_Data;                       //用于获取卡牌数据库
    SystemSetting sys_set;                  //用于获取战斗界面系统设置的数据。
    public RobberySaveData save_data;

    MsgReceipt msgReceiptMgr;
    #region 接收网络包用的
    MsgSendBag msg_send_bag;
    #endregion

    private FightData fight_data;



    int currRobNum ;


    int PrePage = 20;//一页20个
    int MaxNum = 10;//总共10个

    void Start()
    {
        GameObject dontdes = GameObject.Find("DontDestory");
        com_data = dontdes.GetComponent<CommonData>();
        msgReceiptMgr = dontdes.GetComponent<MsgReceipt>();
        my_Data = dontdes.GetComponent<LoadData>();
        playerValue = dontdes.GetComponent<LocatValue>();
        MessageBox = com_data.msgBox;
		msgCtr = MessageBox.GetComponent<MessageBoxCtr>();
        msg_send_bag = new MsgSendBag();
        fight_data = new FightData();
        
        robbery_msg = GameObject.Find("RobberyMsg");
        rob_send_msg = robbery_msg.GetComponent<RobberySendMsg>();
        rob_reward_data = new RobberyRewardData();

        rob_data = new RobberyData();

        if (RobberyItemFather != null)
        {
            RobberyGrid = RobberyItemFather.GetComponent<UIGrid>();
        }

        // A pending settlement opens the result panel, and the flag is cleared so that the next
        // visit shows the list and sends a refresh request.
        if (com_data.IsjieSsuan())
        {
            RobberyPanel.SetActive(false);
            RobberyResultPanel.SetActive(true);
            RefreshResult();
            com_data.SetIsCanQDJieSuan(false);
        }
        else
        {
            rob_send_msg.SendToServer(MessageAll.Rob_Send);
            RobberyPanel.SetActive(true);
            RobberyResultPanel.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (com_data.IsCanQiangDuo())
        {
            // The flag is cleared before LoadLevel so the scene load is not triggered again on a
            // later frame.
            com_data.SetCurSeceneEffect(RobberyScene);          //需要走的特效。
            com_data.SetIsCanQiangDuo(false);
            Application.LoadLevel("Battle");
        }

        if (com_data.GetRobMsg())
        {
            RefreshRobbery();


            com_data.SetRobMsg(false);
        }

        if (com_data.GetRobFail()==1)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, my_Data.MsgBoxInfoList[MsgBoxInfo.PlayerNoOnlineCanntQiangDuo].Content);
            // Resetting to -1 makes the error appear once for each failure value of 1.
            com_data.SetRobFail(-1);
        }
    }


    //当获取到数据是刷新菜单
    void RefreshRobbery()
    {
        // Old items are destroyed immediately rather than at the end of the frame, and then the
        // list is cleared before the grid is rebuilt.
        for (int i = 0; i < RobberyItems.Count; i++)
        {
            DestroyImmediate(RobberyItems[i]);
        }
        RobberyItems.Clear();

        for (int i = 0; i < playerValue.RobDataList.Count; i++)
        {

            // Only entries with a CardID above zero get an item. Each item is named after its list
            // index i, not its position in the grid, so names still match RobDataList after
            // skipped entries.
            if (playerValue.RobDataList.Count != 0 && (playerValue.RobDataList[i].CardID>0 ))
            {

                int curRobCardID = playerValue.RobDataList[i].CardID;



                GameObject shijie = Instantiate(RobberyItem, Vector3.zero, Quaternion.identity) as GameObject;
                shijie.name = i.ToString();
                shijie.transform.parent = RobberyItemFather;

                shijie.transform.FindChild("Sprite (10001)").GetComponent<UISprite>().spriteName = my_Data.CardList[playerValue.RobDataList[i].CardID].strImg;
                shijie.transform.FindChild("Name").GetComponent<UILabel>().text = playerValue.RobDataList[i].Name;
				shijie.transform.FindChild("Cardlv").GetComponent<UILabel>().text = playerValue.RobDataList[i].Level.ToString();
                shijie.transform.FindChild("Sword").GetComponent<UILabel>().text = playerValue.RobDataList[i].Value.ToString();
            
            
                int myFriendLv = playerValue.level;
                int otherFriendLv = playerValue.RobDataList[i].Level;

                // Taken as a whole, the condition is true whenever my level is below the other
                // level plus 2. Level differences give 0–1 (or lower) → gailv_3, 2–9 → gailv_2,
                // and 10 or more → gailv_1. For example, 15 vs 14 gives gailv_3, 20 vs 14 gives
                // gailv_2, and 30 vs 14 gives gailv_1.
                if (myFriendLv >= otherFriendLv && myFriendLv < otherFriendLv + 2 ||myFriendLv< otherFriendLv) {  //玩家等级低于对方，或等级相差2级以内
                    shijie.transform.FindChild("Sprite_gailv1").GetComponent<UISprite>().spriteName = "gailv_3";
                    shijie.transform.FindChild("Sprite_gailv2").GetComponent<UISprite>().spriteName = "gailv_3";
                }
                else if (myFriendLv >= otherFriendLv + 2 && myFriendLv < otherFriendLv + 10) {         //等级相差2~10级

                    shijie.transform.FindChild("Sprite_gailv1").GetComponent<UISprite>().spriteName = "gailv_2";
                    shijie.transform.FindChild("Sprite_gailv2").GetComponent<UISprite>().spriteName = "gailv_2";
                }
                else {                                    //等级相差高于10级

                    shijie.transform.FindChild("Sprite_gailv1").GetComponent<UISprite>().spriteName = "gailv_1";
                    shijie.transform.FindChild("Sprite_gailv2").GetComponent<UISprite>().spriteName = "gailv_1";
                }


                int curRobCardStar = (int)my_Data.CardList[curRobCardID].nStar;
                // Star counts 1 to 5 map to ICON_01 to ICON_05. Any other value keeps the frame
                // sprite from the prefab.
                switch (curRobCardStar)
                {
                    case 1:
                        shijie.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_01";
                        break;
                    case 2:
                        shijie.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_02";
                        break;
                    case 3:
                        shijie.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_03";
                        break;
                    case 4:
                        shijie.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_04";
                        break;
                    case 5:
                        shijie.transform.FindChild("Sprite (biankuang)").GetComponent<UISprite>().spriteName = "ICON_05";
                        break;
                    default:
                        break;
                }


                // The rob button sends its press to the RobberyMsg object, which is where
                // RobberySendMsg also looks for this component.
                shijie.transform.FindChild("Button_qiangduo").GetComponent<Press>().target = robbery_msg;

                shijie.transform.localScale = new Vector3(1, 1, 1);
                shijie.gameObject.SetActive(true);
                RobberyGrid.repositionNow = true;
                RobberyGrid.sorted = true;
                RobberyItems.Add(shijie);
            }
                                     

            // The count label is written inside the loop, so it is not updated when RobDataList is
            // empty.
            Rob_Num.GetComponent<UILabel>().text = msgReceiptMgr.RobTotleTime.ToString();
        }

        //在RobberyItems这个数组，定义个不足四个的部分，为空白，
        if (RobberyItems.Count<4)
        {
            int tempNum = 4 - RobberyItems.Count;

            for (int i = 0; i < tempNum; i++)
            {

                GameObject shijie = Instantiate(RobberyItem, Vector3.zero, Quaternion.identity) as GameObject;

                for (int j = 0; j < shijie.transform.childCount; j++)
                {
                    shijie.transform.GetChild(j).gameObject.SetActive(false);
                }
                shijie.transform.FindChild("Cardlv").gameObject.SetActive(true);
                shijie.transform.parent = RobberyItemFather;
                shijie.transform.localScale = new Vector3(1, 1, 1);
                RobberyGrid.repositionNow = true;
                RobberyGrid.sorted = true;
                RobberyItems.Add(shijie);
            }
        }
    }

    /// <summary>
    /// 点击刷新的按钮
    /// </summary>
    void OnClickRefreshBtn()
    {
        rob_send_msg.SendToServer(MessageAll.Rob_Send);
    }

    //点击发送抢夺的请求
    void OnClickRobbery(GameObject target)
    {
        // While avoid-fight status is active, robbing is refused before any target is read.
        if (com_data.GetAvoidFight()==true)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, my_Data.MsgBoxInfoList[MsgBoxInfo.MianZhanStatusCanntQiangDuo].Content);
            return;
        }

        if (target != null)
        {
            // The clicked button's parent name is the index given to it in RefreshRobbery. The PID
            // is passed to GetRobID, and the value returned by SetRobID is used both here and by
            // RobberySendMsg as PID. With a null target, Rob_Begin is still sent with whatever id
            // was stored before.
            int index = int.Parse(target.transform.parent.name);
            com_data.GetRobID(playerValue.RobDataList[index].PID);        //传参数：抢夺的对象的id。
            com_data.SetFriendIDForFight(com_data.SetRobID()); 
        }

        if (rob_send_msg == null)
            return;
        rob_send_msg.SendToServer(MessageAll.Rob_Begin);            //发送包。
    }

    //刷新抢夺结果
    void RefreshResult()
    {
        EquipData equip_data = new EquipData();
        for (int i = 0; i < Result_item.Length; i++)
        {
            Result_item[i].SetActive(false);
        }

        // A result of 1 shows the victory sprite and 0 shows the defeat sprite. Each is then reset
        // to -1 so it is not shown again.
        if (com_data.SetRobResult() == 1 && FightResult != null)
        {
            FightResult.GetComponent<UISprite>().spriteName = "qdzhandoushengli";
            com_data.GetRobResult(-1);
        }

        if (com_data.SetRobResult() == 0 && FightResult != null)
        {
            FightResult.GetComponent<UISprite>().spriteName = "qdzhandoushibai";
            com_data.GetRobResult(-1);
        }

        Result_Exp.GetComponent<UILabel>().text = com_data.SetRobExp().ToString();
        Result_Money.GetComponent<UILabel>().text = com_data.SetRobMoney().ToString();
        if (com_data.SetRobEquips() == null)
            return;
        int[] result_equip = com_data.SetRobEquips();
        // Each equipment id is looked up and its image goes into slot i, in the order the ids were
        // received.
        for (int i = 0; i < result_equip.Length; i++)
        {
            int equip_id = result_equip[i];
            my_Data.GetEquip(equip_id,out equip_data);
            Result_item[i].GetComponent<UISprite>().spriteName = equip_data.strImg;
            Result_item[i].SetActive(true);
        }
    }

    //再抢夺一次
    void RobAgain()
    {
        // -1 means no target is stored. RobList is indexed by that same id, and a Times value of 1
        // refuses a repeat robbery with a message.
        if (com_data.SetRobID() != -1)
        {
            int robTimes = playerValue.RobList[com_data.SetRobID()].Times;
            if (robTimes == 1)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, my_Data.MsgBoxInfoList[MsgBoxInfo.QiangDuoThisPlayer2Times].Content);
                return;                
            }

            com_data.SetFriendIDForFight(com_data.SetRobID());

            if (rob_send_msg == null)
                return;
            // A refresh is sent before the new Rob_Begin, which reuses the stored target id.
            rob_send_msg.SendToServer(MessageAll.Rob_Send);         //刷新抢夺列表
            rob_send_msg.SendToServer(MessageAll.Rob_Begin);        //开始一次新的抢夺
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    void Exit()
    {
        // Going back to the list also requests fresh target data.
        rob_send_msg.SendToServer(MessageAll.Rob_Send);
        RobberyPanel.SetActive(true);
        RobberyResultPanel.SetActive(false);
    }

    /// <summary>
    /// 使用免战卡
    /// </summary>
    void UseAvoidFightCard() {
        // Without avoid-fight status, only an informational message is shown. With it, the confirm
        // box shows the formatted end time and calls OnSure on the RobberyMsg object.
        if (com_data.GetAvoidFight() == false) {
            if (msgCtr != null) {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, my_Data.MsgBoxInfoList[MsgBoxInfo.MianZhan].Content);
            }
        }
        else if(com_data.GetAvoidFight()==true){
            if (msgCtr != null) {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, string.Format(my_Data.MsgBoxInfoList[MsgBoxInfo.QuitMianZhan_1].Content, com_data.stringEndTime), robbery_msg, "OnSure");
            }
        }
    }

    /// <summary>
    /// 是否出发免战牌的对话框
    /// </summary>
    void OnSure() {
        rob_send_msg.SendToServer(MessageAll.Exit_Avoid);
        // The message box is hidden directly instead of through msgCtr.
        MessageBox.SetActive(false);
    }
}
