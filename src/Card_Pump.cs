/*
 * Holds inspector references for a flip-card view: icon, dark base, frame, star group, card back,
 * touch trigger and effect object.
 */
using UnityEngine;

public class Card_pump : MonoBehaviour
{
    public UISprite m_usIcon;                   // 卡牌图标
    public UISprite m_usDi;                     //卡牌暗图
    public UISprite m_usKuang;                  //卡牌框
    public Transform m_tfStar;                  //星星组父物体
    public GameObject m_goBack;                 //翻牌背面
    public GameObject m_goTouch;                //触发翻牌器
    public GameObject m_goCardFX;               //卡牌特效
}
