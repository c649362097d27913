/*
 * Drives the shop scene. Start asks the server for shop data, gathers shared components from the
 * persistent "DontDestory" object, and opens either the ingot goods panel or the recharge panel,
 * depending on a flag that Chongzhi sets before reloading the scene. RefreshIngotGoods rebuilds
 * one row per goods ID, priced from the player's purchase count. A buy click stores the row index
 * in goodsIndex and opens a confirm box whose callback, ConfirmBuy, checks bag space, purchase
 * limits, currencies and strength before sending the buy request. Every frame, Update rebuilds the
 * rows when CommonData flags a change and turns a pending server receipt into a message box.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mall : MonoBehaviour
{
    //所有界面【按钮】
    public GameObject shangchengButton;
    public GameObject chongzhiButton;

    //所有界面【物体】
    public GameObject IngotShopPanel;           //元宝界面
    public GameObject ReChargePanel;            //充值界面
    public GameObject IngotGoodsItem;           //元宝界面物品预设
    public Transform IngotGoodsFather;          //元宝界面物品的父物体
    UIGrid IngotGoodsGrid;
    public GameObject IngotGoodsPage;           //元宝界面页数
    public UIAtlas m_uAtlasTools;
    public UIAtlas m_uAtlasIcon;
    private int maxPage = 1;

    //其他物体
    GameObject msg_main;
    LocatValue playerValue;
    LocatValue ShopValue;
    LoadData load_data;
    private int ingot_goods_page;
    public List<GameObject> IngotGoodsItems;    //用于存放创建的物品
    public List<GameObject> ReChargeItems;      //用于存放物品
    public AudioSource BG_Music;                //背景音乐

    //其他脚本
    SystemSetting sys_set;
    SendMsgToServer send_msg;
    MsgReceipt myReceipt;
    CommonData com_data;

    GameObject MessageBox;                      //消息弹窗
    MessageBoxCtr msgctr;
    ComChainingDate ComDate;
    public GameObject vipLevel;                 //VIP等级图片
    public int goodsIndex;                      //选中物品的索引（元宝购买时用）
    private int ID;

    private void Awake()
    {
        // Awake caches send_msg so that Start can send LoadShop_C2S straight away; Start relies on
        // this having run first.
        msg_main = GameObject.Find("MessageMain");
        send_msg = msg_main.GetComponent<SendMsgToServer>();
    }
    private void Start()
    {
        if (IngotGoodsFather != null)
        {
            IngotGoodsGrid = IngotGoodsFather.GetComponent<UIGrid>();
        }
        send_msg.SendMsg(MessageAll.LoadShop_C2S);
        GameObject datas = GameObject.Find("DontDestory");
        myReceipt = datas.GetComponent<MsgReceipt>();
        // ShopValue and playerValue both reference the same LocatValue component.
        ShopValue = datas.GetComponent<LocatValue>();
        load_data = datas.GetComponent<LoadData>();
        playerValue = datas.GetComponent<LocatValue>();
        com_data = datas.GetComponent<CommonData>();
        ComDate = datas.GetComponent<ComChainingDate>();

        MessageBox = com_data.msgBox;
        msgctr = MessageBox.GetComponent<MessageBoxCtr>();
        //是否从VIP界面的充值按钮传来的
        if (ComDate != null && ComDate.IsVipChongZhiClic)
        {
            ComDate.IsVipChongZhiClic = false;
            ChangeToReCharge();
        }
        else
        {
            ChangeToIngotShop();
        }
        if (vipLevel != null)
        {
            // The VIP level number itself is the sprite name, e.g. level 3 uses sprite "3".
            vipLevel.GetComponent<UISlicedSprite>().spriteName = playerValue.gVipLv.ToString();
        }
    }

    //放在Update方法中,检查元宝商城中是否有物品被购买,需要重新刷新
    private void Update()
    {
        // CommonData's flag is polled and then cleared, so each signal triggers exactly one
        // rebuild.
        if (com_data.GetUpdateGoods())
        {
            RefreshIngotGoods();
            com_data.IsUpdateGoods(false);
        }
        ReceiptFunction();
    }

    //切换到元宝界面，并刷新物品
    void ChangeToIngotShop()
    {
        RefreshIngotGoods();
        if (IngotShopPanel != null && ReChargePanel != null)
        {
            IngotShopPanel.SetActive(true);
            ReChargePanel.SetActive(false);
            if (chongzhiButton != null && shangchengButton != null)
            {
                chongzhiButton.transform.FindChild("Sprite (kapai1)").GetComponent<UISlicedSprite>().enabled = false;
                shangchengButton.transform.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = true;
                shangchengButton.transform.FindChild("Sprite (kapai)").GetComponent<UISprite>().enabled = false;
            }
        }
    }
    //切换到充值界面，并刷新物品
    void ChangeToReCharge()
    {
        if (IngotShopPanel != null && ReChargePanel != null)
        {
            IngotShopPanel.SetActive(false);
            ReChargePanel.SetActive(true);
        }
        RefreshReCharge();
        if (chongzhiButton != null && shangchengButton != null)
        {
            chongzhiButton.transform.FindChild("Sprite (kapai1)").GetComponent<UISlicedSprite>().enabled = true;
            shangchengButton.transform.FindChild("Sprite (kapai1)").GetComponent<UISprite>().enabled = false;
            chongzhiButton.transform.FindChild("Sprite (kapai)").GetComponent<UISprite>().enabled = false;
        }
    }
    //刷新商城界面
    public void RefreshIngotGoods()
    {
        for (int i = 0; i < IngotGoodsItems.Count; i++)
        {
            // Old rows are destroyed immediately rather than at the end of the frame, so they are
            // already gone when the new rows are parented under the same grid.
            DestroyImmediate(IngotGoodsItems[i].gameObject);
        }
        IngotGoodsItems.Clear();
        for (int i = 0; i < load_data.GoodsIDList.Count; i++)
        {
            GameObject goods = Instantiate(IngotGoodsItem, Vector3.zero, Quaternion.identity) as GameObject;
            // The row's name is its index in GoodsIDList; OnClickBuy parses the clicked button's
            // parent name back into this index to find the goods ID.
            goods.name = i.ToString();
            int Id = (int)load_data.GoodsIDList[i];
            // Goods with this name are left out of the grid.
            if (load_data.GoodsList[Id].GoodsName == "免战牌")
            {
                continue;
            }
            goods.transform.parent = IngotGoodsFather;
            goods.transform.FindChild("Label(name)").GetComponent<UILabel>().text = load_data.GoodsList[Id].GoodsName;
            // An atlas string of "icon" selects the icon atlas; any other value uses the tools
            // atlas.
            goods.transform.FindChild("Sprite (41004)").GetComponent<UISprite>().atlas = load_data.GoodsList[Id].m_strAtlas.Equals("icon") ? m_uAtlasIcon : m_uAtlasTools;
            goods.transform.FindChild("Sprite (41004)").GetComponent<UISprite>().spriteName = load_data.GoodsList[Id].Icon.ToString();
            //刷新物品的价格
            //如果玩家数据里的物品ID中包含该物品ID
            if (playerValue.GoodsIDs.Count != 0)
            {
                // The price step is the number of times already bought, clamped to the last step.
                // For example, prices {10,20,50} with 5 purchases give index 2 and show 50. Goods
                // never bought show the first price.
                if (playerValue.GoodsIDs.Contains(Id))
                {
                    //得到已购买该物品的次数
                    int count = playerValue.Goods_data[Id];
                    if (count >= load_data.GoodsList[Id].Ingot.Length)
                    {
                        count = load_data.GoodsList[Id].Ingot.Length - 1;
                    }
                    goods.transform.FindChild("Label(money)").GetComponent<UILabel>().text = load_data.GoodsList[Id].Ingot[count].ToString();
                }
                else
                {
                    goods.transform.FindChild("Label(money)").GetComponent<UILabel>().text = load_data.GoodsList[Id].Ingot[0].ToString();
                }
            }
            else if (playerValue.GoodsIDs.Count == 0)
            {
                goods.transform.FindChild("Label(money)").GetComponent<UILabel>().text = load_data.GoodsList[Id].Ingot[0].ToString();
            }
            goods.transform.FindChild("Label(introduce)").GetComponent<UILabel>().text = load_data.GoodsList[Id].Des;
            // The buy button's press is routed to MessageMain rather than to the row itself.
            goods.transform.FindChild("Button_goumai").gameObject.GetComponent<Press>().target = msg_main;
         
            goods.transform.localScale = new Vector3(1, 1, 1);
            goods.gameObject.SetActive(true);
            // This flags the grid to lay out its children again on its next update.
            IngotGoodsGrid.repositionNow = true;
            IngotGoodsItems.Add(goods);
        }
    }
    void RefreshReCharge()
    {
        // Recharge rows are prebuilt, so only their buttons' press targets are rewired here; null
        // entries are skipped.
        for (int i = 0; i < ReChargeItems.Count; i++)
        {
            GameObject goods = ReChargeItems[i];
            if (goods)
            {
                goods.transform.FindChild("Button_goumai").gameObject.GetComponent<Press>().target = msg_main;
            }
        }
    }
    //购买元宝
    public void OnClickBuyIngot(GameObject g)
    {
        int price = 0;
        // The price is chosen by the clicked button's parent row name, "0" to "4". Any other name
        // leaves price at 0, and the method still continues.
        if (g.transform.parent.name.Equals("0"))
        {
            price = 6;
        }
        else if (g.transform.parent.name.Equals("1"))
        {
            price = 30;
        }
        else if (g.transform.parent.name.Equals("2"))
        {
            price = 99;
        }
        else if (g.transform.parent.name.Equals("3"))
        {
            price = 499;
        }
        else if (g.transform.parent.name.Equals("4"))
        {
            price = 990;
        }
        print("登入购买状态price:" + price);
        //sdk部分
        print("登入购买状态OnClickBuyIngot1");
        PayInterfaceData payData = null;
        // The code and channel come from the first pay-interface entry. Both loops stop at the
        // first paydata entry that matches the two values.
        int iPayCode = load_data.payinterfaceList[0].pay_code;		// SDK支付代码
        int iChannel = load_data.payinterfaceList[0].channel;		//渠道
        print("登入购买状态OnClickBuyIngot2");
        foreach (int channel in load_data.paydata_list.Keys)
        {
            foreach (KeyValuePair<int, PayInterfaceData> paydata in load_data.paydata_list[channel])
            {
                if (paydata.Value.code == iPayCode && paydata.Value.channel == iChannel)
                {
                    payData = paydata.Value;
                    break;
                }
            }
            if (payData != null)
            {
                break;
            }

        }
        print("登入购买状态OnClickBuyIngot3");
        // Without a matching entry, no payment is started.
        if (payData == null)
        {
            return;
        }

        //UC部分
        if (payData.isLogin == true && payData.code == 27)
        {
            print("登入购买状态1UC:UCGameSdk.login");
            print("登入购买状态1UC:UCGameSdk.玩家信息：" + LocatValue.instance.PId.ToString() + "," + LocatValue.instance.myName + "," + LocatValue.instance.level.ToString() + "UCConfig.serveridANdLocatValue.instance.PId.ToString():" + load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "-" + LocatValue.instance.PId.ToString());
            UCGameSdk.pay(false, price, UCConfig.serverid, LocatValue.instance.PId.ToString(), LocatValue.instance.myName, LocatValue.instance.level.ToString(), load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "-" + LocatValue.instance.PId.ToString());
        }

    }
    //点击物品,获得物品编号
    void OnClickBuy(GameObject gameObject)
    {
        // int.Parse throws a FormatException if the row name is not numeric.
        goodsIndex = int.Parse(gameObject.transform.parent.name);        //在存储时，物品以子物体进行存储
        ShopData data = new ShopData();
        load_data.GetGoodsByID((int)load_data.GoodsIDList[goodsIndex], out data);
        string name = data.GoodsName;
        if (msgctr != null)
        {
            // The confirm box calls ConfirmBuy on msg_main by name.
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Buy, "您确定购买" + name + "吗?", msg_main, "ConfirmBuy");
        }
    }
    
    //购买物品
    void ConfirmBuy()
    {
        // The confirm box is closed first, so it is already closed whichever check below returns
        // early.
        msgctr.ExitClick();
        //发送申请购买请求
        send_msg.GoodsToBuyID = (int)load_data.GoodsIDList[goodsIndex];
        // The goods' Value is matched against the card ID and item ID lists to decide which
        // package's space to check.
        int keyid = load_data.GoodsList[(int)load_data.GoodsIDList[goodsIndex]].Value;
        //装备界面已满,则弹出窗体，物品不能购买
        if (load_data.CardIDs.Contains(keyid) && GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage("hero"))
        {
            return;
        }
        //道具已满，则弹出窗体，物品不能购买
        else if (load_data.ItemsIDs.Contains(keyid) && GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage("item"))
        {
            return;
        }

        // A count equal to or above the number of price steps means every step is used up; for
        // example, 3 steps and 3 purchases is refused. Passing this check also keeps Ingot[count]
        // below in range.
        if (playerValue.GoodsIDs.Contains((int)load_data.GoodsIDList[goodsIndex]))
        {
            int goodsID = (int)load_data.GoodsIDList[goodsIndex];
            int count = playerValue.Goods_data[goodsID];
            //购买超过次数，则不能购买
            if (count >= load_data.GoodsList[goodsID].Ingot.Length)
            {
                if (msgctr != null)
                {
                    msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.MaxBuy].Content);
                }
                return;
            }
        }
        if (playerValue.GoodsIDs.Count > 0 && playerValue.GoodsIDs.Contains(send_msg.GoodsToBuyID))
        {
            int count = playerValue.Goods_data[send_msg.GoodsToBuyID];
            // The next purchase costs the step for the times already bought, the price its row shows.
            if (playerValue.jewel < load_data.GoodsList[send_msg.GoodsToBuyID].Ingot[count])
            {
                if (msgctr != null)
                {
                    msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content);
                }
                return;
            }
        }
        // The first-price check runs for every goods, including those already bought, after any
        // step-price check above.
        if (playerValue.jewel < load_data.GoodsList[send_msg.GoodsToBuyID].Ingot[0])
        {
            if (msgctr != null)
            {
                msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content);
            }
            return;
        }
        // Gold is compared against the goods' Money cost, separately from the ingot price.
        if (playerValue.gold < load_data.GoodsList[send_msg.GoodsToBuyID].Money)
        {
            if (msgctr != null)
            {
                msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.NoGold].Content);
            }
            return;
        }
        if ((int)load_data.GoodsIDList[goodsIndex] == 71100
           || (int)load_data.GoodsIDList[goodsIndex] == 71101
           || (int)load_data.GoodsIDList[goodsIndex] == 71102)
        {
            // For these three goods IDs, the purchase is refused when current strength equals full
            // strength.
            if ((playerValue.fullStrength - playerValue.nowStrength) == 0)
            {
                if (msgctr != null)
                {
                    msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, "你的精气已满,无需购买");
                }
                return;
            }
        }
        // The request is sent only after every check passes; its result comes back through
        // MsgReceipt and is handled by ReceiptFunction.
        send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
    }
    
    void ReceiptFunction()
    {
        // isComing is cleared after handling, so each receipt shows only once. A success also
        // re-requests shop data so that prices refresh.
        if (myReceipt.isComing)
        {
            switch (myReceipt.res_state)
            {
                case ResultState.Buy_Succes:
                    if (msgctr != null)
                    {
                        msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.BuyOK].Content);
                        send_msg.SendMsg(MessageAll.LoadShop_C2S);
                    }
                    break;
                case ResultState.Buy_Fail:
                    if (msgctr != null)
                    {
                        msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.BuyFail].Content);
                    }
                    break;
                case ResultState.Buy_Fail_For_Bag:
                    if (msgctr != null)
                    {
                        msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.BagNoGrid].Content);
                    }
                    break;
            }

            myReceipt.isComing = false;
        }
    }
    void Return()
    {
        // This switches panels directly, without the tab sprite changes that ChangeToIngotShop
        // makes.
        RefreshIngotGoods();
        IngotShopPanel.SetActive(true);
        ReChargePanel.SetActive(false);
    }
    void HideImage()
    {
    }
    // 点击充值按钮
    void Chongzhi()
    {
        // The flag survives the scene reload, and Start reads it to open the recharge panel.
        ComDate.IsVipChongZhiClic = true;   //标记从充值入口进入
        Application.LoadLevel("Mall");
    }
    //点击商城按钮
    void Shangcheng()
    {
        // Reloading without setting the flag makes Start open the ingot shop.
        Application.LoadLevel("Mall");
    }
}
