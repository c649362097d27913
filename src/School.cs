/*
 * Drives the sect screens: a join panel listing sects, a main panel, a management list, a shop and
 * a sect-war list, each a GameObject switched on or off. Start collects shared components from the
 * DontDestory object and sends the first load request. Server replies are not read here directly;
 * Update polls refresh flags in CommonData and a pending-result flag in MsgReceipt, rebuilds the
 * matching list from LocatValue, then clears the flag. Button handlers keep the chosen sect or
 * member in fields, copy them into SchoolSendMsg fields and send a request by enum.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class School : MonoBehaviour
{
    #region 面板相关
    public GameObject SchoolItem;                       //申请面板启动对象
    public GameObject MembersItem;//管理面板成员对象

    public GameObject GoodsItem;//商店面板商品对象
    public GameObject DekaronItem;//门派战面板成员对象

    public GameObject school_msg_box;                   //启动信息对象

    public Transform SchoolItemFather;                  //启动申请父节点对象
    public Transform MembersItemFather;//管理面板成员父节点对象

    public Transform GoodsItemFather;//商店面板商品父节点对象
    public Transform DekaronItemFather;//门派战面板成员父节点对象

    /// <summary>
    /// Rows spawned by the refresh methods; each refresh destroys and clears its whole list before
    /// adding new rows, so a list holds only the rows currently shown.
    /// </summary>
    public List<GameObject> SchoolItems;
    public List<GameObject> MembersItems;//管理面板成员对象
    public List<GameObject> GoodsItems;//商店面板商品对象
    public List<GameObject> DekaronItems;//门派战成员对象

    UIGrid SchoolItemGrid;
    UIGrid MembersItemGrid;

    UIGrid GoodsItemGrid;//商店面板商品父节点对象
    UIGrid DekaronItemGrid;//门派战面板成员父节点对象

    

    #region public.
    public GameObject SchoolMainPanel;
    public GameObject AddToSchoolPanel;
    public GameObject SchoolManagerPanel;
    public GameObject FightCalculationPanel;
    public GameObject SchoolShopPanel;
    public GameObject SchoolEventPanel;
    public GameObject SchoolDekaronPanel;
    public GameObject FightPanel;
    public GameObject SchoolJY;
    public AudioSource BG_Music;                //背景音乐.

    #endregion

    #region private

    /// <summary>
    /// Sect ID set by SelectSchool and sent by ApplyAdd; it stays 0 until a sect row is selected.
    /// </summary>
    int ID;                                     //记录门派ID
    /// <summary>
    /// MemberID and Select_Index are set together by SelectMember and read by the friend, kick and
    /// leader-transfer handlers; Select_Index starts at 0.
    /// </summary>
    long MemberID = 0;                         //记录成员信息.

    int Select_Index;                          //记录上次何下标

    CommonData com_data;
    LocatValue playerValue;
    LoadData loadData;
    /// <summary>
    /// Chooses in Start whether the main panel or the join panel opens first, and which load
    /// request goes out with it.
    /// </summary>
    bool HaveSchool = false;
    SystemSetting sys_set;
    SchoolSendMsg send_msg;          //门派信息发送脚本.
    GameObject msg_main;             //消息入口.
    GameObject MessageBox;           //消息提示框.
    MessageBoxCtr msgCtr;            //消息提示脚本.

    /// <summary>
    /// Holds the latest server result, isComing and school_state, which RefreshFunction reads each
    /// frame.
    /// </summary>
    MsgReceipt msg_rec;
    #endregion

    #endregion

    #region 门派启动面板功能

    public void RefreshSchoolApply()
    {
        // Old rows are destroyed before the list is cleared; clearing first would lose the
        // references and leave the rows in the scene.
        for (int i = 0; i < SchoolItems.Count; i++)
        {
			Destroy (SchoolItems[i].gameObject);
        }

        SchoolItems.Clear();

        // Each row's name is its index in all_schooldata, not its position in the grid, so
        // SelectSchool can map a click back to the data. Example: if only entries 0 and 2 have
        // Result 0, the rows are named "0" and "2".
        for (int i = 0; i < playerValue.all_schooldata.Count; i++)
        {
            // Only entries with Result 0 get a row; each other entry shows the sect-not-found
            // error box, once per such entry.
            if (playerValue.all_schooldata[i].Result == 0)
            {

                GameObject school;                          //门派选项

                #region 门派面板
                school = Instantiate(SchoolItem, Vector3.zero, Quaternion.identity) as GameObject;
                school.name = i.ToString();

                // Parenting puts the row under the grid, and repositionNow asks the UIGrid to lay
                // out its children again on its next update.
                school.transform.parent = SchoolItemFather;

                school.transform.FindChild("Label_menpaiming").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Name;
                school.transform.FindChild("Label_chengyuanshu").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Cur_Num.ToString()+"/"+playerValue.all_schooldata[i].Max_Num.ToString();
                school.transform.FindChild("Label_zhandouli").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Fight_Power.ToString();
                school.transform.FindChild("Label_menzhuming").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Boss;
                school.transform.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Level.ToString();

                school.GetComponent<Press>().target = msg_main;

                school.transform.localScale = new Vector3(1.2f, 1f, 1f);
                school.gameObject.SetActive(true);
                SchoolItemGrid.repositionNow = true;

                SchoolItems.Add(school);
                #endregion
            }
            else
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.SearchSchoolFail].Content, null, string.Empty);    //门派不存在
            }
        }
    }

    void CreatSchool()
    {
        #region 创建门派
        // Creating and searching share one popup; each opener shows its own child box and hides
        // the other.
        school_msg_box.SetActive(true);
        school_msg_box.transform.FindChild("box(menpaichuanjian）").gameObject.SetActive(true);
        school_msg_box.transform.FindChild("box(zhiweiguanli）").gameObject.SetActive(false);
        #endregion
    }

    void OnSureCreatSchool()
    {
        #region 发送消息
        if (school_msg_box != null)
        {
            Transform tran_box = school_msg_box.transform.FindChild("box(menpaichuanjian）");

            // The name must be stored in send_msg before the send call, because SendMsgToServer
            // reads CreatSchoolName when it builds the request.
            send_msg.CreatSchoolName = tran_box.FindChild("Label_menpaimingchen").GetComponent<UILabel>().text;
            send_msg.SendMsgToServer(MessageAll.CreatSchool_C2S);
        }
        #endregion
    }

    void ChangeToMain()
    {
        #region 切换创建主面板
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
        SchoolMainPanel.SetActive(true);
        AddToSchoolPanel.SetActive(false);
        #endregion
    }

    void OnCancelCreat()
    {
        #region 取消
        school_msg_box.SetActive(false);
        #endregion
    }

    void SearchSchool()
    {
        #region 查找门派
        school_msg_box.SetActive(true);
        school_msg_box.transform.FindChild("box(menpaichuanjian）").gameObject.SetActive(false);
        school_msg_box.transform.FindChild("box(zhiweiguanli）").gameObject.SetActive(true);
        #endregion
    }

    void OnSureSearchSchool()
    {
        #region 发送门派查找消息
        Transform tran_box = school_msg_box.transform.FindChild("box(zhiweiguanli）");

        send_msg.SearchSchoolName = tran_box.FindChild(string.Empty).GetComponent<UILabel>().text;
        send_msg.SendMsgToServer(MessageAll.SearchSchool_C2S);
        #endregion
    }

    //选中门派
    void SelectSchool(GameObject target)
    {
        #region 选中门派
        if (target == null)
        {
            return;
        }
        //删除上次选取
        for (int i = 0; i < SchoolItems.Count; i++)
        {
            // Every row is unchecked and only the clicked row is checked again, so at most one
            // checkbox stays on.
            SchoolItems[i].transform.FindChild("CheckBox").GetComponent<UICheckbox>().isChecked = false;

            if (SchoolItems[i] == target)
            {
                target.transform.FindChild("CheckBox").GetComponent<UICheckbox>().isChecked = true;
            }
        }
        // target.name must be a numeric index set by RefreshSchoolApply; int.Parse throws on any
        // other name, and the index must still be valid in all_schooldata.
        int index = int.Parse(target.name);
        ID = playerValue.all_schooldata[index].ID;
        #endregion
    }

    //申请
    void ApplyAdd()
    {
        #region 申请加入门派
        // Sends whatever ID holds: the last selected sect, or 0 if none was selected.
        send_msg.ApplySchoolID = ID;
        send_msg.SendMsgToServer(MessageAll.ApplyToAddSchool_C2S);
        #endregion
    }

    #endregion

    #region 门派管理面板功能

    public void RefreshSchoolMgr()
    {
        for (int i = 0; i < MembersItems.Count; i++)
        {
			Destroy (MembersItems[i].gameObject);
        }

        MembersItems.Clear();

        // Unlike the join list, every member gets a row, named by its index in school_member so
        // SelectMember can read it back.
        for (int i = 0; i < playerValue.school_member.Count; i++)
        {
            GameObject member;                          //成员选项

            #region 门派面板
            member = Instantiate(MembersItem, Vector3.zero, Quaternion.identity) as GameObject;
            member.name = i.ToString();

            member.transform.parent = MembersItemFather;

            member.transform.FindChild("Label_menpaiming").GetComponent<UILabel>().text = playerValue.school_member[i].Name;
            member.transform.FindChild("Label_gongxian").GetComponent<UILabel>().text = playerValue.school_member[i].Contribute.ToString();
            member.transform.FindChild("Label_zhandouli").GetComponent<UILabel>().text = playerValue.school_member[i].FightPower.ToString();
            // Job numbers rank downward: 0 is the sect leader, 1 the deputy, 2 an elder and any
            // other value an ordinary member. RefreshMainPanel uses the same mapping for the
            // player's own job_id.
            if (playerValue.school_member[i].Job == 0)
            {
                member.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "门主";
            }
            else if (playerValue.school_member[i].Job == 1)
            {
                member.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "副门主";
            }
            else if (playerValue.school_member[i].Job == 2)
            {
                member.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "长老";
            }
            else
            {
                member.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "普通成员";
            }          
            member.transform.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.school_member[i].Level.ToString();
            member.transform.FindChild(string.Empty).GetComponent<Press>().target = msg_main;

            member.transform.localScale = new Vector3(1.2f, 1f, 1f);
            member.gameObject.SetActive(true);
            MembersItemGrid.repositionNow = true;

            MembersItems.Add(member);
            #endregion
        }        
    }

    //选中成员
    void SelectMember(GameObject target)
    {
        // Reads the index back from the row name set in RefreshSchoolMgr and keeps both the index
        // and the member ID for the handlers below.
        Select_Index = int.Parse(target.name);
        MemberID = playerValue.school_member[Select_Index].ID;
    }

    //添加好友
    void AddFriends()
    {
        send_msg.SelectMemberID = MemberID;
        send_msg.SendMsgToServer(MessageAll.Friend_RecAddFri_C2S);
    }

    //踢出门派
    void KickOutSchool()
    {
        // Kicking is allowed only against a member whose Job number is larger, that is lower in
        // rank, than the player's. Example: a deputy (1) may kick an elder (2), but not another
        // deputy (1) or the leader (0).
        if (playerValue.school_member[Select_Index].Job > playerValue.school_data.job_id)
        {
            send_msg.SelectMemberID = MemberID;
            send_msg.SendMsgToServer(MessageAll.KickOutSchool_C2S);
        }
        else
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoPowerToDo].Content, null, string.Empty);
        }
    }

    //门主转让
    void ChangeBoss()
    {
        // Only the leader (job_id 0) may hand over leadership; everyone else gets the
        // no-permission message.
        if (playerValue.school_data.job_id == 0)
        {
                send_msg.SelectMemberID = MemberID;
                send_msg.SendMsgToServer(MessageAll.ChangeBoss_C2S);
        }
        else
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoPowerToDo].Content, null, string.Empty);
        }
    }

    //返回门派主面板
    void ReturnSchoolMain()
    {
        SchoolMainPanel.SetActive(true);
        SchoolManagerPanel.SetActive(false);
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
    }

    #endregion

    #region 商店面板功能
    void RefreshSchoolShop()
    {
        for (int i = 0; i < GoodsItems.Count; i++)
        {
			Destroy (GoodsItems[i].gameObject);
        }

        GoodsItems.Clear();

		// Unlike the member and join lists, the shop builds 13 rows with fixed label text instead
		// of reading player data.
		for (int i = 0; i < 13; i++)
        {
            GameObject goods;                          //商品选项

            #region 商店面板
            goods = Instantiate(GoodsItem, Vector3.zero, Quaternion.identity) as GameObject;
            goods.name = i.ToString();

            goods.transform.parent = GoodsItemFather;

            goods.transform.FindChild("Label_menpaiming").GetComponent<UILabel>().text = "草帽海贼团";
            goods.transform.FindChild("Label_dengji").GetComponent<UILabel>().text = "100";
            goods.transform.FindChild("Label_chengyuanshu").GetComponent<UILabel>().text = "13/20";
            goods.transform.FindChild("Label_gongxian").GetComponent<UILabel>().text = "200000";

            goods.transform.localScale = new Vector3(1.2f, 1f, 1f);
            goods.gameObject.SetActive(true);
            GoodsItemGrid.repositionNow = true;

            GoodsItems.Add(goods);
            #endregion
        }   
    }
    #endregion

    #region 门派战面板功能

    //门派战面板
    void RefreshSchoolDekaron()
    {
        for (int i = 0; i < DekaronItems.Count; i++)
        {
			Destroy (DekaronItems[i].gameObject);
        }

        DekaronItems.Clear();

		// The war list is also a fixed 13 rows with constant text and an empty sprite name.
		for (int i = 0; i < 13; i++)
        {
            GameObject item;                          //商品选项

            #region 门派战面板
            item = Instantiate(DekaronItem, Vector3.zero, Quaternion.identity) as GameObject;
            item.name = i.ToString();

            item.transform.parent = DekaronItemFather;

            item.transform.FindChild("Label_daojuming").GetComponent<UILabel>().text = "天降卡";
            item.transform.FindChild("Label_jiazhi").GetComponent<UILabel>().text = "300贡献";
            item.transform.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = string.Empty;

            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.gameObject.SetActive(true);
            DekaronItemGrid.repositionNow = true;

            DekaronItems.Add(item);
            #endregion
        }   
    }
    #endregion

    //返回按钮
    void Return()
    {
        // Swaps the war panel back for the main panel; no request is sent, so the main panel keeps
        // its last data.
        SchoolMainPanel.SetActive(true);
        SchoolDekaronPanel.SetActive(false);
    }

    void Start()
    {
        if (SchoolItemFather != null)
        {
            SchoolItemGrid = SchoolItemFather.GetComponent<UIGrid>();
        }

        if (MembersItemFather != null)
        {
            MembersItemGrid = MembersItemFather.GetComponent<UIGrid>();
        }
        if (GoodsItemFather != null)
        {
            GoodsItemGrid = GoodsItemFather.GetComponent<UIGrid>();
        }
        if (DekaronItemFather != null)
        {
            DekaronItemGrid = DekaronItemFather.GetComponent<UIGrid>();
        }

        // All shared state comes from the DontDestory object, which must exist when Start runs;
        // msg_main is the MessageMain object passed to rows and message boxes.
        GameObject dsObject = GameObject.Find("DontDestory");

        com_data = dsObject.GetComponent<CommonData>();
        loadData = dsObject.GetComponent<LoadData>();
        playerValue = dsObject.GetComponent<LocatValue>();
        MessageBox = com_data.msgBox;
        msgCtr = MessageBox.GetComponent<MessageBoxCtr>();
        // SchoolSendMsg is created with new, not added as a component, so Unity runs none of its
        // Awake or Update; its SendMsgToServer finds the DontDestory object itself on each call.
        send_msg = new SchoolSendMsg();
        msg_main = GameObject.Find("MessageMain");

        msg_rec = dsObject.GetComponent<MsgReceipt>();

        #region 启动门派界面

        // Both branches set every panel explicitly so only one starts visible, then request that
        // panel's data.
        if (HaveSchool)
        {
            SchoolMainPanel.SetActive(true);
            AddToSchoolPanel.SetActive(false);
            SchoolManagerPanel.SetActive(false);
            FightCalculationPanel.SetActive(false);
            SchoolShopPanel.SetActive(false);
            SchoolEventPanel.SetActive(false);
            SchoolDekaronPanel.SetActive(false);
            FightPanel.SetActive(false);


            send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
        }
        else
        {
            AddToSchoolPanel.SetActive(true);
            SchoolMainPanel.SetActive(false);
            SchoolManagerPanel.SetActive(false);
            FightCalculationPanel.SetActive(false);
            SchoolShopPanel.SetActive(false);
            SchoolEventPanel.SetActive(false);
            SchoolDekaronPanel.SetActive(false);
            FightPanel.SetActive(false);

            send_msg.SendMsgToServer(MessageAll.LoadSchoolApply_C2S);
        }
        #endregion
    }

    void Update()
    {
        #region 刷新界面
        // Each check runs its refresh and then clears the flag, so a set flag causes one rebuild.
        // The shop and war flags are set by the click handlers below.
        if (com_data.GetUpdateSchoolMain())
        {
            RefreshMainPanel();
            com_data.SetUpdateSchoolMain(false);
        }

        if (com_data.GetUpdateSchoolApply())
        {
            RefreshSchoolApply();
            com_data.SetUpdateSchoolApply(false);
        }

        if (com_data.GetUpdateSchoolMgr())
        {
            RefreshSchoolMgr();
            com_data.SetUpdateSchoolMgr(false);
        }

        //更新门派商店
        if (com_data.GetUpdateSchoolShop())
        {
            RefreshSchoolShop();
            com_data.SetUpdateSchoolShop(false);
        }

        //更新门派战
        if (com_data.GetUpdateSchoolDekaron())
        {
            RefreshSchoolDekaron();
            com_data.SetUpdateSchoolDekaron(false);
        }

        // Server results are checked every frame, after the list refreshes.
        RefreshFunction();
        #endregion
    }

    //刷新门派主面板
    void RefreshMainPanel()
    {
        // Every value except the notice comes from playerValue.school_data; the notice label gets
        // fixed text.
        Transform main_panel = SchoolMainPanel.transform.FindChild("shouye");
        #region 刷新门派数据
        main_panel.FindChild("Label_menpaiming").GetComponent<UILabel>().text = playerValue.school_data.name;
        main_panel.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.school_data.level.ToString();
        main_panel.FindChild("Label_menzhuming").GetComponent<UILabel>().text = playerValue.school_data.boss;
        if (playerValue.school_data.job_id == 0)
        {
            main_panel.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "门主";
        }
        else if (playerValue.school_data.job_id == 1)
        {
            main_panel.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "副门主";
        }
        else if (playerValue.school_data.job_id == 2)
        {
            main_panel.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "长老";
        }
        else
        {
            main_panel.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "普通成员";
        }
        main_panel.FindChild("Label_chengyuanshu").GetComponent<UILabel>().text = playerValue.school_data.cur_num.ToString() + "/" + playerValue.school_data.max_num.ToString();
        main_panel.FindChild("Label_zhandouli").GetComponent<UILabel>().text = playerValue.school_data.fight_num.ToString();
        main_panel.FindChild("Label_gerengongxian").GetComponent<UILabel>().text = playerValue.school_data.contribute.ToString();
        main_panel.FindChild("Label_gonggao").GetComponent<UILabel>().text = "暂未开放！";

        #endregion
    }

    void ExitSchool()        //退出门派
    {
        // The leader gets a different warning text than other members; both boxes name OnSureExit
        // as a string, so that method's name and the string must stay in step.
        if (playerValue.school_data.job_id == 0)
        {
            #region 门主退出门派提示
            if (msgCtr != null)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitSchoolToSchoolDown].Content, msg_main, "OnSureExit");
            }
            #endregion
        }
        else
        {
            #region 门派退出消息提示
            if (msgCtr != null)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitSchool].Content, msg_main, "OnSureExit");
            }
            #endregion
        }
    }

    void OnSureExit()
    {
        #region 发送退出门派消息

        // The panels switch right after the request is sent, without waiting for a server reply.
        send_msg.SendMsgToServer(MessageAll.ExitSchool_C2S);

        SchoolMainPanel.SetActive(false);
        AddToSchoolPanel.SetActive(true);
        #endregion
    }

    //门派管理主面板
    void OnClickSchoolMgr()
    {
        // Only the member list is requested here; the rows are built later in Update once
        // CommonData reports the management flag.
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMgr_C2S);


        SchoolMainPanel.SetActive(false);
        SchoolManagerPanel.SetActive(true);
    }

    //门派战面板
    void OnClickSchoolFight()
    {
        // No request is sent; setting the flag makes the next Update rebuild the fixed war list,
        // and OnClickSchoolShop works the same way for the shop.
        com_data.SetUpdateSchoolDekaron(true);
        SchoolMainPanel.SetActive(false);
        SchoolDekaronPanel.SetActive(true);
    }

    //门派商店面板
    void OnClickSchoolShop()
    {
        com_data.SetUpdateSchoolShop(true);
        SchoolMainPanel.SetActive(false);
        SchoolShopPanel.SetActive(true);
    }

    //门派活动面板
    void OnClickSchoolEvent()
    {
        // The event data is requested, but this class has no refresh step for the event panel.
        send_msg.SendMsgToServer(MessageAll.LoadMembersActive_C2S);

        SchoolMainPanel.SetActive(false);
        SchoolEventPanel.SetActive(true);
    }


    void RefreshFunction()
    {
        // isComing marks one unread result. It is cleared after the switch even when school_state
        // matches none of the cases, so each result is handled at most once.
        if (msg_rec.isComing)
        {
            switch (msg_rec.school_state)       //读了服务器返回消息做相应操作
            {
                //没有此门派
                case SchoolState.SearchSchoolFail:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoSchool].Content, null, string.Empty);
                    }
                    break;

                #region 创建门派
                case SchoolState.CreatSchoolSuccess:
                    if (msgCtr != null)
                    {
                        // The success box names ChangeToSchoolMain for its confirm action, which
                        // loads and shows the main panel.
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.CreateSchoolOK].Content, msg_main, "ChangeToSchoolMain");
                    }
                    break;
                case SchoolState.CreatSchoolFail:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.CreateSchoolFail].Content, null, string.Empty);
                    }
                    break;
                #endregion

                #region 申请
                case SchoolState.ApplySchoolSuccess:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.SendOKWaitSchoolInfo].Content, null, string.Empty);
                    }
                    break;
                case SchoolState.ApplySchoolFail:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PartnerFull].Content, null, string.Empty);
                    }
                    break;

                    #endregion
            }
            msg_rec.isComing = false;
        }
    }

    /// <summary>
    /// Same steps as ChangeToMain: request the main data, then swap the join panel for the main
    /// panel.
    /// </summary>
    void ChangeToSchoolMain()
    {
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
        AddToSchoolPanel.SetActive(false);
        SchoolMainPanel.SetActive(true);
    }
}
