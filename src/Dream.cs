/*
 * Drives a two-panel screen: a task panel with a daily sign-in, and a select panel for spending
 * points on prizes. Both show values from LocatValue.gDreamValue that other code updates. Start
 * caches the shared components, shows the task panel and fills in the point and strength displays.
 * Update polls the shared values each frame, updates the sign button and points label on change,
 * and shows a one-time message when ComChainingDate.GIsSignItemResult leaves -1. Buttons send
 * through MsgSendDream, setting nSignItemType or nSelectPrizeType first because MsgSendToSever
 * reads those fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dream : MonoBehaviour
{
    public GameObject objDreamTask;//梦境任务
    public GameObject objDreamSelect;//选择梦境

    public GameObject jingQiDT;
    public GameObject jingQiDS;
    public GameObject baoXiangSprite;
    public GameObject qianDaoTimesLbl;
    public GameObject dreamPointLbl;
    public GameObject lblJingQiNum;
    public GameObject lblJingQiNum2;
    public GameObject dreamPointLblSelect;

    public GameObject dreamTaskPrefab;
    public Transform itemFriendFather;

    private List<GameObject> allDreamList = new List<GameObject>();
    private UIGrid gridFriend;



    private int currQianDaoTimes;
    private UILabel qianDaoLbl;

    private LocatValue playerValue;
    private LoadData myLoadData;

    private MsgReceipt msgReceiptMgr;
    private MsgSendDream msgSendDream;

    private GameObject messageMain;
    private CommonData comDateMsgBox;
    private ComChainingDate comDate;
    private UIButton btnSignDay;

    /// <summary>
    /// Cached copy of gDreamValue.bCanSignDays. Update changes the button only when the shared
    /// value differs from this copy.
    /// </summary>
    private bool bCanSignDay;

    /// <summary>
    /// Cached copy of the point total, so the label is rewritten only when the total changes.
    /// </summary>
    private int nAllDreamPoint;

    private bool nSignType1;
    private bool nSignType2;
    private bool nSignType3;
    private bool nSignType4;
    private bool nSignType5;

    // Use this for initialization
    void Start()
    {
        if (itemFriendFather != null)
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }
        GameObject dontDestroy = GameObject.Find("DontDestory");
        playerValue = dontDestroy.GetComponent<LocatValue>();
        msgReceiptMgr = dontDestroy.GetComponent<MsgReceipt>();
        myLoadData = dontDestroy.GetComponent<LoadData>();
        comDateMsgBox = dontDestroy.GetComponent<CommonData>();
        comDate = dontDestroy.GetComponent<ComChainingDate>();

        messageMain = GameObject.Find("MessageMain");
        msgSendDream = messageMain.GetComponent<MsgSendDream>();

        objDreamTask.SetActive(true);
        objDreamSelect.SetActive(false);

        // Fixed child path under the task panel. If it is missing, this line throws.
        btnSignDay = objDreamTask.transform.FindChild("baoxiangjiangli/Button_lingqu").GetComponent<UIButton>();
        bCanSignDay = playerValue.gDreamValue.bCanSignDays;
        currQianDaoTimes = playerValue.gDreamValue.nSignDays;
        nAllDreamPoint = playerValue.gDreamValue.nDreamPoint;
        if (!bCanSignDay)
        {
            btnSignDay.isEnabled = false;
        }

        RefreshDreamPoint();
        RefreshJingQi();
    }

    // Update is called once per frame
    void Update()
    {
        // -1 means no pending result, 1 shows success and 0 shows failure. Any other value is
        // cleared without a message. Resetting to -1 makes each result show only once.
        if (comDate.GIsSignItemResult != -1)
        {
            if (comDate.GIsSignItemResult == 1)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamOK].Content, null, null);
            }
            else if (comDate.GIsSignItemResult == 0)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamFail].Content, null, null);
            }

            comDate.GIsSignItemResult = -1;
        }

        if (currQianDaoTimes != playerValue.gDreamValue.nSignDays)
        {
            currQianDaoTimes = playerValue.gDreamValue.nSignDays;
        }

        // Because the comparison is against the cached copy, a button that QianDao disabled stays
        // disabled until the shared flag actually changes value.
        if (bCanSignDay != playerValue.gDreamValue.bCanSignDays)
        {
            bCanSignDay = playerValue.gDreamValue.bCanSignDays;
            btnSignDay.isEnabled = bCanSignDay;
        }

        if (nAllDreamPoint != playerValue.gDreamValue.nDreamPoint)
        {
            nAllDreamPoint = playerValue.gDreamValue.nDreamPoint;
            RefreshDreamPoint();
        }
    }

    /// <summary>
    /// Writes the points on whichever panel is showing, as RefreshJingQi does.
    /// </summary>
    void RefreshDreamPoint()
    {
        // On the task panel it writes dreamPointLbl, or the child "Label_xinyuandianshu" when that
        // field is unassigned. On the select panel it writes only if dreamPointLblSelect is
        // assigned.
        if (objDreamTask.activeSelf)
        {
            if (dreamPointLbl)
            {
                dreamPointLbl.transform.GetComponent<UILabel>().text = nAllDreamPoint.ToString();
            }
            else
            {
                objDreamTask.transform.FindChild("Label_xinyuandianshu").GetComponent<UILabel>().text = nAllDreamPoint.ToString();
            }
        }
        else if (dreamPointLblSelect != null)
        {
            dreamPointLblSelect.transform.GetComponent<UILabel>().text = nAllDreamPoint.ToString();
        }
    }

    /// <summary>
    /// Draws current strength against full strength as a fill bar and an "x/y" label on the visible
    /// panel. A full strength of 0 or less is treated as 70, so the division never uses zero. For
    /// example, now 35 with full 0 gives a fill of 0.5 and "35/70". The float cast keeps 35/70 from
    /// becoming 0.
    /// </summary>
    public void RefreshJingQi()
    {
        int nStength = playerValue.fullStrength;
        nStength = nStength <= 0 ? 70 : nStength; 
        if (objDreamTask.activeSelf)
        {
            if (jingQiDT != null)
            {
                jingQiDT.transform.GetComponent<UIFilledSprite>().fillAmount = (float)(playerValue.nowStrength) / nStength;
                lblJingQiNum.transform.GetComponent<UILabel>().text = playerValue.nowStrength.ToString() + "/" + nStength.ToString();
            }
        }
        else
        {
            if (jingQiDS != null)
            {
                jingQiDS.transform.GetComponent<UIFilledSprite>().fillAmount = (float)(playerValue.nowStrength) / nStength;
                lblJingQiNum2.transform.GetComponent<UILabel>().text = playerValue.nowStrength.ToString() + "/" + nStength.ToString();
            }
        }
    }

    void XuXinYuan()
    {
        // Panels are switched before refreshing because both refresh methods pick their target
        // from objDreamTask.activeSelf.
        objDreamTask.SetActive(false);
        objDreamSelect.SetActive(true);

        RefreshJingQi();
        RefreshDreamPoint();
    }

    void QianDao(GameObject objGame)
    {
        if (msgSendDream != null)
        {
            msgSendDream.MsgSendToSever(MessageAll.Dream_SignDay_C2S);
            // Disabled right after sending, so the button cannot be used again until Update sees
            // bCanSignDays change.
            btnSignDay.isEnabled = false;
        }
    }

    void QianDaoItem(GameObject objGame)
    {
        // The clicked slot is named by its number 0-4, which goes out as the request's "QDType".
        msgSendDream.nSignItemType = int.Parse(objGame.name);
        // int.Parse throws if the slot's name is not a number.
        msgSendDream.MsgSendToSever(MessageAll.Dream_SignItem_C2S);
        Debug.Log("QianDao");
    }

    void BackBtn()
    {
        objDreamSelect.SetActive(false);
        objDreamTask.SetActive(true);

        RefreshJingQi();
        RefreshDreamPoint();
    }

    void JiNengBtn()
    {
        // When CheckedPackage returns true for "item", nothing is sent.
        if (GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage("item"))
        {
            return;
        }

        // Each prize button compares the current points with its own cost in dreamList[0]. A total
        // equal to the cost is enough. Type ids sent: 1 JiNeng, 2 YuanBao, 3 KaPai, 4 QianBi, 5
        // JingQi, 6 JingYan.
        if (playerValue.gDreamValue.nDreamPoint < myLoadData.dreamList[0].costJiNeng)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamNoPoint].Content, null, null);
            return;
        }

        if (msgSendDream)
        {
            msgSendDream.nSelectPrizeType = 1;
            msgSendDream.MsgSendToSever(MessageAll.Dream_SelectPrize_C2S);
        }
    }

    void JingQiBtn()
    {
        // Unlike JiNengBtn and KaPaiBtn, this button makes no CheckedPackage check.
        if (playerValue.gDreamValue.nDreamPoint < myLoadData.dreamList[0].costJingQi)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamNoPoint].Content, null, null);
            return;
        }

        if (msgSendDream)
        {
            msgSendDream.nSelectPrizeType = 5;
            msgSendDream.MsgSendToSever(MessageAll.Dream_SelectPrize_C2S);
        }
    }

    void KaPaiBtn()
    {
        // Same check as JiNengBtn, but for "hero".
        if (GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage("hero"))
        {
            return;
        }

        if (playerValue.gDreamValue.nDreamPoint < myLoadData.dreamList[0].costKaPai)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamNoPoint].Content, null, null);
            return;
        }

        if (msgSendDream)
        {
            msgSendDream.nSelectPrizeType = 3;
            msgSendDream.MsgSendToSever(MessageAll.Dream_SelectPrize_C2S);
        }
    }

    void YuanBaoBtn()
    {
        // YuanBao costs costYuanBao and sends type 2.
        if (playerValue.gDreamValue.nDreamPoint < myLoadData.dreamList[0].costYuanBao)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamNoPoint].Content, null, null);
            return;
        }

        if (msgSendDream)
        {
            msgSendDream.nSelectPrizeType = 2;
            msgSendDream.MsgSendToSever(MessageAll.Dream_SelectPrize_C2S);
        }
    }

    void JingYanBtn()
    {
        // JingYan costs costJingYan and sends type 6.
        if (playerValue.gDreamValue.nDreamPoint < myLoadData.dreamList[0].costJingYan)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamNoPoint].Content, null, null);
            return;
        }

        if (msgSendDream)
        {
            msgSendDream.nSelectPrizeType = 6;
            msgSendDream.MsgSendToSever(MessageAll.Dream_SelectPrize_C2S);
        }
    }

    void QianBiBtn()
    {
        // QianBi costs costQianBi and sends type 4.
        if (playerValue.gDreamValue.nDreamPoint < myLoadData.dreamList[0].costQianBi)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, myLoadData.MsgBoxInfoList[MsgBoxInfo.DreamNoPoint].Content, null, null);
            return;
        }

        if (msgSendDream)
        {
            msgSendDream.nSelectPrizeType = 4;
            msgSendDream.MsgSendToSever(MessageAll.Dream_SelectPrize_C2S);
        }
    }
}
