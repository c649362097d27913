/*
 * Builds the achievement list UI and keeps it current. For each entry in the player's achievement
 * dictionary it looks up the base data, clones a row template, fills in the icon, name,
 * description, progress or claim state and reward, and parents the row under a grid. Awake gathers
 * the shared components from the "DontDestory" and "MessageMain" objects and builds the list once.
 * Update rebuilds the list whenever the receipt's AchievementChange flag is raised. Each row is
 * named by its achievement ID, and the claim handlers parse that name back into the ID they send
 * in a reward request.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAchievement : MonoBehaviour
{
    /// <summary>
    /// Sends reward requests to the server. It is only set when a "MessageMain" object exists, so
    /// claim requests are skipped when it is null.
    /// </summary>
    private AchievementCtoSMessage AchievementMsg;
    //消息接受变量；
    private MsgReceipt myReceipt;

    //所有成就；
    public List<GameObject> allAchievement;

    //图片集；
    public UIAtlas m_uAtlasTools;//丹药集；
    /// <summary>
    /// Which atlas a row's icon uses is chosen by the base data's m_strAtlas text: "icon",
    /// "IconTools" or "IconEquipment".
    /// </summary>
    public UIAtlas m_uAtlasIcon;//技能界面和临时任务；
    public UIAtlas m_uAtlasEquip;//装备集；


    public GameObject playerAchievement;
    //消息框物体；
    private GameObject MainObject;
    //主角；
    private LocatValue playerValue;
    //离线数据；
    private LoadData MyData;
    private CommonData comDateBox;

    //成就排版父物体；
    public Transform AchievementFather;
    //成就排版脚本；
    private UIGrid gridAchievement;

    //成就基础数据；
    private AchievementData Data;

    void Awake()
    {
        if (AchievementFather != null)//获取成就排版脚本；
        {
            gridAchievement = AchievementFather.GetComponent<UIGrid>();
        }
        // Empties the list before the first refresh, so that refresh destroys nothing that was
        // assigned in the inspector.
        allAchievement.Clear();

        //接受消息框物体；
        MainObject = GameObject.Find("MessageMain");

        //获取挂在DontDestory上的多个脚本；
        GameObject myObject = GameObject.Find("DontDestory");
        playerValue = myObject.GetComponent<LocatValue>();
        MyData = myObject.GetComponent<LoadData>();
        comDateBox = myObject.GetComponent<CommonData>();

        if (myObject)
        {
            //接受消息处理脚本属性；
            myReceipt = myObject.GetComponent<MsgReceipt>();
        }

        //接受消息框脚本；
        if (MainObject)
        {
            AchievementMsg = MainObject.GetComponent<AchievementCtoSMessage>();
        }
        //设置成就；
        ReFreshAchievement();
    }

    void Update()
    {
        // This flag is polled every frame. Resetting it before the refresh means one raised flag
        // causes exactly one rebuild.
        if (myReceipt.AchievementChange)
        {
            myReceipt.AchievementChange = false;
            ReFreshAchievement();
        }
    }

    //按成就ID选择请求领取某一个成就；
    public void SelectOneChengju(GameObject Obj)
    {
        // The row's name was set to its achievement ID during the refresh, so parsing the name
        // recovers that ID.
        int nID = int.Parse(Obj.name);

        foreach (KeyValuePair<int, AchievementValue> item in playerValue.myAchievement)
        {
            if (nID == item.Key)
            {
                if (item.Value.finished)
                {
                    if (AchievementMsg != null)
                    {
                        AchievementData clicked;
                        MyData.GetAchievement(nID, out clicked);
                        // If the ID appears in its own base data's GetAchievementIDs, no request
                        // is sent. The refresh shows such rows with the "yiwancheng" mark.
                        for (int i = 0; i < clicked.GetAchievementIDs.Length; i++)
                        {
                            if (clicked.GetAchievementIDs[i] == nID)
                            {
                                return;
                            }
                        }
                        AchievementMsg.SetAchievementActID(nID);
                        AchievementMsg.SendMsg(MessageAll.Achievement_Reward_C2S);
                    }
                }
            }
        }
    }
    //设置排版；
    public void ReFreshAchievement()
    {
        //删除子物体
        for (int i = 0; i < allAchievement.Count; i++)
        {
            // DestroyImmediate removes the old rows at once, so they are gone from the parent
            // before the new rows are added and the grid repositions.
            DestroyImmediate(allAchievement[i].gameObject);
        }
        allAchievement.Clear();

        foreach (KeyValuePair<int, AchievementValue> item in playerValue.myAchievement)
        {
            int nid = item.Key;
            //获取成就基础数据；
            Data = new AchievementData();
            // Achievements with no base data get no row.
            if (!MyData.GetAchievement(nid, out Data))
            {
                continue;
            }

            GameObject ob = Instantiate(playerAchievement, Vector3.zero, Quaternion.identity) as GameObject;
            ob.name = nid.ToString();//修改名字与成就ID一致；

            //设置成就的图片；
            if (Data.m_strAtlas.Equals("icon"))
            {
                ob.transform.FindChild("Sprite (AcPicture001)").GetComponent<UISprite>().atlas = m_uAtlasIcon;
            }
            else if (Data.m_strAtlas.Equals("IconTools"))
            {
                ob.transform.FindChild("Sprite (AcPicture001)").GetComponent<UISprite>().atlas = m_uAtlasTools;
            }
            else if (Data.m_strAtlas.Equals("IconEquipment"))
            {
                ob.transform.FindChild("Sprite (AcPicture001)").GetComponent<UISprite>().atlas = m_uAtlasEquip;
            }

            // This sprite name is looked up in whichever atlas was assigned above. If no atlas
            // name matched, the template's own atlas stays.
            ob.transform.FindChild("Sprite (AcPicture001)").GetComponent<UISprite>().spriteName = Data.strIcon;
            //设置成就名字；
            ob.transform.FindChild("Sprite (chengmingzi)").GetComponent<UISprite>().spriteName = Data.strName;
            //设置成就说明；
            ob.transform.FindChild("Label_chengjiushuoming").GetComponent<UILabel>().text = Data.strDemand;

            //设置领取按钮；
            ob.transform.FindChild("Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);

            if (item.Value.finished)//如果完成了成就；
            {
                // nRewardYet equal to 1 means claimed, which shows the "yilingqu" mark. Any other
                // value leaves the row claimable.
                if (item.Value.nRewardYet == 1)//如果已领取；
                {
                    ob.transform.FindChild("Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);
                    ob.transform.FindChild("Panel").GetComponent<UIPanel>().gameObject.SetActive(true);
                    ob.transform.FindChild("Panel/Sprite (Finish)").GetComponent<UISprite>().spriteName = "yilingqu";
                }
                else
                {
                    ob.transform.FindChild("Label_chengjiujindu").GetComponent<UILabel>().gameObject.SetActive(false);
                    ob.transform.FindChild("Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(true);
                    ob.transform.FindChild("Panel").GetComponent<UIPanel>().gameObject.SetActive(false);
                }

                //遍历领取数组，判断是否有此成就已完成请求；
                for (int i = 0; i < Data.GetAchievementIDs.Length; i++)
                {
                    if (Data.GetAchievementIDs[i] == nid)
                    {
                        ob.transform.FindChild("Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);
                        ob.transform.FindChild("Panel").GetComponent<UIPanel>().gameObject.SetActive(true);
                        // This check runs after the claimed/unclaimed choice, so it overrides
                        // either one with the button hidden and the "yiwancheng" mark.
                        ob.transform.FindChild("Panel/Sprite (Finish)").GetComponent<UISprite>().spriteName = "yiwancheng";
                    }
                }
            }
            else
            {
                ob.transform.FindChild("Panel").GetComponent<UIPanel>().gameObject.SetActive(false);
                ob.transform.FindChild("Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);
                string progressNum;

                // A type 5 achievement always shows a target of 1. For example, a currentvalue of
                // 3 gives "3/1", while another type with nProgressNum 10 gives "3/10".
                if (Data.nType == 5)//如果是成就类型为5；
                {
                    progressNum = item.Value.currentvalue.ToString() + "/1";
                }
                else
                {
                    progressNum = item.Value.currentvalue.ToString() + "/" + Data.nProgressNum;//显示进度；
                }

                ob.transform.FindChild("Label_chengjiujindu").GetComponent<UILabel>().text = progressNum;
                ob.transform.FindChild("Label_chengjiujindu").GetComponent<UILabel>().gameObject.SetActive(true);
            }
            //设置奖励显示；
            UILabel rewardNumber = ob.transform.FindChild("Label_wupingshuliang").GetComponent<UILabel>();
            // nRewardType picks the reward display. For coins and bound pearls, nRewardGoodId is
            // shown as the amount, so an ID of 500 shows "X500".
            switch (Data.nRewardType)
            {
                case 1: //卡牌
                    CardData cardData = new CardData();
                    if (!MyData.GetCard(Data.nRewardGoodId, out cardData))
                    {
                        // If the card is not found, continue moves straight to the next
                        // achievement, so this row skips the parenting, activation and list add
                        // below.
                        continue;
                    }
                    // The frame sprite is built from the card's star count, so 4 stars gives
                    // "ICON_04".
                    ob.transform.FindChild("Sprite (dikuang)").GetComponent<UISprite>().spriteName = "ICON_0" + cardData.nStar.ToString();
                    rewardNumber.text = "X1";
                    break;
                case 2: //金币
                    rewardNumber.text = "X" + Data.nRewardGoodId.ToString();
                    break;
                case 3: //绑定珍珠
                    rewardNumber.text = "X" + Data.nRewardGoodId.ToString();
                    break;
                case 4: //修炼精华
                    rewardNumber.text = "X1";
                    break;
                case 5: //装备
                    EquipData equipData = new EquipData();
                    if (!MyData.GetEquip(Data.nRewardGoodId, out equipData))
                    {
                        continue;
                    }
                    // For equipment, the frame sprite comes from quality instead, so quality 3
                    // gives "ICON_03".
                    ob.transform.FindChild("Sprite (dikuang)").GetComponent<UISprite>().spriteName = "ICON_0" + equipData.nQuality.ToString();
                    rewardNumber.text = "X1";
                    break;
                default:
                    break;
            }

            //接受消息物体，设置Press脚本物体属性值；
            if (MainObject)
            {
                // Points the row's Press component at the message object when that object exists.
                ob.transform.GetComponent<Press>().target = MainObject;
            }
            ob.transform.parent = AchievementFather;
            // The scale is set back to 1 after reparenting so the row keeps the template's size
            // inside the grid.
            ob.transform.localScale = new Vector3(1f, 1f, 1f);
            ob.SetActive(true);
            //刷新排版；
            gridAchievement.repositionNow = true;

            allAchievement.Add(ob);

        }

    }

    public void OnGetClick(GameObject go)
    {
        // The clicked button's parent is the row, so its name supplies the achievement ID for the
        // request.
        SelectOneChengju(go.transform.parent.gameObject);
        //已领取状态
        playerValue.myAchievement[int.Parse((go.transform.parent).name.ToString())].nRewardYet = 1;
        // These direct changes to the row are replaced when the refresh below destroys and
        // rebuilds every row.
        go.SetActive(false);
        go.transform.parent.FindChild("Panel").GetComponent<UIPanel>().gameObject.SetActive(true);
        go.transform.parent.FindChild("Panel/Sprite (Finish)").GetComponent<UISprite>().spriteName = "yilingqu";
        ReFreshAchievement();
    }
}
