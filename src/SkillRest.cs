/*
 * Drives a panel for resetting one skill of a card. Start finds shared components on the
 * persistent "DontDestory" object and caches panel widgets by child path. If ComChainingDate holds
 * a card server id, it fills up to five skill slots with icon, stars and an enabled checkbox.
 * Checkbox callbacks keep one slot checked, copy the chosen index into
 * comDate.gSkillSelectSkillIndex and redraw. The reset button checks the selection and a 150-jewel
 * balance, then opens a confirmation whose handler, SkillRes, gives the card id and slot index to
 * MsgSengSkillRest. Update polls comDate.gSkillRestSuccessed so the panel redraws when the reply
 * arrives.
 */
using System.Net.Sockets;
using UnityEngine;
using LitJson;

//技能重置脚本
public class SkillRest : MonoBehaviour
{
    #region Data

    //对应界面的机关
    public GameObject objSkillRest;

    //游戏中的玩家数值
    private LocatValue playerValue;

    //读取数据脚本
    private LoadData loadData;

    //发送信息脚本
    private GameObject messageMain;

    //总体数值脚本
    private ComChainingDate comDate;
    /// <summary>
    /// Shared CommonData from DontDestory; it supplies the msgBox object and the msgBoxCtr used for
    /// the no-selection error.
    /// </summary>
    private CommonData comDateMsgBox;
    /// <summary>
    /// Sender component found on MessageMain; SkillRes fills its card id and slot index before
    /// sending.
    /// </summary>
    private MsgSengSkillRest msgSendSkillRest;
    /// <summary>
    /// Controller taken from comDateMsgBox.msgBox; it shows the jewel error and the 150-jewel
    /// confirmation.
    /// </summary>
    private MessageBoxCtr msgctr;


    #endregion

    #region Component

    //左上角的标签
    private UILabel lblDescribe1;

    //右上角的标签
    private UILabel lblDescribe2;

    //左上角和右上角标签对应的sprite
    private UISprite sptSkill1, sptSkill2, sptSkill3, sptSkill4, sptSkill5;

    //左上角标签对应的sprite
    private UISprite sptForeSkill;

    //检测是否是选中的
    private UICheckbox checkBox1, checkBox2, checkBox3, checkBox4, checkBox5;

    //重置按钮
    private UIButton btnChongZhi;

    //道具按钮
    private UIButton btnDaoJu;

    //天赋的星星
    public GameObject tianfuStar1, tianfuStar2, tianfuStar3, tianfuStar4, tianfuStar5,
        beforetianfuStar, aftertianfuStar;

    //技能面板图片集
    public UIAtlas m_uaAtlas, m_uaAtlas2;

    //道具图片集
    public UIAtlas m_uaAtlasItem;

    #endregion

    #region MyPrivateVariable

    //当前选中技能索引
    private int nSelectSkillIndex;

    //控制显示技能
    private bool isShowBackSkill;

    //用来标记是否是第一次登陆
    private bool bFirstEnter;

    #endregion

    #region Unity

    //初始化数据
    private void Start()
    {
        //初始化为没有改变的状态
        isShowBackSkill = false;

        //表示第一次登陆
        bFirstEnter = true;

        //获取消息机关
        messageMain = GameObject.Find("MessageMain");

        //脚本初始化
        GameObject DontDestory = GameObject.Find("DontDestory");
        // The scene must contain an object named DontDestory that carries LocatValue, LoadData,
        // ComChainingDate and CommonData, and MessageMain must exist, or these lookups fail.
        playerValue = DontDestory.GetComponent<LocatValue>();
        loadData = DontDestory.GetComponent<LoadData>();
        comDate = DontDestory.GetComponent<ComChainingDate>();
        comDateMsgBox = DontDestory.GetComponent<CommonData>();
        // Needs comDateMsgBox from the line above, so these two assignments must stay in this
        // order.
        msgctr = comDateMsgBox.msgBox.GetComponent<MessageBoxCtr>();
        msgSendSkillRest = messageMain.GetComponent<MsgSengSkillRest>();

        // Restores the slot chosen before leaving the scene. BtnAddProps leaves the shared index
        // set when it opens the bag scene, while BtnReturn clears it to -1, which means nothing
        // selected.
        nSelectSkillIndex = comDate.gSkillSelectSkillIndex;

        //左上角和右上角label初始化
        lblDescribe1 = objSkillRest.transform.FindChild("Panel_shuoming/Label_jinengshuoming1").GetComponent<UILabel>();
        lblDescribe2 = objSkillRest.transform.FindChild("Panel_shuoming/Label_jinengshuoming2").GetComponent<UILabel>();
        // Both labels start as a single space; RestImgLabel puts the same value back.
        lblDescribe1.text = " ";
        lblDescribe2.text = " ";

        //左上角和右上角标签对应的sprite
        sptSkill1 = objSkillRest.transform.FindChild("Sprite (skill1)").GetComponent<UISprite>();
        // Slots skill1 to skill5 correspond to indices 0 to 4 of the card's Skill array in
        // RefrushSkillFace.
        sptSkill2 = objSkillRest.transform.FindChild("Sprite (skill2)").GetComponent<UISprite>();
        sptSkill3 = objSkillRest.transform.FindChild("Sprite (skill3)").GetComponent<UISprite>();
        sptSkill4 = objSkillRest.transform.FindChild("Sprite (skill4)").GetComponent<UISprite>();
        sptSkill5 = objSkillRest.transform.FindChild("Sprite (skill5)").GetComponent<UISprite>();
        //左上角标签对应的sprite
        sptForeSkill = objSkillRest.transform.FindChild("Sprite_skillicon0").GetComponent<UISprite>();

        //检测是否被选中
        checkBox1 = objSkillRest.transform.FindChild("Checkbox_1").GetComponent<UICheckbox>();
        checkBox2 = objSkillRest.transform.FindChild("Checkbox_2").GetComponent<UICheckbox>();
        checkBox3 = objSkillRest.transform.FindChild("Checkbox_3").GetComponent<UICheckbox>();
        checkBox4 = objSkillRest.transform.FindChild("Checkbox_4").GetComponent<UICheckbox>();
        checkBox5 = objSkillRest.transform.FindChild("Checkbox_5").GetComponent<UICheckbox>();

        // All five boxes start disabled; RefrushSkillFace enables a box once its slot gets skill
        // data.
        checkBox1.enabled = false;
        checkBox2.enabled = false;
        checkBox3.enabled = false;
        checkBox4.enabled = false;
        checkBox5.enabled = false;

        //按钮初始化
        btnChongZhi = objSkillRest.transform.FindChild("Button_chongzhi").GetComponent<UIButton>();
        btnDaoJu = objSkillRest.transform.FindChild("Button_item").GetComponent<UIButton>();

        //如果卡牌SeverID不为-1，则刷新界面
        if (comDate.gSkillRestCardSeverId != -1)
        {
            // -1 marks that no card was chosen. The panel then stays blank and the buttons keep
            // their scene setup until a checkbox event triggers a redraw.
            RefrushSkillFace();
        }
    }

    //一直检测
    void Update()
    {
        //如果传过来重置成功，则刷新界面
        if (comDate.gSkillRestSuccessed)
        {
            isShowBackSkill = true;

            // Clearing the flag makes the redraw run once per success instead of every frame.
            comDate.gSkillRestSuccessed = false;

            // Only the shared index is cleared. nSelectSkillIndex still holds the slot, so the
            // redraw below refills the left preview with that slot's updated skill.
            comDate.gSkillSelectSkillIndex = -1;

            //刷新界面
            RefrushSkillFace();
        }
    }

    #endregion

    #region MyPrivateMethod

    //刷新界面
    private void RefrushSkillFace()
    {
        //卡牌数据
        CardData cardData = new CardData();

        //通过卡牌SeverID获取卡牌值
        CardValue cardValueAll = new CardValue();

        //如果通过卡牌ID获取卡牌值和卡牌数据成功，则刷新技能显示
        if (playerValue.GetCardBySeverID(comDate.gSkillRestCardSeverId, ref cardValueAll) && loadData.GetCard(cardValueAll.id, out cardData))
        {
            //技能数据
            SkillData sValue = new SkillData();

            //遍历技能数组，设置星星、选中状态、技能头像profile
            for (int i = 0; i < cardValueAll.Skill.Length; i++)
            {
                // Looks up each skill id of the card. A null result skips the slot, which keeps
                // whatever icon and stars it showed before.
                loadData.GetSkillByID(cardValueAll.Skill[i], out sValue);

                if (sValue == null)
                {
                    continue;
                }

                // The loop index picks the slot. For example, Skill = [a, b, c] fills slots 1 to 3
                // and leaves slots 4 and 5 untouched.
                if (i == 0)
                {
                    SetStarShow(sValue.nStar, tianfuStar1);

                    checkBox1.enabled = true;

                    sptSkill1.atlas = m_uaAtlas;

                    sptSkill1.spriteName = sValue.strImgBig;
                }
                else if (i == 1)
                {
                    SetStarShow(sValue.nStar, tianfuStar2);

                    checkBox2.enabled = true;

                    sptSkill2.atlas = m_uaAtlas;

                    sptSkill2.spriteName = sValue.strImgBig;
                }
                else if (i == 2)
                {
                    SetStarShow(sValue.nStar, tianfuStar3);

                    checkBox3.enabled = true;

                    sptSkill3.atlas = m_uaAtlas;

                    sptSkill3.spriteName = sValue.strImgBig;
                }
                else if (i == 3)
                {
                    SetStarShow(sValue.nStar, tianfuStar4);

                    checkBox4.enabled = true;

                    sptSkill4.atlas = m_uaAtlas;

                    sptSkill4.spriteName = sValue.strImgBig;
                }
                else if (i == 4)
                {
                    SetStarShow(sValue.nStar, tianfuStar5);

                    checkBox5.enabled = true;

                    sptSkill5.atlas = m_uaAtlas;

                    sptSkill5.spriteName = sValue.strImgBig;
                }

                //如果当前技能是选中的技能，则设置相应的位置
                if (nSelectSkillIndex == i)
                {
                    // The selected slot's data is also copied to the left preview: its star row,
                    // its large icon and the description label.
                    SetStarShow(sValue.nStar, beforetianfuStar);

                    sptForeSkill.atlas = m_uaAtlas;

                    sptForeSkill.spriteName = sValue.strImgBig;

                    // The label text is the skill name and its description joined by a colon, e.g.
                    // "Name:desc".
                    lblDescribe1.text = sValue.StrName + ":" + sValue.strDsc;
                }
            }

            SetCheckState(cardValueAll.Skill.Length);
        }

        //如果索引为-1，则重置按钮不可用
        if (nSelectSkillIndex == -1)
        {
            // With no selection, both the reset and item buttons are disabled.
            btnChongZhi.enabled = false;

            btnDaoJu.enabled = false;
        }
        else
        {
            btnChongZhi.enabled = true;

            btnDaoJu.enabled = true;
        }

        //如果道具不可用，则重置按钮也不可用
        if (!btnDaoJu.isEnabled)
        {
            // Reset also follows the item button's reported state, so anything that disables the
            // item button disables reset as well.
            btnChongZhi.enabled = false;
        }
    }

    //当选中第一个checkbox的时候被触发，传过来的bool值为false表示该组件没选中，为true的时候表示选中
    private void OnCheckBox1(bool bCheck)
    {
        //如果选中
        if (bCheck)
        {
            // bFirstEnter starts true. It turns false only on a check event that arrives while a
            // shared selection already exists. Until then, uncheck events below leave the preview
            // and the selection alone.
            if (comDate.gSkillSelectSkillIndex != -1)
            {
                bFirstEnter = false;
            }

            //设置checkbox选中状态
            SetIsCheck(0);

            // This assignment comes after SetIsCheck. If clearing the other boxes raises their
            // uncheck callbacks, those set nSelectSkillIndex to -1, so this line has to run later
            // to win.
            nSelectSkillIndex = 0;

            comDate.gSkillSelectSkillIndex = 0;
        }
        //没有选中
        else
        {
            // An uncheck clears the preview and the local index but leaves
            // comDate.gSkillSelectSkillIndex as it was.
            if (!bFirstEnter)
            {
                RestImgLabel();

                nSelectSkillIndex = -1;
            }
        }

        //刷新界面
        RefrushSkillFace();
    }

    //当选中第二个checkbox的时候被触发，传过来的bool值为false表示该组件没选中，为true的时候表示选中
    private void OnCheckBox2(bool bCheck)
    {
        //如果选中
        if (bCheck)
        {
            // Same flow as OnCheckBox1, for slot index 1.
            if (comDate.gSkillSelectSkillIndex != -1)
            {
                bFirstEnter = false;
            }

            //设置checkbox选中状态
            SetIsCheck(1);

            // Set after SetIsCheck for the same reason as in OnCheckBox1.
            nSelectSkillIndex = 1;

            comDate.gSkillSelectSkillIndex = 1;
        }
        //没有选中
        else
        {
            if (!bFirstEnter)
            {
                RestImgLabel();

                nSelectSkillIndex = -1;

            }
        }

        //刷新界面
        RefrushSkillFace();
    }

    //当选中第三个checkbox的时候被触发，传过来的bool值为false表示该组件没选中，为true的时候表示选中
    private void OnCheckBox3(bool bCheck)
    {
        //如果选中
        if (bCheck)
        {
            // Same flow as OnCheckBox1, for slot index 2.
            if (comDate.gSkillSelectSkillIndex != -1)
            {
                bFirstEnter = false;
            }

            //设置checkbox选中状态
            SetIsCheck(2);

            nSelectSkillIndex = 2;

            comDate.gSkillSelectSkillIndex = 2;
        }
        //没有选中
        else
        {
            if (!bFirstEnter)
            {
                RestImgLabel();

                nSelectSkillIndex = -1;

            }
        }

        //刷新界面
        RefrushSkillFace();
    }

    //当选中第四个checkbox的时候被触发，传过来的bool值为false表示该组件没选中，为true的时候表示选中
    private void OnCheckBox4(bool bCheck)
    {
        //如果选中
        if (bCheck)
        {
            // Same flow as OnCheckBox1, for slot index 3.
            if (comDate.gSkillSelectSkillIndex != -1)
            {
                bFirstEnter = false;
            }

            //设置checkbox选中状态
            SetIsCheck(3);

            nSelectSkillIndex = 3;

            comDate.gSkillSelectSkillIndex = 3;
        }
        //没有选中
        else
        {
            if (!bFirstEnter)
            {
                RestImgLabel();

                nSelectSkillIndex = -1;

            }
        }

        //刷新界面
        RefrushSkillFace();
    }

    //当选中第五个checkbox的时候被触发，传过来的bool值为false表示该组件没选中，为true的时候表示选中
    private void OnCheckBox5(bool bCheck)
    {
        //如果选中
        if (bCheck)
        {
            // Same flow as OnCheckBox1, for slot index 4.
            if (comDate.gSkillSelectSkillIndex != -1)
            {
                bFirstEnter = false;
            }

            //设置checkbox选中状态
            SetIsCheck(4);

            nSelectSkillIndex = 4;

            comDate.gSkillSelectSkillIndex = 4;
        }
        //没有选中
        else
        {
            if (!bFirstEnter)
            {
                RestImgLabel();

                nSelectSkillIndex = -1;

            }
        }

        //刷新界面
        RefrushSkillFace();
    }

    //当点击重置按钮的时候触发
    private void BtnChongZhi()
    {
        //如果当前选中的技能索引为-1 ,则弹出提示
        if (nSelectSkillIndex == -1)
        {
            // The no-selection error goes through CommonData's msgBoxCtr; the other prompts in
            // this method use msgctr.
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.SelectResetSkill].Content, null, null);

            return;
        }

        //如果玩家的元宝不足150，则弹出提示框
        if (playerValue.jewel < 150)
        {
            // The check uses the same 150 that the confirmation text quotes. For example, 149
            // jewels stops here with the error.
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);

            return;
        }

        // With no card server id, the method returns without showing any prompt.
        if (nSelectSkillIndex != -1 && comDate.gSkillRestCardSeverId != -1)
        {
            // The target object and the string "SkillRes" name the handler for the confirmation,
            // so renaming SkillRes means changing this string too.
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, "是否花费150元宝", gameObject, "SkillRes");
        }
    }

    //发送重置技能消息
    private void SkillRes()
    {
        // Hides the confirmation box before sending.
        comDateMsgBox.msgBox.SetActive(false);

        //给发送类传参数
        msgSendSkillRest.msgCardSeverId = comDate.gSkillRestCardSeverId;

        // The index sent is the slot number 0 to 4, matching the card's Skill array order.
        msgSendSkillRest.msgSkillIndex = nSelectSkillIndex;

        if (msgSendSkillRest)
        {
            //调用MsgSengSkillRest类中的消息发送函数，传消息的枚举进去
            msgSendSkillRest.MsgSendToSever(MessageAll.Skill_Rest_C2S);
        }
    }

    //当点击道具按钮的时时候触发
    private void BtnAddProps()
    {
        // These shared fields set how the bag scene opens and where it returns. They must be
        // written before LoadLevel so the loaded scene can read them. The skill selection is kept
        // for when the player comes back.
        comDate.gCurrBagState = 3;

        comDate.gCurrBagReturnState = 4;

        comDate.gBagPropsType = 1;

        comDate.gFilterPropsLv = -1;

        Application.LoadLevel("beibao");

    }

    //当点击返回按钮的时候触发
    private void BtnReturn()
    {
        // Clears the shared selection so the next visit to this panel starts with no slot chosen.
        comDate.gSkillSelectSkillIndex = -1;

        RestImgLabel();

        Application.LoadLevel("Hdeploy");
    }

    //设置每个选中状态为选中，并将其他状态置为false
    private void SetIsCheck(int iValue)
    {
        // Unchecks every box except the one for iValue. It does not check that box itself; it
        // relies on the box the player clicked already being checked. Values outside 0 to 4 change
        // nothing.
        switch (iValue)
        {
            case 0:
                checkBox2.isChecked = false;
                checkBox3.isChecked = false;
                checkBox4.isChecked = false;
                checkBox5.isChecked = false;
                break;

            case 1:
                checkBox1.isChecked = false;
                checkBox3.isChecked = false;
                checkBox4.isChecked = false;
                checkBox5.isChecked = false;
                break;

            case 2:
                checkBox1.isChecked = false;
                checkBox2.isChecked = false;
                checkBox4.isChecked = false;
                checkBox5.isChecked = false;
                break;

            case 3:
                checkBox1.isChecked = false;
                checkBox2.isChecked = false;
                checkBox3.isChecked = false;
                checkBox5.isChecked = false;
                break;

            case 4:
                checkBox1.isChecked = false;
                checkBox2.isChecked = false;
                checkBox3.isChecked = false;
                checkBox4.isChecked = false;
                break;
            default:
                break;

        }
    }

    //设置checkBox是否可选中
    private void SetCheckState(int iValue)
    {
        // Enables checkBox1 through checkBox(iValue+1). For example, 2 enables the first three
        // boxes. Other values change nothing, and no box is disabled here.
        switch (iValue)
        {
            case 0:
                checkBox1.enabled = true;
                break;

            case 1:
                checkBox1.enabled = true;
                checkBox2.enabled = true;
                break;

            case 2:
                checkBox1.enabled = true;
                checkBox2.enabled = true;
                checkBox3.enabled = true;
                break;

            case 3:
                checkBox1.enabled = true;
                checkBox2.enabled = true;
                checkBox3.enabled = true;
                checkBox4.enabled = true;
                break;

            case 4:
                checkBox1.enabled = true;
                checkBox2.enabled = true;
                checkBox3.enabled = true;
                checkBox4.enabled = true;
                checkBox5.enabled = true;
                break;

            default:
                break;

        }
    }

    //重置图片和标签控件的相关属性
    private void RestImgLabel()
    {
        lblDescribe1.text = " ";

        lblDescribe2.text = " ";

        // The preview shows a fixed sprite from the second atlas while no skill is selected.
        sptForeSkill.atlas = m_uaAtlas2;

        sptForeSkill.spriteName = "rongliansuiji";

    }

    //设置星星的显示
    private void SetStarShow(int n, GameObject go)
    {
        // go must hold three children named Sprite1 to Sprite3 (xingxing). A count of 1 to 3 shows
        // that many stars; 0, negative or larger counts hide all three. A null go is ignored.
        if (go != null)
        {
            switch (n)
            {
                case 1:
                    go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
                    go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(false);
                    go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
                    break;

                case 2:
                    go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
                    go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(true);
                    go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
                    break;

                case 3:
                    go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
                    go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(true);
                    go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(true);

                    break;

                default:
                    go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(false);
                    go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(false);
                    go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
                    break;
            }
        }
    }

    #endregion
}
