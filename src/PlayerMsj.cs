/*
 * On Start, this reads level, strength, experience and power from the shared LocatValue into
 * labels, then sets the gender and portrait sprites from the player's head ID. WanJiaBox and
 * WanJiaBoxClose show and hide the info box.
 */
using UnityEngine;

public class PlayerMsj : MonoBehaviour
{
    public GameObject playerMsjBox;             //玩家信息框
    private UISprite imgOfHead;                 //玩家头像

    public UILabel dengJiLabel;                 //等级
    public UILabel jingQiZhiLabel;              //精气值
    public UILabel jingYanLabel;                //经验值
    public UILabel zhanDouLiLabel;              //战斗力

    public UISprite sex;                        //性别
    public UISprite xinXiPhoto;                 //信息界面的图片

    private string photoName;
    private string dengJi;
    private string jingQiZhi;
    private string jingYan;
    private string zhanDouLi;

    LocatValue playerValue;
    LoadData load_data;
    void  Start()
    {
        GameObject datas = GameObject.Find("DontDestory");
        playerValue = datas.GetComponent<LocatValue>();
        load_data = datas.GetComponent<LoadData>();
        imgOfHead = GameObject.Find("MessageMain").GetComponent<Loadzhuye>().headimg;
        dengJi = playerValue.level.ToString();
        jingQiZhi = playerValue.nowStrength.ToString();
        jingYan = playerValue.nowExp.ToString();
        zhanDouLi = playerValue.Power.ToString();

        dengJiLabel.text = dengJi;
        jingQiZhiLabel.text = jingQiZhi;
        jingYanLabel.text = jingYan;
        zhanDouLiLabel.text = zhanDouLi;

        HeadData headdata = new HeadData();
        // The portrait sprite is the h_image of whatever entry this lookup returns.
        load_data.GetHead(playerValue.PlyHead, out headdata);
        // The hundreds digit of the head ID picks the gender sprite: 102 / 100 = 1 gives "nanwj",
        // while 205, or any ID outside 100–199, gives "nvwj".
        sex.spriteName = playerValue.PlyHead / 100 == 1 ? "nanwj" : "nvwj";
        xinXiPhoto.spriteName = headdata.h_image;
    }
    void WanJiaBoxClose()
    {
        playerMsjBox.SetActive(false);
    }
    void WanJiaBox()
    {
        playerMsjBox.SetActive(true);
    }
}
