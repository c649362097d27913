/*
 * Holds the six integer combat stats that Card computes in SetInfo and reads back through its
 * getters.
 */
using UnityEngine;

public class CardAttribute : MonoBehaviour
{
    public int m_nLife;                     //卡牌血量
    public int m_nLeader;                   //卡牌统领
    public int m_nAtk_w;                    //物攻
    public int m_nAtk_f;                    //法攻
    public int m_nDef_w;                    //物防
    public int m_nDef_f;                    //法防
   
}
